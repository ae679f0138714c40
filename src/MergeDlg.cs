/*
 * Plays the unlock animation for a newly merged tank and then returns control to the main screen.
 * OnShow resets every panel to its start pose and starts IShowNewPlane, which slides two copies of
 * the tank sprite together, fires particles, stores the new tank in AppData.curTank and slides in
 * the stats panels. Closing the dialog through OnHide converts pending player-level experience and
 * refreshes the main layer, stage and tutorial guide. OnDisable stops the reveal if the dialog is
 * deactivated partway through.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Enums;
using Constants;

public class MergeDlg : BaseDlg
{

	[SerializeField] GameObject plane;
	[SerializeField] Image plane1;
	[SerializeField] Image plane2;
	[SerializeField] GameObject planeMsg;
	[SerializeField] GameObject aperture;
	[SerializeField] GameObject hide;
    [SerializeField] GameObject hideBg;
    [SerializeField] ParticleSystem particle1;
    [SerializeField] ParticleSystem particle2;
    [SerializeField] Text namePlane;

    [SerializeField] Slider speed;
    [SerializeField] Slider profit;
    [SerializeField] Text fireUp;

    void Start()
    {
        
    }

    public override void OnShow(object obj)
    {
        MonoSingleton<MainTanks>.Instance.ShowType(0, true);
        base.OnShow(obj);
		SDKTool.Instance.UMStatistics(22, "解锁新坦克页面展示");
        // Both copies start 260 units either side of centre, and IShowNewPlane slides them to x =
        // 0 and hides them, so they must be reset on every show.
        plane1.transform.localPosition = new Vector3(-260f,0f,0f);
        plane2.transform.localPosition = new Vector3(260f,0f,0f);

        plane1.gameObject.SetActive(true);
        plane2.gameObject.SetActive(true);
		planeMsg.SetActive(false);
        aperture.SetActive(false);
        hide.SetActive(false);
        hideBg.SetActive(false);
        plane.transform.GetChild(1).gameObject.SetActive(false);
        // obj must be a boxed int, or this cast throws. It is the zero-based sprite index, while
        // Attribute, AppData and the tank config use id + 1, so sprite 3 becomes curTank 4.
        int id = (int)obj;
        ShowNewPlane(id);
        MonoSingleton<Attribute>.Instance.Info(id + 1, true);
        speed.gameObject.transform.parent.transform.localPosition = new Vector3(800f, -139f, 0f);
        profit.gameObject.transform.parent.transform.localPosition = new Vector3(800f, -217f, 0f);

        hide.transform.GetComponent<Text>().color = Color.gray;
    }


    public void ShowNewPlane(int id) 
    {
        plane2.sprite = plane1.sprite = Resources.Load<Sprite>(string.Format("TankSprites/{0}", id));
        StartCoroutine(IShowNewPlane(id));
    }
    /// <summary>
    /// Timed reveal: wait one frame, then particles and sound, a 0.5 s pause, a 0.2 s slide
    /// together, and then the merged tank's data, stats and close text.
    /// </summary>
    IEnumerator IShowNewPlane(int id) 
    {
        yield return null;
        particle1.Play();

        MonoSingleton<SoundManager>.Instance.Play(SoundId.UnLockTank);
        yield return new WaitForSeconds(0.5f);

        plane1.gameObject.transform.DOLocalMoveX(0f, 0.2f).onComplete = () =>
        {
            plane1.gameObject.SetActive(false);
        };
        plane2.gameObject.transform.DOLocalMoveX(0f, 0.2f).onComplete = () =>
        {
            plane2.gameObject.SetActive(false);
        };

        yield return new WaitForSeconds(0.1f);

        particle2.gameObject.SetActive(true);
        particle2.Play();
        MonoSingleton<UIMgr>.Instance.UICaiDai();
        yield return null;
        AppData.Instance.curTank = id + 1;
        TankInfo info = MonoSingleton<ConfigManager>.Instance.tankConfig.GetTankInfo(AppData.Instance.curTank) ;
        namePlane.text = info.name;
        // The bonus is 0.5 % per tank level above the first, so curMaxTankLevel 5 shows +2%.
        fireUp.text = MonoSingleton<LocalizationManager>.Instance.isEnglish ? "POW：+" + (0.5f * (AppData.Instance.curMaxTankLevel - 1)) + "%" : "火力提升：+" + (0.5f * (AppData.Instance.curMaxTankLevel - 1)) + "%";
        // Bar lengths come from the tank id. For example, id 15 gives speed 0.3 and profit 0.5,
        // and values past the slider's range are clamped by the Slider.
        speed.value = info.id / 50f;
        profit.value = info.id  / 30f;

        MonoSingleton<MainTanks>.Instance.showPlayer.SelectTank(AppData.Instance.curTank);
        MonoSingleton<MainTanks>.Instance.showPlayer.transform.rotation = Quaternion.Euler(0f,0f,0f);

        plane.transform.GetChild(1).gameObject.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        planeMsg.SetActive(true);
        speed.gameObject.transform.parent.transform.DOLocalMoveX(0f, 0.15f);
        profit.gameObject.transform.parent.transform.DOLocalMoveX(0f, 0.25f);
        hide.SetActive(true);
        hideBg.SetActive(true);
        hide.transform.GetComponent<Text>().DOColor(Color.white, 1f);
        particle2.gameObject.SetActive(false);
        SDKTool.Instance.UMPlayerLevel(AppData.Instance.curMaxTankLevel);
        MonoSingleton<Attribute>.Instance.anim.Play("AttributeIn");
    }


    public void OnBtnLisitener(GameObject btn) 
    {
        MonoSingleton<SoundManager>.Instance.Play(SoundId.UIBtn);
        if (btn.name == "HideBtn") 
        {
            MonoSingleton<Attribute>.Instance.Hide();
            MonoSingleton<UIMgr>.Instance.caidai.SetActive(false);
            OnHide();
        }
        else if (btn.name == "DoubleBtn")
        {
            OnHide();
        }
    }
    void OnDisable()
    {
        // Halts IShowNewPlane if the dialog is turned off before the reveal finishes, so its later
        // steps do not run on hidden objects.
        StopAllCoroutines();
    }
    public override void OnHide()
    {
        MonoSingleton<MainTanks>.Instance.ShowType(0, false);
        base.OnHide();
        // At most one player level is converted per close, at a cost of 6 × 2.2^(level − 1): 6 at
        // level 1 and 13.2 at level 2. With 20 exp at level 2, the player reaches level 3 with 6.8
        // left and the upgrade dialog opens.
        if (AppData.Instance.curLevelExp >= Mathf.Pow(2.2f, AppData.Instance.playerLevel - 1) * 6)
        {
            AppData.Instance.curLevelExp -= Mathf.Pow(2.2f, AppData.Instance.playerLevel - 1) * 6;
            AppData.Instance.playerLevel++;
            MonoSingleton<UIMgr>.Instance.ShowDlg(DlgId.DlgUpgrade, null);
        }
        MainLayer.Instance.OnRefresh();
        MainLayer.Instance.ShowCurExp();
        MonoSingleton<MainTanks>.Instance.stage.SetActive(false);
        AirportManager.Instance.ShowEffectNewPlane();
        // The start-button guide event fires on each close until that guide id is recorded as
        // complete.
        if (!AppData.Instance.completeGuids.Contains(GuideId.StartBtn)) 
        {
            MonoSingleton<EventManager>.Instance.TriggerEvent(EventKey.GuideStartBtn);
        }
    }
}
