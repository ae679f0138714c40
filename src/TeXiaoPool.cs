/*
 * A singleton that spawns effect instances from pools named "Pool_" plus the prefab name. On
 * enable it restores the tracked effects, then prewarms by creating hidden instances into
 * teXiaoItemList2 and restoring them at once. A visible Create places an instance at a target and
 * adds it to teXiaoItemList, and each TeXiaoItem removes itself from that list when it expires.
 */
using System.Collections.Generic;
using JalveTia.Comp;
using JalveTia.Pool;
using UnityEngine;
using Singletons = JalveTia.Comp.Singletons;

public class TeXiaoPool : BaseBehavior
{
	public Transform poolPoint;

	public static TeXiaoPool _instance;

	[Tooltip("组件对象池")]
	Pool_Comp m_TeXiaoPool;

	[Header("预制")]
	public List<GameObject> teXiaoPrefab;
	
	[Header("生成的子弹的列表")]
	public List<TeXiaoItem> teXiaoItemList;

	public List<TeXiaoItem> teXiaoItemList2;
	
	[Header("生成的子弹的列表2，只用一次")]
	Vector3 v0 = Vector3.zero;
	Vector3 v1 = new Vector3(1,1,1);
	Quaternion qu = Quaternion.identity;
	string _name=string.Empty;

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
	
	public void RestoreAll()
	{
		for (int i = 0; i < teXiaoItemList.Count; ++i)
		{
			teXiaoItemList[i].restore();
		}

		teXiaoItemList = new List<TeXiaoItem>();
	}

	public void Initialize(bool startBool=false)
	{
		if (teXiaoItemList.Count != 0)
		{
			for (int i = 0; i < teXiaoItemList.Count; ++i)
			{
				teXiaoItemList[i].restore();
			}
		}

		teXiaoItemList = new List<TeXiaoItem>();

		if (startBool)
		{
			StartRestore();
		}
	}

	public void StartRestore()
	{
		// This creates three each of indices 0, 1, 2 and 6, and twenty each of 4 and 5; the index
		// 3 calls make nothing, because Create returns at once for 3.
		for (int i = 0; i < 3; i++)
		{
			Create(0, null,true); // 三个道路雾
			Create(1, null,true); // 三个飘尘
			Create(2, null,true); // 三个道路风
			Create(6, null, true); // 火花
		}

		for (int i = 0; i < 20; i++)
		{
			Create(3, null, true); // 组合闪电
			Create(4, null, true); // 两个横着的闪电
			Create(5, null, true); // 爆炸
		}
		
		for (int i = 0; i < teXiaoItemList2.Count; ++i)
		{
			teXiaoItemList2[i].restore();
		}

		teXiaoItemList2 = new List<TeXiaoItem>();
	}

	public void Create(int index,Transform traObj=null,bool hide=false)
	{
		// 电 先不产出
		if (index==3)
		{
			return;
		}
		
		
		// The pool is looked up and given its template on every call, so index must be a valid
		// position in teXiaoPrefab.
		_name = "Pool_" + teXiaoPrefab[index].name;
		m_TeXiaoPool = Singletons.Get<Pool_Comp>(_name);
		m_TeXiaoPool.getList<TeXiaoItem>().setTemplate(teXiaoPrefab[index]);
		m_TeXiaoPool.transform.parent = transform;
		 
		var item = m_TeXiaoPool.takeUnit<TeXiaoItem>();
		m_TeXiaoPool.transform.localPosition = v0;
		m_TeXiaoPool.transform.localScale = v1;
		item.transform.localScale = v1;
		if (index == 0)
		{
			item.transform.localRotation = qu;
		}
		
		if (hide==true)
		{
			teXiaoItemList2.Add(item.GetComponent<TeXiaoItem>());
		}
		else
		{
			// 特效位置
			item.transform.position = traObj.position;
			// traObj must be non-null when hide is false. SetParent keeps the world position by
			// default, so the position set above still holds after reparenting.
			if (index==1||index==2||index==3||index==6)
			{
				item.transform.SetParent(poolPoint);
			}
			// Initialize restarts the item's 90-update lifetime and sets the index that decides
			// whether it expires.
			item.GetComponent<TeXiaoItem>().Initialize(index);

			// Index 6 also has its world rotation reset to zero and its local scale set back to
			// one.
			if (index == 6)
			{
				// 火花位置
				item.transform.position = traObj.position;
				item.transform.rotation = Quaternion.Euler(0,0,0);
				
				item.transform.localScale = v1;
			}
			teXiaoItemList.Add(item.GetComponent<TeXiaoItem>());
		}
	}

	// 爆炸
	public void Bomb(List<Transform> objPoint)
	{
		// Spawns one index 5 effect at each point; an empty list spawns nothing.
		for (int i = 0; i < objPoint.Count; i++)
		{
			Create(5,objPoint[i]);
		}
	}
}
