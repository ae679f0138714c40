/*
 * A pooled road segment that rebuilds its obstacles each time the Info coroutine runs. Info
 * collects the ObsTypeChoose marker children under obs_F and calls restore on any ObsItem among
 * them. It then asks ObsControl for one obstacle per marker, copies the marker's settings onto it
 * and adjusts its position and scale. After that it swaps materials on the lu, lu2 and lu3
 * renderers to ones held by Road._instance and reactivates the suilieList objects. restore clears
 * obstacles through ObsControl only while App's runDlg is inactive, and then hands over to the
 * base pool restore.
 */
using System.Collections;
using System.Collections.Generic;
using JalveTia.Pool;
using UnityEngine;

public class RoadItem: Pooled_BehaviorUnit
{
	[Header("摆放障碍物的父节点")]
	public Transform obs_F;

	[Header("障碍物位置点列表")]
	public List<Transform> obsTransList;

	[Header("障碍物列表")]
	public List<ObsItem> obsList;

	[Header("死亡盒子")]
	public BoxCollider dieItemBox;

	public List<MeshRenderer> lu;
	public List<MeshRenderer> lu2;
	public List<MeshRenderer> lu3;

	[Header("坍塌道路")]
	public List<GameObject> suilieList;

	#region 初始化

	protected override void OnInitFirst()
	{
	}
	
	protected override void OnInitSecond()
	{
	}

	#endregion

	#region 刷新

	protected override void OnUpdate()
	{
		
	}

	#endregion

	#region 回收

	/// <summary>
	/// While runDlg is active in the hierarchy, the obstacles and the marker list are left as they
	/// are; base.restore runs in both cases.
	/// </summary>
	public override void restore()
	{
		// 回收障碍物
		if (!MonoSingleton<App>.Instance.runDlg.activeInHierarchy)
		{
			ObsControl._instance.DesObjAll();
			obsTransList = new List<Transform>();
		}

		base.restore();
	}

	#endregion

	#region 开始赋值修改信息

	public IEnumerator Info(bool hide=false)
	{
		// The work is deferred by one frame after the coroutine starts; Info is an iterator, so
		// calling it without StartCoroutine runs none of it.
		yield return null;
		if (dieItemBox!=null)
		{
			// dieItemBox is switched off on every setup; nothing in this class switches it back
			// on.
			dieItemBox.enabled = false;
		}
		
		if (obs_F != null)
		{
			// The marker list is rebuilt on each call, and foreach over a Transform visits only
			// its direct children, so deeper markers are not collected.
			obsTransList = new List<Transform>();
			foreach (Transform child in obs_F)
			{
				if (child.GetComponent<ObsTypeChoose>() != null)
				{
					obsTransList.Add(child);
				}

				// A child that has an ObsItem is restored here; a child with both components is
				// collected as a marker and also restored.
				if (child.GetComponent<ObsItem>() != null)
				{
					child.GetComponent<ObsItem>().restore();
				}
			}

			for (int i = 0; i < obsTransList.Count; i++)
			{
				ObsTypeChoose obsTypeChoose = obsTransList[i].GetComponent<ObsTypeChoose>();
				if (obsTypeChoose != null)
				{
					// The obstacle is created at the marker's transform and with the marker's
					// type; the copies that follow are made for every type, whether or not that
					// type uses them.
					ObsItem obsItem = ObsControl._instance.CreateObs(obsTransList[i], obsTypeChoose.ObsType);
					// Each setting is copied field by field, so a field added to ObsTypeChoose
					// only reaches the obstacle if a line is added here.
					obsItem.obsType = obsTypeChoose.ObsType;
					obsItem.pingpongBool = obsTypeChoose.moveLeftRight;
					obsItem.pingpong.dis = obsTypeChoose.pingpong.dis;
					obsItem.pingpong.distance = obsTypeChoose.pingpong.distance;
					obsItem.pingpong.speed = obsTypeChoose.pingpong.speed;
					
					obsItem.moveFront.speed = obsTypeChoose.moveFront.speed;
					obsItem.moveFront.disMove = obsTypeChoose.moveFront.disMove;
					obsItem.moveFront.bloodVolume = obsTypeChoose.moveFront.bloodVolume;
					
					obsItem.bombOnfo.bloodVolume = obsTypeChoose.bombOnfo.bloodVolume;
					obsItem.bombOnfo.power = obsTypeChoose.bombOnfo.power;
					obsItem.bombOnfo.radius = obsTypeChoose.bombOnfo.radius;
					obsItem.bombOnfo.upforce = obsTypeChoose.bombOnfo.upforce;
					
					obsItem.addSpeedInfo.addTime = obsTypeChoose.addSpeedInfo.addTime;
					obsItem.addSpeedInfo.speedRotate = obsTypeChoose.addSpeedInfo.speedRotate;
					
					obsItem.item6BloodVolume = obsTypeChoose.item6BloodVolume;
					
					obsItem.item8Info.speed = obsTypeChoose.item8Info.speed;
					obsItem.item8Info.moveDistance = obsTypeChoose.item8Info.moveDistance;
					obsItem.item8Info.triggerDistance = obsTypeChoose.item8Info.triggerDistance;
					
					obsItem.itemBloomVolume = obsTypeChoose.itemBloomVolume;
					
					obsItem.item11Info.speed = obsTypeChoose.item11Info.speed;
					obsItem.item11Info.moveDistance = obsTypeChoose.item11Info.moveDistance;
					obsItem.item11Info.triggerDistance = obsTypeChoose.item11Info.triggerDistance;
					
					obsItem.item14Info.triggerDistance = obsTypeChoose.item14Info.triggerDistance;
					
					obsItem.item33RotateInfo.rotateSpeed = obsTypeChoose.item33RotateInfo.rotateSpeed;
					obsItem.item33RotateInfo.num = obsTypeChoose.item33RotateInfo.num;
					// scaleV3 and positionV3 are only written when scaleObj is set; otherwise the
					// obstacle keeps whatever values it already held.
					if (obsTypeChoose.item33RotateInfo.scaleObj != null)
					{
						obsItem.item33RotateInfo.scaleV3 = obsTypeChoose.item33RotateInfo.scaleObj.localScale;
						obsItem.item33RotateInfo.positionV3 = obsTypeChoose.item33RotateInfo.scaleObj.localPosition;
					}
					
					obsItem.jindanBloomVolume = obsTypeChoose.jindanBloomVolume;
					
					// A kinematic Rigidbody is not moved by physics forces, so the obstacle stays
					// where this method places it.
					if (obsItem.GetComponent<Rigidbody>() != null)
					{
						obsItem.GetComponent<Rigidbody>().useGravity = false;
						obsItem.GetComponent<Rigidbody>().isKinematic = true;
					}

					obsItem.power = obsTypeChoose.power;
					
										
					// obsItem.Info runs after all the copies, so it sees the marker's values; the
					// reparenting and the position and scale changes below come after it.
					obsItem.Info();
					
					
					// Markers are direct children of obs_F, so the obstacle ends up under obs_F as
					// a sibling of its marker.
					obsItem.transform.SetParent(obsTypeChoose.transform.parent);
					// For Item33 only x is replaced by a fixed value on the marker's side: a
					// marker at x = -1 gives -3.776, and one at x = 0 or 2 gives 3.776; y and z
					// follow the marker.
					if (obsItem.obsType == ObsType.Item33)
					{
						if (obsTypeChoose.transform.localPosition.x < 0)
						{
							obsItem.transform.localPosition = new Vector3(-3.776f,obsTypeChoose.transform.localPosition.y,obsTypeChoose.transform.localPosition.z);
						}
						else
						{
							obsItem.transform.localPosition = new Vector3(3.776f,obsTypeChoose.transform.localPosition.y,obsTypeChoose.transform.localPosition.z);
						}
					}

					// Every other type has negative scale axes flipped to positive, so a scale of
					// (-1, 2, -1) becomes (1, 2, 1).
					if (obsItem.obsType != ObsType.Item33)
					{
						obsItem.transform.localScale = new Vector3(Mathf.Abs(obsItem.transform.localScale.x),Mathf.Abs(obsItem.transform.localScale.y),Mathf.Abs(obsItem.transform.localScale.z));
					}
					else
					{
						// Item33 keeps its negative root scale and mirrors children 0 and 2 to
						// match. Children 0 and 2 must exist.
						if (obsItem.transform.localScale.x < 0)
						{
							obsItem.transform.GetChild(0).transform.localScale =
								new Vector3(-Mathf.Abs(obsItem.transform.GetChild(0).transform.localScale.x),
									obsItem.transform.GetChild(0).transform.localScale.y,
									obsItem.transform.GetChild(0).transform.localScale.z);

							obsItem.transform.GetChild(2).transform.localScale =
								new Vector3(-Mathf.Abs(obsItem.transform.GetChild(2).transform.localScale.x),
									obsItem.transform.GetChild(2).transform.localScale.y,
									obsItem.transform.GetChild(2).transform.localScale.z);
						}
						else
						{
							// With a root x scale of zero or above, the x scale of children 0 and
							// 2 is made positive, and their y and z are kept.
							obsItem.transform.GetChild(0).transform.localScale =
								new Vector3(Mathf.Abs(obsItem.transform.GetChild(0).transform.localScale.x),
									obsItem.transform.GetChild(0).transform.localScale.y,
									obsItem.transform.GetChild(0).transform.localScale.z);

							obsItem.transform.GetChild(2).transform.localScale =
								new Vector3(Mathf.Abs(obsItem.transform.GetChild(2).transform.localScale.x),
									obsItem.transform.GetChild(2).transform.localScale.y,
									obsItem.transform.GetChild(2).transform.localScale.z);
						}
					}

					if (obsItem.obsType == ObsType.Lingzhui)
					{
						// lingZhuiList entries are matched by index, so the obstacle's list must
						// have at least as many entries as the marker's list, or indexing throws.
						obsItem.lingZhuiInfo.dowmDis = obsTypeChoose.lingZhuiInfo.dowmDis;
						for (int i1 = 0; i1 < obsTypeChoose.lingZhuiInfo.lingZhuiList.Count; i1++)
						{
							obsItem.lingZhuiInfo.lingZhuiList[i1].localPosition = obsTypeChoose.lingZhuiInfo.lingZhuiList[i1].localPosition;
						}
					}
					
					
					
					
					if (obsItem.obsType == ObsType.DaChui)
					{
							// For DaChui, dowmDis, stopFrame and the local position and rotation
							// of daChuiObj are copied from the marker.
							obsItem.itemDaChuiInfo.dowmDis = obsTypeChoose.itemDaChuiInfo.dowmDis;
							obsItem.itemDaChuiInfo.daChuiObj.localPosition = obsTypeChoose.itemDaChuiInfo.daChuiObj.localPosition;
							obsItem.itemDaChuiInfo.daChuiObj.localRotation = obsTypeChoose.itemDaChuiInfo.daChuiObj.localRotation;
							obsItem.itemDaChuiInfo.stopFrame = obsTypeChoose.itemDaChuiInfo.stopFrame;
					}

			
				}
			}

			if (hide)
			{
			}
		}

		// 路牌换材质
		if (lu!=null&&lu.Count!=0)
		{
			// A non-empty lu list must hold at least three renderers: index 0 gets lu1, indices 1
			// and 2 get luyaM, and all three are enabled.
			lu[0].material = Road._instance.lu1;
			lu[1].material = Road._instance.luyaM;
			lu[2].material = Road._instance.luyaM;
				
			lu[0].enabled = true;
			lu[1].enabled = true;
			lu[2].enabled = true;
			
			lu[0].GetComponent<MeshRenderer>().enabled = true;
			lu[1].GetComponent<MeshRenderer>().enabled = true;
			lu[2].GetComponent<MeshRenderer>().enabled = true;
		}
		if (lu2!=null&&lu2.Count!=0)
		{
			// A non-empty lu2 or lu3 list must hold at least four renderers: the first two get lu1
			// and the last two get luyaM; these renderers are not re-enabled here.
			lu2[0].material = Road._instance.lu1;
			lu2[1].material = Road._instance.lu1;
			lu2[2].material = Road._instance.luyaM;
			lu2[3].material = Road._instance.luyaM;
		}
		if (lu3!=null&&lu3.Count!=0)
		{
			lu3[0].material = Road._instance.lu1;
			lu3[1].material = Road._instance.lu1;
			lu3[2].material = Road._instance.luyaM;
			lu3[3].material = Road._instance.luyaM;
		}

		// ShowSui runs last, so the collapsing road pieces reappear only after the obstacles and
		// materials have been set up.
		ShowSui();
	}

	/// <summary>
	/// Activates every object in suilieList; a null or empty list does nothing. Info calls it, and
	/// other code can call it separately.
	/// </summary>
	public void ShowSui()
	{
		if (suilieList!=null&&suilieList.Count!=0)
		{
			for (int i = 0; i < suilieList.Count; i++)
			{
				suilieList[i].SetActive(true);
			}
		}
	}

	#endregion
}
