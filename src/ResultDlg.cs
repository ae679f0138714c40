/*
 * Shows the end-of-level result panel. On enable it reads the level just played and the pass flag,
 * advances the stored level on a pass, and lays out a five-slot level strip and a progress bar
 * whose target slot Update grows toward each frame. A pass plays a slide-and-scale tween that
 * enables the claim buttons. A loss shows a random tip and either a return button or an ad unlock
 * offer whose return button appears after a frame-counted delay. Button clicks arrive through
 * OnBtnListener; claims start flying-icon animations and end in the Add coroutine, which waits two
 * seconds, refreshes totals and hides this dialog.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ResultDlg : BaseDlg
{
    /// <summary>
    /// Set in Awake, so it refers to the most recently woken instance.
    /// </summary>
    public static ResultDlg _instance;
    [Header("结算界面金币数量显示")]
    public Text coinNum;
    [Header("结算界面钻石数量显示")]
    public Text diamondNum;
    [Header("钻石增加动画")]
    public Animation addDiamond;
    [Header("领取按钮")]
    public Button GetBtn;
    [Header("双倍领取")]
    public Button DoubleBtn;
    [Header("失败时显示返回按钮")]
    public Button ReturnBtn;
    [Header("挑战胜利")]
    public GameObject Win;
    [Header("挑战失败")]
    public GameObject Lose;
    [Header("当前关卡显示")]
    public Text currentPoint;
    [Header("关卡显示父节点")]
    public Transform _Lv_pos;
    [Header("关卡显示")]
    public List<GameObject> Lv_shows;
    [Header("关卡数字显示")]
    public List<Text> Lv_T;
    [Header("显示的假关卡")]
    public int _Lv = 1;
    [Header("当前关卡----真关卡")]
    public int r_Lv = 1;
    [Header("当前为第一关时隐藏箭头")]
    public GameObject image_1;
    public GameObject uiBombAnim;
    [Header("钻石")]
    public GameObject addDiamondsInfo;
    [Header("当前获取到是钻石")]
    public Text addDiamondNum;
    [Header("当前获得的金币信息")]
    public GameObject addCoinInfo;
    [Header("当前获取到是金币")]
    public Text addCoinNum;
    [Header("头顶的图标")]
    public List<GameObject> topIconList;
    /// <summary>
    /// Bar fill per slot of the level strip; OnEnable reads indices 0 to 5, so at least six entries
    /// are needed.
    /// </summary>
    [Header("进度条位置")]
    public List<float> fillAmount;
    [Header("进度条")]
    public Image barObj;
    [Header("显示的关卡ID")]
    public List<Text> lvIdList;
    [Header("开始增长")]
    public bool goAdd = false;
    [Header("增长速度")]
    float addSpeed = 0.000001f;
    float step = 0.0f;
    /// <summary>
    /// Index into fillAmount that the bar grows toward.
    /// </summary>
    int index2 = 0;
    [Header("标记点")]
    public Transform biaoDian;
    /// <summary>
    /// Divisor that turns bar fill into the marker's local x; set in OnEnable.
    /// </summary>
    private float _num;
    [Header("展示角色")]
    public GameObject showPlayer;
    [Header("解锁后")]
    public GameObject ok;
    [Header("视频解锁角色")]
    public GameObject adPlayerBtn;
    /// <summary>
    /// While true, Update counts frames in time until the return button may appear.
    /// </summary>
    bool shibaiGo = false;
    int time = 0;
    [Header("下一关文本")]
    public GameObject nextText;
    [Header("失败时候的提示")]
    public Text loseTip;
    /// <summary>
    /// One entry is picked at random as the loss tip.
    /// </summary>
    List<string> tipList = new List<string>() { "TIP:大炮等级越高，打BOSS更轻松!", "TIP:哇塞！越高级的大炮，越猛!", "TIP:合成的大炮等级越高，火力、射击距离更强!" };
    [Header("boss模型")]
    public List<GameObject> bossList;
    string levelName = string.Empty;
    private int nowLv = 0;
    private int center = 0;
    private int left = 0;
    private int right = 0;
    private int _leftLv = 0;
    private int _rightLv = 0;
    /// <summary>
    /// The five level numbers shown under the bar, rewritten in OnEnable; lvIdList needs at least
    /// as many Text entries.
    /// </summary>
    public List<int> showNum = new List<int>() { 1, 2, 3, 4, 5 };

    /// <summary>
    /// Set when a diamond animation starts during a claim; reset on each enable.
    /// </summary>
    bool huidiao = false;
    static System.Action gl;
    private void Awake()
    {
        _instance = this;
    }

    private void OnEnable()
    {

        // Runs every time the dialog is shown. nowLv is read before levelId is incremented, so it
        // is the level just played. The pass flag then drives the strip layout, reward labels and
        // which buttons appear.
        RunDlg._instance.playerDieBoss = false;
        MonoSingleton<Attribute>.Instance.AttributeRefresh(AppData.Instance.curTank);
        if (MonoSingleton<UIMgr>.Instance.playAd)
        {
            //广告复活成功
            SDKTool.Instance.UMStatistics(59, "广告复活成功");
            SDKTool.Instance.ShowAd(AdType.Video.ToString(), "400014", () => { });
        }
        MonoSingleton<UIMgr>.Instance.playAd = false;
        MonoSingleton<Player>.Instance.baohuzhao.SetActive(false);
        MonoSingleton<Player>.Instance.wudi = false;
        index2 = 0;
        nextText.SetActive(true);
        ReturnBtn.enabled = true;
        shibaiGo = false;
        time = 0;
        adPlayerBtn.SetActive(false);
        ok.SetActive(false);
        // With this divisor a fill of 0.028 puts the marker at x 0, and each further 0.1 of fill
        // moves it about 120 units.
        _num = 0.00083333335f;
        goAdd = false;
        nowLv = AppData.Instance.levelId + 1;
        _leftLv = nowLv;
        _rightLv = nowLv;
        // center is the finished level's slot in its group of five: for nowLv 7, 7 % 5 - 1 = 1, so
        // index2 = 1, right = 3 and left = 1. left always equals center. For a multiple of five
        // center is -1, which is why those cases take their own branches.
        center = nowLv % 5 - 1;
        index2 = center;
        right = 4 - center;
        left = 4 - right;
        if (MonoSingleton<Player>.Instance.isPass)
        {
            //更新612关
            if (nowLv % 5 == 0)
            {
                barObj.fillAmount = fillAmount[5];
                // Zero sends AddFillAmount toward fillAmount[0], which the bar is already above, so
                // it snaps back down on the first frame.
                index2 = 0;
                for (int i = 0; i < 5; i++)
                {
                    _leftLv++;
                    showNum[i] = _leftLv;
                }
                if (MonoSingleton<Player>.Instance.isPass)
                {
                    // The stored level advances after nowLv was computed, so later reads of
                    // showLevel and levelId in this method see the next level.
                    AppData.Instance.showLevel += 1;
                    AppData.Instance.levelId += 1;
                }
            }
            else
            {
                if (MonoSingleton<Player>.Instance.isPass)
                {
                    AppData.Instance.showLevel += 1;
                    AppData.Instance.levelId += 1;
                }
                // The bar starts at the finished level's slot and index2 moves one slot on, so
                // AddFillAmount grows it into the next level. For nowLv 7 the strip reads 6 to 10
                // and the bar grows from fillAmount[1] to fillAmount[2].
                barObj.fillAmount = fillAmount[index2];
                index2 += 1;
                showNum[center] = nowLv;
                for (int i = left - 1; i >= 0; i--)
                {
                    _leftLv--;
                    showNum[i] = _leftLv;
                }
                for (int i = left + 1; i < 5; i++)
                {
                    _rightLv++;
                    showNum[i] = _rightLv;
                }
            }


        }
        else
        {
            // On a loss at a multiple of five the finished level sits in the last slot: nowLv 10
            // fills slots 4 down to 0 with 10 down to 6, and the bar stays at fillAmount[4].
            if (nowLv % 5 == 0)
            {
                barObj.fillAmount = fillAmount[4];
                for (int i = 4; i >= 0; i--)
                {
                    showNum[i] = _leftLv;
                    _leftLv--;
                }
            }
            else
            {
                // Same layout as a passed level, but index2 is not advanced and goAdd stays false,
                // so the bar rests at the finished level's slot.
                barObj.fillAmount = fillAmount[index2];
                showNum[center] = nowLv;
                for (int i = left - 1; i >= 0; i--)
                {
                    _leftLv--;
                    showNum[i] = _leftLv;
                }
                for (int i = left + 1; i < 5; i++)
                {
                    _rightLv++;
                    showNum[i] = _rightLv;
                }
            }
        }
        // The last shown level picks the model: a multiple of ten shows bossList[1], any other
        // shows bossList[0].
        if (showNum[4] % 10 == 0)
        {
            bossList[0].SetActive(false);
            bossList[1].SetActive(true);
        }
        else
        {
            bossList[0].SetActive(true);
            bossList[1].SetActive(false);
        }
        for (int i = 0; i < showNum.Count; i++)
        {
            lvIdList[i].text = showNum[i].ToString();
        }
        if (MonoSingleton<Player>.Instance.isPass)
        {
            //成功指标
            SDKTool.Instance.UMStatistics(60, "通关成功界面展示");
            goAdd = true;
        }
        else
        {
        }

        huidiao = false;
        uiBombAnim.gameObject.SetActive(false);
        addDiamond.gameObject.SetActive(false);
        coinNum.text = MainLayer.Instance.SetNumGUI(AppData.Instance.coinCount);
        diamondNum.text = MainLayer.Instance.SetNumGUI(AppData.Instance.diamonds);
        addDiamondNum.text = "+" + MonoSingleton<Player>.Instance.getDiamondsNum.ToString();
        addCoinNum.text = "+" + MainLayer.Instance.SetNumGUI(MonoSingleton<Player>.Instance.getCoin);
        // These stay disabled until the win tween ends; the loss branch enables them again at
        // once.
        GetBtn.enabled = false;
        DoubleBtn.enabled = false;
        ReturnBtn.enabled = false;
        _Lv_pos.localPosition = Vector3.zero;
        // Read after the pass increment, so the header shows showLevel + 1. The Lv_shows labels
        // count up from showLevel, with entry 1 at full scale and the others at 0.8.
        _Lv = AppData.Instance.showLevel;
        //关卡增长
        currentPoint.text = "第" + (_Lv + 1).ToString() + "关";
        for (int i = 0; i < Lv_shows.Count; i++)
        {
            Lv_shows[i].SetActive(true);
            Lv_T[i].text = _Lv.ToString();
            _Lv++;
            if (i == 1)
            {
                Lv_shows[i].transform.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                Lv_shows[i].transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }
        }
        // With showLevel 0 there is no earlier level, so the first entry and image_1 are hidden.
        if (AppData.Instance.showLevel == 0)
        {
            Lv_shows[0].SetActive(false);
            image_1.SetActive(false);
        }
        else
        {
            Lv_shows[0].SetActive(true);
            image_1.SetActive(true);
        }

        //更新612
        if (MonoSingleton<Player>.Instance.getDiamondsNum != 0)
        {
            // The diamond panel is shown either way, reading "+0" when nothing was earned; the
            // coin panel is hidden when no coins were earned.
            addDiamondsInfo.SetActive(true);
        }
        else
        {
            addDiamondsInfo.SetActive(true);
            addDiamondNum.text = "+0";
        }

        if (MonoSingleton<Player>.Instance.getCoin != 0)
        {
            addCoinInfo.SetActive(true);
        }
        else
        {
            addCoinInfo.SetActive(false);
        }
        //通关或寿命为0
        if (MonoSingleton<Player>.Instance.isPass)
        {
            showPlayer.SetActive(false);
            GetBtn.gameObject.SetActive(true);
            DoubleBtn.gameObject.SetActive(true);
            ReturnBtn.gameObject.SetActive(false);
            // Reports the level now being started, named from the already incremented showLevel.
            levelName = "level-" + AppData.Instance.showLevel.ToString();
            SDKTool.Instance.UMStartLevel(levelName);
            MonoSingleton<UIMgr>.Instance.AddTaskNum(TaskIndex.addGuanKa, 0);
            //成功显示    
            Win.SetActive(true);
            Lose.SetActive(false);
            //失败显示
            loseTip.gameObject.SetActive(false);

            bool isScaleCoin = false;
            Tweener tweenPath = null;
            // Slides the strip 175 units left over 0.3 s so entry 2 takes entry 1's place. On
            // completion the old and new entries swap scale over 0.15 s each, and only then are
            // the three buttons enabled. isScaleCoin keeps a second scale sequence from starting
            // while one runs.
            tweenPath = _Lv_pos.DOLocalPath(new Vector3[2] {
            Vector3.zero,
            new Vector3(-175,0,0)}, 0.3f, PathType.Linear, PathMode.Full3D, 10).OnComplete(() =>
            {
                if (!isScaleCoin)
                {
                    isScaleCoin = true;
                    Sequence sequence1 = DOTween.Sequence();
                    sequence1.Append(Lv_shows[1].transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.15f));
                    sequence1.Append(Lv_shows[2].transform.DOScale(new Vector3(1, 1, 1), 0.15f));
                    sequence1.AppendCallback(() =>
                    {
                        isScaleCoin = false;
                            GetBtn.enabled = true;
                            DoubleBtn.enabled = true;
                            ReturnBtn.enabled = true;
                    });
                }
                   
                    tweenPath.onPause?.Invoke();
            }).SetEase(Ease.Linear);
        }
        else
        {
            // When the ad player offer is shown, the return button is held back and Update reveals
            // it after the delay; otherwise it shows at once.
            if (MonoSingleton<UIMgr>.Instance.ShowADPlayer("shibai"))
            {
                 adPlayerBtn.SetActive(true);
                showPlayer.SetActive(true);
                shibaiGo = true;
            }
            else
            {
                shibaiGo = false;
                ReturnBtn.gameObject.SetActive(true);
            }

            GetBtn.gameObject.SetActive(false);
            DoubleBtn.gameObject.SetActive(false);

            Win.SetActive(false);
            Lose.SetActive(true);
            // Random.Range with int bounds excludes the upper bound, so every index drawn is
            // inside tipList.
            loseTip.text = tipList[Random.Range(0, tipList.Count)];
            loseTip.gameObject.SetActive(true);
            GetBtn.enabled = true;
            DoubleBtn.enabled = true;
            ReturnBtn.enabled = true;
        }
        // Recomputed from levelId, which a pass has already incremented, so nextText is hidden
        // when the coming level ends a group of five.
        nowLv = AppData.Instance.levelId + 1;
        if (nowLv % 5 == 0)
        {
            nextText.SetActive(false);
        }
        // Reports one task step for each unit of addJinDan held by UIMgr.
        for (int i = 0; i < MonoSingleton<UIMgr>.Instance.addJinDan; i++)
        {
            MonoSingleton<UIMgr>.Instance.AddTaskNum(TaskIndex.addJinDan, 0);
        }
    }

    private void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The marker follows the bar's current fill before the bar takes its next step.
        biaoDian.localPosition = new Vector3((barObj.fillAmount - 0.028f) / _num, 0f, 0f);
        AddFillAmount();
        if (shibaiGo)
        {
            // time counts frames, so the wait equals delayed seconds only at 60 frames per second.
            // Once reached, the return button appears and counting stops.
            time += 1;
            if (time >= MonoSingleton<Net.HTTP>.Instance.delayed * 60)
            {
                ReturnBtn.gameObject.SetActive(true);
                time = 0;
                shibaiGo = false;
            }
        }

    }
    /// <summary>
    /// Dispatches on the clicked object's name, so scene objects must carry exactly these names;
    /// any other name only plays the click sound.
    /// </summary>
    public void OnBtnListener(GameObject btn)
    {
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.UIBtn, false, null, 6);
        switch (btn.name)
        {
            case "GetBtn":
                addCoinInfo.SetActive(false);
                addDiamondsInfo.SetActive(false);
                // Disabling the buttons first stops further claim clicks while the icons fly.
                GetBtn.enabled = false;
                DoubleBtn.enabled = false;
                //增加钻石动画
                    //增加金币动画
                if (MonoSingleton<Player>.Instance.getDiamondsNum != 0 || MonoSingleton<Player>.Instance.getCoin != 0)
                    {
                    if (MonoSingleton<Player>.Instance.getDiamondsNum != 0)
                    {
                        huidiao = true;
                        // Type 0 with topIconList[0] is used for diamonds and type 1 with
                        // topIconList[1] for coins; each call asks for 10 icons, passes the amount
                        // and hands RefreshNum as the callback.
                        UIAnimPool._instance.Create(0, transform.position, topIconList[0], 10, MonoSingleton<Player>.Instance.getDiamondsNum, RefreshNum, true);
                    }

                    if (MonoSingleton<Player>.Instance.getCoin != 0)
                    {
                        if (huidiao)
                        {
                            UIAnimPool._instance.Create(1, transform.position, topIconList[1], 10, MonoSingleton<Player>.Instance.getCoin, RefreshNum, true);
                        }
                        else
                        {
                            UIAnimPool._instance.Create(1, transform.position, topIconList[1], 10, MonoSingleton<Player>.Instance.getCoin, RefreshNum, true);
                        }

                    }

                    // Add runs whether or not anything was earned, so the dialog still closes
                    // after its wait.
                    StartCoroutine(Add());
                    }
                    else
                    {
                        Debug.Log("空...");

                        StartCoroutine(Add());
                    }

                break;
            case "DoubleBtn":
                //三倍
                SDKTool.Instance.UMStatistics(61, "通关成功三倍领取");
                // The claim runs only inside the ad callback, with both amounts multiplied by 5:
                // 20 coins become 100, the coin product computed as long.
                SDKTool.Instance.ShowAd(AdType.Video.ToString(), "400015", ()=>
                {
                    addCoinInfo.SetActive(false);
                    addDiamondsInfo.SetActive(false);
                    GetBtn.enabled = false;
                    DoubleBtn.enabled = false;
             
                    //增加钻石动画
               
                        //增加金币动画
                    if (MonoSingleton<Player>.Instance.getDiamondsNum != 0 || MonoSingleton<Player>.Instance.getCoin != 0)
                        {
                        if (MonoSingleton<Player>.Instance.getDiamondsNum != 0)
                        {
                            huidiao = true;
                            UIAnimPool._instance.Create(0, transform.position, topIconList[0], 10, MonoSingleton<Player>.Instance.getDiamondsNum*5, RefreshNum, true);
                        }

                        if (MonoSingleton<Player>.Instance.getCoin != 0)
                        {
                            if (huidiao)
                            {
                                UIAnimPool._instance.Create(1, transform.position, topIconList[1], 10, MonoSingleton<Player>.Instance.getCoin*5L, RefreshNum, true);
                            }
                            else
                            {
                                UIAnimPool._instance.Create(1, transform.position, topIconList[1], 10, MonoSingleton<Player>.Instance.getCoin*5L, RefreshNum, true);
                            }

                        }

                        StartCoroutine(Add());
                    }
                    else
                    {
                        Debug.Log("空...");

                        StartCoroutine(Add());
                    }

                });
              

                break;
            case "ReturnBtn":
                ReturnBtn.gameObject.SetActive(false);
                addCoinInfo.SetActive(false);
              
                    //增加金币动画
                    if (MonoSingleton<Player>.Instance.getCoin !=0)
                    {
                    // On a loss, the flying coins pay the run's coins. With no coins, the dialog
                    // closes at once without waiting for Add.
                    UIAnimPool._instance.Create(1, transform.position, topIconList[1], 10, MonoSingleton<Player>.Instance.getCoin, RefreshNum, true);
                        StartCoroutine(Add());
                    }
                    else
                    {
                    RunDlg._instance.OnHide();
                    OnHide();
                    MainLayer.Instance.ShowAirportManager();
                }
                break;
            case "AdPlayerBtn":
                // AdBack is the ad callback, so the unlock happens only through it.
                SDKTool.Instance.ShowAd(AdType.Video.ToString(), "400016", AdBack);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Marks the offered player as unlocked, selects it and saves, then swaps the ad button for the
    /// unlocked marker.
    /// </summary>
    void AdBack()
    {
        adPlayerBtn.SetActive(false);
        ok.SetActive(true);
        MonoSingleton<UIMgr>.Instance.UICaiDai();
        AppData.Instance.peopleOk[MonoSingleton<UIMgr>.Instance.showPlayerId] = true;
        AppData.Instance.peopleId = MonoSingleton<UIMgr>.Instance.showPlayerId;
        AppData.Instance.SaveData();
    }

    void RefreshNum()
    {
         // Redraws both totals from AppData.
         diamondNum.text = MainLayer.Instance.SetNumGUI(AppData.Instance.diamonds);
        coinNum.text = MainLayer.Instance.SetNumGUI(AppData.Instance.coinCount);
    }

    /// <summary>
    /// 金币 钻石协成增加速度
    /// </summary>
    /// <returns></returns>
    IEnumerator Add()
    {
        // Updates the main layer's counters at once, waits two seconds, then redraws this dialog's
        // totals and hides the run dialog. After a pass, if the Result ad player offer is shown,
        // the main screen is not restored here; otherwise the tank view, status bar and airport
        // manager are shown. The dialog hides itself last.
        MainLayer.Instance.coinCount.text = MonoSingleton<UIMgr>.Instance.SetNumGUI(AppData.Instance.coinCount);
        MainLayer.Instance.diamondsCount.text = MonoSingleton<UIMgr>.Instance.SetNumGUI(AppData.Instance.diamonds);
        yield return new WaitForSeconds(2f);
        diamondNum.text = MainLayer.Instance.SetNumGUI(AppData.Instance.diamonds);
        coinNum.text = MainLayer.Instance.SetNumGUI(AppData.Instance.coinCount);
        RunDlg._instance.OnHide();

        if (MonoSingleton<Player>.Instance.isPass)
        {
            if (MonoSingleton<UIMgr>.Instance.ShowADPlayer("Result"))
            {
             }
            else
            {
                MonoSingleton<MainTanks>.Instance.ShowType(0, false);
                MonoSingleton<UIMgr>.Instance.ShowDlg(Enums.DlgId.StatusBarDlg, null);
                MainLayer.Instance.ShowAirportManager();
            }
        }
        else
        {
            MonoSingleton<MainTanks>.Instance.ShowType(0, false);
            MonoSingleton<UIMgr>.Instance.ShowDlg(Enums.DlgId.StatusBarDlg, null);
            MainLayer.Instance.ShowAirportManager();
        }
        OnHide();
    }

    private void AddFillAmount()
    {
        if (goAdd)
        {
            // Raises the bar 0.005 per frame and clamps it at fillAmount[index2]; a bar already
            // above the target snaps to it on the first check. From 0.2 to 0.4 this takes 40
            // frames.
            barObj.fillAmount += 0.005f;
            if (barObj.fillAmount >= fillAmount[index2])
            {
                barObj.fillAmount = fillAmount[index2];
                goAdd = false;
            }
        }
    }

    private void OnDisable()
    {
        // The camera is hidden only while the Player singleton exists, and the level labels are
        // cleared so old numbers are gone before OnEnable writes new ones.
        if (MonoSingleton<Player>.Instance != null)
            MonoSingleton<Player>.Instance.resultPlayerCamera.SetActive(false);
        for (int i = 0; i < showNum.Count; i++)
        {
            lvIdList[i].text = string.Empty;
        }
    }
}
