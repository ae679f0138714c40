/*
 * Each frame, shows the spawn-point parent while it has children and hides it once it is empty.
 */
using UnityEngine;

public class OutPoint : MonoSingleton<OutPoint>
{
    public Transform outPointParent;//出现节点的父节点
    void OnEnable()
    {

    }
    void Update()
    {
        if (outPointParent.childCount != 0)
        {
            outPointParent.gameObject.SetActive(true);
        }
        else
        {
            outPointParent.gameObject.SetActive(false);
        }

    }
}
