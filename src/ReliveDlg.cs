/*
 * Offers the player a revive after dying in a run, with a five-step countdown that ends the run
 * and a skip button that appears after a delay. OnEnable resets the counters, fills the distance
 * and lost-diamond messages, and chooses trial-character mode or countdown mode. Update counts
 * frames: one counter reveals the skip button, and the other steps the countdown every 60 frames,
 * ending the run at zero. The revive button plays a heart animation whose callback starts OutTime,
 * which restores the player's position, health and models and then closes the dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Enums;
using UnityEngine.UI;
using Constants;

public class ReliveDlg : BaseDlg
{
    /// <summary>
    /// Set in Awake so other code can reach the dialog; it holds the most recently awakened
    /// instance.
    /// </summary>
    public static ReliveDlg _instance;
    [Header("复活UI显示与终点距离")]
    public Text toEnd;
    [Header("倒计时动画")]
    public Animator anima;
    [Header("钻石提示")]
    public Text diamondsTip;
    [Header("倒计时")]
    public GameObject daojishiUI;
    [Header("跳过按钮")]
    public GameObject skipBtn;
    /// <summary>
    /// Counts frames since showing; the skip button appears once this reaches HTTP.delayed × 60.
    /// </summary>
    int time1;
    [Header("展示的角色")]
    public GameObject showPlayer;
    [Header("文字")]
    public Text mText;
    [Header("爱心图片")]
    public GameObject aiXinList;
    [Header("复活按钮")]
    public Button reliveBtn;

    #region 自己倒计时显示
    [Header("倒计时显示")]
    public Text _timeShow;
    [Header("开始倒计时")]
    public bool countDown;
    int time3;
    bool go = true;
    /// <summary>
    /// time2 is the countdown number shown, and time3 counts frames within the current step.
    /// </summary>
    int time2 = 5; 
    #endregion

    public ReliveDlg()
    {
    }
    private void Awake()
    {
        _instance = this;
    }
    /// <summary>
    /// Runs on every show, so all counters, flags and texts are reset here rather than in Start.
    /// </summary>
    void OnEnable()
    {
        MonoSingleton<App>.Instance.invincible = false;
        countDown = false;
        time2 = 5;
        time3 = 0;
        _timeShow.text = time2.ToString();
        reliveBtn.enabled = true;
        showPlayer.SetActive(false);
        go = true;
        time1 = 0;
        skipBtn.SetActive(false);
        SDKTool.Instance.UMStatistics(58, "复活界面展示");
        if (RunDlg._instance != null)
        {
            RunDlg._instance.PauseBtn.gameObject.SetActive(false);
        }
        if (Road._instance.endPos != null && !RunDlg._instance.playerDieBoss)
        {
            // Shows the remaining share of the road. At z 30 with the end at z 120, 30 / 120 × 100
            // = 25, so 75 is shown.
            toEnd.text = "还差" + (100 - (int)(MonoSingleton<Player>.Instance.obj.transform.position.z / Road._instance.endPos.position.z * 100)).ToString() + "%就到终点";
        }
        if (RunDlg._instance.playerDieBoss)
        {
            toEnd.text = "体验更高等级的炮，更容易过关哦!";
        }
        // One diamond is at stake per rescued car, so the tip shows the car count and is hidden
        // when there are none.
        if (MonoSingleton<CarFollowPoint>.Instance.carDic.Count != 0)
        {
            diamondsTip.gameObject.SetActive(true);
            diamondsTip.text = "放弃将会失去解救车辆的" + MonoSingleton<CarFollowPoint>.Instance.carDic.Count.ToString()+"钻石";
        }
        else
        {
            diamondsTip.gameObject.SetActive(false);
        }
        // Trial mode shows the character preview without a countdown; otherwise the countdown
        // starts.
        if (MonoSingleton<UIMgr>.Instance.ShowADPlayer("Relive"))
        {
            MonoSingleton<Player>.Instance.testPlayer = true;
            mText.text = "复活体验";
            daojishiUI.SetActive(false);
            showPlayer.SetActive(true);
        }
        else
        {
            MonoSingleton<Player>.Instance.testPlayer = false;
            mText.text = "立即复活";
            daojishiUI.SetActive(true);
            countDown = true; 
        }
    }
    void Start()
    {

    }
    void Update()
    {
        #region 自己制作的倒计时
        if (go)
        {
            time1++;
            // Counts frames, not time, so the delay equals HTTP.delayed seconds only at 60 fps;
            // delayed 3 means 180 frames.
            if (time1 >= MonoSingleton<Net.HTTP>.Instance.delayed * 60)
            {
                go = false;
                time1 = 0;
                skipBtn.SetActive(true);
            }
        } 
        if (countDown)
        {
            time3++;
            // Every 60th frame lowers the shown number by one, never below 0, and restarts the
            // countdown animation by toggling its object off and on.
            if (time3 % 60 == 0)
            {
                time3 = 0;
                time2--;
                if (time2 < 0)
                {
                    time2 = 0;
                }
                anima.gameObject.SetActive(false);
                anima.gameObject.SetActive(true);
                _timeShow.text = time2.ToString();
                // At zero the revive is declined: the run dialog closes, the result dialog opens,
                // the player stops moving and the boss-death flag is cleared.
                if (time2 <= 0)
                {
                    time3 = 0;
                    time2 = 5;
                    countDown = false;
                    Debug.Log("11111111111111111111111");
                    StopAllCoroutines();
                    RunDlg._instance.OnHide();
                    MonoSingleton<UIMgr>.Instance.ShowDlg(DlgId.DlgResult, null);
                    MonoSingleton<Player>.Instance.objMoveBool = false;
                    RunDlg._instance.playerDieBoss = false;
                    OnHide();
                }
            }
        } 
        #endregion
    }
    public void OnBtnListener(GameObject btn)
    {
        MonoSingleton<SoundManager>.Instance.Play(SoundId.UIBtn);
        switch (btn.name)
        {
            case "ReliveBtn":
                // Stopping the countdown and disabling the button keep the run from ending, and a
                // second revive from starting, while the heart animation plays; OutTime re-enables
                // the button.
                countDown = false;
                reliveBtn.enabled = false;
                UIAnimPool._instance.Create(2, RunDlg._instance.aiXinImg.position, aiXinList, 1, 1, Back, false);
                // Uses a stored revive if one is left; otherwise playAd is set, and OutTime reads
                // it to play a second heart animation.
                if (AppData.Instance.reliveCoin > 0)
                {
                    AppData.Instance.reliveCoin--;
                }
                else
                {
                    AppData.Instance.reliveCoin = 0;
                    MonoSingleton<UIMgr>.Instance.playAd = true;
                }
                WeaponPool._instance.RestoreAll();
                break;
            case "SkipBtn":
                // Skipping still increments reliveTimes.
                MonoSingleton<Player>.Instance.reliveTimes++;
                RunDlg._instance.playerDieBoss = false;
                MonoSingleton<Player>.Instance.TiaoGuo();
                OnHide();
                break;
        }
    }

    void Back()
    {
        StartCoroutine(OutTime());
    }
    IEnumerator OutTime()
    {
        // Waits 0.5 s after the heart animation before restoring the player.
        yield return new WaitForSeconds(0.5f);
        if (MonoSingleton<UIMgr>.Instance.playAd)
        {
            UIAnimPool._instance.Create(2, transform.position, RunDlg._instance.aiXinImg.gameObject, 1, 1, null,true);
        }
        if (MonoSingleton<Player>.Instance.testPlayer)
        {
            MonoSingleton<Player>.Instance.OnShowPlayer(MonoSingleton<UIMgr>.Instance.showPlayerId);
            MonoSingleton<Player>.Instance.peopleList[MonoSingleton<UIMgr>.Instance.showPlayerId].GetComponent<Animation>().Play("Run");
        }
        if (Road._instance.dieItem != null)
        {
            Road._instance.dieItem.enabled = true;
        }
        CameraMove._instance.Init(20, 30);
        MonoSingleton<Player>.Instance.cameraPlayer.localPosition = new Vector3(0, 7f, -12f);

        #region jump
        // After a jump death, the player moves 20 units back along z, with x and y set to 0.
        if (MonoSingleton<Player>.Instance.jumpDie)
        {
            MonoSingleton<Player>.Instance.transform.position = new Vector3(0, 0, MonoSingleton<Player>.Instance.transform.position.z - 20f);
        }
        MonoSingleton<Player>.Instance.jumpDie = false;
        #endregion
        MonoSingleton<Player>.Instance.obj.transform.localPosition = new Vector3(0, 0, -5f);
        MonoSingleton<Player>.Instance.obj.transform.localRotation = Quaternion.Euler(0, 0, 0);
        // Health returns to 3 and the health texture offset is reset to its start.
        MonoSingleton<Player>.Instance.BloodVolume = 3;
        MonoSingleton<Player>.Instance.tankeBlood.mainTextureOffset = new Vector2(0, 0);
        MonoSingleton<Player>.Instance.bombEffect.SetActive(false);
        MonoSingleton<Player>.Instance.tankModel.SetActive(true);
        MonoSingleton<Player>.Instance.peopleObj.SetActive(true);
        MonoSingleton<Player>.Instance._reliveDes.SetActive(true);
        RunDlg._instance.showRelive();
        StopAllCoroutines();
        reliveBtn.enabled = true;
        // After a boss death, each road item's ShowSui, RefreshTanke, the trial tank and
        // UseGravity also run before the flag is cleared.
        if (RunDlg._instance.playerDieBoss)
        {
            for (int i = 0; i < Road._instance.roadItemList.Count; i++)
            {
                Road._instance.roadItemList[i].ShowSui();
            }
            RunDlg._instance.RefreshTanke();
            MonoSingleton<Player>.Instance.ShowTanke(MonoSingleton<ShowPlayer>.Instance.experienceID - 1);
            MonoSingleton<PlayerTrigger>.Instance.UseGravity();
        }
        MonoSingleton<Player>.Instance.dieBool2 = false;
        RunDlg._instance.playerDieBoss = false;
        OnHide();
    }
}
