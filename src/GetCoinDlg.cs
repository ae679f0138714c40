/*
 * Out-of-coins dialog that grants a lump of coins based on average profit, paid with 30 diamonds
 * or a video ad. The coins are delivered through the main layer's CoinCollect.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class GetCoinDlg : BaseDlg
{
    [SerializeField] private Image rewardBtn;

    public override void OnShow(object obj)
    {
        base.OnShow(obj);
        SDKTool.Instance.UMStatistics(24, "金币不足界面展示");
    }

    public void OnBtnListener(GameObject obj)
    {
        switch (obj.name)
        {
            case "HideBtn":
                OnHide();
                break;
            case "ReceiveBtn":
                // Blocks repeated clicks on this button. OnHide restores raycasting through
                // rewardBtn, which covers this button only if rewardBtn is that same Image. With
                // too few diamonds the button stays blocked until the dialog hides.
                obj.transform.GetComponent<Image>().raycastTarget = false;
                if (AppData.Instance.diamonds >= 30)
                {
                    SDKTool.Instance.UMStatistics(25, "金币不足钻石获取");
                    AppData.Instance.diamonds -= 30;
                    UIMgr.Instance.AddTaskNum(TaskIndex.addDia, 30);
                    // Multiplies average profit by 1800; for example, an averageProfit of 100
                    // grants 180000 coins.
                    long coin = AppData.Instance.averageProfit * 30 * 60;
                    UIMgr.Instance.GetLayer<MainLayer>(Enums.LayerId.LayerMain).CoinCollect(coin);
                    OnHide();
                    return;
                }
                UIMgr.Instance.getDiamonds.SetActive(true);
                break;
            case "AdReceiveBtn":
                SDKTool.Instance.ShowAd(AdType.Video.ToString(), "400009", () =>
                {
                    SDKTool.Instance.UMStatistics(26, "金币不足广告获取");
                    long coin = AppData.Instance.averageProfit * 30 * 60;
                    UIMgr.Instance.GetLayer<MainLayer>(Enums.LayerId.LayerMain).CoinCollect(coin);
                    OnHide();
                });
                break;
            default:
                MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.UIBtn, false, null, 6);
                break;
        }
    }

    public override void OnHide()
    {
        base.OnHide();
        rewardBtn.transform.GetComponent<Image>().raycastTarget = true;
        SDKTool.Instance.HideAd(AdType.Banner.ToString(), "1");
    }
}
