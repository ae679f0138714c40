/*
 * Flashes a hit by swapping the material on every model in obj between materialList[0] (normal)
 * and materialList[1] (hit). ChangeBool starts a flash only when none is running. Update then
 * applies the hit material each frame, and after time1 frames it restores material 0 and clears
 * the flag.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 通用被击中闪红色
/// </summary>
public class HitChangeColor : MonoBehaviour
{
    [Header("模型")]
    public List<GameObject> obj;
    [Header("材质球")]
    public List<Material> materialList;

    [Header("改变")]
    public bool change = false;

    [Header("颜色ID")]
    private int colorId = 0;
    [Header("被击中一次闪烁的时间")]
    public int time1 = 3;
    int time2 = 0;
    int index;

    private void OnEnable()
    {
        index = obj.Count;
        colorId = 0;
        changeColor2();
    }

    private void Update()
    {
        ChangeColor();
    }

    void ChangeColor()
    {
        if (change)
        {
            colorId = 1;
            changeColor2();
            // With time1 = 3, frames 1 and 2 end on material 1. Frame 3 sets it and then restores
            // material 0 in the same call.
            time2++;
            if (time2 >= time1)
            {
                colorId = 0;
                changeColor2();
                time2 = 0;
                change = false;
            }
        }
    }

    public void ChangeBool()
    {
        if (!change)
        {
            colorId = 0;
            changeColor2();
            time2 = 0;
            change = true;
        }
    }

    void changeColor2()
    {
        for (int i = 0; i < obj.Count; i++)
        {
            obj[i].GetComponent<Renderer>().material = materialList[colorId];
        }
    }
}
