using UnityEngine;
using JalveTia.Comp;
using JalveTia.Pool;
using DG.Tweening;

/// <summary>
/// Boss对象
/// </summary>
public class TankItem : Pooled_BehaviorUnit
{

    #region[[ 重载 ]]
    /// <summary>
    /// 初始化（添加第一部分）
    /// </summary>
    protected override void OnInitFirst() {
    }

    /// <summary>
    /// 初始化（添加第二部分）
    /// </summary>
    protected override void OnInitSecond() {

    }

    /// <summary>
    /// 更新
    /// </summary>
    protected override void OnUpdate() {

    }
    #endregion


    /// <summary>
    /// Takes the id from TankCultivatePool.Create; the body is empty, so the unit holds no per-id
    /// state.
    /// </summary>
    public void Initialize(int id) {

    }
}
