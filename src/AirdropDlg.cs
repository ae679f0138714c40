/*
 * Airdrop dialog that offers either four tanks or 60 seconds of five-fold profit, bought with 4
 * diamonds or a video ad. OnShow sets isFourPlane and shows the matching panel. OnBtnListener
 * reads isFourPlane to decide what to grant.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class AirdropDlg : BaseDlg
{
    private bool isFourPlane;
    [SerializeField] private GameObject fourPlane;
    [SerializeField] private GameObject timeProfit;
    [SerializeField] private GameObject freeBtn;
    [SerializeField] private GameObject adFreeBtn;
    void Start()
    {
        
    }

    public override void OnShow(object obj)
    {
        base.OnShow(obj);
        // Random.Range with int arguments excludes the maximum, so this draws 0 or 1.
        int tmpType =UnityEngine.Random.Range(0, 2);
         // Overrides the draw above, so the four-plane branch is the one taken.
         tmpType = 0;
        if (tmpType == 0)
        {
            isFourPlane = true;
            SDKTool.Instance.UMStatistics(11, "空投界面4辆坦克展示");

        }
        else
        {
            isFourPlane = false;
            SDKTool.Instance.UMStatistics(8, "空投界面5倍收益展示");
        }

        fourPlane.SetActive(isFourPlane);
        timeProfit.SetActive(!isFourPlane);
    }

    public void OnBtnListener(GameObject btn) 
    {
        switch (btn.name)
        {
            case "HideBtn":
                OnHide();
                break;
            case "ReceiveBtn":

                // Checks before anything is deducted. With fewer than 4 diamonds, the get-diamonds
                // panel opens and this dialog stays open.
                if (AppData.Instance.diamonds < 4)
                {
                    UIMgr.Instance.getDiamonds.SetActive(true);
                    return;
                }
                // Counts the 4 spent diamonds toward the diamond-spending task before the balance
                // is reduced.
                UIMgr.Instance.AddTaskNum(TaskIndex.addDia,4);
                AppData.Instance.diamonds -= 4;
                if (isFourPlane)
                {
                    AppData.Instance.airdropCount += 4;
                    UIMgr.Instance.ShowDlg(Enums.DlgId.DlgTip, "4台战机");
                    SDKTool.Instance.UMStatistics(12, "空投界面4辆坦克钻石获取");

                }
                else
                {
                    SDKTool.Instance.UMStatistics(9, "空投界面5倍收益钻石获取");
                    // Extends the boosted-profit timer by Second60Time, then asks the main layer
                    // to refresh its profit rate display.
                    AppData.Instance.ProfitRateTime += Constants.Default.Second60Time;
                    UIMgr.Instance.GetLayer<MainLayer>(Enums.LayerId.LayerMain).ProfitRate();
                    MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.UiOut ,false,null,6);
                    UIMgr.Instance.ShowDlg(Enums.DlgId.DlgSkillTip, "5倍收益60s");
                }
                OnHide();
                break;
            case "AdReceiveBtn":

                // Both ad paths grant rewards only inside the completion callback, so a failed or
                // skipped ad grants nothing and leaves the dialog open.
                if (isFourPlane)
                {
                    SDKTool.Instance.ShowAd(AdType.Video.ToString(), "400002", () => {
                        SDKTool.Instance.UMStatistics(13, "空投界面4辆坦克视频获取");
                        AppData.Instance.airdropCount += 4;
                        UIMgr.Instance.ShowDlg(Enums.DlgId.DlgTip, "4台战机");
                        OnHide();
                    });
                }
                else
                {
                    SDKTool.Instance.ShowAd(AdType.Video.ToString(), "400003", () =>
                    {
                        SDKTool.Instance.UMStatistics(10, "空投界面5倍收益视频获取");
                        AppData.Instance.airdropCount += 4;
                        UIMgr.Instance.ShowDlg(Enums.DlgId.DlgTip, "4台战机");
                        OnHide();
                    });
                }
                break;
            // Only buttons not named above play the click sound here.
            default:
                MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.UIBtn, false, null, 6);
                break;
        }
    }
}
