/*
 * Shows an upgrade dialog that compares the current tank with a higher-level one. Each tank's
 * sprite is loaded from Resources under TankSprites by id, and its name comes from the tank
 * config. OnShow reads the tank id, the level offset and a result callback from a dictionary.
 * Update counts frames until the hide button appears. The button handler reports the outcome
 * through the stored callback: true after a video ad completes, false when the dialog is closed or
 * the ad fails. shibai records that the failure path has already reported, so closing afterwards
 * does not report a second time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AdvancedDlg : BaseDlg
{
    public static AdvancedDlg _instance;

    private int planeId = 1;

    [SerializeField] private Image nextTank; //下一级坦克图案

    [SerializeField] private Image curTank; //当前坦克图案

    [SerializeField] private Text nextName; //下一级坦克名字

    [SerializeField] private Text curName; //当前坦克名字

    [Header("最高的等级")]
    public Text nextLV; // 最高的等级
    [Header("当前等级")]
    public Text curLV; // 当前等级
    [SerializeField] private GameObject hideBtn;
    private int tempId = 1;

    private System.Action<bool> callback;
    public bool shibai=false;

    private int time;
    private bool go;
    private void Awake()
    {
        _instance = this;
    }

    public override void OnShow(object obj)
    {
        shibai = false;
        base.OnShow(obj);
        time = 0;
        go = true;
        Dictionary<string, object> dic = obj as Dictionary<string, object>;
        // obj must be a Dictionary<string, object>; any other argument makes dic null, and the
        // index throws.
        planeId = (int) dic["id"];
        // tempId first holds the level offset and becomes an absolute tank id a few lines below.
        tempId = (int) dic["upgrade"];
        callback = dic["callback"] as System.Action<bool>;
        hideBtn.SetActive(false);
        Invoke("ShowBtn", 1f);
        curTank.sprite = Resources.Load<Sprite>(string.Format("TankSprites/{0}", planeId));
        // Example: id 5 with upgrade 3 shows tank 8 as the next level.
        tempId += planeId;
        nextTank.sprite = Resources.Load<Sprite>(string.Format("TankSprites/{0}", tempId));
        nextName.text = MonoSingleton<ConfigManager>.Instance.tankConfig.GetTankInfo(tempId).name;
        curName.text = MonoSingleton<ConfigManager>.Instance.tankConfig.GetTankInfo(planeId).name;

        SDKTool.Instance.UMStatistics(20, "坦克购买升到最高等级界面展示");
        nextLV.text = "Lv"+tempId.ToString();
        curLV.text = "Lv"+planeId.ToString();
    }

    /// <summary>
    /// Replaces only the current-tank sprite and name; the next-tank side keeps what OnShow set.
    /// </summary>
    public void Info(int id) 
    {
        curTank.sprite = Resources.Load<Sprite>(string.Format("TankSprites/{0}", id));
        curName.text = MonoSingleton<ConfigManager>.Instance.tankConfig.GetTankInfo(id).name;
    }

    private void ShowBtn()
    {
    }


    /// <summary>
    /// time counts frames, so the threshold of delayed * 60 matches delayed seconds only at 60
    /// frames per second; for example, delayed 3 reveals the button after 180 frames.
    /// </summary>
    private void Update()
    {
        if (go)
        {
            time++;
            if (time >= MonoSingleton<Net.HTTP>.Instance.delayed*60)
            {
                time = 0;
                go = false;
                hideBtn.SetActive(true);
            }
        }
    }

    public override void OnHide()
    {
        base.OnHide();
        // Hiding also hides the banner ad for scene "1".
        SDKTool.Instance.HideAd(AdType.Banner.ToString(), "1");
    }

    public void OnBtnListener(GameObject btn)
    {
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.UIBtn, false, null, 6);
        switch (btn.name)
        {
            case "HideBtn":
                // shibai is true only after the ad-failure path below has already sent
                // callback(false).
                if (shibai)
                {
                    OnHide();
                }
                else
                {
                    if (callback != null) callback(false);
                    OnHide();
                }


                break;
            case "AdReceiveBtn":

                SDKTool.Instance.UMStatistics(21, "坦克购买升到最高等级视频获取");
                // Registers the failure handler that SDKTool.CallbackAd runs when the ad reports
                // "false". It sets shibai first, so a later HideBtn closes the dialog without
                // calling callback again.
                SDKTool.Instance.Temp(()=> {
                    shibai = true;
                    callback(false);
                });
                // Runs only when the ad reports success; SDKTool clears the failure handler at the
                // same time, so the two outcomes never both fire.
                SDKTool.Instance.ShowAd(AdType.Video.ToString(), "400007",()=> {
                    if (callback != null) callback(true);
                    OnHide();
                });
                break;
        }
    }
}
