/*
 * Top-left menu of the main screen. Update sets three red dots every frame from AppData: the
 * turntable count, the nowDayHave flag and showRedTask. BtnClick plays a click sound, then opens
 * whatever matches the button's name and logs a statistic.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 每日任务转盘奖励
/// </summary>

public class TopLeft : MonoSingleton<TopLeft> {
    [Header("红点")]
    public List<GameObject> redList;
    public Canvas canvas1;
    public Canvas canvas2;
    private void OnEnable() {
        
    }

    private void Update() {
        if (AppData.Instance.turntableNum > 0) {
            redList[2].SetActive(true);
        } else {
            redList[2].SetActive(false);
        }

        // Inverted compared with the other two dots: this one shows while nowDayHave is false.
        if (AppData.Instance.nowDayHave) {
            redList[0].SetActive(false);
        } else {
            redList[0].SetActive(true);
        }

        if (AppData.Instance.showRedTask) {
            redList[1].SetActive(true);
        } else {
            redList[1].SetActive(false);
        }
    }

    public void BtnClick(GameObject obj) {
        SoundManager.Instance.Play(Enums.SoundId.UIBtn, false, null, 6);
        if (obj.name == "SignInBtn") {
            UIMgr.Instance.ShowDlg(Enums.DlgId.SignInDlg, null);
        }
        if (obj.name == "TaskBtn") {
            UIMgr.Instance.taskInfo.SetActive(true);
            SDKTool.Instance.UMStatistics(65, "主界面任务按钮点击次数");
        }
        if(obj.name == "TurntableBtn") {
            UIMgr.Instance.turntable.SetActive(true);
            SDKTool.Instance.UMStatistics(101, "主界面转盘按钮点击次数");
        }
        // Unlike the other buttons, this one activates no panel here; it sets skinType and hands
        // over to MainLayer.ShowSkin.
        if(obj.name == "AnimBtn") {
            UIMgr.Instance.skinType = SkinType.anim;
            MainLayer.Instance.ShowSkin();
            SDKTool.Instance.UMStatistics(105, "主界面舞蹈按钮点击次数");
        }
    }

}
