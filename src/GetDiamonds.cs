/*
 * Panel shown when the player lacks diamonds, offering up to three free ad rewards counted by
 * AppData.Instance.adDian. OnEnable resets the hint timer, refreshes the label and logs statistic
 * 56. BtnClick dispatches on the clicked object's name. AdBtn logs statistic 57 and then either
 * shows the limit hint, when no uses remain, or plays a video ad with AdBack as its callback.
 * AdBack launches the flying-diamond animation, spends one use, saves and refreshes the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetDiamonds : MonoBehaviour
{
    [Header("剩余次数")]
    public Text wenben;

    [Header("位置")]
    public Transform diamondsObj;

    [Header("上限提示")]
    public GameObject no;

    private int time=0;

    private bool go = false;

    private void OnEnable()
    {
        time = 0;
        go = false;
        Info();
        no.SetActive(false);
        SDKTool.Instance.UMStatistics(56,"钻石不足界面展示");
    }

    public void Info()
    {
        // Negative counts are clamped to 0 before display, so the label never shows below "(0/3)".
        if (AppData.Instance.adDian <= 0)
        {
            AppData.Instance.adDian = 0;
        }
        // With adDian at 2 the label ends in "(2/3)".
        wenben.text = "免费领取(" + AppData.Instance.adDian.ToString() + "/3)";
    }
    void Update()
    {
        if (go)
        {
            time++;
            // The limit hint closes itself after 130 frames.
            if (time >=130)
            {
                time = 0;
                go = false;
                no.SetActive(false);
            }
        }
    }

    public void BtnClick(GameObject obj)
    {
        if(obj.name== "AdBtn")
        {
            SDKTool.Instance.UMStatistics(57, "钻石不足广告获取");
            if (AppData.Instance.adDian <= 0)
            {
                Debug.Log(AppData.Instance.adDian);
                time = 0;
                go = true;
                no.SetActive(true);
            }
            else
            {
                SDKTool.Instance.ShowAd(AdType.Video.ToString(), "VIDEO_AD_UNIT_ID", AdBack);
            }
        }

        if (obj.name== "HideBtn")
        {
            time = 0;
            go = false;
            gameObject.SetActive(false);
        }

        if (obj.name=="No")
        {
            time = 0;
            go = false;
            no.SetActive(false);
        }
    }

    public void AdBack()
    {
        // AddDiamonds is passed to UIAnimPool.Create as a callback. It only rewrites the main
        // counter text from AppData.Instance.diamonds.
        UIAnimPool._instance.Create(0, diamondsObj.position, MainLayer.Instance.diamondsImg.gameObject, 10, 20f, AddDiamonds, true);
        AppData.Instance.adDian--;
        AppData.Instance.SaveData();
        Info();
    }

    void AddDiamonds()
    {
        MainLayer.Instance.diamondsCount.text = MonoSingleton<UIMgr>.Instance.SetNumGUI(AppData.Instance.diamonds);
    }
}
