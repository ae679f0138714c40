/*
 * Static helpers for time, screen mapping and hashing. Init is a coroutine that fetches a time
 * string from a web service into today and falls back to the local clock on error.
 * DateTimeToSeconds and SecondsToDateTime convert between DateTime and a second count from the
 * same fixed base, and App uses the former to time focus changes.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Security.Cryptography;
using System.IO;

//系统常用方法类
public static class Utils {

    private static string timeUrl = "http://cgi.im.qq.com/cgi-bin/cgi_svrtime";//获取网络时间的url
    /// <summary>
    /// Set from the local clock when the class first loads, so it holds a value even before Init
    /// finishes.
    /// </summary>
    public static DateTime today = DateTime.Now;

    public static IEnumerator Init() {
        WWW www = new WWW(timeUrl);
        yield return www;
        if (www.error == null) {
            Utils.today = Convert.ToDateTime(www.text);
        } else {
            today = System.DateTime.Now;
        }
        Debug.Log("Utiles Init");
    }

    //时间转换成秒数
    public static ulong DateTimeToSeconds(System.DateTime timeTemp) {
        ulong seconds = 0;
        try {
            // Counts seconds from 1970-01-01 08:00. This is the same base SecondsToDateTime adds to,
            // so the two convert back and forth. On an exception it returns 0.
            System.DateTime beginDateTime = new System.DateTime(1970, 1, 1, 8, 0, 0);
            seconds = (ulong)(new System.TimeSpan(timeTemp.Ticks - beginDateTime.Ticks).TotalSeconds);
        } catch (Exception e) {
            Debug.Log("时间转换成秒数-Exception:" + e);
        }
        return seconds;
    }

    //把秒值转换成日期
    public static System.DateTime SecondsToDateTime(ulong dtVal) {
        System.DateTime beginDateTime = new System.DateTime(1970, 1, 1, 8, 0, 0);
        beginDateTime = beginDateTime.AddSeconds(dtVal);
        return beginDateTime;
    }


    //判断日期是否相等
    public static bool DateEqual(DateTime t1, DateTime t2) {
        // Compares only the calendar date and ignores the time of day, so 00:01 and 23:59 on the
        // same day are equal.
        return (t1.Year == t2.Year && t1.Month == t2.Month && t1.Day == t2.Day);
    }


    //世界坐标转ugui坐标
    public static Vector3 WorldToUGUIPosition(Vector3 pos) {
        // Viewport coordinates run from 0 to 1 starting at the bottom-left. Subtracting 0.5
        // centres them, and scaling by the UIMgr size gives offsets from the screen centre:
        // viewport x 0.75 with width 1080 gives 270.
        Vector3 uguiPos = Camera.main.WorldToViewportPoint(pos);
        return new Vector3((uguiPos.x - 0.5f) * UIMgr.Instance.width,
            (uguiPos.y - 0.5f) * UIMgr.Instance.height, 0.0f);
    }



    /// <summary>
    /// 获取字符串的MD5值
    /// </summary>
    public static string GetMD5(string str) {
        MD5 md5 = MD5.Create();
        // Hashes the UTF-8 bytes and returns 32 uppercase hex characters, two for each of the 16
        // digest bytes.
        return GetbyteToString(md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(str))).ToUpper();
    }

    /// <summary>
    /// 字符串转码方法	
    /// </summary>
    private static string GetbyteToString(byte[] data) {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        for (int i = 0; i < data.Length; i++) {
            // The x2 format writes each byte as two lowercase hex digits with a leading zero, so
            // 10 becomes 0a.
            sb.Append(data[i].ToString("x2"));
        }
        return sb.ToString();
    }
}
