/*
 * A pooled UI item: ids 0 to 2 wait for a tween callback to restore them, and id 0 snaps to end
 * once its y reaches end.y. Other ids leave UIAnimPool's list and return to the pool after 120
 * updates.
 */
using JalveTia.Pool;
using UnityEngine;

public class UIAnimItem: Pooled_BehaviorUnit
{
	public int index=0;

	#region 初始化

	protected override void OnInitFirst()
	{
	}
	
	protected override void OnInitSecond()
	{
	}
	
	#endregion

	#region 启用初始化

	private void OnEnable()
	{
	}
	
	#endregion
	
	#region 刷新

	private int time1;

	private Vector3 end = Vector3.zero;

	protected override void OnUpdate()
	{
		if (index==0||index==1||index==2)
		{
			if (transform.position.y>=end.y&&index==0)
			{
				transform.position = end;
			}
		}
		else
		{
			time1++;
            	
			if (time1>=120)
			{
				time1 = 0;
				UIAnimPool._instance.uiAnimItemList.Remove(this);
				restore();
			}
		}
	}
	#endregion
	

	#region 赋值

	public void Info(int _index,Vector3 _end)
	{
		time1 = 0;

		// For other ids, end keeps its earlier value.
		if (_index == 0 || _index == 1 || _index == 2)
		{
			end = _end;
		}
		index=_index;
	}
	#endregion
}
