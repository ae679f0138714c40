/*
 * Shows a skill tip image picked by the string passed to OnShow and hides itself 1.5 seconds later
 * through a name-based Invoke.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillTipDlg : BaseDlg
{
    [SerializeField]
    private Image tip;
    [SerializeField]
    private Sprite[] tips;

    public override void OnShow(object obj)
    {
        // A string matching none of the three keeps the sprite from the previous show.
        if ((string)obj == "加速翻倍")
        {
            tip.sprite = tips[0];
        }
        else if ((string)obj == "5倍收益60s")
        {
            tip.sprite = tips[1];
        }
        else if ((string)obj == "空投坦克x6")
        {
            tip.sprite = tips[2];
        }
        base.OnShow(obj);
        this.Invoke("OnHide", 1.5f);
    }

    public override void OnHide()
    {
        base.OnHide();
    }

    public void PlaySound()
    {
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.UiOut, false);
    }
}
