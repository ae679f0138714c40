/*
 * Drives a status bar with a sliding info panel, a backdrop and red dots. OnShow resets the panel
 * to its collapsed position. OpenBtn either slides the panel in or calls Out, which slides it back
 * and hides the backdrop once the clip ends. Other buttons open DlgSet or SignInDlg.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StatusBarDlg : BaseDlg
{
    public static StatusBarDlg Instance;
    [Header("动画")]
    public Animation statusBarInfoAnim;
    public GameObject  bg;
    [Header("红点")]
    public List<GameObject> red;

    /// <summary>
    /// "In" means the panel is collapsed and "Out" means it is open; OpenBtn and Out keep this in
    /// step with the clip last played.
    /// </summary>
    public string statusBar = "In";
    private Vector3 startV3 = new Vector3(-120, 0, 0);

    private void Awake()
    {
        Instance = this;
    }

    public override void OnShow(object obj)
    {
        base.OnShow(obj);
        statusBarInfoAnim.transform.localPosition = startV3;
        statusBar = "In";
        bg.SetActive(false);
    }

    private void OnEnable()
    {
    }

    private void Update()
    {
    }

    public void OnBtnListener(GameObject btn)
    {
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.UIBtn, false);
        switch (btn.name)
        {
            case "OpenBtn":
                if (statusBar == "In")
                {
                    statusBar = "Out";
                    statusBarInfoAnim.Play("StatusBarInfoIn");
                    bg.SetActive(true);
                }
                else {
                    Out();
                }
                break;
            case "SetUpBtn":
                MonoSingleton<UIMgr>.Instance.ShowDlg(Enums.DlgId.DlgSet);
                break;
            case "SignInBtn":
                MonoSingleton<UIMgr>.Instance.ShowDlg(Enums.DlgId.SignInDlg);
                break;
        }

    }
    /// <summary>
    ///  红点 
    /// </summary>
    public void RedShowOrHide() {
        //--签到红点--
        if (AppData.Instance.nowDayHave)
        {
            red[0].SetActive(false);
            red[1].SetActive(false);
        }
        else
        {
            red[0].SetActive(true);
            red[1].SetActive(true);
        }
    }

    public void Out()
    {
        statusBar = "In";
        statusBarInfoAnim.Play("StatusBarInfoOut");
        // A coroutine cannot start on an inactive object, so while hidden the clip plays but bg
        // keeps its current state.
        if (this.gameObject.activeInHierarchy)
            StartCoroutine(MonoSingleton<UIMgr>.Instance.AnimListener(statusBarInfoAnim, "StatusBarInfoOut", delegate
            {
                bg.SetActive(false);
            }));
    }
}
