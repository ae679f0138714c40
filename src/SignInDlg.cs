/*
 * Runs the daily sign-in panel, reading and writing the shared AppData.Instance state. Refresh
 * paints the main layer's coin and diamond text, swaps the claim and claimed buttons by
 * nowDayHave, and marks each day item as past, current or future against yesDay. A claim through
 * OkBtn or AdBtn picks addNum from yesDay and starts a UIAnimPool effect with AddDiamonds as its
 * callback. It then sets the claimed flag through AddDiamonds and may unlock a character through
 * AddPlayer; the ad path does this only when the video callback runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SignInDlg : BaseDlg
{
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened SignInDlg.
    /// </summary>
    public static SignInDlg _instance;

    private double num = 20; //总收益
    [Header("每天的Item")]
    public List<DayItem> dayItemList; //每天的Item
    [Header("可以领取")]
    public GameObject haveBtn;
    [Header("不可以领取")]
    public GameObject noBtn;
    [Header("金币总数")]
    public Text coinCount;
    [Header("钻石总数")]
    public Text diamondsCount;
    [Header("头顶钻石图标")]
    public GameObject diamondsObj;
    /// <summary>
    /// Value handed to UIAnimPool.Create on a claim, picked from yesDay; OkBtn passes it as is and
    /// AdBtn passes five times it, so on day index 3 they pass 40 and 200.
    /// </summary>
    private int addNum;

    public Animation anim;

    private void Awake()
    {
        _instance = this;
    }

    public override void OnShow(object obj)
    {
        base.OnShow(obj);
        // Repaints on every show so the buttons and day markers reflect the current AppData
        // values.
        Refresh();
    }

    private void Update()
    {

    }

    public void OnBtnListener(GameObject btn)
    {
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.UIBtn, false);
        switch (btn.name)
        {
            case "OkBtn":
                SDKTool.Instance.UMStatistics(17, "签到直接领取");
                // Day index 1 rewards a character, so it skips the flying effect and goes straight
                // to the claimed flag and the unlock.
                if (AppData.Instance.yesDay == 1)
                {
                    AddDiamonds();
                    AddPlayer();
                    return;
                }

                // Maps yesDay to addNum: 0 gives 20, 2 gives 30, 3 gives 40, and 4 to 7 give 50.
                // Any other value leaves addNum at whatever an earlier press set.
                if (AppData.Instance.yesDay == 0)
                {
                    addNum = 20;
                }
                if (AppData.Instance.yesDay == 2)
                {
                    addNum = 30;
                }
                if (AppData.Instance.yesDay == 3)
                {
                    addNum = 40;
                }
                if (AppData.Instance.yesDay == 4 || AppData.Instance.yesDay == 5 || AppData.Instance.yesDay == 6 || AppData.Instance.yesDay == 7)
                {
                    addNum = 50;
                }
                // Indexes dayItemList by yesDay, so the list must hold more entries than yesDay.
                // AddDiamonds is both the effect's callback and called right after, so the claimed
                // state shows at once.
                UIAnimPool._instance.Create(0, dayItemList[AppData.Instance.yesDay].transform.position, MainLayer.Instance.diamondsImg, 10, addNum, AddDiamonds, true);
                AddDiamonds();
                AddPlayer();
                break;
            case "AdBtn":
                SDKTool.Instance.UMStatistics(18, "签到双倍领取");
                // On day index 1 this branch skips the ad and unlocks character 12 as OkBtn does.
                if (AppData.Instance.yesDay == 1)
                {
                    Debug.Log(111);
                    AddDiamonds();
                    AddPlayer();
                    return;
                }
                if (AppData.Instance.yesDay == 0)
                {
                    addNum = 20;
                }
                if (AppData.Instance.yesDay == 2)
                {
                    addNum = 30;
                }
                if (AppData.Instance.yesDay == 3)
                {
                    addNum = 40;
                }
                if (AppData.Instance.yesDay == 4 || AppData.Instance.yesDay == 5 || AppData.Instance.yesDay == 6 || AppData.Instance.yesDay == 7)
                {
                    addNum = 50;
                }
                // The reward, the claimed flag and the day's character are set only inside the
                // ad-completion callback.
                SDKTool.Instance.ShowAd(AdType.Video.ToString(), "400005", () =>
                {
                    // Unlike OkBtn, the effect targets this dialog's own diamond icon rather than
                    // the main layer's.
                    UIAnimPool._instance.Create(0, dayItemList[AppData.Instance.yesDay].transform.position, diamondsObj, 10, addNum*5, AddDiamonds, true);
                    AddDiamonds();
                    AddPlayer();
                });

                break;
            case "HideBtn":
                anim.Play("TankShopDlg_Exit");
                // The dialog is removed only after the exit clip ends, as tracked by the
                // AnimListener coroutine.
                StartCoroutine(MonoSingleton<UIMgr>.Instance.AnimListener(anim, "TankShopDlg_Exit", delegate {
                    MonoSingleton<UIMgr>.Instance.DelDlg(Enums.DlgId.SignInDlg, false);
                }));
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// Sets only the claimed flag and repaints; no currency value changes here.
    /// </summary>
    public void AddDiamonds() {
        AppData.Instance.nowDayHave = true;
        Refresh();
    }
    /// <summary>
    /// 刷新
    /// </summary>
    public void Refresh() {
        MainLayer.Instance.coinCount.text = MonoSingleton<UIMgr>.Instance.SetNumGUI(AppData.Instance.coinCount);
        MainLayer.Instance.diamondsCount.text = MonoSingleton<UIMgr>.Instance.SetNumGUI(AppData.Instance.diamonds);
        if (AppData.Instance.nowDayHave == true)
        {
            haveBtn.SetActive(false);
            noBtn.SetActive(true);
        }
        else
        {
            haveBtn.SetActive(true);
            noBtn.SetActive(false);
        }
        // For yesDay 2 with nowDayHave false, items 0 and 1 show alreadyBG, item 2 shows nowBG,
        // and items 3 onward show neither.
        for (int i = 0; i < dayItemList.Count; i++)
        {
            if (i < AppData.Instance.yesDay)
            {
                dayItemList[i].nowBG.SetActive(false);
                dayItemList[i].alreadyBG.SetActive(true);
            }
            else if (i == AppData.Instance.yesDay)
            {
                if (AppData.Instance.nowDayHave == true)
                {
                    dayItemList[i].nowBG.SetActive(false);
                    dayItemList[i].alreadyBG.SetActive(true);
                }
                else {
                    dayItemList[i].nowBG.SetActive(true);
                    dayItemList[i].alreadyBG.SetActive(false);
                }
            }
            else
            {
                dayItemList[i].nowBG.SetActive(false);
                dayItemList[i].alreadyBG.SetActive(false);
            }

        }
    }



    /// <summary>
    /// Unlocks character 12 on day index 1 and character 13 on day index 6, marking it owned,
    /// making it peopleId and saving. Other days do nothing, and peopleOk needs at least 14
    /// entries.
    /// </summary>
    private void AddPlayer()
    {
        if (AppData.Instance.yesDay == 1)
        {
            SDKTool.Instance.UMStatistics(54, "角色12解锁");
            AppData.Instance.peopleId = 12;
            AppData.Instance.peopleOk[12] = true;
            AppData.Instance.SaveData();
        }
        if (AppData.Instance.yesDay == 6)
        {
            SDKTool.Instance.UMStatistics(55, "角色13解锁");
            AppData.Instance.peopleId = 13;
            AppData.Instance.peopleOk[13] = true;
            AppData.Instance.SaveData();
        }
    }
}
