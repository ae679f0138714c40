/*
 * Drives the main base screen: it shows currency and level readouts, prices and sells the next
 * tank, runs timed boosts and airdrops, and switches between the base and the running stage.
 * Button clicks come into OnBtnListener, which calls the buy logic, ad callbacks and the StartGame
 * and HideAirportManager path. Price and profit values are recomputed by MinimumCoinCost and
 * OfflineCoin each time OnRefresh runs. State lives mostly in the shared AppData instance, which
 * Update polls every frame for boost timers, and coroutine handles are kept so that each timed
 * effect has only one running copy.
 */
using System.Collections;
using UnityEngine;
using Enums;
using System;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Globalization;
using DG.Tweening;

public class MainLayer : BaseLayer
{

    [SerializeField] public CanvasGroup airportManager;

    [SerializeField]
    GameObject coinImg;

    [SerializeField] public Text coinCount;

    public GameObject diamondsImg;

    [SerializeField]
    public Text diamondsCount;

    [SerializeField]
    Transform _tankMergePoint;

    [SerializeField]
    Slider curExp;

    [SerializeField]
    Text curPlayerLevel;

    [SerializeField]
    Image quickBtn;

    [SerializeField]
    Image quickRate;

    [SerializeField]
    Sprite[] quickSprites;

    [SerializeField]
    Image curBuyTankImg;

    [SerializeField]
    Text cost;

    [SerializeField]
    GameObject quickEffect;

    [SerializeField]
    GameObject profitEffect;

    [SerializeField]
    GameObject quickPoint;

    [SerializeField]
    GameObject profitPoint;

    [SerializeField]
    Text doubleTime;

    [SerializeField]
    Text fiveTime;

    [SerializeField]
    GameObject delArea;

    [SerializeField]
    GameObject coinObj;

    [SerializeField]
    GameObject diamondsObj;

    [SerializeField]
    Transform coinPoint;

    [SerializeField]
    GameObject airdrop;

    [SerializeField]
    Text averageProfit;

    [SerializeField]
    Text getTankCoin;

    [SerializeField]
    Text curLevel;

    /// <summary>
    /// Counts up by frame time in Update. Starting at 60 lets the first airdrop check arrive sooner
    /// than a full interval from zero would.
    /// </summary>
    float timer = 90;

    float airdropTime = 60;

    /// <summary>
    /// Tank level currently offered by the buy button. MinimumCoinCost rewrites it on each refresh.
    /// </summary>
    int nowTankLevel = 1;

    int index;

    bool isQuick = true;

    /// <summary>
    /// Scratch list that OfflineCoin clears and refills each call, so no new list is allocated per
    /// refresh.
    /// </summary>
    List<int> tempAirIds = new List<int>();

    //开场
    public static MainLayer Instance;

    //皮肤选择界面
    [Header("皮肤选择界面")]
    public GameObject skinInfo;

    public GameObject topLeft;

    /// <summary>
    /// Copy of nowTankLevel taken just before the advanced-buy dialog opens. The dialog callback
    /// reads it because nowTankLevel can be recomputed by a refresh while the dialog is up.
    /// </summary>
    private int _nowTankLevel;

    //头顶信息
    [Header("头顶信息")]
    public GameObject topInfo;
    //跑动界面
    [Header("跑动界面")]
    public GameObject runDlg;
    //加成信息
    [Header("加成信息")]
    public GameObject addSpeed;

    //引导购买坦克按钮
    public GuideBuyTankBtn guideBuyTankBtn;

    /// <summary>
    /// Undivided coin price of nowTankLevel, set by MinimumCoinCost; double.MaxValue until a level
    /// is priced.
    /// </summary>
    double costCoin;
    private double tempCoin;

    private int minTankLevel;

    private int maxTankLevel;

    /// <summary>
    /// Coroutine handles are kept so that a restart can stop the running copy first, leaving at
    /// most one of each effect active.
    /// </summary>
    private Coroutine profitRateCor;

    private Coroutine quickRateCor;

    private Coroutine delAreaPlane;

    private Coroutine tankDown;

    /// <summary>
    /// Guard used by CoinBeat so a new pulse cannot start while one is still tweening.
    /// </summary>
    private bool isScaleCoin;
    //换子弹间隔时间
    [Header("切换时间")]
    int changeBulletTime = 30;
    //主界面的显示角色
    [Header("主界面的显示角色")]
    public GameObject showPlayerObj;
    //跳动的子弹的图片
    [Header("跳动的子弹的图片")]
    public Image bulletImg;
    //是否全部解锁完了
    [Header("是否全部解锁完了")]
    bool _have = true;
    //计时器
    int time1;
    /// <summary>
    /// time1 counts Update frames and time2 counts groups of 60 such frames. ChangeBullet uses
    /// both.
    /// </summary>
    int time2;
    //没有解锁的子弹列表
    List<int> lockBullet = new List<int>();
    public SkinInfo mSkinInfo;

    /// <summary>
    /// Last 0–99 roll of the buy handler, compared against AppData.gailv.
    /// </summary>
    private int _gailv;
    //爱心图片
    [Header("爱心图片")]
    public Transform reliveCoinImg;

    //爱心数量
    [Header("爱心数量")]
    public Text reliveCoinCount;

    /// <summary>
    /// Read-only access to the serialized merge point transform.
    /// </summary>
    public Transform tankMergePoint
    {
        get { return _tankMergePoint; }
    }

    void Awake()
    {
        // Static handle for other scripts. If a second MainLayer awakes, it replaces the first.
        Instance = this;
    }

    public override void OnShow(object obj)
    {
        base.OnShow(obj);
        // Starts the looping base-screen music as soon as the layer shows.
        MonoSingleton<SoundManager>.Instance.Play(SoundId.Main_Synthesis, true, () => { }, 6);
        // A nonzero index means the layer is being shown again, so the player and road are
        // re-initialized before the base UI is rebuilt.
        if (index != 0)
        {
            Debug.Log(8888);
            MonoSingleton<Player>.Instance.Initialization();
            Road._instance.Initialize();
        }

        // Loads airport slots and selects the current tank before the refresh, so the price and
        // profit computed in OnRefresh see the current layout.
        AirportManager.Instance.LoadAirportInfo();
        MonoSingleton<MainTanks>.Instance.showPlayer.SelectTank(AppData.Instance.curTank);
        StartCoroutine(IShowDlgOrder());
        ShowCurExp();
        skinInfo.SetActive(false);
        OnRefresh();
        topInfo.SetActive(true);

        // The sign-in dialog opens only after both guide steps are complete and only if today's
        // sign-in has not happened yet.
        if (AppData.Instance.completeGuids.Contains(Constants.GuideId.SynthesisTank) &&
            AppData.Instance.completeGuids.Contains(Constants.GuideId.BuyTankBtn) && !AppData.Instance.nowDayHave)
        {
            MonoSingleton<UIMgr>.Instance.ShowDlg(DlgId.SignInDlg);
        }
        RefreshNum();
        MonoSingleton<UIMgr>.Instance.playAd = false;
    }


    void Start()
    {
        // Starts the boost watchers once. While their timers are zero they just reset the rates to
        // 1 and end.
        ShowBtn(0);
        QuickRate();
        ProfitRate();
    }

    void Update()
    {
        // Airdrop timer: after the interval constant passes, the timer resets. The crate shows
        // only if it is hidden and the best tank level is at least 5, and HideQirdrop is invoked
        // by name later to hide it again.
        airdropTime += Time.deltaTime;
        if (airdropTime > Constants.Default.Second60Time)
        {
            airdropTime = 0;
            if (!airdrop.activeSelf && AppData.Instance.curMaxTankLevel >= 5)
            {
                SDKTool.Instance.UMStatistics(SDKTool.Event_ID_self.id64,"空投出现的次数" );
                airdrop.SetActive(true);
                Invoke("HideQirdrop", Constants.Default.Second30Time);
            }
        }

        // The effect objects are visible only while the base screen is up (isAirportManager) and a
        // boost timer is running.
        quickEffect.SetActive(AppData.Instance.curQuickTime > 0 && Singleton<DynamicData>.Instance.isAirportManager);
        profitEffect.SetActive((AppData.Instance.ProfitRateTime > 0 || AppData.Instance.curQuickTime > 0) && Singleton<DynamicData>.Instance.isAirportManager);
        if (AppData.Instance.curQuickTime > 0)
        {
            if (!runDlg.activeInHierarchy)
            {
                quickPoint.SetActive(true);
                // Time left in the boost, shown as mm:ss; for example 125.7 seconds becomes 02:05.
                // The text is left unchanged while the run dialog is active.
                doubleTime.text = string.Format("{0:D2}:{1:D2}", (int)(AppData.Instance.curQuickTime / 60), (int)(AppData.Instance.curQuickTime % 60));
            }
        }
        else
        {
            quickPoint.SetActive(false);
        }

        if (AppData.Instance.ProfitRateTime > 0)
        {
            if (!runDlg.activeInHierarchy)
            {
                profitPoint.SetActive(true);
                fiveTime.text = string.Format("{0:D2}:{1:D2}", (int)(AppData.Instance.ProfitRateTime / 60), (int)(AppData.Instance.ProfitRateTime % 60));
            }
        }
        else
        {
            profitPoint.SetActive(false);
        }
        // Runs the frame-counted bullet preview rotation on every frame.
        ChangeBullet();
    }

    /// <summary>
    /// Switches between the base view and a covering view. Hiding removes the status bar, makes the
    /// airport canvas group transparent and click-through, and clears the shared isAirportManager
    /// flag that Update reads.
    /// </summary>
    public void ShowHide(bool _show)
    {
        if (_show)
        {
            MonoSingleton<UIMgr>.Instance.ShowDlg(DlgId.StatusBarDlg);
            ShowAirportManager();
        }
        else
        {
            MonoSingleton<UIMgr>.Instance.DelDlg(DlgId.StatusBarDlg, false);
            airportManager.blocksRaycasts = false;
            airportManager.alpha = 0;
            Singleton<DynamicData>.Instance.isAirportManager = false;
        }
        showPlayerObj.SetActive(_show);
    }


    void OnDestroy()
    {
    }

    /// <summary>
    /// 按钮的点击事件
    /// </summary>
    /// <param name="btn"></param>
    public void OnBtnListener(GameObject btn)
    {
        // Dispatches by the clicked GameObject's name, so the scene object names must match these
        // case strings exactly. The click sound plays before any branch.
        MonoSingleton<SoundManager>.Instance.Play(SoundId.UIBtn, false, null, 6);
        switch (btn.name)
        {
            case "Login":
                break;
            case "Airdrop":
                // Hides the airdrop crate as it is opened, so the crate cannot be clicked twice.
                btn.gameObject.SetActive(false);
                MonoSingleton<UIMgr>.Instance.ShowDlg(DlgId.DlgAirdrop);
                break;
            case "SkinInfoBtn":
                MonoSingleton<UIMgr>.Instance.skinType = SkinType.peoploe;
                ShowSkin();
                break;
            case "PeopleBtn":
                MonoSingleton<UIMgr>.Instance.skinType = SkinType.peoploe;
                ShowSkin();
                break;
            case "StartBtn":
                StartGame();
                break;
            case "AgainBtn":
                // Restarts the run directly: bullets, road, player movement and shooting are reset
                // and the base UI is hidden, without the tutorial check that StartGame makes.
                MonoSingleton<UIMgr>.Instance.DelDlg(DlgId.StatusBarDlg, false);
                BulletPool._instance.Initialize(false);
                Road._instance.des();
                MonoSingleton<Player>.Instance.moveZ = true;
                MonoSingleton<Player>.Instance.shootingInfo.shooting = true;
                Debug.Log("开始游戏...");
                HideAirportManager();
                MonoSingleton<Player>.Instance.Initialization();
                Road._instance.Initialize();
                break;

            case "BuyTankBtn":
                MonoSingleton<SoundManager>.Instance.Play(SoundId.BuyTank, false, null, 6);
                // Buying needs an empty parking box. When every box is full a tip appears and
                // nothing is charged.
                if (AirportManager.Instance.layoutBoxes.GetEmptyBox() == null)
                {
                    MonoSingleton<UIMgr>.Instance.ShowDlg(DlgId.DlgTip, "停车坪已满，请先合成或回收坦克");
                    return;
                }
                // Reprices just before the charge, so costCoin and nowTankLevel match the current
                // max level and purchase counts.
                MinimumCoinCost();
                if (AppData.Instance.coinCount < costCoin)
                {
                    ///金币不够的情况下，提示购买金币
                    OnRefresh();
                    MonoSingleton<UIMgr>.Instance.ShowDlg(DlgId.DlgGetCoin);
                }
                else
                {
                    // The coin is charged and the level's purchase count rises before the roll.
                    // The next price of that level goes up whether or not the advanced dialog
                    // appears.
                    AppData.Instance.coinCount -= costCoin;
                    AppData.Instance.coinRatesDic[nowTankLevel]++;
                    // Upgrade roll: rolls above gailv give a normal tank and raise gailv by 3 for
                    // each consecutive normal buy. For example, with index2 = 2 and gailv = 6, a
                    // roll from 0 to 6 (7 in 100) opens the advanced dialog and resets gailv to 3.
                    // While the best level is 2 or lower the roll is never used.
                    _gailv = UnityEngine.Random.Range(0, 100);

                    if (AppData.Instance.curMaxTankLevel <= 2 || _gailv > AppData.Instance.gailv)
                    {
                        AppData.Instance.index2 += 1;
                        AppData.Instance.gailv = 3 * AppData.Instance.index2;
                        AirportManager.Instance.CreatePlane(nowTankLevel);
                    }
                    else
                    {
                        AppData.Instance.index2 = 1;
                        AppData.Instance.gailv = 3;
                        MonoSingleton<UIMgr>.Instance.GetDlg<TankShopDlg>(DlgId.DlgTankShop).OnRefresh();
                        // Dialog result: success gives a tank of the current max level. Otherwise
                        // the originally bought level is given from _nowTankLevel, after checking
                        // again that a box is still free.
                        Action<bool> callback = (bool isSuccess) =>
                        {
                            if (isSuccess)
                            {
                                AirportManager.Instance.CreatePlane(AppData.Instance.curMaxTankLevel);
                            }
                            else
                            {
                                if (AirportManager.Instance.layoutBoxes.GetEmptyBox() == null)
                                {
                                    MonoSingleton<UIMgr>.Instance.ShowDlg(DlgId.DlgTip, "停车坪已满，请先合成或回收坦克");
                                    MonoSingleton<UIMgr>.Instance.DelDlg(DlgId.DlgAdvanced);
                                    return;
                                }
                                AirportManager.Instance.CreatePlane(_nowTankLevel);
                            }
                            OnRefresh();
                        };
                        _nowTankLevel = nowTankLevel;
                        // Passes the offered level and its gap to the max level, so the dialog can
                        // show what the upgrade is worth.
                        MonoSingleton<UIMgr>.Instance.ShowDlg(DlgId.DlgAdvanced, new Dictionary<string, object>
                    {
                        { "id", nowTankLevel },
                        { "upgrade", AppData.Instance.curMaxTankLevel - nowTankLevel },
                        { "callback", callback }
                    });
                    }
                }

                // A first purchase during the tutorial fires the merge guide event.
                if (!AppData.Instance.completeGuids.Contains(Constants.GuideId.SynthesisTank))
                {
                    MonoSingleton<EventManager>.Instance.TriggerEvent(EventKey.GuideSynthesisTank);
                }         
                break;
            case "TankShopBtn":
                MonoSingleton<SoundManager>.Instance.Play(SoundId.UIBtn, false, null, 6);
                MonoSingleton<UIMgr>.Instance.ShowDlg(DlgId.DlgTankShop);
                break;
            case "QuickBtn":
                MonoSingleton<SoundManager>.Instance.Play(SoundId.UIBtn, false, null, 6);

                // Rewarded video: on completion, quick time is extended by the 150-second constant
                // and capped at the 1800-second constant, then the quick-rate watcher is restarted
                // so the doubled rate applies at once.
                SDKTool.Instance.ShowAd(AdType.Video.ToString(), "400004",()=> {

                    SDKTool.Instance.UMStatistics(SDKTool.Event_ID_self.id16,"双倍加速视频购买" );
                    AppData.Instance.curQuickTime += Constants.Default.Second150Time;
                    if (AppData.Instance.curQuickTime >= Constants.Default.Second1800Time)
                    {
                        AppData.Instance.curQuickTime = Constants.Default.Second1800Time;
                    }
                    QuickRate();
                });
               
                break;
            case "AdDiaBtn":
                // idType records which reward AdBack should grant when the ad finishes.
                idType =0;
                //106主界面加号看视频获得钻石按钮点击次数
                SDKTool.Instance.UMStatistics(SDKTool.Event_ID_self.id106,"主界面加号看视频获得钻石按钮点击次数" );
                SDKTool.Instance.ShowAd(AdType.Video.ToString(), "400017", AdBack);
               
                break;
            case "AdReliveCoinBtn":
                //107主界面加号看视频获得爱心按钮点击次数
                SDKTool.Instance.UMStatistics(SDKTool.Event_ID_self.id107, "主界面加号看视频获得爱心按钮点击次数");
                idType =2;
                SDKTool.Instance.ShowAd(AdType.Video.ToString(), "400018", AdBack);
                break;
            //选择坦克按钮
            case "TankBtn":
                MonoSingleton<UIMgr>.Instance.chooseTanke.SetActive(true);
                break;

        }
    }

    private void AdBack()
    {
        // Chooses the reward popup by the idType set before the ad was shown: 0 for the diamond
        // grant, 2 for the heart grant.
        if (idType == 0)
        {
            MonoSingleton<RewardTip>.Instance.Show(5, "恭喜获得20钻石", 0, 20);
        }

        if (idType == 2)
        {
            MonoSingleton<RewardTip>.Instance.Show(0, "恭喜获得2颗复活爱心", 2, 0);
        }
    }

    /// <summary>
    /// 金币心跳
    /// </summary>
    public void CoinBeat()
    {
        // Scales the coin icon to 1.2 and back over 0.2 seconds in total. Calls made while a pulse
        // runs are dropped, not queued.
        if (!isScaleCoin)
        {
            isScaleCoin = true;
            Sequence s = DOTween.Sequence();
            s.Append(coinImg.transform.DOScale(1.2f, 0.1f)).Append(coinImg.transform.DOScale(1f, 0.1f));
            s.AppendCallback(() => { isScaleCoin = false; });
        }
    }

    public void OnRefresh()
    {
        // Reprices and recomputes profit first, so the texts below show fresh values.
        MinimumCoinCost();
        OfflineCoin();
        coinCount.text = SetNumGUI(AppData.Instance.coinCount);
        // The buy-button sprite is loaded from Resources by level number, so a sprite named after
        // each level must exist under TankSprites.
        curBuyTankImg.sprite = Resources.Load<Sprite>(string.Format("TankSprites/{0}", nowTankLevel));
        cost.text = SetNumGUI(costCoin);
        diamondsCount.text = SetNumGUI(AppData.Instance.diamonds);
        averageProfit.text = SetNumGUI(AppData.Instance.averageProfit) + "/秒";
        // showLevel is zero-based, so it is shown plus one.
        curLevel.text = "第" + (AppData.Instance.showLevel  + 1) + "关";
    }


    public void OfflineCoin()
    {
        // Collects the occupied slots (ids above 0) and sums a per-tank profit onto a base of 1.
        // Each term is cut to a whole number; for example, id 1 gives 25 / (50.4 / 9.6 + 1) = 4,
        // so one level-1 tank yields 5. If no slot is occupied, averageProfit keeps its previous
        // value.
        tempAirIds.Clear();
        for (int i = 0; i < AppData.Instance.airIds.Count; i++)
        {
            if (AppData.Instance.airIds[i] > 0)
            {
                tempAirIds.Add(AppData.Instance.airIds[i]);
            }
        }

        if (tempAirIds.Count > 0)
        {
            float _averageProfit = 1;
            for (int i = 0; i < tempAirIds.Count; i++)
            {
                _averageProfit += (long)(Mathf.Pow(2, tempAirIds[i] - 1) * 25f / (50.4f / (tempAirIds[i] + 8.6f) + 1f));
            }
            AppData.Instance.averageProfit =(long)_averageProfit;
        }

        // Offline earnings are outSpanTime times averageProfit, with outSpanTime capped at 5400.
        if (AppData.Instance.outSpanTime < 5400)
        {
            tempCoin = (double)AppData.Instance.outSpanTime * AppData.Instance.averageProfit;
        }
        else
        {
            tempCoin = 5400 * AppData.Instance.averageProfit;
        }

    }

    void MinimumCoinCost()
    {
        // Searches a window of up to five levels, from max(best − 8, 1) to max(best − 4, 1), for
        // the best price per value. Each level's raw price is divided by 2 to the power maxLv,
        // which starts at 5 − window size and grows by one for each level. For example, with best
        // level 10 and no purchases, level 2 scores 1600 / 1 and level 3 scores 4960 / 2 = 2480,
        // so level 2 is offered. After three buys of level 2 its score becomes about 2596, and
        // level 3 at 4960 coins is offered.
        costCoin = double.MaxValue;
        double tempCost = double.MaxValue;
        minTankLevel = Math.Max(AppData.Instance.curMaxTankLevel - 8, 1);
        maxTankLevel = Math.Max(AppData.Instance.curMaxTankLevel - 4, 1);

        int r = maxTankLevel - minTankLevel + 1;
        nowTankLevel = minTankLevel;
        int k = minTankLevel;
        int maxLv = 5 - r;
        while (k <= maxTankLevel)
        {
            // Level 1 starts at 100 and grows 7% per purchase. Higher levels start at 1600 ×
            // 3.1^(k−2) and grow 17.5% per purchase. coinRatesDic needs an entry for every level
            // in the window.
            double levelCost = k == 1 ? (100f * Mathf.Pow(1.07f, AppData.Instance.coinRatesDic[k])) : (Mathf.Pow(3.1f, k - 2) * 1600f * Mathf.Pow(1.175f, AppData.Instance.coinRatesDic[k]));
            levelCost /= Math.Pow(2, maxLv);
            // Strict comparison, so on a tie the lower level is kept. costCoin stores the
            // undivided price because the divisor only ranks the levels.
            if (levelCost < tempCost)
            {
                nowTankLevel = k;
                tempCost = levelCost;
                costCoin = k == 1 ? (100f * Mathf.Pow(1.07f, AppData.Instance.coinRatesDic[k])) : (Mathf.Pow(3.1f, k - 2) * 1600f * Mathf.Pow(1.175f, AppData.Instance.coinRatesDic[k]));
            }
            k++;
            maxLv++;
        }
    }

    #region 右侧升级

    /// <summary>
    /// 经验进度条
    /// </summary>
    public void ShowCurExp()
    {
        // Experience needed grows by 2.2 times per level: 6 at level 1 and 13.2 at level 2.
        curExp.maxValue = Mathf.Pow(2.2f, AppData.Instance.playerLevel - 1) * 6;
        curExp.value = (float)AppData.Instance.curLevelExp;
        curPlayerLevel.text = AppData.Instance.playerLevel.ToString();
    }

    #endregion

    #region UI

    /// <summary>
    /// 金币的文本
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    public string SetNumGUI(double num)
    {
        // Scales by the lower bound of its band and adds a suffix letter. The text keeps every
        // digit before the point and one after it, so 12345 becomes "12.3K", 1500 becomes "1.5K"
        // and 2000 becomes "2K". Values below 1000, values past the last band and negative values
        // are cut to a long, so 999.9 becomes "999".
        string str = string.Empty;

        if (num >= 1000 && num < 1000000)
        {
            var d = num / 1000;
            bool flag = false;
            char temp;
            // InvariantCulture keeps '.' as the decimal separator that the loop scans for,
            // whatever the device locale is.
            var str2 = d.ToString(CultureInfo.InvariantCulture);
            for (int i = 0; i < str2.Length; i++)
            {
                temp = str2[i];
                if (flag)
                {
                    str += temp;
                    break;
                }
                if (temp == '.')
                {
                    flag = true;
                }
                str += temp;
            }
            str += 'K';
        }
        else if (num >= 1000000 && num < 1000000000)
        {
            var d = num / 1000000;
            bool flag = false;
            char temp;
            var str2 = d.ToString(CultureInfo.InvariantCulture);
            for (int i = 0; i < str2.Length; i++)
            {
                temp = str2[i];
                if (flag)
                {
                    str += temp;
                    break;
                }
                if (temp == '.')
                {
                    flag = true;
                }
                str += temp;
            }
            str += 'M';
        }
        else if (num >= 1000000000 && num < 1000000000000)
        {
            var d = num / 1000000000;
            bool flag = false;
            char temp;
            var str2 = d.ToString(CultureInfo.InvariantCulture);
            for (int i = 0; i < str2.Length; i++)
            {
                temp = str2[i];
                if (flag)
                {
                    str += temp;
                    break;
                }
                if (temp == '.')
                {
                    flag = true;
                }
                str += temp;
            }
            str += 'B';
        }
        else if (num >= 9.99999995904e+11 && num < 9.99999986991104e+14)
        {
            var d = num / 9.99999995904e+11;
            bool flag = false;
            char temp;
            var str2 = d.ToString(CultureInfo.InvariantCulture);
            for (int i = 0; i < str2.Length; i++)
            {
                temp = str2[i];
                if (flag)
                {
                    str += temp;
                    break;
                }
                if (temp == '.')
                {
                    flag = true;
                }
                str += temp;
            }
            str += 'T';
        }
        else if (num >= 9.99999986991104e+14 && num < 9.999999843067494e+17)
        {
            var d = num / 9.99999986991104e+14;
            bool flag = false;
            char temp;
            var str2 = d.ToString(CultureInfo.InvariantCulture);
            for (int i = 0; i < str2.Length; i++)
            {
                temp = str2[i];
                if (flag)
                {
                    str += temp;
                    break;
                }
                if (temp == '.')
                {
                    flag = true;
                }
                str += temp;
            }
            str += 'P';
        }
        else if (num >= 9.999999843067494e+17 && num < 1.0000000200408773e+21)
        {
            var d = num / 9.999999843067494e+17;
            bool flag = false;
            char temp;
            var str2 = d.ToString(CultureInfo.InvariantCulture);
            for (int i = 0; i < str2.Length; i++)
            {
                temp = str2[i];
                if (flag)
                {
                    str += temp;
                    break;
                }
                if (temp == '.')
                {
                    flag = true;
                }
                str += temp;
            }
            str += 'E';
        }
        else if (num >= 1.0000000200408773e+21 && num < 1.0000000138484279e+24)
        {
            var d = num / 1.0000000200408773e+21;
            bool flag = false;
            char temp;
            var str2 = d.ToString(CultureInfo.InvariantCulture);
            for (int i = 0; i < str2.Length; i++)
            {
                temp = str2[i];
                if (flag)
                {
                    str += temp;
                    break;
                }
                if (temp == '.')
                {
                    flag = true;
                }
                str += temp;
            }
            str += 'Z';
        }
        else if (num >= 1.0000000138484279e+24 && num < 9.999999884841548e+26)
        {
            var d = num / 1.0000000138484279e+24;
            bool flag = false;
            char temp;
            var str2 = d.ToString(CultureInfo.InvariantCulture);
            for (int i = 0; i < str2.Length; i++)
            {
                temp = str2[i];
                if (flag)
                {
                    str += temp;
                    break;
                }
                if (temp == '.')
                {
                    flag = true;
                }
                str += temp;
            }
            str += 'Y';
        }
        else if (num >= 9.999999884841548e+26 && num < 1.0000000150474662e+30)
        {
            var d = num / 9.999999884841548e+26;
            bool flag = false;
            char temp;
            var str2 = d.ToString(CultureInfo.InvariantCulture);
            for (int i = 0; i < str2.Length; i++)
            {
                temp = str2[i];
                if (flag)
                {
                    str += temp;
                    break;
                }
                if (temp == '.')
                {
                    flag = true;
                }
                str += temp;
            }
            str += 'S';
        }
        else
        {
            str = ((long)num).ToString();
        }

        return str;
    }


    /// <summary>
    /// 音效音量大小改变
    /// </summary>
    /// <param name="value"></param>
    public void OnSliderChange(float value)
    {
        // The slider value goes straight to the sound manager's volume, with no range check here.
        MonoSingleton<SoundManager>.Instance.volume = value;
    }

    /// <summary>
    /// 音效音量开启关闭改变
    /// </summary>
    /// <param name="isSelect"></param>
    public void OnToggleChange(bool isSelect)
    {
        Debug.Log("isSelect.." + isSelect);
    }

    public void OnEventTest(int i, float a)
    {
        Debug.Log("OnEventTest:" + i);
    }

    public void ShowBtn(int i)
    {
    }
                
    #endregion

    void LateUpdate()
    {
    }

    IEnumerator Automation()
    {
        // After a 1.5-second delay, starts a run with the same player and bullet setup as the
        // AgainBtn path.
        yield return new WaitForSeconds(1.5f);

        BulletPool._instance.Initialize(false);
        MonoSingleton<Player>.Instance.moveZ = true;
        MonoSingleton<Player>.Instance.shootingInfo.shooting = true;
        HideAirportManager();
        MonoSingleton<Player>.Instance.Initialization();
        MonoSingleton<Player>.Instance.num_1++;
    }

    /// <summary>
    /// 隐藏停车坪的function
    /// </summary>
    public void HideAirportManager()
    {
        // Hides the base HUD and resets bullets, player and road at once. Any earlier hide
        // sequence is stopped first, so repeated starts do not run two transitions over each
        // other.
        addSpeed.SetActive(false);
        topInfo.SetActive(false);
        topLeft.SetActive(false);
        BulletPool._instance.Initialize(false);
        MonoSingleton<Player>.Instance.Initialization();
        Road._instance.Initialize();
        if (tankDown != null)
        {
            StopCoroutine(tankDown);
            tankDown = null;
        }
        tankDown = StartCoroutine(IHideAirportManager());
    }

    /// <summary>
    /// 显示停车坪
    /// </summary>
    public void ShowAirportManager()
    {
        // Returns pooled objects, puts the display tank and camera state back into base mode, then
        // makes the airport canvas visible and clickable and sets isAirportManager, which Update
        // checks before showing boost effects.
        MonoSingleton<RestoreAllPool>.Instance.RestoreAll();
        MonoSingleton<MainTanks>.Instance.showPlayer.SelectTank(AppData.Instance.curTank);
        MonoSingleton<MainTanks>.Instance.ShowType(0, false);
        guideBuyTankBtn.Show();
        RefreshNum();

        StartCoroutine(MonoSingleton<UIMgr>.Instance.ShowRed());
        addSpeed.SetActive(true);
        topInfo.SetActive(true);
        topLeft.SetActive(true);
        MonoSingleton<MainTanks>.Instance.TankResPos();
        airportManager.alpha = 1;
        airportManager.blocksRaycasts = true;
        Singleton<DynamicData>.Instance.isAirportManager = true;
        MonoSingleton<SoundManager>.Instance.Play(SoundId.Main_Synthesis, true, () => { }, 6);
        // The player start position is reset only when a Player instance exists.
        if (MonoSingleton<Player>.Instance != null)
        {
            MonoSingleton<Player>.Instance.StartPosition();
        }
    }

    /// <summary>
    /// 收益翻倍特效
    /// </summary>
    public void ProfitRate()
    {
        // Only one profit-boost countdown runs at a time, because the old coroutine is stopped
        // before a new one starts.
        if (profitRateCor != null)
        {
            StopCoroutine(profitRateCor);
            profitRateCor = null;
        }
        profitRateCor = StartCoroutine(IProfitRate());
    }

    IEnumerator IProfitRate()
    {
        // Counts ProfitRateTime down by unscaled time, so pausing via timeScale does not stop the
        // boost. The tank profit rate is held at 5 until the time runs out and then set back to 1.
        yield return null;
        while (AppData.Instance.ProfitRateTime > 0)
        {
            AppData.Instance.ProfitRateTime -= Time.unscaledDeltaTime;
            AppData.Instance.tankProfitRate = 5;
            yield return null;
        }
        AppData.Instance.tankProfitRate = 1;
        yield return null;
    }

    /// <summary>
    /// 双倍加速特效
    /// </summary>
    public void QuickRate()
    {
        // Restarted after each quick-time purchase, so the rate update is not left to a finished
        // coroutine.
        if (quickRateCor != null)
        {
            StopCoroutine(quickRateCor);
            quickRateCor = null;
        }
        quickRateCor = StartCoroutine(IQuickRate());
    }

    IEnumerator IQuickRate()
    {
        yield return null;
        profitPoint.SetActive(true);
        // Holds quickRate at 2 while curQuickTime stays positive. This coroutine does not reduce
        // curQuickTime.
        while (AppData.Instance.curQuickTime > 0)
        {
            AppData.Instance.quickRate = 2;
            yield return null;
        }
        AppData.Instance.quickRate = 1;
        profitPoint.SetActive(false);
        yield return null;
    }

    /// <summary>
    /// 清除聚合区的飞机
    /// </summary>
    /// <param name="coin"></param>
    public void DelAreaPlane(double coin)
    {
        // Gives 3.8% of coin as the recycle reward. The "+amount" text appears at once, and 10
        // flying coin icons start after a 0.2-second delay; for example, 10000 coins shows "+380".
        // A new call cancels a pending flight.
        if (delAreaPlane != null)
        {
            StopCoroutine(delAreaPlane);
            delAreaPlane = null;
        }
        delAreaPlane = StartCoroutine(IDelAreaPlane(coin));
        GetTankCoin(coin * 0.038f);
    }

    IEnumerator IDelAreaPlane(double coin)
    {
        yield return new WaitForSeconds(0.2f);
        // RefreshNum is passed as the completion callback, so the counters update when the coin
        // animation lands.
        UIAnimPool._instance.Create(1, coinPoint.position, coinImg, 10, coin * 0.038f, RefreshNum);
    }


    public void RefreshNum() 
    {
        // The diamond count uses UIMgr's formatter, while coins and hearts use this layer's
        // SetNumGUI.
        diamondsCount.text = MonoSingleton<UIMgr>.Instance.SetNumGUI(AppData.Instance.diamonds);
        coinCount.text = SetNumGUI(AppData.Instance.coinCount);
        reliveCoinCount.text = SetNumGUI(AppData.Instance.reliveCoin);
    }

    public void CollectCoin(Vector3 startPos, GameObject endPos, int count, double coin, int type)
    {
    }

    public void CoinCollect(double count)
    {
        // Flies 20 coin icons from the origin to the coin counter, then refreshes the numbers.
        UIAnimPool._instance.Create(1, Vector3.zero, coinImg, 20, count, RefreshNum);
    }

    public void DiamondsCollect(double count)
    {
        UIAnimPool._instance.Create(0, Vector3.zero, diamondsImg, 20, count, RefreshNum);
    }

    IEnumerator IShowDlgOrder()
    {
        // Waits one frame so other dialogs opened during OnShow come first. The offline-earnings
        // dialog is skipped on the first show after sign-in (isFirstSign) and appears on later
        // shows, once both guides are done and, if a player exists, while it is not running.
        yield return null;
        if (!AppData.Instance.isFirstSign)
        {
            if (MonoSingleton<Player>.Instance != null)
            {
                if (!MonoSingleton<Player>.Instance.moveZ && AppData.Instance.completeGuids.Contains(Constants.GuideId.SynthesisTank) && AppData.Instance.completeGuids.Contains(Constants.GuideId.BuyTankBtn))
                {
                    MonoSingleton<UIMgr>.Instance.ShowDlg(DlgId.DlgOffline, "2");
                }
            }
            else
            {
                if (AppData.Instance.completeGuids.Contains(Constants.GuideId.SynthesisTank) && AppData.Instance.completeGuids.Contains(Constants.GuideId.BuyTankBtn))
                {
                    MonoSingleton<UIMgr>.Instance.ShowDlg(DlgId.DlgOffline, "2");
                }
            }
        }
        AppData.Instance.isFirstSign = false;
    }

    /// <summary>
    /// Called by name through Invoke in Update, so renaming it breaks the airdrop timeout.
    /// </summary>
    void HideQirdrop()
    {
        airdrop.SetActive(false);
    }

    IEnumerator IHideAirportManager()
    {
        // The canvas stops taking clicks one frame after the call, but it turns transparent only
        // after a further 0.01-second wait.
        yield return null;
        airportManager.blocksRaycasts = false;
        MonoSingleton<SoundManager>.Instance.Play(SoundId.TankDown, false, null, 6);
        yield return new WaitForSeconds(0.01f);
        airportManager.alpha = 0;
        Singleton<DynamicData>.Instance.isAirportManager = false;
        // Random.Range with integer bounds excludes the maximum, so one of BG_2, BG_3 and BG_4 is
        // chosen.
        switch (UnityEngine.Random.Range(2, 5))
        {
            case 2:
                MonoSingleton<SoundManager>.Instance.Play(SoundId.BG_2, true, null, 6);
                break;
            case 3:
                MonoSingleton<SoundManager>.Instance.Play(SoundId.BG_3, true, null, 6);
                break;
            case 4:
                MonoSingleton<SoundManager>.Instance.Play(SoundId.BG_4, true, null, 6);
                break;
        }
        // Clears the death flag and opens the run dialog after the camera starts moving, so the
        // run begins from a live state.
        MonoSingleton<Player>.Instance.dieBool = false;
        MonoSingleton<Player>.Instance.num_1++;
        CameraMove._instance.Init(20, 30);
        MonoSingleton<UIMgr>.Instance.ShowDlg(DlgId.DlgRun);
    }

    public void GetTankCoin(double coin)
    {
        getTankCoin.text = "+" + SetNumGUI(coin);
        // Plays the "Tank" trigger on the Animator attached to the text, which must be present.
        getTankCoin.GetComponent<Animator>().SetTrigger("Tank");
    }

    void ChangeBullet()
    {
        // Counts frames, not seconds, and only while the run dialog is hidden. After 60 ×
        // changeBulletTime frames (1800, about 30 seconds at 60 fps) the preview bullet changes.
        if (!MonoSingleton<App>.Instance.runDlg.activeInHierarchy)
        {
            time1++;
            if (time1 >= 60)
            {
                time1 = 0;
                time2++;
                if (time2 >= changeBulletTime)
                {
                    time1 = 0;
                    time2 = 0;
                    StartCoroutine(ChangeBullet2());
                }
            }
        }
    }
    /// <summary>
    /// _id5 is a random pick, _id6 is the sprite index taken from lockBullet, and nowShow is the
    /// last pick, used to avoid showing the same one twice in a row.
    /// </summary>
    int _id5;
    int _id6;
    int nowShow;
    IEnumerator ChangeBullet2()
    {
        yield return new WaitForSeconds(0.1f);
        // Rebuilds the list of bullet indices that are still locked. While any remain, only locked
        // bullets are previewed, and once all are unlocked any sprite can be shown.
        lockBullet = new List<int>();
        _have = true;
        for (int i = 0; i < AppData.Instance.bulletOk.Count; i++)
        {
            if (!AppData.Instance.bulletOk[i])
            {
                lockBullet.Add(i);
            }
        }

        if (lockBullet.Count == 0)
        {
            _id5 = UnityEngine.Random.Range(0, mSkinInfo.bulletSpriteList.Count);
            while (_id5 == nowShow)
            {
                _id5 = UnityEngine.Random.Range(0, mSkinInfo.bulletSpriteList.Count);
            }
            nowShow = _id5;
            bulletImg.sprite = mSkinInfo.bulletSpriteList[nowShow];
        }
        else
        {
            _id5 = UnityEngine.Random.Range(0, lockBullet.Count);
            if (lockBullet.Count == 1)
            {
                _id5 = UnityEngine.Random.Range(0, lockBullet.Count);
            }
            else
            {
                while (_id5 == nowShow)
                {
                    _id5 = UnityEngine.Random.Range(0, lockBullet.Count);
                }
            }
            nowShow = _id5;
            // In this branch nowShow holds a position in lockBullet, not a sprite index, so the
            // comparison above refers to list positions.
            _id6 = lockBullet[_id5];
            bulletImg.sprite = mSkinInfo.bulletSpriteList[_id6];
        }
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    public void StartGame()
    {
        // The first level (levelId 0) runs the tutorial road. Every other level uses the normal
        // road before the base view is hidden.
        MonoSingleton<UIMgr>.Instance.playAd = false;
        MonoSingleton<UIMgr>.Instance.DelDlg(DlgId.StatusBarDlg, false);
        //新手教程
        if (AppData.Instance.levelId == 0)
        {
            Road._instance.isTeachRoad = true;
        }
        else
        {
            Road._instance.isTeachRoad = false;
        }
        HideAirportManager();
    }


    /// <summary>
    /// 显示皮肤
    /// </summary>
    public void ShowSkin()
    {
        // Hides the base view and display tank in the same way as ShowHide(false), then opens the
        // skin panel. ShowType 99 is passed as given.
        ShowHide(false);
        MonoSingleton<MainTanks>.Instance.ShowType(99, false);
        skinInfo.SetActive(true);
    }

    #region 广告相关操作
    //0为钻石；2为爱心
    private  int idType;
    #endregion
}
