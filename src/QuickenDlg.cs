/*
 * Sells a game-speed boost for 10 diamonds or a video ad and shows the remaining boost time. Both
 * purchase paths call MainLayer.QuickRate and start IAddCurQuickTime, which raises
 * AppData.curQuickTime toward the Second1800Time cap. Each frame, Update turns curQuickTime into a
 * fill ratio that drives the green bar, an mm:ss label, the needle and the blue bar. A diamond
 * purchase sets isQuick, which makes OnHide play a sound and show a tip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Enums;
using UnityEngine.UI;
using DG.Tweening;


public class QuickenDlg : BaseDlg
{
	[SerializeField] Image green;
	[SerializeField] Text greenTime;
	Coroutine greenCoroutine;
    [SerializeField] GameObject btn;
    [SerializeField] GameObject adBtn;
    bool isQuick;
    [Header("指针")]
    public Transform zhizhen;
    /// <summary>
    /// Dividing fill by d equals multiplying by 248, so a full bar turns the needle 248 degrees.
    /// </summary>
    float d = (1 / 248f);

    [Header("红")]
    public Image hong;
    [Header("蓝")]
    public Image lan;
    float d2 = 0.85f;

    int _num = 10;

    void Start()
    {
    }

    public override void OnShow(object obj)
    {
        base.OnShow(obj);
		SDKTool.Instance.UMStatistics(14, "双倍加速界面展示");
	}
    public void OnBtnListener(GameObject btn)
    {
        switch (btn.name)
        {
            case "HideBtn":
                OnHide();
                break;
            case "GreenBtn":
				SDKTool.Instance.UMStatistics(15, "双倍加速钻石购买");
                    // With fewer than _num diamonds, the get-diamonds panel opens instead. The
                    // price is taken before the cap check, so it is charged in both branches
                    // below.
                    if (AppData.Instance.diamonds < _num)
                    {
                        MonoSingleton<UIMgr>.Instance.getDiamonds.SetActive(true);
                    }
                    else
                    {
                        MonoSingleton<UIMgr>.Instance.AddTaskNum(TaskIndex.addDia, _num);
                        AppData.Instance.diamonds -= _num;
                        if (AppData.Instance.curQuickTime >= Constants.Default.Second1800Time)
                        {
                            AppData.Instance.curQuickTime = Constants.Default.Second1800Time;
                        }
                        else
                        {
                            isQuick = true;
                            MonoSingleton<UIMgr>.Instance.GetLayer<MainLayer>(LayerId.LayerMain).QuickRate();
                            StartCoroutine(IAddCurQuickTime());
                        }
                    }
                    break;
            case "YellowBtn":

                // Runs only when the ad callback fires. isQuick is not set on this path, so OnHide
                // shows no tip after an ad boost.
                SDKTool.Instance.ShowAd(AdType.Video.ToString(), "400004", new System.Action(() =>
                {
					SDKTool.Instance.UMStatistics(SDKTool.Event_ID_self.id16, "双倍加速视频购买");
					if (AppData.Instance.curQuickTime >= Constants.Default.Second1800Time)
					{
						AppData.Instance.curQuickTime = Constants.Default.Second1800Time;
					}
					else
					{
						MonoSingleton<UIMgr>.Instance.GetLayer<MainLayer>(LayerId.LayerMain).QuickRate();
						StartCoroutine(IAddCurQuickTime());
					}
				}));
                break;
            default:
                MonoSingleton<SoundManager>.Instance.Play(SoundId.UIBtn);
                break;
        }
    }
    IEnumerator IAddCurQuickTime()
    {
        yield return null;
        // Adds 5 per frame until 0.5 s of frame time has passed, clamping at the cap. The total
        // depends on frame rate: about 30 frames at 60 fps add about 150.
        float tempTime = 5f;
        float tempT = 0.5f;
        while (tempT > 0)
        {
            tempT -= Time.deltaTime;
            AppData.Instance.curQuickTime += tempTime;
            if (AppData.Instance.curQuickTime >= Constants.Default.Second1800Time)
            {
                AppData.Instance.curQuickTime = Constants.Default.Second1800Time;
            }
            yield return null;
        }
        yield return null;
    }
    IEnumerator IGreenDown()
    {
        yield return null;
        while (true)
        {
            green.fillAmount = AppData.Instance.curQuickTime * 1f / Constants.Default.Second1800Time;

            if (AppData.Instance.curQuickTime > 0)
            {
                greenTime.text = string.Format("{0:D2}:{1:D2}", (int)AppData.Instance.curQuickTime / 60, (int)AppData.Instance.curQuickTime % 60);
            }
            else
            {
                greenTime.text = "00:00";
            }
            yield return null;
        }
    }

    private void Update()
    {
        //游戏加速
        green.fillAmount = AppData.Instance.curQuickTime * 1f / Constants.Default.Second1800Time;
        // The label truncates to whole seconds, so a curQuickTime of 125.7 shows "02:05".
        if (AppData.Instance.curQuickTime > 0)
        {
            greenTime.text = string.Format("{0:D2}:{1:D2}", (int)AppData.Instance.curQuickTime / 60, (int)AppData.Instance.curQuickTime % 60);
        }
        else
        {
            greenTime.text = "00:00";
        }
        // The needle angle is −248 × fill degrees, for example −124 at half fill. The blue bar
        // uses 248 × 0.0028225805 ≈ 0.7, so it runs from 0.15 when empty to about 0.85 when full.
        zhizhen.localRotation = Quaternion.Euler(0,0,-(green.fillAmount / d));
        //红蓝量
        lan.fillAmount = ((green.fillAmount / d) * 0.0028225805f) + 0.15f;
    }

    public override void OnHide()
    {
        base.OnHide();
        if (isQuick)
        {
			MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.UiOut);
			MonoSingleton<UIMgr>.Instance.ShowDlg(Enums.DlgId.DlgSkillTip,"加速翻倍");
			isQuick = false;
        }
    }
}
