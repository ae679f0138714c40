/*
 * Shows the passed object's text as a tip and hides it two seconds later through Invoke.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipDlg : BaseDlg
{
    [SerializeField]
    private Text tip;

    public override void OnShow(object obj)
    {
        tip.text = obj.ToString();
        base.OnShow(obj);
        this.Invoke("OnHide",2f);
    }

    public override void OnHide()
    {
        base.OnHide();
    }
}
