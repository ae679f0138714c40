/*
 * Holds the analytics event ids and the status bar dialog handler. OnInit locates the StatusBarDlg
 * instance, caches transforms of its buttons and badges, and shows the task badge when
 * AppData.showRedTask is set. Update pulses the task label and badge colours. OnDlgEvent maps each
 * ButtonType it receives to an UmType id and forwards it to SDKTool.UMStatistics. A few cases also
 * quit the app, load a scene or change the tank display.
 */
using IXTADOR.KTAdSdk;
using System;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/// <summary>
/// Values are sent as ints, so position sets the id: entries before peopleAd number from 0, and
/// inserting a member shifts every later id.
/// </summary>
public enum UmType
{
    //前台统计
    mainSceneFishingBtn,//钓鱼场景左上角按钮
    /// <summary>
    /// mainSceneShow is 1, mainSceneFishingSceneShow 2.
    /// </summary>
    mainSceneShow,//主界面展示
    mainSceneFishingSceneShow,//点击钓鱼界面展示

    mainSceneAdShow,//主界面开始菜单广告点击展示
    mainSceneAdBtn,//主界面开始菜单广告点击按钮

    mainSceneCandyShow,//主界面开始菜单糖果视频广告点击展示
    mainSceneCandyBtn,//主界面开始菜单糖果视频广告点击按钮坦克界面展示
    mainSceneTankShow,//主界面开始菜单坦克界面展示
    mainSceneTankBtn,//主界面开始菜单坦克界面买坦克按钮
    mainSceneTank5Btn,//主界面开始菜单坦克界面免费领坦克按钮
    mainSceneSkinShow,//主界面开始菜单皮肤界面展示
    mainSceneSkinBtn,//主界面开始菜单皮肤界面按钮
    mainSceneSkinTankBtn,//主界面开始菜单皮肤界面 点击坦克按钮
    mainSceneSkinPlayerBtn,//主界面开始菜单皮肤界面 点击角色按钮
    mainSceneSkinTankAdBtn,//主界面开始菜单皮肤界面广告领取
    /// <summary>
    /// Same description as the previous entry but a separate id, 15.
    /// </summary>
    mainSceneSkinWeaponAdBtn,//主界面开始菜单皮肤界面广告领取
    /// <summary>
    /// Id 16.
    /// </summary>
    mainSceneSkinPlayerAdBtn,//主界面开始菜单皮肤界面广告领取

    /// <summary>
    /// Id 17, also reported for mainSceneManagerSkinHidBtn.
    /// </summary>
    mainSceneSkinHidBtn,//主界面开始菜单皮肤界面隐藏按钮

    mainSceneManagerShow, //机场管理系统界面展示
    mainSceneManagerbtn,//机场管理系统界面按钮
    mainSceneManagerdelectbtn,//机场管理系统界面品牌按钮
    mainSceneManagerdelectnewbtn,//机场管理系统界面加钱按钮

    mainSceneManagerSkinShow,//机场管理器中皮肤界面展示
    mainSceneManagerSkinBtn,//机场管理器中皮肤界面展示按钮

    mainSceneManagerCandyShow,//机场管理器中视频加现金界面展示
    mainSceneManagerCandyBtn,//机场管理器中视频加现金按钮

    mainSceneManagerBtnShow,//机场管理器中视频添加界面展示
    mainSceneManagerBtnok,//机场管理器中视频添加界面领取按钮
    mainSceneManagerBtn,//机场管理器中视频添加界面领取按钮关闭按钮/

    mainSceneTaskBtn,//任务界面点击
    mainSceneTaskBtnShow,//任务界面按钮点击展示

    mainSceneTask2Show,//关卡任务
    mainSceneTask3Show,//每日任务

   //活动界面
   mainScenePaiHangBangBtn,//排行榜按钮
   mainSceneActivityBtn,//活动界面
   /// <summary>
   /// mainSceneTanksTechnology is 35 and mainSceneTanksLevel 36.
   /// </summary>
   mainSceneTanksTechnology,//技术树界面
   mainSceneTanksLevel,//战车升级界面

    /// <summary>
    /// loseDlgHomeBtn is 37 and loseDlgReplayBtn 38; no member takes 39 to 61.
    /// </summary>
    loseDlgHomeBtn,
    loseDlgReplayBtn,
    /// <summary>
    /// Fixed at 62, matching the value AdPlayer logs.
    /// </summary>
    peopleAd = 62,
    /// <summary>
    /// 63; the win dialog entries that follow run from 64 to 74.
    /// </summary>
    peopleAdGetBtn,


    winDlgFishingBtn,
    winDlgFishingClick,
    winDlgNextLevelBtn,
    winDlgDisCandyBtn,
    winDlgTripleCandyBtn,
    winDlgLuckyBoxBtn,
    winDlgLuckyBoxAdBtn,
    winDlgLuckyBoxGoldBtn,
    winDlgLuckyBoxCandyBoxGoldBtn,
    winDlgCandyBoxAdBtn,
    /// <summary>
    /// Id 74.
    /// </summary>
    winDlgCandyBoxGoldBtn,
}

public class SDKDlg : IDispatchBehavior
{
    private GameObject dlgObjectGO;
    Transform dlgObject;

    Transform redXian;
    Transform redCircle;

    /// <summary>
    /// Stays false until OnInit has cached the transforms, so Update returns early before then.
    /// </summary>
    bool colorChange;

    /// <summary>
    /// Cached once in OnInit and reused by Update.
    /// </summary>
    Transform paihangbang;
    Transform task;
    Transform activity;


    Transform paihangbangRedCircle;
    Transform taskRedCircle;
    Transform activityRedCircle;

    Transform technology;
    Transform level;
    /// <summary>
    /// Returns false without any lookups if the base initialization fails.
    /// </summary>
    public override bool OnInit(DlgData dlgData)
    {
        if (!base.OnInit(dlgData))
        {
            return false;
        }

        // Repeats the lookup until the StatusBarDlg clone is found.
        while (dlgObjectGO==null)
        {
            dlgObjectGO = GameObject.Find("Canvas/Dlg/StatusBarDlg(Clone)");
        }


        dlgObject = dlgObjectGO.transform;
        // These two feed the colour pulse in Update.
        redXian = dlgObject.Find("task/task/redXian");
        redCircle = dlgObject.Find("task/task/redCircle");
        colorChange = true;

        paihangbang = dlgObject.Find("Paihangbang");
        task = dlgObject.Find("Task");
        activity = dlgObject.Find("Acvitity");


        // Badges for the ranking, task and activity buttons; only the task badge is switched on
        // here.
        paihangbangRedCircle = dlgObject.Find("Paihangbang/redCircle");
        taskRedCircle = dlgObject.Find("Task/task/redCircle");
        task = dlgObject.Find("Task");
        activity = dlgObject.Find("Acvitity");


        activityRedCircle = dlgObject.Find("Acvitity/redCircle");
        // References to the technology and level buttons.
        technology = dlgObject.Find("TanksTechnology");
        level = dlgObject.Find("TanksLevel");
        // The task badge is shown when showRedTask is set.
        if(AppData.Instance.showRedTask)
        {
            taskRedCircle.gameObject.SetActive(true);
        }
        return true;
    }
    private void Update()
    {
        if (!colorChange)
        {
            return;
        }
        // Only runs while the task label is active.
        if (redXian.gameObject.active)
        {
            // Adds 2 * deltaTime to alpha each frame, so it goes from 0 to 1 in about half a
            // second, and adds 230 to red; Color addition is per component.
            redXian.GetComponent<Text>().color = redXian.GetComponent<Text>().color + new Color(230f,0f,0f,Time.deltaTime*2f);
            redCircle.GetComponent<Image>().color = redCircle.GetComponent<Image>().color + new Color(230f, 0f, 0f, Time.deltaTime * 2f);

            // When the label equals (230, 0, 0, 1), both label and badge are set to (134, 0, 0,
            // 1).
            if (redXian.GetComponent<Text>().color== new Color(230f,0,0,1))
            {
                redXian.GetComponent<Text>().color = new Color(134f, 0, 0, 1f);

                redCircle.GetComponent<Image>().color = new Color(134f, 0, 0, 1f);
            }
        }
    }
    /// <summary>
    /// lParam must be a boxed ButtonType; a null or another type throws on the cast. The method
    /// returns false in every case.
    /// </summary>
    public override bool OnDlgEvent(System.Enum eventType, object lParam = null, object rParam = null)
    {
        switch ((ButtonType)lParam)
        {
            case ButtonType.tuichu:
                // Exits the app.
                Application.Quit();
                break;
            case ButtonType.fishingSceneOpen:
               
                // Collects garbage before scene index 1 replaces the current scene.
                GC.Collect();

                SceneManager.LoadScene(1);
                break;
            case ButtonType.fishingSceneShow:
                // These cases only report the event id of the same name, with no event name.
                UMStatistics((int)UmType.mainSceneFishingSceneShow);
                break;
            case ButtonType.mainSceneAdShow:
                UMStatistics((int)UmType.mainSceneAdShow);
                break;
            case ButtonType.mainSceneAdBtn:
                UMStatistics((int)UmType.mainSceneAdBtn);
                break;
            case ButtonType.mainSceneCandyShow:
                UMStatistics((int)UmType.mainSceneCandyShow);
                break;
            case ButtonType.mainSceneCandyBtn:
                UMStatistics((int)UmType.mainSceneCandyBtn);
                break;
            case ButtonType.mainSceneTankShow:
                UMStatistics((int)UmType.mainSceneTankShow);
                break;
            
            case ButtonType.mainSceneTankBtn:
                UMStatistics((int)UmType.mainSceneTankBtn);
                break;
            case ButtonType.mainSceneTank5Btn:
                UMStatistics((int)UmType.mainSceneTank5Btn);
                break;
            case ButtonType.mainSceneSkinShow:
                UMStatistics((int)UmType.mainSceneSkinShow);
                break;
            case ButtonType.mainSceneSkinBtn:
                UMStatistics((int)UmType.mainSceneSkinBtn);
                break;
            case ButtonType.mainSceneSkinTankBtn:
                UMStatistics((int)UmType.mainSceneSkinTankBtn);
                break;
            case ButtonType.mainSceneSkinPlayerBtn:
                UMStatistics((int)UmType.mainSceneSkinPlayerBtn);
                break;
            case ButtonType.mainSceneSkinTankAdBtn:
                UMStatistics((int)UmType.mainSceneSkinTankAdBtn);
                break;
            case ButtonType.mainSceneSkinWeaponAdBtn:
                UMStatistics((int)UmType.mainSceneSkinWeaponAdBtn);
                break;
            case ButtonType.mainSceneSkinPlayerAdBtn:
                UMStatistics((int)UmType.mainSceneSkinPlayerAdBtn);
                break;
            case ButtonType.mainSceneSkinHidBtn:
                UMStatistics((int)UmType.mainSceneSkinHidBtn);
                // Also resets the tank display to type 0.
                MainTanks.Instance.ShowType(0,false);
                break;
            case ButtonType.mainSceneManagerShow:
                UMStatistics((int)UmType.mainSceneManagerShow);
                break;
            case ButtonType.mainSceneManagerbtn:
                UMStatistics((int)UmType.mainSceneManagerbtn);
                break;
            case ButtonType.mainSceneManagerdelectbtn:
                UMStatistics((int)UmType.mainSceneManagerdelectbtn);
                break;
            case ButtonType.mainSceneManagerdelectnewbtn:
                UMStatistics((int)UmType.mainSceneManagerdelectnewbtn);
                break;
            case ButtonType.mainSceneManagerSkinShow:
                UMStatistics((int)UmType.mainSceneManagerSkinShow);
                break;
            case ButtonType.mainSceneManagerSkinBtn:
                UMStatistics((int)UmType.mainSceneManagerSkinBtn);
                break;
            case ButtonType.mainSceneManagerCandyShow:
                UMStatistics((int)UmType.mainSceneManagerCandyShow);
                break;
            case ButtonType.mainSceneManagerCandyBtn:
                UMStatistics((int)UmType.mainSceneManagerCandyBtn);
                break;
            case ButtonType.mainSceneManagerBtnShow:
                UMStatistics((int)UmType.mainSceneManagerBtnShow);
                break;
            case ButtonType.mainSceneManagerBtnok:
                UMStatistics((int)UmType.mainSceneManagerBtnok);
                break;
            case ButtonType.mainSceneManagerBtn:
                UMStatistics((int)UmType.mainSceneManagerBtn);
                break;
            case ButtonType.mainSceneTaskBtn:
                UMStatistics((int)UmType.mainSceneTaskBtn);
                break;
            case ButtonType.mainSceneTaskBtnShow:
                UMStatistics((int)UmType.mainSceneTaskBtnShow);
                break;
            case ButtonType.mainSceneTask2Show:
                UMStatistics((int)UmType.mainSceneTask2Show);
                break;
            case ButtonType.mainSceneTask3Show:
                UMStatistics((int)UmType.mainSceneTask3Show);
                break;
            case ButtonType.mainScenePaiHangBangBtn:
                UMStatistics((int)UmType.mainScenePaiHangBangBtn);
                break;
            case ButtonType.mainSceneActivityBtn:
                UMStatistics((int)UmType.mainSceneActivityBtn);
                break;
            case ButtonType.mainSceneTanksTechnology:
                UMStatistics((int)UmType.mainSceneTanksTechnology);
                break;
            case ButtonType.mainSceneTanksLevel:
                UMStatistics((int)UmType.mainSceneTanksLevel);
                break;
            // Reports the same id as mainSceneSkinHidBtn but shows tank type 1.
            case ButtonType.mainSceneManagerSkinHidBtn:
                UMStatistics((int)UmType.mainSceneSkinHidBtn);
                MainTanks.Instance.ShowType(1, false);
                break;
            // From here on each report also carries an event name.
            case ButtonType.peopleAd:
                UMStatistics((int)UmType.peopleAd, "广告获得皮肤界面");
                break;
            case ButtonType.peopleAdGetBtn:
                UMStatistics((int)UmType.peopleAdGetBtn, "广告获得皮肤界面广告获得");
                break;
            // Button names differ here: winDlgFishingOpen reports winDlgFishingBtn.
            case ButtonType.winDlgFishingOpen:
                UMStatistics((int)UmType.winDlgFishingBtn, "胜利界面前往钓鱼");
                break;
            case ButtonType.winDlgFishingClick:
                UMStatistics((int)UmType.winDlgFishingClick, "胜利界面钓鱼点击");
                break;
            // winDlgToMainScene reports winDlgNextLevelBtn.
            case ButtonType.winDlgToMainScene:
                UMStatistics((int)UmType.winDlgNextLevelBtn, "胜利界面下一关");
                break;
            case ButtonType.winDlgDisCandyBtn:
                UMStatistics((int)UmType.winDlgDisCandyBtn, "胜利界面收下糖果");
                break;
            case ButtonType.winDlgTripleCandyBtn:
                UMStatistics((int)UmType.winDlgTripleCandyBtn, "胜利界面视频增加糖果");
                break;
            case ButtonType.winDlgLuckyBoxBtn:
                UMStatistics((int)UmType.winDlgLuckyBoxBtn, "胜利界面幸运盒界面");
                break;
            case ButtonType.winDlgLuckyBoxAdBtn:
                UMStatistics((int)UmType.winDlgLuckyBoxAdBtn, "胜利界面幸运盒界面广告按钮");
                break;
            case ButtonType.winDlgLuckyBoxGoldBtn:
                UMStatistics((int)UmType.winDlgLuckyBoxGoldBtn, "胜利界面幸运盒界面分数按钮");
                break;
            case ButtonType.winDlgLuckyBoxCandyBoxGoldBtn:
                UMStatistics((int)UmType.winDlgLuckyBoxCandyBoxGoldBtn, "胜利界面幸运盒界面二选一分数按钮");
                break;
            case ButtonType.winDlgCandyBoxAdBtn:
                UMStatistics((int)UmType.winDlgCandyBoxAdBtn, "胜利界面糖果包界面广告按钮");
                break;
            case ButtonType.winDlgCandyBoxGoldBtn:
                UMStatistics((int)UmType.winDlgCandyBoxGoldBtn, "胜利界面糖果包界面分数按钮");
                break;
            // Unlisted buttons are ignored.
            default:
                break;
        }

        return false;
    }

    /// <summary>
    /// Any other name falls through with no action.
    /// </summary>
    private void OnBtnClicked(GameObject obj)
    {
        switch (obj.name)
        {
            case "OpenBtn":
                break;

        }
    }

    /// <summary>
    /// 友盟统计
    /// type 统计列表id
    /// </summary>
    void UMStatistics(int type, string eventName ="")
    {
        // Forwards the integer id and optional event name, which defaults to empty.
        SDKTool.Instance.UMStatistics(type, eventName);
    }


}
