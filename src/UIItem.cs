/*
 * A pooled UI image. With index 0 it fades its alpha by 0.025 per update, about 40 updates, then
 * resets the alpha, leaves UIPool's list and returns to the pool. With index 1 it flies to
 * RunDlg's diamImg over 0.8 s, adds one diamond to Player, plays a sound and restores itself.
 */
using JalveTia.Pool;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIItem: Pooled_BehaviorUnit
{
	public int index;

	public int index2=0;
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

	private float a = 1;
	
	protected override void OnUpdate()
	{
		if (index==0)
		{
			a -= 0.025f;
			GetComponent<Image>().color = new Color(1, 1, 1, a);

			if (a <= 0)
			{
				// The alpha is reset to 1 before restore, so a reused item starts fully visible.
				a = 1;
				GetComponent<Image>().color = new Color(1, 1, 1, a);
				UIPool._instance.uiItemList.Remove(this);
				restore();
			}
		}

		if (index==1)
		{
		}
	}
	#endregion

	#region 赋值

	public void Info(int _index)
	{
		index=_index;
		index2 = 0;
		// When RunDlg._instance is null, index 1 sets up no tween.
		if (_index==1&&RunDlg._instance!=null)
		{
			Sequence _sequence;
			_sequence = DOTween.Sequence();
			_sequence.Append(transform.DOMove(RunDlg._instance.diamImg.position,0.8f));
			
			// 结束事件
			_sequence.AppendCallback(() =>
			{
				// 增加钻石
				MonoSingleton<Player>.Instance.getDiamondsNum += 1;
				
				MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Coin, false, null, 6);
				
				restore();
			});
		}
	}
	#endregion
}
