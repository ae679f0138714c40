/*
 * Base dialog: OnShow keeps the argument in _param and activates the object, OnHide deactivates
 * it; subclasses override and call base.
 */
using UnityEngine;

/// <summary>
/// 对话框基类
/// </summary>
public class BaseDlg : MonoBehaviour
{
    public Enums.DlgId id; //对话框 Id
    protected object _param; //传入参数
    public virtual void OnShow(object obj)
    {
        _param = obj;
        gameObject.SetActive(true);
    }
    public virtual void OnHide()
    {
        gameObject.SetActive(false);
    }
}
