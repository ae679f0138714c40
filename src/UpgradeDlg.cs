/*
 * Shows the level-up reward dialog. On show it may add a bonus parking slot, then fills in the
 * level, coin and ticket rewards. Its button handler pays them out through the main layer and
 * closes the dialog. Rewards grow with AppData.Instance.playerLevel: below 10 a slot and tickets
 * are offered, and from 10 a coin amount of 400000 times 3.3 to the power (level − 10) is added.
 * SetNumGUI turns amounts into short text with a K, M, B and larger suffix. Display and payout
 * read the same level, so the shown amounts match what is granted.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UpgradeDlg : BaseDlg
{

    [SerializeField]
    private Text level;//等级

    [SerializeField]
    private Text coin;//金币

    [SerializeField]
    private Text diamonds;//钻石

    /// <summary>
    /// Row for the bonus parking slot. OnRefresh shows it only below level 10, the same levels at
    /// which LoadAirPort adds the slot.
    /// </summary>
    [SerializeField]
    private GameObject parking;//机位

    [SerializeField]
    private GameObject doubleBtn;//双倍按钮


    /// <summary>
    /// OnShow moves this to a fixed local height when the screen is not a long one; otherwise it
    /// keeps its placed position.
    /// </summary>
    [Header("标题")]
    public GameObject tip;//顶部标题

    // Start is called before the first frame update
    void Start()
    {
        
    }

    #region 声明周期
    public override void OnShow(object obj)
    {
        base.OnShow(obj);
        SDKTool.Instance.UMStatistics(6, "玩家升级界面展示");
        // Runs before OnRefresh. Both test the same level bound, so the slot added here and the
        // slot row shown by OnRefresh agree.
        LoadAirPort();
        //播放音效
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.PlayerLevelUp,false,null,6);
        OnRefresh();
        if (!MonoSingleton<App>.Instance.longScreen)
        {
            tip.transform.localPosition = new Vector3(0, 437, 0);//设置标题位置
        }
    }

    /// <summary>
    /// 初始化等级奖励机位
    /// </summary>
    void LoadAirPort()
    {
        #region 等级奖励机位
        // Below level 10 a slot with id -2 is appended on each show. The id is added to airIds
        // first, so Count - 1 is the index of the new entry and GetAirport returns its box. The
        // box is then activated, given the id, and the layout is rebuilt to place it.
        if (AppData.Instance.playerLevel < 10)
        {
            AppData.Instance.airIds.Add(-2);
            Box box = AirportManager.Instance.GetAirport(AppData.Instance.airIds.Count - 1);
            box.gameObject.SetActive(true);
            box.SetId(-2);//设置机位类型
            AirportManager.Instance.layoutBoxes.RefreshLayout();
        }
        #endregion
    }

    public override void OnHide()
    {
        base.OnHide();
    }
    #endregion

    /// <summary>
    /// 刷新
    /// </summary>
    public void OnRefresh()
    {
        // Picks the visible reward rows: below 10 the slot and ticket rows, from 10 the ticket and
        // coin rows. The texts are set for every level, even when the coin row is hidden.
        if (AppData.Instance.playerLevel < 10)
        {
            parking.SetActive(true);
            diamonds.transform.parent.gameObject.SetActive(true);
            coin.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            parking.SetActive(false);
            diamonds.transform.parent.gameObject.SetActive(true);
            coin.transform.parent.gameObject.SetActive(true);
        }
        level.text = AppData.Instance.playerLevel.ToString();
        // Level 10 gives 3.3^0 * 400000 = 400000, shown as "400K". Level 11 gives about 1320000,
        // shown as "1.3M". Below 10 the exponent is negative and the value small, but the row is
        // hidden then.
        coin.text = "金币+" + SetNumGUI(Mathf.Pow(3.3f, AppData.Instance.playerLevel-10) * 400000f);
        // Tickets are half the level rounded up: level 7 gives Ceil(3.5) = 4, shown as "+4"
        // because SetNumGUI leaves values under 1000 as whole numbers.
        diamonds.text = "+" + SetNumGUI(Mathf.Ceil(AppData.Instance.playerLevel / 2f));
    }

    /// <summary>
    /// 按钮监听
    /// </summary>
    /// <param name="btn"></param>
    public void OnBtnListener(GameObject btn)
    {
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.UIBtn, false, null, 6);
        // Dispatches on the GameObject name, so scene buttons must carry these exact names. Any
        // other name only plays the click sound.
        switch (btn.name)
        {
            // The coin branch tests playerLevel, as the amount and the display do.
            case "GetBtn"://普通领取
                #region 过10级 领取金币
                if (AppData.Instance.playerLevel >= 10)
                {
                    // The bonus is added to coinCount as a double, so it keeps its size past the int
                    // range; the same expression is passed as a float to CoinCollect on the next line.
                    AppData.Instance.coinCount += (double)(Mathf.Pow(3.3f, AppData.Instance.playerLevel- 10) * 400000);
                    MonoSingleton<UIMgr>.Instance.GetLayer<MainLayer>(Enums.LayerId.LayerMain).CoinCollect(Mathf.Pow(3.3f, AppData.Instance.playerLevel - 10) * 400000);
                    // The main layer counters are rewritten right after the grant, formatted with
                    // UIMgr's SetNumGUI rather than this class's own.
                    MainLayer.Instance.coinCount.text = MonoSingleton<UIMgr>.Instance.SetNumGUI(AppData.Instance.coinCount);
                    MainLayer.Instance.diamondsCount.text = MonoSingleton<UIMgr>.Instance.SetNumGUI(AppData.Instance.diamonds);
                }
                #endregion
                #region 喂鱼券领取
                // Tickets are paid at every level through DiamondsCollect, with the same
                // Ceil(level / 2) amount that OnRefresh shows.
                MonoSingleton<UIMgr>.Instance.GetLayer<MainLayer>(Enums.LayerId.LayerMain).DiamondsCollect(Mathf.Ceil(AppData.Instance.playerLevel / 2f));
                #endregion
                OnHide();
                break;
            case "AdGetBtn"://视频领取
                Debug.Log("视频获得...");
                SDKTool.Instance.UMStatistics(7, "玩家升级奖励广告领取");
                // The reward code runs only inside the callback passed to ShowAd, so nothing is
                // granted and the dialog stays open until that callback is invoked.
                SDKTool.Instance.ShowAd(AdType.Video.ToString(), "400006", () => {
                    // The video reward adds five times the normal ticket amount, so level 7 gives
                    // 4 * 5 = 20. From level 10 the shown coins fly in through CoinCollect; then
                    // both counters are refreshed and the dialog closes.
                    AppData.Instance.diamonds += Mathf.Ceil(AppData.Instance.playerLevel / 2f) * 5f;
                    if (AppData.Instance.playerLevel >= 10)
                    {
                        MonoSingleton<UIMgr>.Instance.GetLayer<MainLayer>(Enums.LayerId.LayerMain).CoinCollect(Mathf.Pow(3.3f, AppData.Instance.playerLevel - 10) * 400000);
                    }
                    MainLayer.Instance.coinCount.text = MonoSingleton<UIMgr>.Instance.SetNumGUI(AppData.Instance.coinCount);
                    MainLayer.Instance.diamondsCount.text = MonoSingleton<UIMgr>.Instance.SetNumGUI(AppData.Instance.diamonds);
                    OnHide();
                });
                break;
            // Closes without granting any reward.
            case "HideBtn"://隐藏
                OnHide();
                break;
        }
    }


    /// <summary>
    /// 设置金币GUI显示
    /// </summary>
    /// <param name="num"></param>
    public string SetNumGUI(double num)
    {
        // The result is built character by character in the range branches, while the final else
        // replaces it outright.
        string change = string.Empty;
        // Each range divides by its scale and keeps the integer part plus at most one digit after
        // the point, truncating rather than rounding. So 2580000 becomes 2.58 and then "2.5M",
        // 1500 becomes "1.5K", and 400000 becomes "400K".
        if (num >= 1000 && num < 1000000)
        {
            double _num = num / 1000;
            bool isAdd = false;
            // InvariantCulture makes the decimal separator '.' whatever the device locale, which
            // the '.' check below relies on.
            foreach (var item in _num.ToString(CultureInfo.InvariantCulture))
            {
                // Set once the '.' has been copied, so the next character is the single decimal
                // digit kept before the loop stops.
                if (isAdd)
                {
                    change += item;
                    break;
                }
                if (item == '.')
                {
                    isAdd = true;
                }
                change += item;
            }
            // Suffix for thousands. The blocks below repeat the same loop for M, B, T, P, E, Z, Y
            // and S, each a factor of 1000 larger.
            change += 'K';
        }
        else if (num >= 1000000 && num < 1000000000)
        {
            double _num = num / 1000000;
            bool isAdd = false;
            foreach (var item in _num.ToString(CultureInfo.InvariantCulture))
            {
                if (isAdd)
                {
                    change += item;
                    break;
                }
                if (item == '.')
                {
                    isAdd = true;
                }
                change += item;
            }
            change += 'M';
        }
        else if (num >= 1000000000 && num < 1000000000000)
        {
            double _num = num / 1000000000;
            bool isAdd = false;
            foreach (var item in _num.ToString(CultureInfo.InvariantCulture))
            {
                if (isAdd)
                {
                    change += item;
                    break;
                }
                if (item == '.')
                {
                    isAdd = true;
                }
                change += item;
            }
            change += 'B';
        }
        else if (num >= 1e12f && num < 1e15f)
        {
            double _num = num / 1e12f;
            bool isAdd = false;
            foreach (var item in _num.ToString(CultureInfo.InvariantCulture))
            {
                if (isAdd)
                {
                    change += item;
                    break;
                }
                if (item == '.')
                {
                    isAdd = true;
                }
                change += item;
            }
            change += 'T';
        }
        else if (num >= 1e15f && num < 1e18f)
        {
            double _num = num / 1e15f;
            bool isAdd = false;
            foreach (var item in _num.ToString(CultureInfo.InvariantCulture))
            {
                if (isAdd)
                {
                    change += item;
                    break;
                }
                if (item == '.')
                {
                    isAdd = true;
                }
                change += item;
            }
            change += 'P';
        }
        else if (num >= 1e18f && num < 1e21f)
        {
            double _num = num / 1e18f;
            bool isAdd = false;
            foreach (var item in _num.ToString(CultureInfo.InvariantCulture))
            {
                if (isAdd)
                {
                    change += item;
                    break;
                }
                if (item == '.')
                {
                    isAdd = true;
                }
                change += item;
            }
            change += 'E';
        }
        else if (num >= 1e21f && num < 1e24f)
        {
            double _num = num / 1e21f;
            bool isAdd = false;
            foreach (var item in _num.ToString(CultureInfo.InvariantCulture))
            {
                if (isAdd)
                {
                    change += item;
                    break;
                }
                if (item == '.')
                {
                    isAdd = true;
                }
                change += item;
            }
            change += 'Z';
        }
        else if (num >= 1e24f && num < 1e27f)
        {
            double _num = num / 1e24f;
            bool isAdd = false;
            foreach (var item in _num.ToString(CultureInfo.InvariantCulture))
            {
                if (isAdd)
                {
                    change += item;
                    break;
                }
                if (item == '.')
                {
                    isAdd = true;
                }
                change += item;
            }
            change += 'Y';
        }
        else if (num >= 1e27f && num < 1e30f)
        {
            double _num = num / 1e27f;
            bool isAdd = false;
            foreach (var item in _num.ToString(CultureInfo.InvariantCulture))
            {
                if (isAdd)
                {
                    change += item;
                    break;
                }
                if (item == '.')
                {
                    isAdd = true;
                }
                change += item;
            }
            change += 'S';
        }
        else
        {
            // Values below 1000, including zero and negatives, and values past the last range are
            // cast to long, which drops any fraction: 999.9 shows as "999".
            change = ((long)num).ToString();
        }
        return change;
    }
}
