/*
 * Settings dialog with three toggles: music, sound effects and vibration. OnShow copies the
 * current values from SoundManager and AppData into the toggles and raises the canvas sorting
 * order to 3; OnHide drops it back to 2. Each toggle click goes through OnBtnListener by object
 * name, writes the toggle's state back and plays the matching on or off animator state.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetDlg : BaseDlg
{
    //音乐设置
    [SerializeField]
    private Toggle music;

    //音效设置
    [SerializeField]
    private Toggle power;

    //震动设置
    [SerializeField]
    private Toggle shock;

	// Use this for initialization
	void Start (){
	
	}

    public override void OnShow(object obj)
    {
        base.OnShow(obj);
        power.isOn = MonoSingleton<SoundManager>.Instance.isEffectOn;
        music.isOn = MonoSingleton<SoundManager>.Instance.isMusicOn;
        shock.isOn = AppData.Instance.isShock;
        this.transform.GetComponent<Canvas>().sortingOrder = 3;
    }

    public void OnBtnListener(GameObject obj)
    {
        // Clicks are ignored while the dialog is inactive.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.UIBtn);
        if (obj.name == "HideBtn")
        {
            OnHide();
        }
        else if (obj.name == "MusicToggle")
        {
            // The toggle's isOn is read after the click, so the saved setting always matches what
            // the toggle shows.
            if (obj.GetComponent<Toggle>().isOn)
            {
                Debug.Log(2);
                MonoSingleton<SoundManager>.Instance.isMusicOn = true;
                obj.GetComponentInChildren<Animator>().Play("To_On");
            }
            else
            {
                MonoSingleton<SoundManager>.Instance.isMusicOn = false;
                obj.GetComponentInChildren<Animator>().Play("To_Off");
            }
        }
        else if (obj.name == "PowerToggle")
        {
            if (obj.GetComponent<Toggle>().isOn)
            {
                //音效
                MonoSingleton<SoundManager>.Instance.isEffectOn = true;
                obj.GetComponentInChildren<Animator>().Play("To_On");
            }
            else
            {
                MonoSingleton<SoundManager>.Instance.isEffectOn = false;
                obj.GetComponentInChildren<Animator>().Play("To_Off");
            }
        }
        else if (obj.name == "ShockToggle")
        {
            if (obj.GetComponent<Toggle>().isOn)
            {
                AppData.Instance.isShock = true;
                obj.GetComponentInChildren<Animator>().Play("To_On");
            }
            else
            {
                AppData.Instance.isShock = false;
                obj.GetComponentInChildren<Animator>().Play("To_Off");
            }
        }
    }

    public override void OnHide()
    {
        base.OnHide();
        this.transform.GetComponent<Canvas>().sortingOrder = 2;
    }
}
