/*
 * Shows one tank row of the shop and handles buying it. OnShow stores a Constants.TankInfo and
 * calls OnRefresh. OnRefresh reads AppData (owned ids in tankIds, curMaxTankLevel and per-id coin
 * purchase counts in coinRatesDic) to set the name, level, sprite, profit text, lock overlay, ad
 * button, and whether the price is in coins or diamonds. OnBtnListener pays with coins, diamonds
 * or a video ad, after checking layoutBoxes.GetEmptyBox for a free box. It then calls Add, which
 * either passes the id to AirportManager.BuyPlaneGiftBox or opens DlgAdvanced. SetNumGUI shortens
 * large numbers with letter suffixes.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 坦克商店的坦克item
/// </summary>
public class TankShopItem : MonoBehaviour
{
    [SerializeField]
    private Text tankName;    //坦克名字
    [SerializeField]
    private Image tankImg;    //坦克图片
    [SerializeField]
    private Text profit;   //坦克的收益
    [SerializeField]
    private Text tankCost;    //购买坦克所需花费
    [SerializeField]
    private Image costImg;    //图片
    [SerializeField]
    private Image costLock; //是否需要钻石解锁
    [SerializeField]
    private Text tankLv;      //等级
    [SerializeField]
    private Animator tankCoin;    //金币增加动画
    [SerializeField]
    private Sprite diamImg;     //钻石图片
    [SerializeField]
    private Sprite coinImg;   //金币图片
    [SerializeField]
    private Image unlock;     //代表是否是解锁状态
    [SerializeField]
    private GameObject content;
    [SerializeField]
    private GameObject adBtn;

    /// <summary>
    /// Set by OnShow and read by every other method, so OnShow must run before any refresh or
    /// button press.
    /// </summary>
    private Constants.TankInfo _info;    
    /// <summary>
    /// True while the tank id is missing from AppData.tankIds, which turns the image into a black
    /// silhouette with a lock.
    /// </summary>
    private bool isLook;
    private int coinValue=1;
    private float numCoin;
    /// <summary>
    /// Roll from 0 to 99, made at the start of each button press and read by Add in the same press.
    /// </summary>
    private int num2;
    private void Start()
    {
      
    }

    /// <summary>
    /// 显示一个坦克
    /// </summary>
    /// <param name="info"></param>
    public void OnShow(Constants.TankInfo info)
    {
        _info = info;
        OnRefresh();
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 刷新ui
    /// </summary>
    public void OnRefresh()
    { 
        TankConfig tc = MonoSingleton<ConfigManager>.Instance.tankConfig;
        isLook = !AppData.Instance.tankIds.Contains(_info.id);

        tankName.text = _info.name;
        tankLv.text = "LV." + _info.id;
        // Loaded from Resources/TankSprites by id, so each id needs a matching sprite asset.
        tankImg.sprite = Resources.Load<Sprite>(string.Format("TankSprites/{0}", _info.id));
        // The ad button appears only on the tank three levels below curMaxTankLevel; with
        // curMaxTankLevel 10 that is tank 7.
        adBtn.SetActive(_info.id == (AppData.Instance.curMaxTankLevel - 3));

        // Profit is 2^(id-1)*25 divided by (50.4/(id+8.6)+1), then halved. For id 1 that is
        // 25/(5.25+1)/2 = 2, shown as "2".
        profit.text = SetNumGUI((((((Mathf.Pow(2, (_info.id - 1)) * 25))) / (50.4f / (_info.id + 8.6f) + 1)) / 2.0f)) + "/每秒";


        //设置锁的情况
        if (isLook)
        {
            tankImg.color = Color.black;
            costLock.gameObject.SetActive(true);
        }
        else
        {
            tankImg.color = Color.white;
            if (_info.id == AppData.Instance.curMaxTankLevel - 1 || _info.id == AppData.Instance.curMaxTankLevel)
            {
                costLock.gameObject.SetActive(true);
                if (_info.id == 1)
                {
                    costLock.gameObject.SetActive(false);
                }
            }
            else
            {
                costLock.gameObject.SetActive(false);
            }
           
        }
        //按钮下面的价格的图片的问题
        if (_info.id == AppData.Instance.curMaxTankLevel - 2 || _info.id == AppData.Instance.curMaxTankLevel - 3 || _info.id > AppData.Instance.curMaxTankLevel)
        {
            costImg.sprite = diamImg;
            // The shown diamond price comes from the config lookup by id, while BuyBtn charges
            // _info.diamonds.
            tankCost.text = SetNumGUI(tc.GetTankInfo(_info.id).diamonds);
        }
        else
        {
            costImg.sprite = coinImg;
            if (_info.id == 1)
            {
                // For id 1 the ternary always picks 1.07. With coinRatesDic[1] at 2 the price is
                // 100*1.1449 = 114.49, shown as 114.
                tankCost.text = SetNumGUI((long)(100 * Mathf.Pow(_info.id > 1 ? 1.175f : 1.07f, AppData.Instance.coinRatesDic[_info.id])));
            }
            else
            {
                // Base price 3.1^(id-2)*1600 grows by 1.175 per earlier coin purchase; for id 3
                // bought once that is 4960*1.175 = 5828. coinRatesDic needs an entry for the id.
                tankCost.text = SetNumGUI((long)(Mathf.Pow(3.1f,_info.id - 2) * 1600 * (Mathf.Pow(_info.id > 1 ? 1.175f : 1.07f, AppData.Instance.coinRatesDic[_info.id]))));
            }        
        }
        // Runs last so tank 1 always shows its coin price, even when curMaxTankLevel 3 or 4 puts
        // it in the diamond set above.
        if (_info.id == 1)
        {
            numCoin = (long)(100 * Mathf.Pow(_info.id > 1 ? 1.175f : 1.07f, AppData.Instance.coinRatesDic[_info.id]));
            costImg.sprite = coinImg;
            tankCost.text = SetNumGUI((long)(100 * Mathf.Pow(_info.id > 1 ? 1.175f : 1.07f, AppData.Instance.coinRatesDic[_info.id])));
        }
    }
    public void OnBtnListener(GameObject btn)
    {
        // Rolled before any branch so Add, which runs inside this call, sees this press's value.
        num2 = Random.Range(0, 100);
        switch (btn.gameObject.name)
        {
            case "BuyBtn":
                // Selects the diamond-priced slots; tank 1 inside them still pays coins, matching
                // its forced coin price in OnRefresh.
                if (_info.id == AppData.Instance.curMaxTankLevel - 2 || _info.id == AppData.Instance.curMaxTankLevel - 3)
                {
                    if (_info.id == 1)
                    {
                        // The check and the deduction use the unrounded float price, while
                        // OnRefresh shows it cut to a whole number.
                        if (AppData.Instance.coinCount >= (100 * Mathf.Pow(_info.id > 1 ? 1.175f : 1.07f, AppData.Instance.coinRatesDic[_info.id])))
                        {
                            // With no free box the purchase is refused with a tip and nothing is
                            // charged.
                            if (AirportManager.Instance.layoutBoxes.GetEmptyBox() == null)
                            {
                                MonoSingleton<UIMgr>.Instance.ShowDlg(Enums.DlgId.DlgTip, "停车坪已满，请先合成或回收坦克");
                            }
                            else 
                            {
                                // The coin and shake animations play only once the purchase goes
                                // through.
                                tankCoin.SetTrigger("Tank");
                                tankImg.GetComponent<Animator>().SetTrigger("Shock");
                                AppData.Instance.coinCount -= (100 * Mathf.Pow(_info.id > 1 ? 1.175f : 1.07f, AppData.Instance.coinRatesDic[_info.id]));
                                // Raised after the deduction, so this purchase pays the old price
                                // and the next one pays 1.07 times more for tank 1.
                                AppData.Instance.coinRatesDic[_info.id]++;
                                Add();
                            }                                                 
                        }
                        else
                        {
                            MonoSingleton<UIMgr>.Instance.ShowDlg(Enums.DlgId.DlgTip, "金币不足");
                        }
                    }
                    else
                    {
                        // Diamond purchases leave coinRatesDic unchanged, so their price does not
                        // climb.
                        if (AppData.Instance.diamonds >= _info.diamonds)
                        {
                            if (AirportManager.Instance.layoutBoxes.GetEmptyBox() == null)
                            {
                                MonoSingleton<UIMgr>.Instance.ShowDlg(Enums.DlgId.DlgTip, "停车坪已满，请先合成或回收坦克");
                            }
                            else {
                                tankCoin.SetTrigger("Tank");
                                tankImg.GetComponent<Animator>().SetTrigger("Shock");
                                AppData.Instance.diamonds -= _info.diamonds;
                                // Reports the diamonds spent to the task counter under
                                // TaskIndex.addDia.
                                MonoSingleton<UIMgr>.Instance.AddTaskNum(TaskIndex.addDia, (int)_info.diamonds);
                                Add();
                            }                       
                        }
                        else
                        {
                            // Short of diamonds, the getDiamonds panel opens instead of a tip.
                            MonoSingleton<UIMgr>.Instance.getDiamonds.SetActive(true);
                        }
                    }

                }
                else
                {
                    if (_info.id == 1)
                    {
                        if (AppData.Instance.coinCount >= (100 * Mathf.Pow(_info.id > 1 ? 1.175f : 1.07f, AppData.Instance.coinRatesDic[_info.id])))
                        {
                            if (AirportManager.Instance.layoutBoxes.GetEmptyBox() == null)
                            {
                                MonoSingleton<UIMgr>.Instance.ShowDlg(Enums.DlgId.DlgTip, "停车坪已满，请先合成或回收坦克");
                            }
                            else
                            {
                                tankCoin.SetTrigger("Tank");
                                tankImg.GetComponent<Animator>().SetTrigger("Shock");
                                AppData.Instance.coinCount -= (100 * Mathf.Pow(_info.id > 1 ? 1.175f : 1.07f, AppData.Instance.coinRatesDic[_info.id]));
                                AppData.Instance.coinRatesDic[_info.id]++;
                                Add();
                            }
                        }
                        else
                        {
                            MonoSingleton<UIMgr>.Instance.ShowDlg(Enums.DlgId.DlgTip, "金币不足");
                        }
                    }
                    else
                    {
                        // Same formula as the coin price in OnRefresh. For tank 3 bought once it
                        // needs 5828 coins, and a success makes the next price 1.175 times higher.
                        if (AppData.Instance.coinCount >= (Mathf.Pow(3.1f,_info.id - 2) * 1600) * (Mathf.Pow(_info.id > 1 ? 1.175f : 1.07f, AppData.Instance.coinRatesDic[_info.id])))
                        {
                            if (AirportManager.Instance.layoutBoxes.GetEmptyBox() == null)
                            {
                                MonoSingleton<UIMgr>.Instance.ShowDlg(Enums.DlgId.DlgTip, "停车坪已满，请先合成或回收坦克");
                            }
                            else
                            {
                                tankCoin.SetTrigger("Tank");
                                tankImg.GetComponent<Animator>().SetTrigger("Shock");
                                AppData.Instance.coinCount -=( Mathf.Pow(3.1f,_info.id - 2) * 1600) * (Mathf.Pow(_info.id > 1 ? 1.175f : 1.07f, AppData.Instance.coinRatesDic[_info.id]));
                                AppData.Instance.coinRatesDic[_info.id]++;
                                Add();
                            }                         
                        }
                        else
                        {
                            MonoSingleton<UIMgr>.Instance.ShowDlg(Enums.DlgId.DlgTip, "金币不足");
                        }
                    }

                }
                break;
        case "AdBtn":
                SDKTool.Instance.UMStatistics(19, "商店广告购买坦克");
                // The ad path charges nothing, skips the roll in Add, and checks for a free box
                // only when the video callback runs.
                SDKTool.Instance.ShowAd(AdType.Video.ToString(), "400006", delegate
                {
                    if (AirportManager.Instance.layoutBoxes.GetEmptyBox() == null)
                    {
                        MonoSingleton<UIMgr>.Instance.ShowDlg(Enums.DlgId.DlgTip, "停车坪已满，请先合成或回收坦克");
                    }
                    else {
                        tankCoin.SetTrigger("Tank");
                        tankImg.GetComponent<Animator>().SetTrigger("Shock");
                        AirportManager.Instance.BuyPlaneGiftBox(_info.id);
                        // Refreshes the whole shop dialog because the callback runs after the
                        // OnRefresh at the end of this method.
                        MonoSingleton<UIMgr>.Instance.GetDlg<TankShopDlg>(Enums.DlgId.DlgTankShop).OnRefresh();
                    }
                });
                break;
            default:
                break;
        }
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.UIBtn, false);
        // Repaints this row after every press so the new price, ownership and buttons show.
        OnRefresh();
    }
    /// <summary>
    /// 将金币额度转换成K,M,B,T等字符
    /// </summary>
    /// <param name="num">金币</param>
    public string SetNumGUI(double num)
    {
        string str = string.Empty;
        if (num >= 1000 && num < 1000000)
        {
            double tnum = num / 1000;
            bool _istrue = false;
            // Copies characters up to and including the first digit after '.'. This truncates
            // rather than rounds; the digits are written culture-invariant, so '.' is the
            // decimal separator.
            foreach (var x in tnum.ToString(CultureInfo.InvariantCulture))
            {
                if (_istrue)
                {
                    str += x;
                    break;
                }
                if (x == '.')
                {
                    _istrue = true;
                }
                str += x;
            }
            str += 'K';
        }
        else if (num >= 1000000 && num < 1000000000)
        {
            double tnum = num / 1000000;
            bool _istrue = false;
            foreach (var x in tnum.ToString(CultureInfo.InvariantCulture))
            {
                if (_istrue)
                {
                    str += x;
                    break;
                }
                if (x == '.')
                {
                    _istrue = true;
                }
                str += x;
            }
            str += 'M';
        }
        else if (num >= 1000000000 && num < 1000000000000)
        {
            double tnum = num / 1000000000;
            bool _istrue = false;
            foreach (var x in tnum.ToString(CultureInfo.InvariantCulture))
            {
                if (_istrue)
                {
                    str += x;
                    break;
                }
                if (x == '.')
                {
                    _istrue = true;
                }
                str += x;
            }
            str += 'B';
        }
        else if (num >= 1000000000000f && num < 1000000000000000f)
        {
            double tnum = num / 1000000000000f;
            bool _istrue = false;
            foreach (var x in tnum.ToString(CultureInfo.InvariantCulture))
            {
                if (_istrue)
                {
                    str += x;
                    break;
                }
                if (x == '.')
                {
                    _istrue = true;
                }
                str += x;
            }
            str += 'T';
        }
        else if (num >= 1000000000000000f && num < 1000000000000000000f)
        {
            double tnum = num / 1000000000000000f;
            bool _istrue = false;
            foreach (var x in tnum.ToString(CultureInfo.InvariantCulture))
            {
                if (_istrue)
                {
                    str += x;
                    break;
                }
                if (x == '.')
                {
                    _istrue = true;
                }
                str += x;
            }
            str += 'P';
        }
        else if (num >= 1000000000000000000f && num < 1000000000000000000000f)
        {
            double tnum = num / 1000000000000000000f;
            bool _istrue = false;
            foreach (var x in tnum.ToString(CultureInfo.InvariantCulture))
            {
                if (_istrue)
                {
                    str += x;
                    break;
                }
                if (x == '.')
                {
                    _istrue = true;
                }
                str += x;
            }
            str += 'E';
        }
        else if (num >= 1000000000000000000000f && num < 1000000000000000000000000f)
        {
            double tnum = num / 1000000000000000000000f;
            bool _istrue = false;
            foreach (var x in tnum.ToString(CultureInfo.InvariantCulture))
            {
                if (_istrue)
                {
                    str += x;
                    break;
                }
                if (x == '.')
                {
                    _istrue = true;
                }
                str += x;
            }
            str += 'Z';
        }
        else if (num >= 1000000000000000000000000f && num < 1000000000000000000000000000f)
        {
            double tnum = num / 1000000000000000000000000f;
            bool _istrue = false;
            foreach (var x in tnum.ToString(CultureInfo.InvariantCulture))
            {
                if (_istrue)
                {
                    str += x;
                    break;
                }
                if (x == '.')
                {
                    _istrue = true;
                }
                str += x;
            }
            str += 'Y';
        }
        else if (num >= 1000000000000000000000000000f && num < 1000000000000000000000000000000f)
        {
            double tnum = num / 1000000000000000000000000000f;
            bool _istrue = false;
            foreach (var x in tnum.ToString(CultureInfo.InvariantCulture))
            {
                if (_istrue)
                {
                    str += x;
                    break;
                }
                if (x == '.')
                {
                    _istrue = true;
                }
                str += x;
            }
            str += 'S';
        }
        else
        {
            str = ((long)num).ToString();
        }
        return str;
    }

    #region

    /// <summary>
    /// Runs after payment. A roll above 15, which is 84 of the 100 values, passes this id to
    /// BuyPlaneGiftBox at once. The other 16 open DlgAdvanced with the id, the gap to
    /// curMaxTankLevel and a callback. Success passes curMaxTankLevel to BuyPlaneGiftBox. Failure
    /// passes this id when a box is free, or else shows a tip and closes DlgAdvanced. With id 7 and
    /// curMaxTankLevel 10 the upgrade value is 3.
    /// </summary>
    public void Add() {
        if (num2>15)
        {
            AirportManager.Instance.BuyPlaneGiftBox(_info.id);
            return;
        }
        else
        {
            // Repaints the shop before DlgAdvanced opens, since the currency was already spent.
            MonoSingleton<UIMgr>.Instance.GetDlg<TankShopDlg>(Enums.DlgId.DlgTankShop).OnRefresh();
            System.Action<bool> action = delegate (bool isSuccess)
            {
                if (isSuccess)
                {
                    AirportManager.Instance.BuyPlaneGiftBox(AppData.Instance.curMaxTankLevel);
                }
                else
                {
                    if (AirportManager.Instance.layoutBoxes.GetEmptyBox() == null)
                    {
                        MonoSingleton<UIMgr>.Instance.ShowDlg(Enums.DlgId.DlgTip, "停车坪已满，请先合成或回收坦克");
                        MonoSingleton<UIMgr>.Instance.DelDlg(Enums.DlgId.DlgAdvanced);
                    }
                    else {
                        AirportManager.Instance.BuyPlaneGiftBox(_info.id);
                    }                                  
                }

            };
            MonoSingleton<UIMgr>.Instance.ShowDlg(Enums.DlgId.DlgAdvanced, new Dictionary<string, object>
                {
                    {"id",_info.id },
                    {"upgrade",AppData.Instance.curMaxTankLevel - _info.id },
                    {"callback", action }
                }
            );
        }
    
    }
    #endregion
}
