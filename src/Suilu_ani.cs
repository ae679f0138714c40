/*
 * On every enable, sets the go flag to true and activates the assigned anim object.
 */
using UnityEngine;

/// <summary>
/// 碎裂增加动画
/// </summary>
public class Suilu_ani : MonoBehaviour
{
    public Transform anim;

    /// <summary>
    /// 开启动画
    /// </summary>
    private bool go=true;
    private void OnEnable()
    {
        go = true;
        anim.gameObject.SetActive(true);
    }

    void Update()
    {
    }
}
