/*
 * Keeps pooled UI items built from a list of prefabs. On enable it pre-creates a batch and hands
 * it straight back, so later Create calls can reuse those items. Create looks up a named pool
 * component, takes an item, positions it by prefab index and records it in lists: uiItemList for
 * shown items, uiItemList2 for hidden warm-up items, and teachUIList for every prefab-0 item.
 * RestoreAll, StartRestore and RestoreTeachUI call restore on the items of their list and then
 * replace the list with a new empty one.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPool : JalveTia.Comp.BaseBehavior
{
    public static UIPool _instance;

    [Tooltip("组件对象池")]
    JalveTia.Pool.Pool_Comp m_UIItemPool;
    [Header("预制")]
    public List<GameObject> uiItemPrefab;
    [Header("生成的列表")]
    public List<UIItem> uiItemList;
    [Header("生成的列表2，只用一次")]
    public List<UIItem> uiItemList2;

    [Header("保存教学动画的专用列表")]
    public List<UIItem> teachUIList;

    public Vector3 startV3 = Vector3.zero;


    protected override void OnInitFirst()
    {
        _instance = this;
    }
    protected override void OnInitSecond()
    {

    }

    protected override void OnUpdate()
    {

    }

    /// <summary>
    /// Order matters: shown items are restored before the warm-up batch is created and handed back.
    /// </summary>
    private void OnEnable()
    {
        Initialize();
        StartCreate();
    }

    /// <summary>
    /// 回收全部list里的组件
    /// </summary>
    public void RestoreAll()
    {
        for (int i = 0; i < uiItemList.Count; i++)
        {
            uiItemList[i].restore();
        }
        // A new list is assigned rather than cleared, so code still holding the old list keeps its
        // old contents.
        uiItemList = new List<UIItem>();
    }
    public void Initialize()
    {
        if (uiItemList.Count != 0)
        {
            for (int i = 0; i < uiItemList.Count; i++)
            {
                uiItemList[i].restore();
            }
        }
        uiItemList = new List<UIItem>();

    }

    private void StartCreate()
    {
        // Only prefab indexes 0 and 1 are pre-created, 50 and 10 items; any further prefabs are
        // created only on demand.
        for (int i = 0; i < uiItemPrefab.Count; i++)
        {
            if (i == 0)
            {
                for (int j = 0; j < 50; j++)
                {
                    Create(i, transform, true);

                }
            }
            if (i == 1)
            {
                for (int j = 0; j < 10; j++)
                {
                    Create(i, transform, true);

                }
            }
        }
        StartRestore();
    }

    /// <summary>
    /// 回收第二个list
    /// </summary>
    public void StartRestore()
    {
        RestoreTeachUI();

        for (int i = 0; i < uiItemList2.Count; i++)
        {
            uiItemList2[i].restore();
        }
        uiItemList2 = new List<UIItem>();
    }

    /// <summary>
    /// 对象池生成道具
    /// </summary>
    public UIItem Create(int _id, Transform target, bool hide = false)
    {

        string _name = string.Empty;

        // Each prefab gets its own pool, named by its prefab name with Pool_ in front.
        _name = "Pool_" + uiItemPrefab[_id].name;

        m_UIItemPool = JalveTia.Comp.Singletons.Get<JalveTia.Pool.Pool_Comp>(_name);
        m_UIItemPool.getList<UIItem>().setTemplate(uiItemPrefab[_id]);
        m_UIItemPool.transform.parent = this.transform;
        UIItem _UIItem = m_UIItemPool.takeUnit<UIItem>();

        m_UIItemPool.transform.localPosition = Vector3.zero;
        m_UIItemPool.transform.localScale = new Vector3(1, 1, 1);

        _UIItem.transform.SetParent(target);
        _UIItem.transform.localScale = new Vector3(1, 1, 1);

        _UIItem.GetComponent<UIItem>().Info(_id);

        if (_id == 0)
        {
            _UIItem.transform.localPosition = Vector3.zero;
        }
        if (_id == 1)
        {
            _UIItem.transform.localPosition = startV3;
        }
        _UIItem.transform.localRotation = Quaternion.identity;

        if (hide)
        {
            // Hidden items are moved under the pool's m_idle object instead of target and are not
            // activated.
            _UIItem.transform.SetParent(m_UIItemPool.m_idle.transform);
            uiItemList2.Add(_UIItem.GetComponent<UIItem>());
        }
        else
        {
            uiItemList.Add(_UIItem.GetComponent<UIItem>());
            _UIItem.gameObject.SetActive(true);
        }


        // Prefab-0 items enter teachUIList whether hidden or shown, so RestoreTeachUI also reaches
        // the ones in uiItemList2.
        if (_id == 0)
        {
            teachUIList.Add(_UIItem);
        }


        return _UIItem;

    }



    /// <summary>
    /// 回收教学动画列表
    /// </summary>
    public void RestoreTeachUI()
    {
        for (int i = 0; i < teachUIList.Count; i++)
        {
            teachUIList[i].restore();
        }
        teachUIList = new List<UIItem>();
    }
}
