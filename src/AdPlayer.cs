/*
 * Runs a popup that offers the character shown by UIMgr.Instance.showPlayerId in return for
 * watching a video ad. Each time the popup is enabled, it logs a view event, resets its buttons
 * and starts a frame counter. Update uses that counter to reveal the plain close button after a
 * delay. BtnClick picks its branch from the clicked object's name. The ad button requests a video
 * with AdBack as its callback. AdBack plays the unlock effect, swaps in the post-reward controls,
 * and marks the character owned and selected before saving.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class AdPlayer : MonoBehaviour {

    public GameObject closeBtn;
    /// <summary>
    /// Frames counted since the popup was enabled, compared against HTTP.delayed * 60 in Update.
    /// </summary>
    int time;
    [Header("锁头动画")]
    public Animation lockImgAnim;
    [Header("解锁特效")]
    public GameObject texiao;
    [Header("视频按钮")]
    public GameObject adBtn;
    public GameObject oK;
    [Header("名字")]
    public Text peopleName;
    [Header("任意位置按钮")]
    public GameObject closeBtn2;
    /// <summary>
    /// True while the close-button countdown runs; cleared when the button appears or when the ad
    /// reward arrives.
    /// </summary>
    bool go = true;


    private void OnEnable()
    {
        SDKTool.Instance.UMStatistics((int)UmType.peopleAd,"广告获得皮肤界面展示");
        closeBtn2.SetActive(false);
        oK.SetActive(false);
        adBtn.SetActive(true);
        // Resetting the counter and flag here restarts the countdown on every opening, not just
        // the first.
        time = 0;
        go = true;
        closeBtn.SetActive(false);
        texiao.SetActive(false);
        peopleName.text = AppData.Instance.peopleName[UIMgr.Instance.showPlayerId]+"";
    }

    private void Update()
    {
        if (go)
        {
            time++;
            // The delay counts frames and assumes 60 per second: with delayed = 3 the button
            // appears on frame 181, about three seconds at 60 fps or six at 30.
            if (time > Net.HTTP.Instance.delayed*60)
            {
                time = 0;
                closeBtn.SetActive(true);
                go = false;
            }
        }
    }

    public void BtnClick(GameObject obj)
    {
        // Closes without a reward and returns to the status bar and airport manager.
        if(obj.name== "CloseBtn")
        {
            UIMgr.Instance.caidai.SetActive(false);
            MainTanks.Instance.ShowType(0,false);
            gameObject.SetActive(false);
  
            UIMgr.Instance.ShowDlg(Enums.DlgId.StatusBarDlg);
            MainLayer.Instance.ShowAirportManager();
        }
        // Closes after the reward. Once the BuyTankBtn guide is complete it opens the skin info
        // panel on the equipped character; otherwise it only resets the tank display.
        if (obj.name == "CloseBtn2")
        {
            UIMgr.Instance.caidai.SetActive(false);
            gameObject.SetActive(false);
            UIMgr.Instance.ShowDlg(Enums.DlgId.StatusBarDlg);
            MainLayer.Instance.ShowAirportManager();

            if (AppData.Instance.completeGuids.Contains(Constants.GuideId.BuyTankBtn))
            {
                UIMgr.Instance.skinType = SkinType.peoploe;
                MainLayer.Instance.ShowHide(false);

                MainTanks.Instance.ShowType(99,false);
                MainLayer.Instance.skinInfo.SetActive(true);
                SkinInfo.Instance.ChangeName(UIItemType.peopleItem, AppData.Instance.peopleId);
                MainTanks.Instance.ShowType(2,false);
                SkinInfo.Instance.ShowPeopleItem();
                SkinInfo.Instance.ShowOrHide(0);
                MainTanks.Instance.RandomNum(AppData.Instance.peopleId, AppData.Instance.animationId);
            }
            else
            {
                MainTanks.Instance.ShowType(0, false);
            }
        }

        if (obj.name == "AdBtn")
        {

            SDKTool.Instance.UMStatistics((int)UmType.peopleAdGetBtn,"广告获得皮肤界面广告获得");
            // Hidden before the request so the ad cannot be started twice.
            adBtn.SetActive(false);
            SDKTool.Instance.ShowAd(AdType.Video.ToString(), "YOUR_AD_PLACEMENT_ID", AdBack);
        }
    }

    void AdBack()
    {
        UIMgr.Instance.UICaiDai();
        SoundManager.Instance.Play(Enums.SoundId.BoxOpen);
        texiao.SetActive(true);
        texiao.GetComponent<ParticleSystem>().Play();
        // Stops Update from revealing closeBtn after the reward, leaving CloseBtn2 as the only way
        // out.
        go = false;
        closeBtn.SetActive(false);

        closeBtn2.SetActive(true);
        oK.SetActive(true);
        adBtn.SetActive(false);


        // The character becomes both owned and current, then the change is persisted.
        AppData.Instance.peopleOk[UIMgr.Instance.showPlayerId] =true;
        AppData.Instance.peopleId = UIMgr.Instance.showPlayerId;
        AppData.Instance.SaveData();
    }
}
