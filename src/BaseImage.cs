/*
 * Base for images keyed by an integer id, which subclasses redraw in Refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaseImage : MonoBehaviour
{
    public int id;
    // 使id++，并刷新图片
    public virtual void UpdateId()
    {
        id++;
        Refresh();
    }
    // 刷新图片
    public virtual void Refresh()
    {
    }
}
