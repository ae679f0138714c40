/*
 * Keeps the boss units taken from per-prefab object pools and placed in the scene. On enable,
 * Initialize passes every unit in bossItemList to restore and starts a fresh list. StartRestore
 * then takes one hidden unit each of the first two prefabs and restores those at once. Create is
 * the one path that takes a unit. It looks up the pool named after the prefab, parents it under
 * this object, resets transforms and files the unit in one of the two lists.
 */
using System.Collections.Generic;
using UnityEngine;
using JalveTia.Comp;
using JalveTia.Pool;
using IXTADOR.Core;

/// <summary>
/// Boss对象池
/// </summary>
public class BossPool : BaseBehavior
{
    /// <summary>
    /// 邪恶的单例
    /// </summary>
    public static BossPool _instance;

    /// <summary>
    /// 组件对象池
    /// </summary>
    [Tooltip("组件对象池")]
    Pool_Comp m_bossPool;

    /// <summary>
    /// Boss预制
    /// </summary>
    [Header("预制")]
    public List<GameObject> bossPrefab;

    /// <summary>
    /// 生成的boss的列表
    /// </summary>
    [Header("生成的boss的列表")]
    public List<BossItem> bossItemList;

    /// <summary>
    /// Holds units created with hide set until StartRestore restores them and replaces the list.
    /// </summary>
    public List<BossItem> bossItemList2;

    /// <summary>
    /// Boss是否没血了
    /// </summary>
    [Header("Boss是否没血了")]
    public bool die = false;

    /// <summary>
    /// 转换用
    /// </summary>
    [Header("生成的boss的列表2，只用一次")]
    Vector3 v0 = Vector3.zero;
     Vector3 v1 = new Vector3(1, 1, 1);

    /// <summary>
    /// 转换用
    /// </summary>
    string _name = string.Empty;

    /// <summary>
    /// 转换用
    /// </summary>
    Vector3 v3 = new Vector3(0, 15, 370);

    protected override void OnInitFirst()
    {
        // The static reference points to whichever instance ran OnInitFirst last.
        _instance = this;
    }

    protected override void OnInitSecond()
    {

    }

    protected override void OnUpdate()
    {
    }

    private void OnEnable()
    {
        Initialize(true);
    }

    /// <summary>
    /// 刷新游戏的状态
    /// </summary>
    public void Initialize(bool startBool = false)
    {
        if (bossItemList.Count != 0)
        {
            for (int i = 0; i < bossItemList.Count; i++)
            {
                bossItemList[i].restore();
            }
        }

        bossItemList = new List<BossItem>();

        if(startBool)
        {
            StartRestore();
        }        
    }

    public void StartRestore()
    {
        // Needs bossPrefab to hold at least two entries, ids 0 and 1.
        for (int i = 0; i < 2; i++)
        {
            Create(i, null, true);
        }

        for (int j = 0; j < bossItemList2.Count; j++)
        {
            bossItemList2[j].restore();
        }

        bossItemList2 = new List<BossItem>();
    }

    /// <summary>
    /// 创建
    /// </summary>
    public void Create(int _id, Transform traObj = null, bool hide = false)
    {
        _name = "Pool_" + bossPrefab[_id].name;
        // Pools are looked up by name, so repeated calls for the same prefab id reuse one pool;
        // m_bossPool and _name are overwritten on every call.
        m_bossPool = Singletons.Get<Pool_Comp>(_name);        
        m_bossPool.getList<BossItem>().setTemplate(bossPrefab[_id]);
        m_bossPool.transform.parent = transform;

        //逐条实例化
        BossItem bossItem = m_bossPool.takeUnit<BossItem>();
        m_bossPool.transform.localPosition = v0;
        m_bossPool.transform.localScale = v1;
        bossItem.transform.localScale = v1;
        bossItem.transform.localRotation = Quaternion.Euler(0, 0, 0);        

        if (hide)
        {
            bossItemList2.Add(bossItem.GetComponent<BossItem>());
        }
        else
        {
            // Visible units go to the fixed world point v3, (0, 15, 370).
            bossItem.transform.position = v3;
            bossItem.GetComponent<BossItem>().Info(_id);
            bossItemList.Add(bossItem.GetComponent<BossItem>());
        }
     }
}
