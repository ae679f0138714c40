/*
 * Clears the level by asking each pool singleton whose static instance is set to restore
 * everything, then resets CarFollowPoint. CarFollowPoint is reached through MonoSingleton with no
 * null check, unlike the others.
 */
using UnityEngine;

public class RestoreAllPool : MonoSingleton<RestoreAllPool>
{
    public void RestoreAll()
    {
        if (ObsControl._instance!=null)
        {
            ObsControl._instance.DesObjAll();
        }
        if (UIPool._instance!=null)
        {
            UIPool._instance.RestoreAll();
        }
        if (TeXiaoPool._instance!=null)
        {
            TeXiaoPool._instance.RestoreAll();
        }
        if (WeaponPool._instance!=null)
        {
            WeaponPool._instance.RestoreAll();
        }
        MonoSingleton<CarFollowPoint>.Instance.Info();
    }
}
