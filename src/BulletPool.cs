/*
 * Keeps one object pool per bullet prefab, spawns bullets at a given transform and tracks the live
 * ones. On enable it returns the previous live bullets, then takes 30 bullets and hands them
 * straight back to the pool.
 */
using System.Collections.Generic;
using UnityEngine;
using JalveTia.Comp;
using JalveTia.Pool;

public class BulletPool : BaseBehavior
{
    /// <summary>
    /// Set in OnInitFirst; BulletItem reaches the live list and bulletOutParent through it.
    /// </summary>
    public static BulletPool _instance;

    [Tooltip("组件对象池")]
    private Pool_Comp m_bulletPool;

    [Header("预制")]
    public List<GameObject> bulletPrefab;

    [Header("生成的子弹的列表")]
    public List<BulletItem> bulletItemList;
    public List<BulletItem> bulletItemList2;

    [Header("外的父节点")]
    public Transform bulletOutParent;

    [Header("生成的子弹的列表2，只用一次")]
    Vector3 v0 = Vector3.zero;
    Vector3 v1 = new Vector3(1f, 1f, 1f);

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
        // Bullets left over from the last run go back to the pool before the list is replaced.
        if (bulletItemList.Count != 0)
        {
            for (int i = 0; i < bulletItemList.Count; i++)
            {
                bulletItemList[i].restore();
            }
        }

        bulletItemList = new List<BulletItem>();

        if (startBool)
            StartRestore();
    }

    public void StartRestore()
    {
        // Takes 30 units without placing them, then restores every one through bulletItemList2 and
        // empties that list.
        for (int i = 0; i < 30; i++)
        {
            Create(hide: true);
        }

        for (int i = 0; i < bulletItemList2.Count; i++)
        {
            bulletItemList2[i].restore();
        }
        bulletItemList2 = new List<BulletItem>();
    }

    public void Create(Transform traObj = null, bool hide = false)
    {
        // The pool is looked up by prefab name on each call, so changing AppData.Instance.bulletId
        // sends new bullets to another pool and template.
        _name = "Pool_" + bulletPrefab[AppData.Instance.bulletId].name;
        this.m_bulletPool = Singletons.Get<Pool_Comp>(this._name);
        this.m_bulletPool.getList<BulletItem>().setTemplate(this.bulletPrefab[AppData.Instance.bulletId]);
        this.m_bulletPool.transform.parent = this.transform;
        BulletItem takeUnit = this.m_bulletPool.takeUnit<BulletItem>();
        this.m_bulletPool.transform.localPosition = this.v0;
        this.m_bulletPool.transform.localScale = this.v1;
        takeUnit.transform.localScale = this.v1;
        takeUnit.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);

        if (hide)
        {
            bulletItemList2.Add(takeUnit.GetComponent<BulletItem>());
        }
        else
        {
            // Non-hidden calls need traObj: the bullet is aimed along its forward axis, placed at
            // its position, reset and added to the live list.
            takeUnit.GetComponent<BulletItem>().v6 = traObj.transform.TransformDirection(new Vector3(0, 0, 1)).normalized;
            takeUnit.transform.position = traObj.position;
            takeUnit.GetComponent<BulletItem>().Initialize();
            this.bulletItemList.Add(takeUnit.GetComponent<BulletItem>());
        }
    }
}
