/*
 * Spawns TankItem units from the shared pool named Pool_Tank and keeps the ones it spawned in
 * tankItemList so they can be handed back later. Create draws one unit per call. Initialize runs
 * on every enable: it calls restore on the tracked units and then starts an empty list.
 * tankItemList2 is cleared the same way, but only through StartRestore.
 */
using System.Collections.Generic;
using UnityEngine;
using JalveTia.Comp;
using JalveTia.Pool;

/// <summary>
/// Boss对象池
/// </summary>
public class TankCultivatePool : BaseBehavior {

    /// <summary>
    /// 本欢动作实例
    /// </summary>
    public static TankCultivatePool _instance;

    /// <summary>
    /// 组件对象池
    /// </summary>
    [Tooltip("组件对象池")]
    private Pool_Comp m_TankItemPool;

    #region [[ 参数 ]]

    /// <summary>
    /// 预制
    /// </summary>
    [Header("预制")]
    public GameObject tankItemPrefab;

    /// <summary>
    /// 生成的列表
    /// </summary>
    [Header("生成的列表")]
    public List<TankItem> tankItemList;

    /// <summary>
    /// 生成的列表2，只用一次
    /// </summary>
    [Header("生成的列表2，只用一次")]
    public List<TankItem> tankItemList2;

    /// <summary>
    /// 动态参数
    /// </summary>
    [Header("Boss的ID")]
    public int id = 0;



    /// <summary>
    /// 区块位置
    /// </summary>
    private Vector3 position = Vector3.zero;
    /// <summary>
    /// 区块缩放
    /// </summary>
    private Vector3 scale = new Vector3(1, 1, 1);
    #endregion

    #region[[ 重载 ]]
    /// <summary>
    /// 初始化（添加第一部分）
    /// </summary>
    protected override void OnInitFirst() {
        // Static handle set during the first init stage, so it points to the last instance to run
        // OnInitFirst.
        _instance = this;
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

    private void OnEnable() {
        Initialize();
    }

    public void Initialize() {
        if (tankItemList.Count != 0) {
            for (int i = 0; i < tankItemList.Count; i++) {
                tankItemList[i].restore();
            }
        }
        // A new list rather than Clear, so the units just restored are no longer tracked and the
        // next Create calls start a fresh batch.
        tankItemList = new List<TankItem>();
    }



    public void StartRestore() {
        for (int i = 0; i < tankItemList2.Count; i++) {
            tankItemList2[i].restore();
        }
        tankItemList2 = new List<TankItem>();
    }


    #endregion

    /// <summary>
    /// 创建
    /// </summary>
    public void Create(int _id, bool hide = false) {
        // On every call the pool is looked up, given its template and reparented under this
        // object. After the unit is taken, the pool's local position and scale are reset to zero
        // and one.
        this.m_TankItemPool = Singletons.Get<Pool_Comp>("Pool_Tank");
        this.m_TankItemPool.getList<TankItem>().setTemplate(this.m_TankItemPool);
        this.m_TankItemPool.transform.parent = this.transform;
        var go = this.m_TankItemPool.takeUnit<TankItem>();
        this.m_TankItemPool.transform.localPosition = position;
        this.m_TankItemPool.transform.localScale = scale;
        go.transform.localScale = scale;
        go.GetComponent<TankItem>().Initialize(_id);
        tankItemList.Add(go.GetComponent<TankItem>());
        go.gameObject.SetActive(true);
    }
}
