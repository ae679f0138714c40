// Stand-in for the Android SDK's Java class com.cloud.sdk.controls.SDKController, which
// AndroidJavaClass reaches: a device whose ad network serves rewarded videos only (answered one
// frame later through UnitySendMessage to SDKTool), with no purchases, no login and no network
// features; analytics and vibration are written to the log.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.cloud.sdk.controls
{
    public static class SDKController
    {
        /// <summary>How the next ads end: true, CallbackAd("true"); false, CallbackAd("false"). Stays until changed (launcher: `ad ok` / `ad fail`).</summary>
        public static bool AdOk = true;

        static readonly List<KeyValuePair<int, string>> pendingAds = new List<KeyValuePair<int, string>>();

        static void Log(string method, params object[] args)
        {
            Debug.Log("SDK " + method + (args.Length == 0 ? "" : " " + string.Join(" ", args)));
        }

        /// <summary>UnitySendMessage(objectName, method, arg), as the native side calls into the game.</summary>
        static void UnitySendMessage(string objectName, string method, string arg)
        {
            GameObject target = GameObject.Find(objectName);
            if (target == null) { Debug.Log("SDK UnitySendMessage: no object " + objectName + " for " + method); return; }
            target.SendMessage(method, arg);
        }

        // ------------------------------------------------------------ ads

        public static void showAd(string type, string adid, string sceneType) { Log("showAd", type, adid, sceneType); QueueAd(); }
        public static void showAd(string type, string adid) { Log("showAd", type, adid); QueueAd(); }

        /// <summary>The video "plays" until the next frame, then the result goes to SDKTool.CallbackAd.</summary>
        static void QueueAd()
        {
            if (pendingAds.Count == 0) Engine.AfterUpdate += DeliverAds;
            pendingAds.Add(new KeyValuePair<int, string>(Time.frameCount, AdOk ? "true" : "false"));
        }

        static void DeliverAds()
        {
            pendingAds.RemoveAll(p => p.Key > Time.frameCount); // asked before an Engine.Reset
            List<KeyValuePair<int, string>> due = pendingAds.FindAll(p => p.Key < Time.frameCount);
            pendingAds.RemoveAll(p => p.Key < Time.frameCount);
            if (pendingAds.Count == 0) Engine.AfterUpdate -= DeliverAds;
            foreach (KeyValuePair<int, string> p in due) UnitySendMessage("SDKTool", "CallbackAd", p.Value);
        }

        public static void hideAd(string type, string sceneType) { Log("hideAd", type, sceneType); }

        /// <summary>The ad network serves rewarded videos, so SDKTool's isVideo is true.</summary>
        public static bool isVideo() { return true; }
        public static bool isBanner() { return false; }
        public static bool isInterstitial() { return false; }
        public static bool isScreenVideo() { return false; }

        // ------------------------------------------------------------ pay, login, social: none on this device

        public static void pay(string type, int id) { Log("pay", type, id); }
        public static void getOrderDetail() { Log("getOrderDetail"); }
        public static void redeemCode(string code) { Log("redeemCode", code); }
        public static bool isPay() { return false; }
        public static bool CDKEYBool() { return false; }
        public static void login(string type) { Log("login", type); }
        public static void loginOut(string type) { Log("loginOut", type); }
        public static void share(string type) { Log("share", type); }
        public static void invitationFriend(string type) { Log("invitationFriend", type); }

        // ------------------------------------------------------------ analytics and vibration: one log line each

        public static void uMStatistics(int id, string scene) { Log("uMStatistics", id, scene); }
        public static void uMStartLevel(string level) { Log("uMStartLevel", level); }
        public static void uMPlayerLevel(int level) { Log("uMPlayerLevel", level); }
        public static void firebaseStatistics(int id, string selectLevel, string fireLevel, string speedLevel, string coinNumber) { Log("firebaseStatistics", id, selectLevel, fireLevel, speedLevel, coinNumber); }
        public static void fBStatistics(int id, string selectLevel, string fireLevel, string speedLevel, string coinNumber) { Log("fBStatistics", id, selectLevel, fireLevel, speedLevel, coinNumber); }
        public static void trackStatistics(string str) { Log("trackStatistics", str); }
        public static void adjustStatistics(string id) { Log("adjustStatistics", id); }
        public static void getVibrations(int time, bool isVibrations) { Log("getVibrations", time, isVibrations); }

        // ------------------------------------------------------------ device

        public static bool isFPS() { return false; }
        public static bool getIsNetwork() { return false; }
        /// <summary>The store jump: no store on this device.</summary>
        public static void jumpShop(string type) { Log("jumpShop", type); }
        public static void jumpApk() { Log("jumpApk"); }
        /// <summary>The installed version: the game's own (Macros.version).</summary>
        public static string getAppVersion() { return "2.4.0"; }
        /// <summary>No privacy agreement: "-1", SDKTool's own "none".</summary>
        public static string privacy() { return "-1"; }

        /// <summary>No channel exit screen: the back button goes to the game (UnityExitGame), which shows its own ExitDlg.</summary>
        public static bool isExit() { return false; }

        /// <summary>The native side closes the app.</summary>
        public static void doExit() { Log("doExit"); Application.Quit(); }

        /// <summary>The phone's back button (launcher: `back`): the native side sends UnityExitGame to SDKTool.</summary>
        public static void Back() { UnitySendMessage("SDKTool", "UnityExitGame", ""); }
    }
}
