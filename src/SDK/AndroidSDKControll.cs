/*
 * Forwards game requests for ads, payments, login, sharing, analytics events, store jumps,
 * vibration and status queries to static methods of one Android Java class through Unity's
 * AndroidJavaClass. One instance is created on first use and reached through Ins. Init must run
 * first: every method checks the Java class handle, and while it is null it logs and returns
 * without calling Java. Callbacks passed in are not kept here but written into fields of the
 * shared SDKTool instance. The yes/no status queries also store each answer there, so SDKTool
 * holds the last known value whenever the Java side cannot be asked.
 */
using System;
using UnityEngine;

namespace SDK
{
    /// <summary>
    /// 安卓控制类
    /// </summary>
    class AndroidSDKControll
    {
        /// <summary>
        /// Backing field for Ins; stays null until the first read of Ins creates the instance.
        /// </summary>
        private static AndroidSDKControll ins = null;

        /// <summary>
        /// Handle to the Java class, set only by Init; while it is null every bridge method below
        /// takes its early-return branch.
        /// </summary>
        private AndroidJavaClass jc;

        /// <summary>
        /// Creates the instance on first access and returns the same object afterwards; this is the
        /// only place the class constructs itself.
        /// </summary>
        public static AndroidSDKControll Ins
        {
            get
            {
                if (ins == null)
                {
                    ins = new AndroidSDKControll();
                }
                return ins;
            }
        }
        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            Debug.Log("初始化安卓sdk....");
            // Every later CallStatic finds a static Java method of this class by name and argument
            // types, so each method string below has to match the Java side exactly, including
            // case such as uMStatistics.
            jc = new AndroidJavaClass("com.cloud.sdk.controls.SDKController");
        }

        /// <summary>
        /// 展示广告
        /// </summary>
        /// <param name="type">Type</param>
        /// <param name="adid">广告id 传空就是聚合 传 adv就是聚合 后台需要</param>
        /// <param name="sceneType">Scene type.</param>
        /// <param name="ac">Ac.</param>
        public void ShowAd(string type, string adid, string sceneType, Action ac = null)
        {
            Debug.Log("ShowAd----> type :" + type + "  adid :" + adid + "  sceneType :" + sceneType);
            // Without Init the request is only logged, and no callback is stored either, because
            // this check comes first.
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }


            // A null ac leaves whatever callback an earlier call stored in SDKTool untouched, and
            // a non-null one replaces it, so only the most recent ad callback is held.
            if (ac != null)
            {
                Debug.Log("添加回调....");
                SDKTool.Instance.adCallback = ac;
            }
            // Three string arguments select the three-parameter Java showAd.
            jc.CallStatic("showAd", type, adid, sceneType);
        }

        /// <summary>
        /// Same as the overload above but without a scene type, so the two-argument Java showAd is
        /// called; the callback rule is the same.
        /// </summary>
        public void ShowAd(string type, string adid, Action ac = null)
        {
            Debug.Log("ShowAd----> type :" + type + "  adid :" + adid);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }


            if (ac != null)
            {
                Debug.Log("添加回调....");
                SDKTool.Instance.adCallback = ac;
            }
            // Two arguments here, so the Java side needs a showAd taking exactly two strings.
            jc.CallStatic("showAd", type, adid);
        }

        /// <summary>
        /// 隐藏广告
        /// </summary>
        /// <param name="type">Type.</param>
        /// <param name="sceneType">Scene type.</param>
        public void HideAd(string type, string sceneType)
        {
            Debug.Log("HideAd----> type :" + type + "  sceneType" + sceneType);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }

            // Passes type and scene type but no callback; nothing is stored in SDKTool for hiding.
            jc.CallStatic("hideAd", type, sceneType);
        }



        /// <summary>
        /// 应用内支付
        /// </summary>
        /// <param name="type">购买类型</param>
        /// <param name="id">道具id</param>
        /// <param name="ac">成功后回调</param>
        public void Pay(string type, int id, Action ac = null)
        {
            Debug.Log("Pay----> type :" + type + "  id :" + id);

            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }

            // The Java pay call sits inside this branch, so calling Pay without a callback sends
            // nothing to Java and only logs the request.
            if (ac != null)
            {
                Debug.Log("添加回调....");
                // Replaces any earlier pay callback; only one purchase callback is held at a time.
                SDKTool.Instance.payCallback = ac;

                // The item id goes across as an int argument.
                jc.CallStatic("pay", type, id);
            }

        }

        /// <summary>
        /// 发送订单起效命令给服务器（内部调用）
        /// </summary>
        /// <param name="ac">Ac.</param>
        public void GetOrderDetail(Action<bool> ac = null)
        {
            Debug.Log("GetOrderDetail---->");
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }

            // As with Pay, a null ac means no Java call at all, since getOrderDetail is only
            // invoked after the Action<bool> is stored in SDKTool.
            if (ac != null)
            {
                Debug.Log("添加回调....");
                SDKTool.Instance.orderDetaiCallback = ac;
                jc.CallStatic("getOrderDetail");

            }
        }

        /// <summary>
        /// 外部接口断线续购
        /// </summary>
        /// <param name="redeemCode">Redeem code.</param>
        public void RedeemCode(string redeemCode, Action ac = null)
        {
            Debug.Log("RedeemCode---->:" + redeemCode);

            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }

            // The redeem code reaches Java only when a callback is supplied; with ac null this
            // method only logs.
            if (ac != null)
            {
                Debug.Log("添加回调....");
                SDKTool.Instance.redeemCodeCallback = ac;
                jc.CallStatic("redeemCode", redeemCode);
            }
        }

        /// <summary>
        /// 登录
        /// </summary>
        /// <param name="type">Type.</param>
        public void Login(string type)
        {
            Debug.Log("Login----> type :" + type);

            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // Nothing is stored in SDKTool here, so no login callback is registered by this
            // method.
            jc.CallStatic("login", type);

        }

        //************返回值方法********************


        /// <summary>
        /// 是否为CDKEY
        /// </summary>
        /// <returns><c>true</c>, if CDKE ybool was ised, <c>false</c> otherwise.</returns>
        public bool IsCDKEYBool()
        {
            Debug.Log("CDKEYBool---->");

            // Falls back to false before Init, which a caller cannot tell apart from a real false
            // answer from Java.
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return false;
            }

            // Synchronous call; the C# name IsCDKEYBool maps to the Java name CDKEYBool.
            return jc.CallStatic<bool>("CDKEYBool");
        }

        /// <summary>
        /// 拿到订单信息,模拟购买
        /// </summary>
        /// <returns><c>true</c>, if pay was ised, <c>false</c> otherwise.</returns>
        public bool IsPay()
        {
            Debug.Log("IsPay---->");

            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return false;
            }

            // Returns the Java isPay result directly without caching it in SDKTool, unlike the Is
            // queries further down.
            return jc.CallStatic<bool>("isPay");
        }

        /// <summary>
        /// 登录退出(暂时用不着 需求没有)
        /// </summary>
        /// <param name="type">Type.</param>
        public void LoginOut(string type)
        {
            Debug.Log("LoginOut----> type :" + type);

            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }

            // Passes type through unchanged; no callback or state is involved.
            jc.CallStatic("loginOut", type);
        }

        /// <summary>
        /// 分享
        /// </summary>
        /// <param name="type">Type.</param>
        public void Share(string type, Action ac = null)
        {
            Debug.Log("Share----> type :" + type);

            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }

            // Unlike Pay, the Java share call below runs whether or not a callback was given; a
            // null ac only keeps the earlier shareCallback.
            if (ac != null)
            {
                Debug.Log("添加回调....");
                SDKTool.Instance.shareCallback = ac;

            }
            jc.CallStatic("share", type);
        }

        /// <summary>
        /// 邀请好友
        /// </summary>
        /// <param name="type">Type.</param>
        /// <param name="ac">Ac.</param>
        public void InvitationFriend(string type, Action ac)
        {
            Debug.Log("InvitationFriend----> type :" + type);

            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }

            // ac has no default here, but null is still accepted and leaves the previous
            // invitation callback in place before the Java call.
            if (ac != null)
            {
                Debug.Log("添加回调....");
                SDKTool.Instance.invitationFriendCallback = ac;

            }

            jc.CallStatic("invitationFriend", type);

        }

        /// <summary>
        /// Sends an event id and a scene string to the Java uMStatistics method; the Java name
        /// starts with a lower-case u.
        /// </summary>
        public void UMStatistics(int id, string scene)
        {
            Debug.Log("UMStatistics----> id :" + id +"  scene :"+scene);

            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            jc.CallStatic("uMStatistics", id,scene);
        }
        /// <summary>
        /// 开始关卡统计 友盟
        /// </summary>
        /// <param name="level">Level.</param>
        public void UMStartLevel(string level)
        {
            Debug.Log("uMStartLevel----> level :" + level);

            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // The level is sent as a string here, while UMPlayerLevel below sends an int.
            jc.CallStatic("uMStartLevel", level);

        }

        /// <summary>
        /// 完成关卡统计
        /// </summary>
        /// <param name="level">Level.</param>
        public void UMPlayerLevel(int level)
        {
            Debug.Log("UMPlayerLevel----> level :" + level);

            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // Int argument, so the Java uMPlayerLevel must take an int.
            jc.CallStatic("uMPlayerLevel", level);
        }

        /// <summary>
        /// 隐私协议
        /// </summary>
        /// <returns><c>true</c>, if privacy was ised, <c>false</c> otherwise.</returns>
        public string Privacy()
        {
            Debug.Log("Privacy---->");

            // Returns the string "-1" instead of null when Init has not run, so callers can check
            // for that marker.
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return "-1";
            }

            // The Java result is passed straight through with no caching.
            return jc.CallStatic<string>("privacy");
        }

        /// <summary>
        /// Firebase统计
        /// </summary>
        /// <param name="id">Identifier.</param>
        public void FirebaseStatistics(int id, string selectLevel, string fireLevel, string speedLevel, string coinNumber)
        {
            // Only id is logged; the four string arguments are sent but not written to the log.
            Debug.Log("FirebaseStatistics----> id :" + id);

            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // Five arguments in this order: id, selectLevel, fireLevel, speedLevel, coinNumber;
            // the Java signature must match.
            jc.CallStatic("firebaseStatistics", id, selectLevel, fireLevel, speedLevel, coinNumber);
        }

        /// <summary>
        /// Fs the B statistics.
        /// </summary>
        /// <param name="id">Identifier.</param>
        public void FBStatistics(int id, string selectLevel, string fireLevel, string speedLevel, string coinNumber)
        {
            Debug.Log("fBStatistics----> id :" + id);

            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // Same argument list and order as FirebaseStatistics, sent to the Java fBStatistics
            // method instead.
            jc.CallStatic("fBStatistics", id, selectLevel, fireLevel, speedLevel, coinNumber);
        }

        /// <summary>
        /// thinking 相关统计
        /// </summary>
        /// <param name="str">String.</param>
        public void TrackStatistics(string str)
        {
            Debug.Log("TrackStatistics----> str :" + str);

            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // The whole event is sent as one string; any structure inside it is up to the caller
            // and the Java side.
            jc.CallStatic("trackStatistics", str);
        }

        /// <summary>
        /// adjust
        /// </summary>
        /// <param name="id">Identifier.</param>
        public void AdjustStatistics(string id)
        {
            Debug.Log("AdjustStatistics----> id :" + id);

            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // id is a string here, unlike the int ids of the statistics methods above.
            jc.CallStatic("adjustStatistics", id);
        }

        /// <summary>
        /// 退出游戏
        /// </summary>
        public void Exit()
        {
            Debug.Log("Exit---->");

            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // The C# Exit maps to the Java doExit; its state can be read afterwards through
            // IsExit.
            jc.CallStatic("doExit");
        }

        /// <summary>
        /// 是否已经退出
        /// </summary>
        /// <returns><c>true</c>, if exit was ised, <c>false</c> otherwise.</returns>
        public bool IsExit()
        {
            // Before Init the last value stored in SDKTool.isExit is returned instead of false, so
            // a value set there earlier still counts.
            if (jc == null)
            {
                Debug.Log("控制器为空....");

                return SDKTool.Instance.isExit;
            }


            // Each call refreshes the cached flag in SDKTool, so reading SDKTool.Instance.isExit
            // afterwards gives this answer without another Java call.
            SDKTool.Instance.isExit = jc.CallStatic<bool>("isExit");

            Debug.Log("IsExit---->" + SDKTool.Instance.isExit);
            return SDKTool.Instance.isExit;
        }

        /// <summary>
        /// 聚合是否有banner
        /// </summary>
        /// <returns><c>true</c>, if banner was ised, <c>false</c> otherwise.</returns>
        public bool IsBanner()
        {
            // Same query-and-cache pattern as IsExit: before Init the stored SDKTool.isBanner is
            // returned unchanged.
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return SDKTool.Instance.isBanner;
            }

            // A successful query overwrites the cached flag; a true written here stays in
            // SDKTool.isBanner until a later successful call changes it.
            SDKTool.Instance.isBanner = jc.CallStatic<bool>("isBanner");

            Debug.Log("IsBanner---->" + SDKTool.Instance.isBanner);
            return SDKTool.Instance.isBanner;
        }

        /// <summary>
        /// 聚合是否有插屏
        /// </summary>
        /// <returns><c>true</c>, if interstitial was ised, <c>false</c> otherwise.</returns>
        public bool IsInterstitial()
        {
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return SDKTool.Instance.isInterstitial;
            }

            // Query-and-cache again, stored in SDKTool.isInterstitial.
            SDKTool.Instance.isInterstitial = jc.CallStatic<bool>("isInterstitial");

            Debug.Log("IsInterstitial---->" + SDKTool.Instance.isInterstitial);
            return SDKTool.Instance.isInterstitial;
        }

        /// <summary>
        /// 聚合是否有视频
        /// </summary>
        /// <returns><c>true</c>, if video was ised, <c>false</c> otherwise.</returns>
        public bool IsVideo()
        {
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return SDKTool.Instance.isVideo;
            }

            SDKTool.Instance.isVideo = jc.CallStatic<bool>("isVideo");

            Debug.Log("IsVideo---->" + SDKTool.Instance.isVideo);
            return SDKTool.Instance.isVideo;
        }
        /// <summary>
        /// 聚合是否有插屏视频
        /// </summary>
        /// <returns><c>true</c>, if screen vide was ised, <c>false</c> otherwise.</returns>
        public bool IsScreenVide()
        {
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return SDKTool.Instance.isScreenVide;
            }

            // The C# name and the SDKTool field end in Vide, but the Java method called is
            // isScreenVideo.
            SDKTool.Instance.isScreenVide = jc.CallStatic<bool>("isScreenVideo");

            Debug.Log("IsScreenVide---->" + SDKTool.Instance.isScreenVide);
            return SDKTool.Instance.isScreenVide;
        }

        /// <summary>
        /// appfreek是否加载完
        /// </summary>
        /// <returns><c>true</c>, if FPS was ised, <c>false</c> otherwise.</returns>
        public bool IsFPS()
        {
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return SDKTool.Instance.isFPS;
            }

            // Cached in SDKTool.isFPS like the other availability flags.
            SDKTool.Instance.isFPS = jc.CallStatic<bool>("isFPS");

            Debug.Log("IsFPS---->" + SDKTool.Instance.isFPS);
            return SDKTool.Instance.isFPS;
        }

        /// <summary>
        /// 网络状态
        /// </summary>
        /// <returns><c>true</c>, if network was ised, <c>false</c> otherwise.</returns>
        public bool IsNetwork()
        {
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return SDKTool.Instance.isNetwork;
            }

            // The Java method here is getIsNetwork, not isNetwork; the answer is cached in
            // SDKTool.isNetwork.
            SDKTool.Instance.isNetwork = jc.CallStatic<bool>("getIsNetwork");

            Debug.Log("IsNetwork---->" + SDKTool.Instance.isNetwork);
            return SDKTool.Instance.isNetwork;
        }

        /// <summary>
        /// 跳转商店
        /// </summary>
        /// <param name="type">Type.</param>
        public void JumpShop(string type)
        {
            Debug.Log("JumpShop----> type:" + type);

            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // type is forwarded unchanged to jumpShop.
            jc.CallStatic("jumpShop", type);
        }

        /// <summary>
        /// 跳转游戏 需要是联运包
        /// </summary>
        public void JumpApk()
        {
            Debug.Log("JumpApk---->");
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // Takes no arguments and gets nothing back from Java.
            jc.CallStatic("jumpApk");
        }

        /// <summary>
        /// 震动
        /// </summary>
        /// <param name="time">Time.</param>
        /// <param name="isVibrations">If set to <c>true</c> is vibrations.</param>
        public void Vibrations(int time, bool isVibrations)
        {
            Debug.Log("Vibrations---->");

            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }

            // Duration and the on/off flag go to the Java getVibrations method; the unit of time
            // is whatever that method expects.
            jc.CallStatic("getVibrations", time, isVibrations);
        }

        /// <summary>
        /// 获得当前版本号
        /// </summary>
        public void GetAppVersion()
        {
            // Before Init the version text is left as it was.
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }

            // Instead of returning the version, the Java string is written into
            // SDKTool.Instance.version.text, so SDKTool.Instance.version must be set before this
            // runs.
            SDKTool.Instance.version.text = jc.CallStatic<string>("getAppVersion");

            Debug.Log("GetAppVersion---->" + SDKTool.Instance.version.text);
        }
    }
}
