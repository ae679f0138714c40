using UnityEngine;

/// <summary>
/// Animation events call these methods by name, so renaming one breaks the event that uses it. Each
/// forwards to bossItem.
/// </summary>
public class AnimBack : MonoBehaviour
{
    public BossItem bossItem;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    #region 动画回调
    public void DieBack1()
    {
        bossItem.DieBack();
    }

    public void HieBack1()
    {
        bossItem.HieBack();
    }

    public void AttackBack1()
    {
        bossItem.AttackBack();
    }

    public void CreateWeapon1()
    {
        bossItem.CreateWeapon();
    }

    public void ProudBack1()
    {
    }
    #endregion
}
