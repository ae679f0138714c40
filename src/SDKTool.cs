/*
 * MonoBehaviour singleton that fronts the Android SDK bridge and survives scene loads. Outgoing
 * calls forward to AndroidSDKControll.Ins; ad, pay, share, invite and redeem calls can leave an
 * Action that a later Callback method runs. Each Callback method takes "true" or "false", runs the
 * stored Action only on the outcome that warrants it, and then clears it, so each Action fires at
 * most once. Other strings change nothing except where noted. Awake fills the availability flags
 * from the bridge.
 */
using UnityEngine;
using SDK;
using System;
using UnityEngine.UI;
using DG.Tweening;

public class SDKTool : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the last SDKTool to wake replaces any earlier one.
    /// </summary>
    public  static SDKTool Instance;

    /// <summary>
    /// 友盟统计自定义事件id
    /// </summary>
    public static class Event_ID_self
    {
        public const int id16 = 16;
        public const int id64 = 64;
        public const int id106 = 106;
        public const int id107 = 107;
    }

    [Header("版本号")]
    public Text version;

    [Header("是否渠道退出")]
    public bool isExit = false;

    [Header("是否有视频")]
    public bool isVideo;

    [Header("是否有插屏")]
    public bool isInterstitial;

    [Header("是否有横幅")]
    public bool isBanner;

    [Header("是否有全屏视频")]
    public bool isScreenVide;

    [Header("是否显示FPS")]
    public bool isFPS = false;

    [Header("是否联网")]
    public bool isNetwork = false;

    [Header("有没有兑换码")]
    public bool isCDKEYBool;

    [Header("有没有支付")]
    public bool ispay;

    [Header("玩家数据")]
    public string playerData = "-1";

    [Header("隐私条款")]
    public string privacy = "-1";




    /// <summary>
    /// Run by CallbackAd on "true", then cleared; dropped without running on "false".
    /// </summary>
    public Action adCallback;

    public Action payCallback;

    public Action shareCallback;

    public Action invitationFriendCallback;

    public Action redeemCodeCallback;

    /// <summary>
    /// Receives the outcome of GetOrderDetail, then is cleared by CallbackOrderDetai.
    /// </summary>
    public Action<bool> orderDetaiCallback;

    /// <summary>
    /// Ad-failure handler set through Temp. It runs only on "false", and CallbackAd clears it on
    /// either outcome.
    /// </summary>
    public Action tmpCallback;

    /// <summary>
    /// Instance is set first because the Init and query calls that follow can route results back
    /// to this object.
    /// </summary>
    public void Awake()
    {
        Instance = this;
        AndroidSDKControll.Ins.Init();
        isExit = IsExit();
        isVideo = IsVideo();
        isInterstitial = IsInterstitial();
        isBanner = IsBanner();
        isScreenVide = IsScreenVide();
        ispay = IsPay();
        isCDKEYBool = CDKEYBool();
    }

    public void Start()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// Caches the bridge's answer in privacy as well as returning it.
    /// </summary>
    public string Privacy()
    {
        privacy = AndroidSDKControll.Ins.Privacy();
        return privacy;
    }


    public void ShowAd(string type, string adid, Action ac = null) 
    {
        AndroidSDKControll.Ins.ShowAd(type,adid, ac);
    }


    public void StopSound()
    {
        SoundManager.Instance.Stop();
    }

    /// <summary>
    /// An empty sceneType is forwarded as is.
    /// </summary>
    public void HideAd(string type,string sceneType="")
    {
        AndroidSDKControll.Ins.HideAd(type,sceneType);
    }

    public void Pay(string type="", int id=1, Action ac=null)
    {
        Debug.Log("Pay----> type :" + type+"  id:"+id);
        AndroidSDKControll.Ins.Pay(type, id, ac);
    }

    public void GetOrderDetail(Action<bool>ac =null)
    {
        Debug.Log("补单------->");
        AndroidSDKControll.Ins.GetOrderDetail(ac);
    }

    public void RedeemCode(string redeemCode,Action ac=null)
    {
        AndroidSDKControll.Ins.RedeemCode(redeemCode, ac);
    }

    public void Login(string type = "")
    {
        Debug.Log("Login----> type :" + type);
        AndroidSDKControll.Ins.Login(type);
    }

    public void LoginOut(string type="")
    {
        Debug.Log("LoginOut----> type :" + type);
        AndroidSDKControll.Ins.LoginOut(type);
    }

    public void Share(string type="", Action ac = null)
    {
        Debug.Log("Share----> type :" + type);
        AndroidSDKControll.Ins.Share(type, ac);
    }

    public void InvitationFriend(string type="",Action ac = null) 
    {
        Debug.Log("InvitationFriend----> type :" + type);
        AndroidSDKControll.Ins.InvitationFriend(type, ac);
    }

    public void UMStatistics(int id,string scene="")
    {
        AndroidSDKControll.Ins.UMStatistics(id, scene);
    }

    public void UMStartLevel(string level)
    {
        AndroidSDKControll.Ins.UMStartLevel(level);
    }

    public void UMPlayerLevel(int level)
    {
        AndroidSDKControll.Ins.UMPlayerLevel(level);
    }

    public void FirebaseStatistics(int id, string selectLevel,string fireLevel,string speedLevel, string coinNumber)
    {
        Debug.Log("FirebaseStatistics----> id :" + id);
        AndroidSDKControll.Ins.FirebaseStatistics(id, selectLevel,fireLevel,speedLevel,coinNumber);
    }

    public void FBStatistics(int id, string selectLevel, string fireLevel, string speedLevel, string coinNumber)
    {
        Debug.Log("FBStatistics----> id :" + id);
        AndroidSDKControll.Ins.FBStatistics(id, selectLevel, fireLevel, speedLevel, coinNumber);
    }

    public void TrackStatistics(string str)
    {
        Debug.Log("TrackStatistics----> str :"+ str);
        AndroidSDKControll.Ins.TrackStatistics(str);
    }

    public void AdjustStatistics(string id)
    {
        Debug.Log("AdjustStatistics----> id :" + id);
        AndroidSDKControll.Ins.AdjustStatistics(id);
    }


    public void Exit()
    {
        Debug.Log("Exit---->");
        AndroidSDKControll.Ins.Exit();
    }

    /// <summary>
    /// Triggers the native query, then returns the field's current value. The result is fresh only
    /// if the bridge updated isExit during the call. IsVideo, IsInterstitial, IsBanner,
    /// IsScreenVide, IsFPS and IsNetwork follow the same pattern.
    /// </summary>
    public bool IsExit()
    {
        Debug.Log("Exit---->");
        AndroidSDKControll.Ins.IsExit();
        return isExit;
    }

    public bool IsVideo()
    {
        Debug.Log("IsVideo---->");
        AndroidSDKControll.Ins.IsVideo();
        return isVideo;
    }

    /// <summary>
    /// Only logs; unlike the iOS bridge, it does not change isVideo. The other one-string Is*
    /// overloads below behave the same way.
    /// </summary>
    public void IsVideo(string str)
    {
        Debug.Log("IsVideo----> str:" + str);
    }

    public bool IsInterstitial()
    {
        Debug.Log("IsInterstitial---->");
        AndroidSDKControll.Ins.IsInterstitial();
        return isInterstitial;
    }

    public void IsInterstitial(string str)
    {
        Debug.Log("IsInterstitial----> str :" + str);
    }

    public bool IsBanner()
    {
        Debug.Log("IsBanner---->");
        AndroidSDKControll.Ins.IsBanner();
        return isBanner;
    }

    public void IsBanner(string str)
    {
        Debug.Log("IsBanner---->" + str);
    }

    public bool IsScreenVide()
    {
        Debug.Log("IsScreenVide---->");
        AndroidSDKControll.Ins.IsScreenVide();
        return isScreenVide;
    }

    public void IsScreenVide(string str)
    {
        Debug.Log("IsScreenVide----> str:" + str);
    }

    public bool IsFPS()
    {
        Debug.Log("IsFPS---->");
        AndroidSDKControll.Ins.IsFPS();
        return isFPS;
    }
    public void IsFPS(string str)
    {
        Debug.Log("IsFPS----> str:" + str);
    }

    public bool IsNetwork()
    {
        Debug.Log("IsNetwork---->");
        AndroidSDKControll.Ins.IsNetwork();
        return isNetwork;
    }
    public void IsNetwork(string str)
    {
        Debug.Log("IsNetwork----> str："+ str);
    }

    /// <summary>
    /// Unlike the Is* queries above, this takes its value from the bridge's return value.
    /// </summary>
    public bool CDKEYBool()
    {
        Debug.Log("CDKEYBool---->");
        isCDKEYBool =  AndroidSDKControll.Ins.IsCDKEYBool();
        return isCDKEYBool;
    }

    public bool IsPay()
    {
        Debug.Log("IsPay---->");
        ispay = AndroidSDKControll.Ins.IsPay();
        return ispay;
    }

    public void JumpShop(string type)
    {
        Debug.Log("JumpShop----> type："+type);
        AndroidSDKControll.Ins.JumpShop(type);
    }

    public void JumpApk()
    {
        Debug.Log("JumpApk---->");
        AndroidSDKControll.Ins.JumpApk();
    }

    /// <summary>
    /// Vibrates only when both the caller and the player's isShock setting allow it; time defaults
    /// to 100.
    /// </summary>
    public void Vibrations(int time = 100,bool isVibrations = true)
    {
        AndroidSDKControll.Ins.Vibrations(time,isVibrations && AppData.Instance.isShock);
    }

    public void GetAppVersion()
    {
        Debug.Log("GetAppVersion---->");
        AndroidSDKControll.Ins.GetAppVersion();
    }

    /// <summary>
    /// Sound is resumed for every result string. On "true", the red-dot coroutine and ad task count
    /// run before the caller's action. Both stored actions are cleared after adCallback runs, so a
    /// new callback registered from inside it is discarded. On "false", time scale returns to 1,
    /// adCallback is dropped before tmpCallback runs, and a failure tip is shown.
    /// </summary>
    public void CallbackAd(string str)
    {
        SoundManager.Instance.UnPause();
        if (str == "true")
        {
            StartCoroutine(UIMgr.Instance.ShowRed());
            UIMgr.Instance.AddTaskNum(TaskIndex.addAd);
            if (adCallback != null)
            {
                adCallback();
            }
            tmpCallback = null;
            adCallback = null;
        }
        if (str == "false")
        {
            Time.timeScale = 1f;

            adCallback = null;
            if (tmpCallback !=null)
            {
                tmpCallback();
            }
            tmpCallback = null;
            Debug.Log("广告播放失败---->");
            UIMgr.Instance.ShowDlg(Enums.DlgId.DlgTip, "广告播放失败！");

        }
    }

    public void CallbackPay(string str)
    {
    }

    /// <summary>
    /// Game data is saved before the result is checked, whatever the string.
    /// </summary>
    public void CallbackOrderDetai(string str)
    {
        AppData.Instance.SaveData();
        if (str == "true")
        {
            if (orderDetaiCallback != null)
            {
                orderDetaiCallback(true);
            }
            orderDetaiCallback = null;
            Debug.Log("补单成功---->");

        }
        if (str == "false")
        {
            if (orderDetaiCallback != null)
            {
                orderDetaiCallback(false);
            }
            orderDetaiCallback = null;
            Debug.Log("补单失败---->");

        }
    }

    public void CallbackLoginData(string data)
    {
        playerData = data;
    }

    /// <summary>
    /// On "false", the stored action is dropped without being called; invite and redeem results
    /// behave the same way.
    /// </summary>
    public void CallbackShare(string str)
    {
        if (str == "true")
        {
            if (shareCallback != null)
            {
                shareCallback();
            }
            shareCallback = null;
            Debug.Log("玩家分享成功---->");

        }
        if (str == "false")
        {
            shareCallback = null;
            Debug.Log("玩家分享失败---->");

        }
    }

    public void CallbackIsLogin(string str)
    {
        if (str == "true")
        {
            Debug.Log("玩家登陆成功---->");
        }
        if (str == "false")
        {
            Debug.Log("玩家登陆失败---->");
        }
    }

    public void CallbackInvitationFriend(string str)
    {
        if (str == "true")
        {
            if (invitationFriendCallback != null)
            {
                invitationFriendCallback();
            }
            invitationFriendCallback = null;
            Debug.Log("玩家邀请成功---->");

        }
        if (str == "false")
        {
            invitationFriendCallback = null;
            Debug.Log("玩家邀请失败---->");

        }
    }
    public void CallbackRedeemCode(string str)
    {
        if (str == "true")
        {
            if (redeemCodeCallback != null)
            {
                redeemCodeCallback();
            }
            redeemCodeCallback = null;
            Debug.Log("兑换成功---->");

        }
        if (str == "false")
        {
            redeemCodeCallback = null;
            Debug.Log("兑换失败---->");
        }
    }


    /// <summary>
    /// Sets the music flag directly from the native result; other strings leave it unchanged.
    /// </summary>
    public void CallbackBGM(string str)
    {
        if (str == "true")
        {
            SoundManager.Instance.isMusicOn = true;
        }
        if (str == "false")
        {
            SoundManager.Instance.isMusicOn  = false;
        }
    }




    /// <summary>
    /// Replaces any earlier failure handler; passing null clears it.
    /// </summary>
    public void Temp(Action ac=null)
    {
        this.tmpCallback = ac;
    }

    /// <summary>
    /// The exit dialog opens only while runDlg is inactive; otherwise the request is only logged.
    /// </summary>
    public void UnityExitGame()
    {
        if (App.Instance.runDlg.activeInHierarchy == false)
        {
            UIMgr.Instance.ShowDlg(Enums.DlgId.DlgExit);
        }
        else
        {
            Debug.Log("不弹退出...");
        }
    }
}
