/*
 * Base for full-screen layers: OnShow stores its argument and activates the object, and OnHide
 * deactivates it before running an optional callback.
 */
using UnityEngine;

/// <summary>
/// 功能层界面基类
/// </summary>
public class BaseLayer : MonoBehaviour
{
    public Enums.LayerId id = Enums.LayerId.LayerNone;//层界面 Id
    protected object _param;

    public virtual void OnShow(object obj)
    {
        _param = obj;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// The callback runs after deactivation, so it sees the layer already inactive.
    /// </summary>
    public virtual void OnHide(System.Action callback = null)
    {
        gameObject.SetActive(false);
        if (callback != null)
        {
            callback();
        }   
    }
}
