/*
 * Runs the in-game HUD for one run. Each enable resets the HUD from the current level and player
 * state, then plays the player's start animation and the ready animation before movement and
 * shooting begin. Update refreshes diamonds, level progress, relive coins, the ad-tip countdown
 * and the boss health bars every frame, and LateUpdate takes down the tutorial finger animation
 * once isMove turns true. Pause, resume and exit go through OnBtnListener by button name and
 * freeze the game with Time.timeScale. In the boss flow, ShowBossInfo(true) starts the intro and
 * spawns the boss after 2 seconds, while TankeReducBlood lowers the tank health held here in
 * tankeValue1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Enums;
using DG.Tweening;

public class RunDlg : BaseDlg
{
    //单例
    public static RunDlg _instance;

    //本局金币
    [Header("本局金币获得")]
    public Text coinGet;

    //关卡进度条
    [Header("关卡进度条")]
    public Image pointSlider;
    //关卡进度数值
    [Header("关卡百分比现实")]
    public Text percent;
    //当前关
    [Header("当前关")]
    public Text currentPoint;
    //下一关
    [Header("下一关")]
    public Text nextPoint;

    //暂停按钮
    [Header("暂停按钮")]
    public Button PauseBtn;
    //暂停界面
    [Header("暂停界面")]
    public GameObject PauseUI;
    //继续按钮
    [Header("继续按钮")]
    public Button GoOnBtn;
    //退出按钮
    [Header("退出按钮")]
    public Button ExitBtn;

    //readyGo动画
    [Header("Ready动画")]
    public Animation ReadyAnima;

    //手指滑动动画左右
    [Header("教学UI动画位置点数组")]
    public Transform[] pos;//{左起点，中，右}
    //tween对象
    public Tweener tweenPath;

    //开始动画
    [Header("是否开始动画")]
    public bool isTeachStart = false;

    //教学UI父节点
    [Header("教学UI动画父节点")]
    public GameObject TeachObj;

    //判断手指是否滑动
    [Header("是否手指滑动")]
    public bool isMove = true;

    //定时器1
    [Header("手指生成点计时器")]
    public int timer1;
    //生成点父节点
    [Header("给生成的点父节点")]
    public Transform dian_Pos;
    //释放UI
    [Header("是否释放教学UI对象列表")]
    private bool isRestore;

    //手指移动对象
    [Header("教学动画移动的对象")]
    public Transform teachT;

    //gif图
    [Header("GIF图")]
    public RawImage gif;
    //关闭按钮
    [Header("关闭教学")]
    public Button CloseTeachBtn;
    //钻石数量
    [Header("钻石总量")]
    public Text diamondsNum;
    //钻石图片
    [Header("钻石图片")]
    public Transform diamImg;
    //钻石图片头顶点
    [Header("钻石图片头顶的点")]
    public Transform topPoint;

    //新手教学箭头动画对象    
    [Header("箭头教学")]
    public GameObject jianTou;
    //关闭按钮对象
    [Header("关闭按钮")]
    public GameObject closeBtn;

    //爱心文本
    [Header("爱心数量")]
    public Text aiXinNum;

    //图片生成爱心ui跳动
    [Header("头顶爱心图片")]
    public Transform aiXinImg;
    //提示UI
    [Header("视频提示")]
    public GameObject adTip;

    //计数器
    private int time;
    //开关
    private bool go;

    /// <summary>
    /// ShowRight turns on only the entry whose index equals its id and turns off the rest; OnEnable
    /// selects index 1.
    /// </summary>
    [Header("有上角信息")]
    public List<GameObject> rightInf;
    [Header("正常路段信息")]
    public GameObject normalInfo;
    [Header("Boss信息")]
    public Animation bossInfo;

    private float _width1;//横向分辨率
    private float _height1;//纵向分辨率
    private float _width2;//横向面板
    private float _height2;//纵向面板

    [Header("坦克名字")]
    public Text tankeName;
    [Header("坦克血量")]
    public Image tankeValue;
    [Header("boss血量")]
    public Image bossValue;

    /// <summary>
    /// Tank health shown during the boss fight. RefreshTanke seeds it from
    /// Attribute.nowBloodVolume, TankeReducBlood lowers it and sets it to 0 on death, and BossInfo
    /// shows it as a fill of tankeValue1 / nowBloodVolume.
    /// </summary>
    [Header("坦克血量值1")]
    private float tankeValue1;


    [Header("boss出场提示")]
    public Animation bossTipAnim;
    [Header("红色闪烁")]
    public GameObject red;
    [Header("坦克当前的血量数值")]
    public Text tankeBloodVolume;
    [Header("boss当前的血量数值")]
    public Text bossBloodVolume;

    //奖励进度条时间特效
    [Header("进度条特效")]
    public List<Transform> timeEffectList;

    /// <summary>
    /// Divisor that turns a 0..1 bar fill into a local x offset for the bar effects in BossInfo. A
    /// fill of 1 gives about 233.3.
    /// </summary>
    float d;
    [Header("提示动画")]
    public Animation tipsAnim;

    [Header("图片")]
    public List<Sprite> imgList;

    [Header("是否是boss下死亡的")]
    public bool playerDieBoss;

    [Header("打boss时候提示")]
    public Text bossTipText;

    [Header("Boss是否可以减血")]
    public bool bossHit;

    [Header("boss名字")]
    public Text bossName;


    [Header("显示的体验的坦克")]
    public int showTankeId;
    Vector3 v3 = Vector3.zero;

    /// <summary>
    /// These two lists are indexed in step with imgList by the same random index 0..3 in TipsAnim,
    /// so imgList needs at least four sprites. Indices 0 and 3 both place the tip upright at x 0.
    /// </summary>
    private List<float> rotationList = new List<float>() { 0, 30, -30, 0 };
    private List<float> positionList = new List<float>() { 0, -100, 100, 0 };
    private int rotationIndex;
    /// <summary>
    /// Holds the last boss tip text built by ShowBossTipText.
    /// </summary>
    private string str = string.Empty;
    void Awake()
    {
        // Other code reaches this dialog through _instance, so it is only valid after Awake has
        // run; a second RunDlg would overwrite it.
        _instance = this;
    }
    void OnDisable()
    {
        gif.enabled = false;
    }


    /// <summary>
    /// Runs on every enable, so it resets all HUD, pause and tutorial state for a new run before
    /// the intro animations chain into StartGame.
    /// </summary>
    void OnEnable()
    {
        bossHit = false;
        red.SetActive(false);

        // Must come before the boss bars read tankeValue1, otherwise they would show the health
        // left over from the last run.
        RefreshTanke();
        //显示等级
        tankeName.text = "Lv:" + AppData.Instance.curTank.ToString();

        _width1 = Screen.width;
        _height1 = Screen.height;

        //面板实时宽高
        _width2 = MonoSingleton<UIMgr>.Instance.transform.GetComponent<RectTransform>().rect.width;
        _height2 = MonoSingleton<UIMgr>.Instance.transform.GetComponent<RectTransform>().rect.height;

        // Resets the progress bar. On levels where levelId + 1 is a multiple of 5 (levelId 4, 9,
        // ...), it shows a full bar and a fixed label; otherwise it shows 0%.
        ShowBossInfo(false);
        ShowRight(1);
        time = 0;
        go = false;
        adTip.SetActive(false);

        diamondsNum.text = MonoSingleton<Player>.Instance.getDiamondsNum.ToString();


        closeBtn.SetActive(false);
        jianTou.SetActive(false);

        gif.enabled = false;
        CloseTeachBtn.gameObject.SetActive(false);

        // With isMove and isTeachStart both true, LateUpdate finds no running tutorial to stop.
        // Because isRestore is false, the next LateUpdate returns the tutorial UI to the pool
        // exactly once.
        isMove = true;
        isTeachStart = true;
        isRestore = false;

        TeachObj.SetActive(false);
        coinGet.text = MainLayer.Instance.SetNumGUI(MonoSingleton<Player>.Instance.getCoin);

        PauseBtn.gameObject.SetActive(false);

        // showLevel counts from zero: showLevel 0 shows "1" and "2".
        currentPoint.text = (AppData.Instance.showLevel + 1).ToString();
        nextPoint.text = (AppData.Instance.showLevel + 2).ToString();

        GoOnBtn.gameObject.SetActive(true);
        ExitBtn.gameObject.SetActive(true);
        ReadyAnima.gameObject.SetActive(false);
        PauseUI.SetActive(false);
        MonoSingleton<SoundManager>.Instance.Play(SoundId.TankDown);

        MonoSingleton<Player>.Instance.dizuoAnima.Play("startDizuoAnima");
        MonoSingleton<Player>.Instance.playerAnima.Play("startMoveAnima");
        // The callbacks are nested: the ready animation waits for the player's start animation,
        // and movement waits for the ready animation.
        StartCoroutine(MonoSingleton<UIMgr>.Instance.AnimListener(MonoSingleton<Player>.Instance.playerAnima, "startMoveAnima", () =>
        {
            // Turning the effect off and on again replays it even if it was still active.
            MonoSingleton<Player>.Instance.startEffect.SetActive(false);
            MonoSingleton<Player>.Instance.startEffect.SetActive(true);
            ReadyAnima.gameObject.SetActive(true);
            ReadyAnima.Play("readyGoAnima");
            StartCoroutine(MonoSingleton<UIMgr>.Instance.AnimListener(ReadyAnima, "readyGoAnima", () =>
            {
                ReadyAnima.gameObject.SetActive(false);
                MonoSingleton<Player>.Instance.cameUpBool = true;
                MonoSingleton<Player>.Instance.peopleObj.transform.localRotation = Quaternion.Euler(0, 0, 0);
                MonoSingleton<Player>.Instance.peopleList[AppData.Instance.peopleId].GetComponent<Animation>().Play("Run");

                // On level 1 before the arrow tutorial has run, movement stays off here until
                // something calls StartGame, as CloseBtnClick does.
                if (AppData.Instance.levelId == 1 && AppData.Instance.twoTeach == false)
                {
                }
                else
                {
                    StartGame();
                }
            }));
        }));
        // With this value, a tank bar fill of 0.5 puts its effect at 0.5 / d − 210 ≈ −93.3.
        d = 0.004285714f;
        tipsAnim.gameObject.SetActive(false);
        playerDieBoss = false;
    }

    /// <summary>
    /// 显示箭头教学
    /// </summary>
    public void ShowJianTou()
    {
        // The close button appears 0.5 s after the arrow. Setting twoTeach means later runs of
        // level 1 start on their own in OnEnable.
        StartCoroutine(OutTime2());
        jianTou.SetActive(true);
        AppData.Instance.twoTeach = true;
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    public void StartGame()
    {
        closeBtn.SetActive(false);
        jianTou.SetActive(false);
        // Turns movement and shooting on, but StartTeach then turns them off again on levelId 0
        // for the tutorial.
        MonoSingleton<Player>.Instance.moveZ = true;
        MonoSingleton<Player>.Instance.shootingInfo.shooting = true;
        PauseBtn.gameObject.SetActive(true);

        StartTeach();
    }

    /// <summary>
    /// 箭头教学关闭按钮
    /// </summary>
    public void CloseBtnClick()
    {
        StartGame();
    }

    IEnumerator OutTime()
    {
        yield return new WaitForSeconds(0.8f);
        // Sets cameUpBool after 0.8 s of scaled time.
        MonoSingleton<Player>.Instance.cameUpBool = true;
    }

    IEnumerator OutTime2()
    {
        yield return new WaitForSeconds(0.5f);
        closeBtn.SetActive(true);
    }
    /// <summary>
    /// 教学
    /// </summary>
    private void StartTeach()
    {
        // Only levelId 0 or below runs the tutorial.
        if (AppData.Instance.levelId > 0)
        {
            return;
        }
        //遮罩层
        gif.enabled = true;
        //暂停按钮消失
        PauseBtn.gameObject.SetActive(false);
        //教学关闭按钮出现
        CloseTeachBtn.gameObject.SetActive(true);

        TeachObj.SetActive(true);
        // isMove false keeps LateUpdate cycling timer1 until the tutorial ends; isTeachStart false
        // lets LateUpdate restore the pause button and kill the tween once afterwards.
        isMove = false;
        isTeachStart = false;
        MonoSingleton<Player>.Instance.moveZ = false;
        MonoSingleton<Player>.Instance.shootingInfo.shooting = false;
        isRestore = false;
        //先用LocalPosition定位，获取点对应的相对位置
        Vector3[] path = new Vector3[pos.Length];
        // Local positions are taken because DOLocalPath moves teachT in local space.
        for (int i = 0; i < pos.Length; i++)
        {
            path[i] = pos[i].localPosition;
        }
        //再将手指移动对象位置设为0
        teachT.localPosition = Vector3.zero;
        // SetOptions(true) closes the path back to its first point, and each lap takes 3 seconds.
        // SetLoops(-1) repeats it forever, so only the Kill in LateUpdate stops it.
        tweenPath = teachT.DOLocalPath(path, 3, PathType.CatmullRom).SetOptions(true, AxisConstraint.None, AxisConstraint.None).SetEase(Ease.Linear).SetLoops(-1);
    }

    /// <summary>
    /// 开始阶段
    /// </summary>
    void Start()
    {

    }

    /// <summary>
    /// 数据更新
    /// </summary>
    void Update()
    {
        //显示钻石数
        diamondsNum.text = MonoSingleton<Player>.Instance.getDiamondsNum.ToString();

        //滑动和百分比
        if (Road._instance.endPos != null && ((AppData.Instance.levelId + 1) % 5 != 0))
        {
            // The percentage is cut to a whole number and clamped to 0..100: player z 45 against
            // end z 60 gives 75. Boss levels are skipped so their fixed label stays.
            float a = (int)((MonoSingleton<Player>.Instance.obj.transform.position.z / Road._instance.endPos.position.z) * 100);
            if (a >= 100)
            {
                a = 100;
            }
            if (a <= 0)
            {
                a = 0;
            }
            percent.text = a.ToString() + "%";
            // This uses the unclamped ratio; Image limits fillAmount to 0..1 itself.
            pointSlider.fillAmount = (MonoSingleton<Player>.Instance.obj.transform.position.z / Road._instance.endPos.position.z);
        }

        //爱心奖励金额
        if (AppData.Instance.reliveCoin > 0)
        {
            // A zero or negative relive amount is shown as "0".
            aiXinNum.text = AppData.Instance.reliveCoin.ToString();
        }
        else
        {
            aiXinNum.text = "0";
        }
        ///隐藏广告浮出
        HideAdTip();

        // Updates the boss bars, but only while the boss panel is active.
        BossInfo();
    }

    void LateUpdate()
    {
        //显示手指动画
        if (!isMove)
        {
            // During the tutorial timer1 cycles 0..9, one step per frame.
            timer1++;
            if (timer1 >= 10)
            {
                timer1 = 0;
            }
        }
        else
        {
            // Runs once on the first frame after the tutorial ends: the pause button comes back
            // and the looping path tween is killed.
            if (!isTeachStart)
            {
                isTeachStart = true;
                PauseBtn.gameObject.SetActive(true);
                //杀动画
                if (tweenPath != null)
                {
                    tweenPath.Kill(false);
                }
            }
            // The tutorial UI goes back to the pool only once per tutorial, guarded by isRestore.
            // TeachObj is hidden every frame after that.
            if (!isRestore)
            {
                isRestore = true;
                //释放UI
                UIPool._instance.RestoreTeachUI();
            }
            TeachObj.SetActive(false);
        }
    }

    /// <summary>
    /// 按钮监听
    /// </summary>
    /// <param name="btn"></param>
    public void OnBtnListener(GameObject btn)
    {
        MonoSingleton<SoundManager>.Instance.Play(SoundId.UIBtn);
        // Buttons are matched by GameObject name, so the objects must be named exactly as these
        // cases.
        switch (btn.name)
        {
            case "PauseBtn":
                // A time scale of 0 stops scaled time, and movement and shooting are also turned
                // off.
                Time.timeScale = 0;
                PauseBtn.gameObject.SetActive(false);
                GoOnBtn.gameObject.SetActive(true);
                ExitBtn.gameObject.SetActive(true);
                MonoSingleton<Player>.Instance.moveZ = false;
                MonoSingleton<Player>.Instance.shootingInfo.shooting = false;
                PauseUI.SetActive(true);
                break;
            case "GoOnBtn":
                // Time scale goes back to 1 before the ready animation, so the animation and its
                // listener can run. Movement only resumes once the animation has ended.
                Time.timeScale = 1;
                GoOnBtn.gameObject.SetActive(false);
                ExitBtn.gameObject.SetActive(false);
                PauseUI.SetActive(false);
                ReadyAnima.gameObject.SetActive(true);
                ReadyAnima.Play("readyGoAnima");
                StartCoroutine(MonoSingleton<UIMgr>.Instance.AnimListener(ReadyAnima, "readyGoAnima", () =>
                {
                    ReadyAnima.gameObject.SetActive(false);
                    MonoSingleton<Player>.Instance.moveZ = true;
                    MonoSingleton<Player>.Instance.shootingInfo.shooting = true;
                    PauseBtn.gameObject.SetActive(true);
                }));
                break;
            case "ExitBtn":
                MainLayer.Instance.RefreshNum();
                MonoSingleton<MainTanks>.Instance.ShowType(0,false);
                PauseUI.SetActive(false);
                // Exit is reached from the paused state, so time scale is reset; otherwise the
                // screens opened next would stay frozen.
                Time.timeScale = 1;
                OnHide();
                MonoSingleton<UIMgr>.Instance.ShowDlg(DlgId.StatusBarDlg, null);
                MainLayer.Instance.ShowAirportManager();
                break;
        }
    }

    /// <summary>
    /// 显示复活
    /// </summary>
    public void showRelive()
    {
        // The ad tip stays for 120 frames, counted down by HideAdTip.
        if (MonoSingleton<UIMgr>.Instance.playAd)
        {
            adTip.SetActive(true);
            time = 0;
            go = true;
        }
        ReadyAnima.gameObject.SetActive(true);
        ReadyAnima.Play("readyGoAnima");
        StartCoroutine(MonoSingleton<UIMgr>.Instance.AnimListener(ReadyAnima, "readyGoAnima", () =>
        {
            // After the ready animation the player restarts with the shield object and wudi set.
            MonoSingleton<Player>.Instance.baohuzhao.SetActive(true);
            MonoSingleton<Player>.Instance.wudi = true;
            ReadyAnima.gameObject.SetActive(false);
            MonoSingleton<Player>.Instance.moveZ = true;
            MonoSingleton<Player>.Instance.shootingInfo.shooting = true;
            PauseBtn.gameObject.SetActive(true);
            MonoSingleton<Player>.Instance._reliveDes.SetActive(false);
        }));
    }


    /// <summary>
    /// 隐藏广告提示
    /// </summary>
    public void HideAdTip()
    {
        if (go)
        {
            // The count is in frames, not seconds: at 60 frames per second, 120 frames is about 2
            // seconds.
            time++;
            if (time >= 120)
            {
                time = 0;
                go = false;
                adTip.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 显示右上角
    /// </summary>
    /// <param name="id"></param>
    public void ShowRight(int id)
    {
        // An id outside the list turns every entry off.
        for (int i = 0; i < rightInf.Count; i++)
        {
            if (i == id)
            {
                rightInf[i].SetActive(true);
            }
            else
            {
                rightInf[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// 正常路段右上角信息
    /// </summary>
    /// <param name="_show"></param>
    public void ShowBossInfo(bool _show, string str = "")
    {
        bossTipAnim.gameObject.SetActive(_show);

        if (_show)
        {
            // The close-up target keeps the close-up point's y and z but uses x 0.
            MonoSingleton<Player>.Instance.v3 = new Vector3(0, MonoSingleton<Player>.Instance.closeupPoint.position.y, MonoSingleton<Player>.Instance.closeupPoint.position.z);
            MonoSingleton<Player>.Instance.closeupBool = true;
            CameraMove._instance.Init(20, 30);
            CameraMove._instance.SetShake();
            normalInfo.SetActive(!_show);
            MonoSingleton<SoundManager>.Instance.Play(SoundId.BossBG, true);
            bossTipAnim.Play("BossTip");
            // After 2 s of scaled time, OutTime3 shows the boss bars and spawns the boss at the
            // road's boss point, so pausing delays it.
            StartCoroutine(OutTime3());

            ShowBossTipText(true);
            // Only bossId 0 and 1 set a name; other ids keep the previous text.
            if (MonoSingleton<UIMgr>.Instance.bossId == 0)
            {
                bossName.text = "兔老大";
            }
            if (MonoSingleton<UIMgr>.Instance.bossId == 1)
            {
                bossName.text = "鸡太美";
            }
        }
        else
        {
            normalInfo.SetActive(true);
            bossInfo.gameObject.SetActive(false);
            if ((AppData.Instance.levelId + 1) % 5 == 0)
            {
                pointSlider.fillAmount = 1;
                percent.text = "Boss关";
            }
            else
            {
                pointSlider.fillAmount = 0f;
                percent.text = "0%";
            }

            if (str != string.Empty)
            {
                percent.text = str;
            }
        }
    }
    IEnumerator OutTime3()
    {
        yield return new WaitForSeconds(2f);
        bossInfo.gameObject.SetActive(true);
        BossPool._instance.Create(MonoSingleton<UIMgr>.Instance.bossId, Road._instance.bossPoint.transform, false);
    }
    IEnumerator OutTime4()
    {
        yield return new WaitForSeconds(2.8f);
        MonoSingleton<SoundManager>.Instance.Play(SoundId.BossBG, true);
    }

    public void BossInfo()
    {
        if (bossInfo.gameObject.activeInHierarchy)
        {
            // Only the first boss in the pool list is shown. The boss bar keeps its last value
            // while the list is empty.
            if (BossPool._instance.bossItemList.Count != 0)
            {
                bossValue.fillAmount = BossPool._instance.bossItemList[0].BloodVaule();
                bossBloodVolume.text = MonoSingleton<UIMgr>.Instance.SetNumGUI(BossPool._instance.bossItemList[0].NowBossBloodVaule());
            }
            tankeValue.fillAmount = tankeValue1 / MonoSingleton<Attribute>.Instance.nowBloodVolume;
            tankeBloodVolume.text = tankeValue1.ToString();

            if (tankeValue1 <= 0 && MonoSingleton<Player>.Instance.startBoss == true)
            {
            }

            // The effect shows only while 0 < fill ≤ 0.9, so it is hidden when the bar is full or
            // empty.
            if (tankeValue.fillAmount != 0 && tankeValue.fillAmount <= 0.9f)
            {
                timeEffectList[0].gameObject.SetActive(true);
            }
            else
            {
                timeEffectList[0].gameObject.SetActive(false);
            }

            if (bossValue.fillAmount != 0 && bossValue.fillAmount <= 0.9f)
            {
                timeEffectList[1].gameObject.SetActive(true);
            }
            else
            {
                timeEffectList[1].gameObject.SetActive(false);
            }

            // The tank effect moves from −210 at fill 0 to about 23.3 at fill 1. The boss effect
            // mirrors it, from 210 down to about −23.3.
            timeEffectList[0].localPosition = new Vector3((tankeValue.fillAmount / d) - 210, 0, 0);
            timeEffectList[1].localPosition = new Vector3(210 - (bossValue.fillAmount / d), 0, 0);
        }
    }


    /// <summary>
    /// 坦克减血
    /// </summary>
    public void TankeReducBlood()
    {
        // Hits are ignored once BossPool reports the boss dead.
        if (BossPool._instance.die)
        {
            return;
        }
        // Turning it off first restarts the red flash on every hit.
        red.SetActive(false);
        red.SetActive(true);
        v3 = new Vector3((float)UnityEngine.Random.Range(-200, 200), (float)UnityEngine.Random.Range(-550, 550), 0);
        UIAnimPool._instance.Create2(3, v3);
        CameraMove._instance.Init(20, 30);
        CameraMove._instance.SetShake();

        // The hit is subtracted only if health stays above zero. With health 100 and bossHit 100,
        // the else branch runs and the player dies.
        if (tankeValue1 - AppData.Instance.bossHit > 0)
        {
            tankeValue1 -= AppData.Instance.bossHit;
        }
        else
        {
            Debug.Log(AppData.Instance.curTank);
            // Below tank level 27, with no relives used, the death is marked as a boss death and
            // ShowPlayer selects its Experience tank.
            if (AppData.Instance.curTank < 27 && MonoSingleton<Player>.Instance.reliveTimes == 0)
            {
                playerDieBoss = true;
                MonoSingleton<ShowPlayer>.Instance.SelectTank(MonoSingleton<ShowPlayer>.Instance.Experience());
            }
            tankeValue1 = 0;
            tankeBloodVolume.text = "0";
            MonoSingleton<Player>.Instance.Die();

        }
    }

    /// <summary>
    /// 显示图标
    /// </summary>
    public void TipsAnim()
    {
        // The int Range excludes its upper bound, so the index is 0..3.
        rotationIndex = UnityEngine.Random.Range(0, 4);
        tipsAnim.GetComponent<Image>().sprite = imgList[rotationIndex];
        tipsAnim.transform.localRotation = Quaternion.Euler(0, 0, rotationList[rotationIndex]);
        tipsAnim.transform.localPosition = new Vector3(positionList[rotationIndex], 221, 0);
        tipsAnim.gameObject.SetActive(true);
        tipsAnim.Play("TipsAnim1");
        StartCoroutine(MonoSingleton<UIMgr>.Instance.AnimListener(tipsAnim, "TipsAnim1", () =>
        {
            tipsAnim.gameObject.SetActive(false);
        }));
        bossInfo.Play("BossInfoOut");
    }
    public void RefreshTanke()
    {
        tankeValue1 = MonoSingleton<Attribute>.Instance.nowBloodVolume;
    }

    /// <summary>
    /// 显示boss提示
    /// </summary>
    /// <param name="show"></param>
    public void ShowBossTipText(bool show)
    {
        if (show)
        {
            if (AppData.Instance.levelId < 120)
            {
                // Integer division: levelId 4 suggests level 4 and levelId 119 suggests 27. From
                // 120 on, the text is fixed at 27 as well.
                showTankeId = ((AppData.Instance.levelId + 1) / 5 + 3);
                str = "Tips:建议使用" + showTankeId.ToString() + "级以上坦克！";
            }
            else
            {
                showTankeId = 27;
                str = "Tips:建议使用27级坦克！";
            }
            bossTipText.text = str;
            bossTipText.gameObject.SetActive(true);
        }
        else
        {
            bossTipText.gameObject.SetActive(false);
        }
    }

}
