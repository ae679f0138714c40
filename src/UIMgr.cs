/*
 * Keeps one live instance per layer id and one per dialog id. LoadUI fills these caches over
 * several frames, first from objects already under the two root transforms and then from prefabs
 * under Resources, and then shows the splash layer. ShowLayer swaps a single current layer, while
 * ShowDlg stacks dialogs in _showDlgs so that DelDlg can close the topmost active one. Start also
 * resets the daily counters when the stored day key changes and, one frame later, recomputes the
 * daily and achievement red-dot flags from the counters that AddTaskNum raises. SetNumGUI turns
 * large numbers into short strings with a suffix letter.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏ui管理脚本
/// </summary>
public class UIMgr : MonoSingleton<UIMgr>
{
    /// <summary>
    /// Scene parent under which layers are looked up at load time and new layer prefabs are
    /// instantiated.
    /// </summary>
    [SerializeField] Transform _layerRoot = null;//_layerRoot
    /// <summary>
    /// Scene parent holding the dialogs; LoadUI registers its children, and ShowDlg instantiates
    /// missing dialogs under it.
    /// </summary>
    [SerializeField] Transform _dlgRoot = null;//_dlgRoot

    /// <summary>
    /// Live layer instances by id; each is added once, from the scene or from a prefab, and reused
    /// until HideLayer destroys it.
    /// </summary>
    private Dictionary<Enums.LayerId, BaseLayer> _layers = new Dictionary<Enums.LayerId, BaseLayer>();//加载层级界面
    private Dictionary<Enums.DlgId, BaseDlg> _dlgs = new Dictionary<Enums.DlgId, BaseDlg>();

    /// <summary>
    /// Layer prefabs from Resources, keyed by the id on their BaseLayer; they are used only when
    /// _layers lacks that id.
    /// </summary>
    private Dictionary<Enums.LayerId, GameObject> _layerDic = new Dictionary<Enums.LayerId, GameObject>();//加载层级预支件
    private Dictionary<Enums.DlgId, GameObject> _dlgDic = new Dictionary<Enums.DlgId, GameObject>();//加载子集合

    /// <summary>
    /// The single layer that ShowLayer last opened; null once it is hidden or after a failed
    /// lookup.
    /// </summary>
    private BaseLayer _showLayer;//当前显示的层级

    /// <summary>
    /// Dialogs in the order they were shown. The same dialog is appended again on each ShowDlg
    /// call, and entries deactivated elsewhere stay here until DelDlg skips past them.
    /// </summary>
    public List<BaseDlg> _showDlgs = new List<BaseDlg>();//存储当前显示的界面，用于Back键退出

    [Header("看视频获得角色界面")]
    public GameObject adPlayer;
    /// <summary>
    /// Set in Start from this object's RectTransform size.
    /// </summary>
    public float width;
    public float height;
    [Header("展示的角色ID")]
    public int showPlayerId;

    [Header("彩带节点")]
    public GameObject caidai;
    [Header("ui彩带特效")]
    public ParticleSystem[] particle3;

    [Header("钻石不足界面")]
    public GameObject getDiamonds;

    [Header("提示")]
    public GameObject tipNoAd;

    [Header("抓盘界面")]
    public GameObject turntable;
    [Header("任务界面")]
    public GameObject taskInfo;

    [Header("皮肤显示的类型")]
    public SkinType skinType;

    [Header("结束的时候是否自动看视频")]
    public bool playAd;

    [Header("每日任务红点")]
    public bool dayRed=false;
    [Header("成就红点")]
    public bool achievementRed = false;

    [Header("坦克选择界面")]
    public GameObject chooseTanke;//坦克选择
    [Header("提示信息")]
    public string tipText = string.Empty;


    [Header("没解锁的id")]
    private List<int> noHavePlayerId = new List<int>();

    [Header("添加金蛋")]
    public int addJinDan;

    public int bossId;
    [Header("规定场景,测试用")]
    public int scenetId;

    private void Start()
    {
        Application.targetFrameRate = 60;
        width = GetComponent<RectTransform>().sizeDelta.x;
        height = GetComponent<RectTransform>().sizeDelta.y;
        // LoadUI yields at once, so TimeInFo below runs before anything is registered. A ShowLayer
        // or ShowDlg call made before LoadUI reaches the matching step finds neither an instance
        // nor a prefab and logs an error.
        StartCoroutine(LoadUI());
        TimeInFo();
        // ShowRed also waits one frame and then reads the counters that TimeInFo may just have
        // reset.
        StartCoroutine(ShowRed());
    }

    public IEnumerator LoadUI()
    {
        // Each yield puts the next registration step into a separate frame.
        yield return null;

        // The true argument includes inactive children, so hidden scene objects are registered
        // too.
        BaseLayer[] layers = _layerRoot.GetComponentsInChildren<BaseLayer>(true);
        foreach (BaseLayer item in layers)
        {
            // When two children share an id, the first one found is kept and the others are left
            // untouched, still active if they were.
            if (!_layers.ContainsKey(item.id))
            {
                item.gameObject.SetActive(false);
                _layers.Add(item.id, item);
            }
        }

        /************************************/
        yield return null;

        BaseDlg[] dlgs = _dlgRoot.GetComponentsInChildren<BaseDlg>(true);
        foreach (BaseDlg item in dlgs)
        {
            if (!_dlgs.ContainsKey(item.id))
            {
                // Dialogs taken from the scene are moved to the world origin and hidden before
                // use.
                item.transform.position = Vector3.zero;
                item.gameObject.SetActive(false);//false
                _dlgs.Add(item.id, item);
            }
        }

        /*************************************/
        yield return null;

        // Every prefab here must carry a BaseLayer; otherwise GetComponent returns null, reading
        // id throws, and the coroutine ends before the splash layer is shown.
        GameObject[] layerPrefabs = Resources.LoadAll<GameObject>("Prefabs/UIs/Layers");

        foreach (GameObject item in layerPrefabs)
        {
            Enums.LayerId id = item.GetComponent<BaseLayer>().id;
            // A prefab is skipped when one with the same id was added earlier; a scene instance
            // registered above still wins in ShowLayer.
            if (!_layerDic.ContainsKey(id))
            {
                _layerDic.Add(id, item);
            }
        }

        /********************************/
        yield return null;
        // The same rule applies to dialog prefabs: each needs a BaseDlg, and the first prefab per
        // id wins.
        GameObject[] dlgPrefabs = Resources.LoadAll<GameObject>("Prefabs/UIs/Dlgs");
        foreach (GameObject item in dlgPrefabs)
        {
            Enums.DlgId id = item.GetComponent<BaseDlg>().id;
            if (!_dlgDic.ContainsKey(id))
            {
                _dlgDic.Add(id, item);
            }
        }

        /******************************/
        yield return null;
        /******************************/
        ShowLayer(Enums.LayerId.LayerSplash);
    }

    /// <summary>
    /// Hides the current layer, then shows the cached instance for id or instantiates its prefab
    /// once and caches it. If neither exists, an error is logged and no layer remains current.
    /// </summary>
    public void ShowLayer(Enums.LayerId id, object obj = null)
    {
        //假如当前显示界面存在，则执行隐藏。
        if (_showLayer != null)
        {
            // This runs even when id names the current layer, so re-showing that layer calls
            // OnHide and then OnShow on it.
            _showLayer.OnHide();
            _showLayer = null;
        }

        //假如界面还未生成， 则生成
        if (_layers.ContainsKey(id))
        {
            _layers[id].OnShow(obj);
            _showLayer = _layers[id];
        }
        else
        {
            if (_layerDic.ContainsKey(id))
            {
                UnityEngine.Debug.Log("Prefab");
                // The new instance is cached, so later calls reuse it instead of instantiating
                // again.
                BaseLayer layer = Instantiate(_layerDic[id], _layerRoot).GetComponent<BaseLayer>();
                _layers.Add(id, layer);
                layer.transform.SetParent(_layerRoot);
                layer.OnShow(obj);
                _showLayer = layer;
            }
            else
            {
                Debug.LogError("Not Find Layer:" + id.ToString());
            }
        }
    }

    /// <summary>
    /// With the default LayerNone, hides whatever layer is current; with an explicit id, hides that
    /// cached layer and clears the current one if it matches. destroy also drops the layer from
    /// _layers, so the next ShowLayer must rebuild it from a prefab.
    /// </summary>
    public void HideLayer(Enums.LayerId id = Enums.LayerId.LayerNone, bool destroy = false)
    {
        // If no layer is current, LayerNone falls through to the branch below, which does nothing
        // unless a layer is registered under LayerNone.
        if (id == Enums.LayerId.LayerNone && _showLayer != null)
        {
            //隐藏当前界面
            _showLayer.OnHide(null);

            if (destroy)
            {
                //假如当前界面存在，执行移除
                _layers.Remove(_showLayer.id);
                Destroy(_showLayer.gameObject);
            }
            _showLayer = null;
        }
        else
        {
            if (_layers.ContainsKey(id))
            {
                if (_showLayer == _layers[id])
                {
                    _showLayer = null;
                }

                _layers[id].OnHide(null);
                if (destroy)
                {
                    Destroy(_layers[id].gameObject);
                    _layers.Remove(id);
                }
            }
        }
    }

    /// <summary>
    /// Shows a dialog and appends it to _showDlgs, creating it from its prefab under _dlgRoot on
    /// first use; an unknown id only logs an error and adds nothing.
    /// </summary>
    public void ShowDlg(Enums.DlgId id, object obj = null)
    {
        if (_dlgs.ContainsKey(id))
        {
            _dlgs[id].OnShow(obj);
            _showDlgs.Add(_dlgs[id]);//获取当前打开的界面
        }
        else
        {
            if (_dlgDic.ContainsKey(id))
            {
                BaseDlg dlg = Instantiate(_dlgDic[id], _dlgRoot).GetComponent<BaseDlg>();
                dlg.transform.SetParent(_dlgRoot);
                _dlgs.Add(id, dlg);
                dlg.OnShow(obj);
                _showDlgs.Add(_dlgs[id]);
            }
            else
            {
                Debug.LogError("Not Find Dlg:" + id.ToString());
            }
        }
    }

    /// <summary>
    /// With DlgNone, closes the most recently shown dialog that is still active; otherwise closes
    /// the earliest listed entry with that id. destroy deactivates the object and drops it from
    /// _dlgs, so the next ShowDlg instantiates a new copy while the old object stays in the
    /// hierarchy.
    /// </summary>
    public void DelDlg(Enums.DlgId id = Enums.DlgId.DlgNone, bool destroy = false)
    {
        if (id == Enums.DlgId.DlgNone)
        {
            //移除当前页面
            BaseDlg dlg = null;
            // Walking back from the end, inactive entries are discarded until an active one is
            // found. Example: with [A, B, C], C inactive and B active, C is removed, then B is
            // taken, leaving [A].
            for (int i = _showDlgs.Count-1; i >=0; i--)
            {
                if (_showDlgs[i].gameObject.activeSelf)
                {
                    dlg = _showDlgs[i];
                    _showDlgs.RemoveAt(i);
                    break;
                }
                else
                {
                    _showDlgs.RemoveAt(i);
                }
            }
            
            // If every listed dialog was inactive, the list ends up empty and nothing is hidden.
            if (dlg != null)
            {
                dlg.OnHide();
                if (destroy)
                {
                    dlg.gameObject.SetActive(false);
                    _dlgs.Remove(dlg.id);
                }
            }
        }
        else
        {
            // FindIndex returns the first match, so for a dialog shown twice the older entry is
            // removed and the newer one stays.
            int index = _showDlgs.FindIndex(obj => obj.id == id);
            if (index < 0)
            {
                // A dialog that is not in the list is left alone, even if it is visible.
                return;
            }

            BaseDlg dlg = _showDlgs[index];
            _showDlgs[index].OnHide();
            _showDlgs.RemoveAt(index);

            if (destroy)
            {
                dlg.gameObject.SetActive(false);
                _dlgs.Remove(id);
            }
        }
    }

    /// <summary>
    /// 对话框根节点
    /// </summary>
    public GameObject DlgObject()
    {
        return _dlgRoot.gameObject;
    }

    /// <summary>
    /// True when any listed dialog is still active; inactive leftovers in _showDlgs do not count.
    /// </summary>
    public bool IsShowDlg()
    {
        return _showDlgs.Find(obj => obj.gameObject.activeSelf) != null;
    }

    /// <summary>
    /// 返回有效的值
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="id"></param>
    /// <returns></returns>
    public T GetLayer<T>(Enums.LayerId id) where T : BaseLayer
    {
        if (_layers.ContainsKey(id))
        {
            return _layers[id] as T;
        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// With isShow, searches only the listed dialogs; otherwise searches the cache of created ones.
    /// The as cast gives null when the dialog is not of type T.
    /// </summary>
    public T GetDlg<T>(Enums.DlgId id, bool isShow = false) where T : BaseDlg
    {
        BaseDlg dlg = null;
        if (isShow)
        {
            dlg = _showDlgs.Find(item => item.id == id);
        }
        else
        {
            dlg = _dlgs.ContainsKey(id) ? _dlgs[id] : null;
        }
        return dlg == null ? null : dlg as T;
    }

    /// <summary>
    /// Polls once per frame while animName plays on anim, then calls act and ends; it must be run
    /// with StartCoroutine. If the clip is not playing at the first check, act runs at once in the
    /// same frame.
    /// </summary>
    public IEnumerator AnimListener(Animation anim, string animName, Action act = null)
    {
        while (true)
        {
            if (anim.IsPlaying(animName))
            {
                yield return null;
            }
            else
            {
                if (act != null)//假如方法成立，
                {
                    act();//执行方法
                }
                break;//结束当前的协程
            }
        }
    }

    /// <summary>
    /// Builds a day key by joining year, month and day without separators. When it differs from
    /// AppData.myTime, resets the daily values, then stores the new key either way.
    /// </summary>
    void TimeInFo()
    {
        int year = DateTime.Now.Year;//获取当前年份
        int month = DateTime.Now.Month;//获取当前月份
        int day = DateTime.Now.Day;//获取当前日期
        String time2 = year.ToString() + month.ToString() + day.ToString();

        if (AppData.Instance.myTime == time2)
        {

        }
        else
        {
            // On a new day the turntable count is set to 1 and adDian to 3.
            AppData.Instance.turntableNum = 1;
            AppData.Instance.adDian = 3;
            // yesDay advances only if nowDayHave was set on the previous day; it counts 0 to 6 and
            // wraps, so 6 becomes 7 and then 0.
            if (AppData.Instance.nowDayHave)
            {
                AppData.Instance.yesDay = AppData.Instance.yesDay + 1;
                if (AppData.Instance.yesDay >= 7)
                {
                    AppData.Instance.yesDay = 0;
                }
                AppData.Instance.nowDayHave = false;
            }
            // taskBool is cleared over the same index range as dayHaveNum, so it must be at least
            // as long.
            for (int i = 0; i < AppData.Instance.dayHaveNum.Count; i++)
            {
                AppData.Instance.dayHaveNum[i] = 0;
                AppData.Instance.taskBool[i] = false;
            }
        }
        AppData.Instance.myTime = time2;
    }

    /// <summary>
    /// Picks the range num falls in, divides by that range's base, keeps the printed digits up to
    /// one character after the point and adds the suffix letter. Example: 12345 gives 12.345, which
    /// is cut to 12.3K; 5000 gives 5, so 5K.
    /// </summary>
    public string SetNumGUI(double num)
    {
        string text = string.Empty;
        if (num >= 1000 && num < 1000000)
        {
            double num1 = num / 1000;
            bool isJiao = false;
            // Printed with '.' whatever the device's culture, so the cut finds the point.
            foreach (var item in num1.ToString(CultureInfo.InvariantCulture))
            {
                // Once the point has been seen, exactly one more character is appended and the
                // loop stops. Nothing is rounded, so 1999 gives 1.999 and then 1.9K.
                if (isJiao)
                {
                    text = text + item;
                    break;
                }
                if (item == '.')
                {
                    isJiao = true;
                }
                text = text + item;
            }
            text = text + 'K';
        }
        else if (num >= 1000000 && num < 1000000000)
        {
            double num1 = num / 1000000;
            bool isJiao = false;
            foreach (var item in num1.ToString(CultureInfo.InvariantCulture))
            {
                if (isJiao)
                {
                    text = text + item;
                    break;
                }
                if (item == '.')
                {
                    isJiao = true;
                }
                text = text + item;
            }
            text = text + 'M';
        }
        else if (num >= 1000000000 && num < 1000000000000)
        {
            double num1 = num / 1000000000;
            bool isJiao = false;
            foreach (var item in num1.ToString(CultureInfo.InvariantCulture))
            {
                if (isJiao)
                {
                    text = text + item;
                    break;
                }
                if (item == '.')
                {
                    isJiao = true;
                }
                text = text + item;
            }
            text = text + 'B';
        }
        else if (num >= 9.99999995904e+11 && num < 9.99999986991104e+14)
        {
            double num1 = num / 9.99999995904e+11;
            bool isJiao = false;
            foreach (var item in num1.ToString(CultureInfo.InvariantCulture))
            {
                if (isJiao)
                {
                    text = text + item;
                    break;
                }
                if (item == '.')
                {
                    isJiao = true;
                }
                text = text + item;
            }
            text = text + 'T';
        }
        else if (num >= 9.99999986991104e+14 && num < 9.999999843067494e+17)
        {
            double num1 = num / 9.99999986991104e+14;
            bool isJiao = false;
            foreach (var item in num1.ToString(CultureInfo.InvariantCulture))
            {
                if (isJiao)
                {
                    text = text + item;
                    break;
                }
                if (item == '.')
                {
                    isJiao = true;
                }
                text = text + item;
            }
            text = text + 'P';
        }
        else if (num >= 9.999999843067494e+17 && num < 1.0000000200408773e+21)
        {
            double num1 = num / 9.999999843067494e+17;
            bool isJiao = false;
            foreach (var item in num1.ToString(CultureInfo.InvariantCulture))
            {
                if (isJiao)
                {
                    text = text + item;
                    break;
                }
                if (item == '.')
                {
                    isJiao = true;
                }
                text = text + item;
            }
            text = text + 'E';
        }
        else if (num >= 1.0000000200408773e+21 && num < 1.0000000138484279e+24)
        {
            double num1 = num / 1.0000000200408773e+21;
            bool isJiao = false;
            foreach (var item in num1.ToString(CultureInfo.InvariantCulture))
            {
                if (isJiao)
                {
                    text = text + item;
                    break;
                }
                if (item == '.')
                {
                    isJiao = true;
                }
                text = text + item;
            }
            text = text + 'Z';
        }
        else if (num >= 1.0000000138484279e+24 && num < 9.999999884841548e+26)
        {
            double num1 = num / 1.0000000138484279e+24;
            bool isJiao = false;
            foreach (var item in num1.ToString(CultureInfo.InvariantCulture))
            {
                if (isJiao)
                {
                    text = text + item;
                    break;
                }
                if (item == '.')
                {
                    isJiao = true;
                }
                text = text + item;
            }
            text = text + 'Y';
        }
        else if (num >= 9.999999884841548e+26 && num < 1.0000000150474662e+30)
        {
            double num1 = num / 9.999999884841548e+26;
            bool isJiao = false;
            foreach (var item in num1.ToString(CultureInfo.InvariantCulture))
            {
                if (isJiao)
                {
                    text = text + item;
                    break;
                }
                if (item == '.')
                {
                    isJiao = true;
                }
                text = text + item;
            }
            text = text + 'S';
        }
        else
        {
            // Values under 1000, negative values and anything past the last range are truncated to
            // a whole number, so 999.9 gives 999.
            text = ((long)num).ToString();
        }
        return text;
    }

    /// <summary>
    /// 看视频获得的伙伴
    /// </summary>
    /// <returns></returns>
    public bool ShowADPlayer(string type)
    {
        // While the run dialog exists and its playerDieBoss flag is set, ShowType(0, true) is
        // called and true is returned without choosing a character; otherwise ShowADPlayer2
        // decides.
        if (RunDlg._instance != null)
        {
            if (RunDlg._instance.playerDieBoss)
            {
                MonoSingleton<MainTanks>.Instance.ShowType(0, true);
                return true;
            }
            else
            {
                return ShowADPlayer2(type);
            }
        }
        else
        {
            return ShowADPlayer2(type);
        }
    }
    /// <summary>
    /// Picks a random locked character, shows it and returns true; returns false when no character
    /// is locked.
    /// </summary>
    private bool ShowADPlayer2(string type)
    {
        noHavePlayerId = new List<int>();
        // The last two entries of peopleOk are left out of the scan. With 10 entries, indices 0 to
        // 7 are checked; with two or fewer, none are.
        for (int i = 0; i < AppData.Instance.peopleOk.Count - 2; i++)
        {
            if (!AppData.Instance.peopleOk[i])
            {
                noHavePlayerId.Add(i);
            }
        }
        if (noHavePlayerId.Count != 0)
        {
            MonoSingleton<MainTanks>.Instance.ShowType(2);
            // With int bounds, Random.Range excludes the maximum, so any index of the list can be
            // drawn.
            showPlayerId = noHavePlayerId[UnityEngine.Random.Range(0, noHavePlayerId.Count)];
            MonoSingleton<ShowPeople>.Instance.Info(showPlayerId);//显示角色信息
            MonoSingleton<MainTanks>.Instance.RandomNum(showPlayerId, AppData.Instance.animationId);
            //Result页面看视频获得坦克
            if (type == "Result")
            {
                Player.Instance.obj.gameObject.SetActive(false);
                adPlayer.SetActive(true);
            }

            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Activates the caidai node and starts every particle system in particle3.
    /// </summary>
    public void UICaiDai()
    {
        caidai.SetActive(true);
        foreach (ParticleSystem item in particle3)
        {
            item.Play();
        }
    }

    /// <summary>
    /// Uses the TaskIndex value directly as the array index. addGuanKa raises only the achievement
    /// counter; addDia raises the daily counter by one and the achievement counter by diamonds;
    /// every other kind raises both by one.
    /// </summary>
    public void AddTaskNum(TaskIndex id, int diamonds = 0)
    {
        if (id == TaskIndex.addGuanKa)
        {
            AppData.Instance.achHaveNum[(int)id] = AppData.Instance.achHaveNum[(int)id] + 1;
        }
        else if (id == TaskIndex.addDia)
        {
            AppData.Instance.dayHaveNum[(int)id] = AppData.Instance.dayHaveNum[(int)id] + 1;
            AppData.Instance.achHaveNum[(int)id] = AppData.Instance.achHaveNum[(int)id] + diamonds;
            // Only the addDia path refreshes the red-dot flags here; other kinds wait for a later
            // ShowRed.
            StartCoroutine(ShowRed());
        }
        else
        {
            AppData.Instance.dayHaveNum[(int)id] = AppData.Instance.dayHaveNum[(int)id] + 1;
            AppData.Instance.achHaveNum[(int)id] = AppData.Instance.achHaveNum[(int)id] + 1;
        }
        // After an ad is counted, the task panel's buttons are refreshed if that panel is showing.
        if (id == TaskIndex.addAd)
        {
            if (taskInfo.activeInHierarchy)
            {
                if (MonoSingleton<TaskInfo>.Instance != null)
                {
                    MonoSingleton<TaskInfo>.Instance.ShowBtn();
                }
            }
        }
    }
    /// <summary>
    /// Lets callers that are not coroutines start ShowRed on this component.
    /// </summary>
    public void ShowRed1()
    {
        StartCoroutine(ShowRed());
    }
    /// <summary>
    /// Waits a frame, clears the flags, then sets showRedTask plus dayRed or achievementRed when an
    /// unclaimed task has reached its config needNum. Each loop stops at its first hit.
    /// </summary>
    public IEnumerator ShowRed()
    {
        yield return null;
        AppData.Instance.showRedTask = false;
        dayRed = false;
        achievementRed = false;
        // Daily tasks use taskBool and dayHaveNum indices 0 to 4 and are checked against config
        // entries with the same index.
        for (int i = 0; i < 5; i++)
        {
            if (!AppData.Instance.taskBool[i])
            {
                if (AppData.Instance.dayHaveNum[i] >= ConfigManager.Instance.taskConfig.GetTaskInfo(i).needNum)
                {
                    AppData.Instance.showRedTask = true;
                    dayRed = true;
                    break;
                }
            }
        }
        // Achievement tasks 5 to 34 come in groups of six that pick a counter by i % 6: 5 uses
        // achHaveNum 0, 6 uses 1, 7 uses 2, 8 uses 5, 9 uses 3, 10 uses 4, and 11 starts over at
        // 0. Example: i = 14 gives 14 % 6 = 2, so the addGuanKa counter at index 5 is compared.
        // taskBool therefore needs at least 35 entries.
        for (int i = 5; i < 35; i++)
        {
            if (i % 6 == 5)
            {
                _index = 0;
            }
            if (i % 6 == 0)
            {
                _index = 1;
            }
            if (i % 6 == 1)
            {
                _index = 2;
            }
            if (i % 6 == 2)
            {
                _index = 5;
            }
            if (i % 6 == 3)
            {
                _index = 3;
            }
            if (i % 6 == 4)
            {
                _index = 4;
            }
            if (!AppData.Instance.taskBool[i])
            {
                if (AppData.Instance.achHaveNum[_index] >= ConfigManager.Instance.taskConfig.GetTaskInfo(i).needNum)
                {
                    AppData.Instance.showRedTask = true;
                    achievementRed = true;
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Scratch value that ShowRed's achievement loop sets to the achHaveNum index for task i.
    /// </summary>
    int _index;
}
