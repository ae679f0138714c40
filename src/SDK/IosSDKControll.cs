/*
 * Lazily created singleton that bridges to native iOS functions linked into the app. Each public
 * method logs and then calls its native counterpart. Methods that take an Action store it in the
 * matching field on SDKTool.Instance, where SDKTool's Callback methods run it when the result
 * arrives. The Is* methods take the strings "true" or "false" and copy them into SDKTool's
 * availability flags.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System;
namespace SDK
{
    public class IosSDKControll 
    {

        /// <summary>
        /// "__Internal" binds to symbols statically linked into the iOS player, so these externs
        /// resolve only in an iOS build.
        /// </summary>
        [DllImport("__Internal")]
        private static extern void init();


        [DllImport("__Internal")]
        private static extern void showAd(string type,string adid);


        [DllImport("__Internal")]
        private static extern void pay(string type, int id);

        [DllImport("__Internal")]
        private static extern void hideAd(string type,string sceneType);


        [DllImport("__Internal")]
        private static extern void login(string type);


        [DllImport("__Internal")]
        private static extern void loginOut(string type);



        [DllImport("__Internal")]
        private static extern void vibrations(bool isVibrations);



        [DllImport("__Internal")]
        private static extern void jumpShop(string type);


        [DllImport("__Internal")]
        private static extern void uMStatistics(int id,string scene);


        [DllImport("__Internal")]
        private static extern void adjustStatistics(string id);


        [DllImport("__Internal")]
        private static extern void share(string type);

        [DllImport("__Internal")]
        private static extern void invitationFriend(string type);

        [DllImport("__Internal")]
        private static extern void trackStatistics(string type);

        [DllImport("__Internal")]
        private static extern void uMStartLevel(string level);


        [DllImport("__Internal")]
        private static extern void uMPlayerLevel(int level);

        /// <summary>
        /// The instance is created on first access and reused after that.
        /// </summary>
        public static IosSDKControll Ins { get { return ins == null ? ins = new IosSDKControll() : ins; } }

        private static IosSDKControll ins=null;

        public void Init()
        {
            Debug.Log("Ios...SDK初始化...");
            init();
        }


        /// <summary>
        /// A null ac leaves any earlier adCallback on SDKTool in place, so it would run on the next
        /// successful ad result.
        /// </summary>
        public void ShowAd(string type,string adid, Action ac = null) 
        {
            Debug.Log("ShowAd----> type:"+type+"  adid:"+adid);
            if (ac != null)
            {
                Debug.Log("添加回调....");
                // SDKTool owns the callback and runs it when the native side reports the result,
                // so SDKTool.Instance must already exist before this call.
                SDKTool.Instance.adCallback = ac;
            }
            showAd(type,adid);
        }

        public void HideAd(string type,string sceneType)
        {
            Debug.Log("HideAd----> type:" + type + "  sceneType:" + sceneType);
            hideAd(type,sceneType);
        }



        /// <summary>
        /// Same pattern as ShowAd: a non-null ac replaces payCallback, and a null ac keeps the
        /// previous one.
        /// </summary>
        public void Pay(string type,int id,Action ac=null)
        {
            Debug.Log("Pay----> type:" + type + "  id:" + id);
            if (ac != null)
            {
                Debug.Log("添加回调....");
                SDKTool.Instance.payCallback = ac;
            }
            pay(type, id);
        }

        public void Login(string type)
        {
            Debug.Log("Login----> type:" + type);
            login(type);
        }

        public void LoginOut(string type)
        {
            Debug.Log("LoginOut----> type:" + type);
            loginOut(type);
        }

        /// <summary>
        /// A non-null ac replaces shareCallback, which SDKTool.CallbackShare runs only on success.
        /// </summary>
        public void Share(string type,Action ac) 
        {
            Debug.Log("Share----> type:" + type);
            if (ac != null)
            {
                Debug.Log("添加回调....");
                SDKTool.Instance.shareCallback = ac;
            }
            share(type);
        }

        /// <summary>
        /// A non-null ac replaces invitationFriendCallback, which SDKTool.CallbackInvitationFriend
        /// runs only on success.
        /// </summary>
        public void InvitationFriend(string type, Action ac) 
        {
            Debug.Log("InvitationFriend----> type:" + type);
            if (ac != null)
            {
                Debug.Log("添加回调....");
                SDKTool.Instance.invitationFriendCallback = ac;
            }
            invitationFriend(type);
        }

        /// <summary>
        /// scene is passed to the native side but not logged.
        /// </summary>
        public void UMStatistics(int id,string scene)
        {
            Debug.Log("UMStatistics----> id:" + id);
            uMStatistics(id,scene);
        }

        public void UMStartLevel(string level)
        {
            Debug.Log("UMStatistics----> level"+  level);
            uMStartLevel(level);
        }

        public void UMPlayerLevel(int level)
        {
            Debug.Log("UMPlayerLevel----> level:" + level);
            uMPlayerLevel(level);
        }
       

        public void AdjustStatistics(string id)
        {
            Debug.Log("AdjustStatistics----> id:" + id);
            adjustStatistics(id);
        }

        public void TrackStatistics(string type)
        {
            Debug.Log("TrackStatistics----> id:" + type);
            trackStatistics(type);
        }

        /// <summary>
        /// Passes only the on/off flag; there is no duration argument here.
        /// </summary>
        public void Vibrations(bool isVibrations)
        {
            Debug.Log("Vibrations---->");
            vibrations(isVibrations);
        }


        public void JumpShop(string type) 
        {
            Debug.Log("JumpShop---->  type："+type);
            jumpShop(type);
        }


        /// <summary>
        /// Only the exact strings "true" and "false" change the flag; any other value, including
        /// null, leaves isBanner unchanged.
        /// </summary>
        public void IsBanner(string str)
        {
            Debug.Log("IsBanner----> str :" + str);
            if (str == "true")
            {
                SDKTool.Instance.isBanner = true;
            }
            if (str == "false")
            {
                SDKTool.Instance.isBanner = false;
            }

        }
        /// <summary>
        /// Same string rule as IsBanner, applied to isInterstitial.
        /// </summary>
        public void IsInterstitial(string str)
        {
            Debug.Log("IsInterstitial----> str :" + str);
            if (str == "true")
            {
                SDKTool.Instance.isInterstitial = true;
            }
            if (str == "false")
            {
                SDKTool.Instance.isInterstitial = false;
            }
        }
        /// <summary>
        /// Same string rule, applied to isVideo.
        /// </summary>
        public void IsVideo(string str)
        {
            Debug.Log("IsVideo----> str :" + str);
            if (str == "true")
            {
                SDKTool.Instance.isVideo = true;
            }
            if (str == "false")
            {
                SDKTool.Instance.isVideo = false;
            }
        }
        /// <summary>
        /// Same string rule, applied to isScreenVide.
        /// </summary>
        public void IsScreenVide(string str)
        {
            Debug.Log("IsScreenVide----> str :" + str);
            if (str == "true")
            {
                SDKTool.Instance.isScreenVide = true;
            }
            if (str == "false")
            {
                SDKTool.Instance.isScreenVide = false;
            }
        }
        /// <summary>
        /// Same string rule, applied to isFPS.
        /// </summary>
        public void IsFPS(string str)
        {
            Debug.Log("IsFPS----> str :" + str);
            if (str == "true")
            {
                SDKTool.Instance.isFPS = true;
            }
            if (str == "false")
            {
                SDKTool.Instance.isFPS = false;
            }
        }
        /// <summary>
        /// Same string rule, applied to isNetwork.
        /// </summary>
        public void IsNetwork(string str)
        {
            Debug.Log("IsNetwork----> str :" + str);
            if (str == "true")
            {
                SDKTool.Instance.isNetwork = true;
            }
            if (str == "false")
            {
                SDKTool.Instance.isNetwork = false;
            }

        }
    }
}
