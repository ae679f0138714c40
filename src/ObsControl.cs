/*
 * Spawns obstacles from per-type component pools and tracks them so they can be returned together.
 * CreateObs maps an ObsType to a prefab, gets the pool singleton named "Pool_" plus the prefab
 * name, takes a unit and attaches it to the target. DesObjAll returns every tracked object to its
 * pool and starts a fresh list. _instance is set in OnInitFirst, so callers can use it only after
 * that step.
 */
using System.Collections.Generic;
using UnityEngine;
using JalveTia.Comp;
using JalveTia.Pool;

/// <summary>
/// 障碍物实例化
/// </summary>
public class ObsControl : BaseBehavior
{
    public static ObsControl _instance;
    [Header("关卡障碍物的预制")]
    public List<GameObject> obsPrefabList;
    [Tooltip("组件对象池")]
    private Pool_Comp obsPool;
    [Header("生产的障碍物列表")]
    public List<GameObject> createObsList;
    private int index;
    private void OnEnable()
    {
        
    }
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


    public ObsItem CreateObs(Transform target, ObsType type)
    {
        // The enum's integer value is the prefab index, so the ObsType order must match the
        // obsPrefabList order. A type with value 2 uses obsPrefabList[2] and its own "Pool_" name.
        index = (int) type;
        string str = "Pool_" + obsPrefabList[index].name;

        obsPool = Singletons.Get<Pool_Comp>(str);//获取单例对象
        obsPool.getList<ObsItem>().setTemplate(obsPrefabList[index]);//设置参考模板,直接使用设置好
        // The pool is re-parented under this object at zero position and unit scale on each call.
        obsPool.transform.parent = this.transform;
        obsPool.transform.localPosition = new Vector3(0, 0, 0);
        obsPool.transform.localScale = new Vector3(1, 1, 1);
        var obsItem = obsPool.takeUnit<ObsItem>();
        obsItem.gameObject.SetActive(true);
        obsItem.transform.SetParent(target);
        obsItem.transform.localScale = new Vector3(1, 1, 1);
        obsItem.transform.localPosition = new Vector3(0, 0, 0);
        obsItem.transform.localRotation = Quaternion.identity;
        createObsList.Add(obsItem.gameObject);
        return obsItem;
    }
    public void DesObjAll()
    {
        for (int i = 0; i < createObsList.Count; i++)
        {
            if (createObsList[i].GetComponent<Rigidbody>() != null)
            {
                // Bodies are made kinematic with gravity off before restore, so a reused obstacle
                // starts without physics motion.
                createObsList[i].GetComponent<Rigidbody>().isKinematic = true;
                createObsList[i].GetComponent<Rigidbody>().useGravity = false;
            }
            createObsList[i].GetComponent<ObsItem>().restore();
        }
        createObsList = new List<GameObject>();
    }
}
