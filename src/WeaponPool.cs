/*
 * Creates and recycles weapon items from a list of prefabs through named pool components, tracking
 * them in lists that decide which restore path they take. Indexes 0 and 1 go into weaponItemList
 * and start at zero scale so WeaponItem.Info can tween them up; other indexes go into
 * weaponItemList3 at full scale. On enable, everything tracked is restored, then two hidden
 * prefab-0 items are created and handed back to warm the pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeaponPool : JalveTia.Comp.BaseBehavior
{
    public static WeaponPool _instance;

    [Tooltip("组件对象池")]
    JalveTia.Pool.Pool_Comp m_weaponPool;
    [Header("预制")]
    public List<GameObject> weaponPrefab;
    [Header("生成的武器的列表")]
    public List<WeaponItem> weaponItemList;
    public List<WeaponItem> weaponItemList2;
    public List<WeaponItem> weaponItemList3;

    [Header("生成的武器的列表2，只用一次")]
    Vector3 v0 = Vector3.zero;
    Vector3 v1 = new Vector3(1, 1, 1);
    Vector3 v2 = new Vector3(2, 2, 2);
    string _name = string.Empty;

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

    private void OnEnable()
    {
        Initialize(true);
    }

    public void Initialize(bool startBool = false)
    {
        RestoreAll();
        if (startBool)
        {
            StartRestore();
        }
    }

    /// <summary>
    /// 把武器创建进对象池
    /// </summary>
    public void StartRestore()
    {
        // Hidden index-0 items are also added to weaponItemList by Create, so they stay tracked
        // there after weaponItemList2 is emptied.
        for (int i = 0; i < 2; i++)
        {
            Create(0, null, true);
        }

        for (int i = 0; i < weaponItemList2.Count; i++)
        {
            weaponItemList2[i].restore();
        }
        weaponItemList2 = new List<WeaponItem>();
    }

    public void RestoreAll()
    {
        if (weaponItemList.Count != 0)
        {
            for (int i = 0; i < weaponItemList.Count; i++)
            {
                // go is cleared before restore so the item's OnUpdate stops moving it and stops
                // its self-restore countdown.
                weaponItemList[i].go = false;
                weaponItemList[i].restore();
            }
        }
        weaponItemList = new List<WeaponItem>();

        if (weaponItemList3.Count != 0)
        {
            for (int i = 0; i < weaponItemList3.Count; i++)
            {
                weaponItemList3[i].go = false;
                weaponItemList3[i].restore();
            }
        }
        weaponItemList3 = new List<WeaponItem>();
    }

    /// <summary>
    /// 对象池生成武器道具
    /// </summary>
    public void Create(int _id, Transform traObj = null, bool hide = false)
    {
        _name = "Pool_" + weaponPrefab[_id].name;

        m_weaponPool = JalveTia.Comp.Singletons.Get<JalveTia.Pool.Pool_Comp>(_name);
        m_weaponPool.getList<WeaponItem>().setTemplate(weaponPrefab[_id]);
        m_weaponPool.transform.parent = this.transform;
        WeaponItem _weaponItem = m_weaponPool.takeUnit<WeaponItem>();

        m_weaponPool.transform.localPosition = v0;
        m_weaponPool.transform.localScale = v1;

        if (_id == 0 || _id == 1)
        {
            _weaponItem.transform.localScale = v0;
            weaponItemList.Add(_weaponItem.GetComponent<WeaponItem>());
        }
        else
        {
            _weaponItem.transform.localScale = v1;
            weaponItemList3.Add(_weaponItem.GetComponent<WeaponItem>());
        }

        _weaponItem.transform.localRotation = Quaternion.Euler(0, 0, 0);


        // Hidden items skip positioning and Info, so traObj may be null only when hide is true.
        if (hide)
        {
            weaponItemList2.Add(_weaponItem.GetComponent<WeaponItem>());
        }
        else
        {


            if (_id == 0)
            {
                // Index 0 takes traObj's x and z at a fixed height of 1.37.
                _weaponItem.transform.position = new Vector3(traObj.position.x, 1.37f, traObj.position.z);
            }

            if (_id == 1 || _id == 2 || _id == 3 || _id == 4)
            {
                _weaponItem.transform.position = traObj.position;
            }

            if (_id == 5)
            {
                // Index 5 starts at y -20 and 2 units past traObj in z, and WeaponItem.DaChuiUp
                // then raises it.
                _weaponItem.transform.position = new Vector3(0, -20, traObj.position.z + 2);

            }

            _weaponItem.transform.rotation = Quaternion.Euler(0, 0, 0);
            _weaponItem.GetComponent<WeaponItem>().Info(_id);
        }
    }
}
