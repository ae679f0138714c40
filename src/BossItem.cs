using UnityEngine;
using IXTADOR.Core;

/// <summary>
/// Boss data holder. tanKeObj is set by BaseBoss to the spawned model.
/// </summary>
public class BossItem : MonoBehaviour
{
    public int Id;
    public GameObject tanKeObj;
    public AnimatorApi anim;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    #region 动画状态机
    /// <summary>
    /// These bodies are empty; AnimBack forwards animation events to them.
    /// </summary>
    public void DieBack()
    {
    }

    public void HieBack()
    {
    }

    public void AttackBack()
    {
    }

    public void CreateWeapon()
    {
    }

    public void ProudBack()
    {
    }
    #endregion 动画状态机
}
