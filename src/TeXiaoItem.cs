/*
 * A pooled effect that, for index 0 to 8, returns itself to its pool after 90 updates and leaves
 * TeXiaoPool's active list; any other index lasts until something else restores it.
 */
using JalveTia.Pool;
using UnityEngine;

public class TeXiaoItem: Pooled_BehaviorUnit
{
	[Header("类型id")]
	public int index;

	#region 初始化

	protected override void OnInitFirst()
	{
	}
	
	protected override void OnInitSecond()
	{
	}
	
	#endregion
	
	#region 刷新

	private int time1;
	private bool go = true;

	protected override void OnUpdate()
	{
		if (index!=0&&index!=1&&index!=2&&index!=3&&index!=4&&index!=5&&index!=6&&index!=7&&index!=8)
		{
			// 持续存在
		}
		else
		{
			if (go)
			{
				time1++;

				// The counter starts from 1, so removal happens on the 90th update; go then stops
				// the count until Initialize resets it.
				if (time1%90==0)
				{
					time1 = 0;
					go = false;
					TeXiaoPool._instance.teXiaoItemList.Remove(this);
					restore();
				}
			}
		}

	}
	
	#endregion

	#region 赋值

	public void Initialize(int _index)
	{
		time1 = 0;
		go = true;

		index = _index;
	}
	#endregion
}
