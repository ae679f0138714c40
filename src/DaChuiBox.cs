/*
 * Links an optional weapon and obstacle so a hammer hit can return them. mRestore calls restore3
 * or restore on whichever one is assigned. mRestore2 restores only the obstacle and needs obsItem
 * to be set.
 */
using UnityEngine;

public class DaChuiBox : MonoBehaviour
{
    //绑定武器预设
    public WeaponItem weaponItem;
    //绑定障碍物预设
    public ObsItem obsItem;


    void Start()
    {

    }

    void Update()
    {

    }

    public void mRestore()
    {
        if (weaponItem != null)
        {
            weaponItem.restore3();
        }
        if (obsItem != null)
        {
            obsItem.restore();
        }
    }

    /// <summary>
    /// 由于石头障碍物还有特效，以及要求是在石墩2状态才执行碎石动画，所以不能直接返回对象池，只执行碎石后返回对象池的方法，别的都在粒子动画效果里面做了
    /// </summary>
    public void mRestore2()
    {
        obsItem.restore();
    }

}
