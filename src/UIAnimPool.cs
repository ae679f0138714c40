/*
 * A singleton that spawns pooled UIAnimItem icons. Create bursts count icons from startPos, and
 * for ids 0 to 2 each icon flies out on a circle and then to endPos. There a callback credits the
 * icon's share (id 1 to coinCount, 0 to diamonds, 2 to reliveCoin), plays a sound, runs ac and
 * returns the icon. Create2 places a single icon with no tweens. uiAnimItemList tracks live icons
 * so that RestoreAll and Initialize can kill their tweens and return them.
 */
using System;
using System.Collections.Generic;
using JalveTia.Comp;
using JalveTia.Pool;
using DG.Tweening;
using UnityEngine;

public class UIAnimPool : BaseBehavior
{
	public static UIAnimPool _instance;

	[Tooltip("组件对象池")]
	Pool_Comp m_UIAnimItemPool;

	[Header("预制")]
	public List<GameObject> uiAnimItemPrefab;

	[Header("生成的列表")]
	public List<UIAnimItem> uiAnimItemList;

	[Header("生成的列表2，只用一次")]
	public List<UIAnimItem> uiAnimItemList2;
	

	/// <summary>
	/// Lets only one endPos pulse run at a time; icons that arrive during the 0.2 s pulse skip it.
	/// </summary>
	private bool isScaleCoin;
	
	public Vector3 startV3 = Vector3.zero;
	private float size = 25f;
	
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
		// On enable, tracked icons are killed and returned, and then the items in uiAnimItemList2
		// are restored.
		Initialize();
		StartCreate();
	}
	
	public void RestoreAll()
	{
		for (int i = 0; i < uiAnimItemList.Count; ++i)
		{
			// DOKill removes the tweens targeting this transform, including the sequences tagged
			// with SetTarget, so their callbacks cannot credit currency for an icon that was
			// already returned.
			uiAnimItemList[i].transform.DOKill();
			uiAnimItemList[i].restore();
		}

		uiAnimItemList = new List<UIAnimItem>();
	}

	public void Initialize()
	{
		if (uiAnimItemList.Count != 0)
		{
			for (int i = 0; i < uiAnimItemList.Count; ++i)
			{
				uiAnimItemList[i].transform.DOKill();
				uiAnimItemList[i].restore();
			}
		}

		uiAnimItemList = new List<UIAnimItem>();
	}

	void StartCreate()
	{
		StartRestore();
	}
	
	public void StartRestore()
	{
		for (int i = 0; i < uiAnimItemList2.Count; ++i)
		{
			uiAnimItemList2[i].restore();
		}

		uiAnimItemList2 = new List<UIAnimItem>();
	}

	/// <summary>
	/// count must be above zero: dvTemp divides by it, and each icon credits a whole share of coin,
	/// the last one the rest. For example, count 5 and coin 100 gives 20 per icon, and 100 in total
	/// once every icon arrives.
	/// </summary>
	public void Create(int _id,Vector3 startPos,GameObject endPos,int count,double coin,Action ac=null,bool addreliveCoin=true)
	{
		// The angle offset stays 0, so with it the first icon always moves straight up (sin 0 = 0,
		// cos 0 = 1).
		float i = 0;

		// The icons are spread evenly around a circle: count 4 gives π/2, which places them at 0,
		// 90, 180 and 270 degrees.
		float dvTemp = 2 * Mathf.PI / count;
		// A non-whole share is floored: coin 10 with count 3 gives 3 each, and the last icon takes
		// 10 - 6 = 4.
		double each = Math.Floor(coin / count);
		
		for (int j = 0; j < count; j++)
		{
			string _name = "Pool_" + uiAnimItemPrefab[_id].name;
			m_UIAnimItemPool = Singletons.Get<Pool_Comp>(_name);
			m_UIAnimItemPool.getList<UIAnimItem>().setTemplate(uiAnimItemPrefab[_id]);
			m_UIAnimItemPool.transform.parent = transform;
			
			
			var obj = m_UIAnimItemPool.takeUnit<UIAnimItem>();
			m_UIAnimItemPool.transform.localPosition = Vector3.zero;
			m_UIAnimItemPool.transform.localScale = new Vector3(1,1,1);

			obj.transform.localScale = new Vector3(1f,1f,1); 
			obj.GetComponent<UIAnimItem>().Info(_id,endPos.transform.position);
			obj.transform.localRotation = Quaternion.Euler(0,0,0);
			// The icon is placed 10 units behind startPos on z; only the x and y offsets change in
			// the first move.
			obj.transform.position = startPos+new Vector3(0,0,-10);
			
			double share = j == count - 1 ? coin - each * (count - 1) : each;
			// The burst radius is random between 0.5 and 1.2, or a fixed 0.2 when addreliveCoin is
			// false.
			float dis = UnityEngine.Random.Range(0.5f, 1.2f);
			if (addreliveCoin==false)
			{
				dis = 0.2f;
			}
			// Other ids get no tween and no callback, so nothing is credited; the icon expires
			// through UIAnimItem's 120-update count.
			if (_id == 0 || _id == 1 || _id == 2)
			{
				size = 25f;
				// 闪烁动画
				Sequence _sequence2;
				_sequence2 = DOTween.Sequence().SetTarget(obj.transform);
				// Both steps scale to the same size, so after the first half second the icon holds
				// at 25 for another half second.
				_sequence2.Append(obj.gameObject.transform.DOScale(size, 0.5f));
				_sequence2.Append(obj.gameObject.transform.DOScale(size, 0.5f));
				if (_id== 0 || _id == 2)
				{
					// A loop count of -1 repeats the spin without end; only DOKill stops it.
					obj.gameObject.transform.DORotate(new Vector3(0, 180, 0),
							UnityEngine.Random.Range(0.25f, 0.35f))
						.SetLoops(-1);
				}
				if (_id == 1)
				{
					obj.gameObject.transform.DORotate(new Vector3(0, 180, 0),
							UnityEngine.Random.Range(0.25f, 0.35f))
						.SetLoops(-1);
				}

				// 移动动画
				Sequence _sequence;
				_sequence = DOTween.Sequence().SetTarget(obj.transform);
				// First leg: with count 4, j = 1 and dis 1, the offset is (sin π/2, cos π/2) = (1,
				// 0), reached in 0.33 s.
				_sequence.Append(obj.gameObject.transform.DOMove(
					obj.gameObject.transform.position+
					new Vector3(dis * (float)Math.Sin(i + dvTemp * j), 
						dis * (float)Math.Cos(i + dvTemp * j), 
						0), 
					0.33f));

				// DOMove stores endPos's position when the tween is built, so if endPos moves
				// afterwards the icon still flies to the old spot.
				_sequence.Append(obj.gameObject.transform.DOMove(endPos.transform.position, 
					UnityEngine.Random.Range(0.55f, 1.05f)).SetEase(Ease.InSine));
				// share is declared inside the loop, so each callback captures its own icon's
				// amount rather than the last one.
				_sequence.AppendCallback(() =>
				{
					if (isScaleCoin == false)
					{
						isScaleCoin = true;
						//shake效果
						Sequence _sequence3;
						_sequence3 = DOTween.Sequence();

						_sequence3.Append(endPos.transform.DOScale(1.5f, 0.1f));
						_sequence3.Append(endPos.transform.DOScale(1f, 0.1f));
						_sequence3.AppendCallback(() =>
						{
							isScaleCoin = false;
						});
					}
					//播放音效、消失
					if (_id == 1)
					{
						AppData.Instance.coinCount += share;
					}
					if (_id == 0)
					{
						AppData.Instance.diamonds += share;
					}

					if (_id == 2)
					{
						if (addreliveCoin == true)
						{
							AppData.Instance.reliveCoin += share;
						}
					}
					
					MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Coin);
					if (ac!=null)
					{
						ac();
					}
					// Killing the tweens here also stops the endless spin before the icon goes
					// back to the pool.
					obj.gameObject.transform.DOKill();
					uiAnimItemList.Remove(obj);
					obj.restore();
				});
			}

			uiAnimItemList.Add(obj.GetComponent<UIAnimItem>());
			obj.gameObject.SetActive(true);
		}
	}
	
	// 消除特效
	public void Create2(int _id,Vector3 vStart)
	{
		// Unlike Create, this sets localPosition, so vStart is relative to the pool's transform.
		string _name = "Pool_" + uiAnimItemPrefab[_id].name;
		m_UIAnimItemPool = Singletons.Get<Pool_Comp>(_name);
		m_UIAnimItemPool.getList<UIAnimItem>().setTemplate(uiAnimItemPrefab[_id]);
		m_UIAnimItemPool.transform.parent = transform;
			
		var obj = m_UIAnimItemPool.takeUnit<UIAnimItem>();
		m_UIAnimItemPool.transform.localPosition = Vector3.zero;
		m_UIAnimItemPool.transform.localScale = new Vector3(1,1,1);

		obj.transform.localScale = new Vector3(1f,1f,1); 
		obj.transform.localPosition = vStart;
		obj.transform.localRotation = Quaternion.Euler(0,0,0);
		
		uiAnimItemList.Add(obj.GetComponent<UIAnimItem>());
		obj.gameObject.SetActive(true);
		
		obj.GetComponent<UIAnimItem>().Info(_id,Vector3.zero);
	}

}
