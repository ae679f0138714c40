/*
 * Tutorial step that spotlights a button. On enable, it shows at once when lastId is complete and
 * id is not, and it subscribes ShowGuide to EventKey.GuideBuyTankBtn until disabled. ShowGuide
 * fades in the dim background, lifts the target above it with a pointing finger and hooks its
 * click. A click records id as complete, and Disable returns the target to its old parent.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GuideBuyTankBtn : BaseGuide
{
	public GameObject target;
	public GameObject GuideFinger;
	private GameObject lastTargetRoot;

	[SerializeField] private GameObject tip;
	
	
	public override void OnEnable()
	{
		base.OnEnable();
		Show();
	}

	public void Show()
	{
		//触发引导
		if (AppData.Instance.completeGuids.Contains(lastId)&&!AppData.Instance.completeGuids.Contains(id))
		{
			ShowGuide();
		}

		MonoSingleton<EventManager>.Instance.AddEvent(EventKey.GuideBuyTankBtn,ShowGuide);
	}
	
	public override void OnDisable()
	{
		base.OnDisable();
		MonoSingleton<EventManager>.Instance.DelEvent(EventKey.GuideBuyTankBtn,ShowGuide);
	}

	//关闭
	public override void Disable()
	{
		GuideFinger.SetActive(false);
		tip.SetActive(false);
		GuideFinger.transform.SetParent(backGround.transform);

		target.transform.SetParent(lastTargetRoot.transform);
		if (target.GetComponent<Button>() != null)
		{
			target.GetComponent<Button>().onClick.RemoveListener(OnClickListener);
		}

		base.Disable();
	}

	//点击按钮关闭
	public override void OnClickListener()
	{
		base.OnClickListener();
		if (!AppData.Instance.completeGuids.Contains(id))
		{
			// Changes only the in-memory list; it reaches PlayerPrefs when AppData.SaveData runs.
			AppData.Instance.completeGuids.Add(id);
		}

		Disable();
	}


	//显示
	public override void ShowGuide()
	{
		base.ShowGuide();
		StartCoroutine(ListenerTargetMove());
	}



	public override void OnTriggerGuide(object guideId)
	{
		base.OnTriggerGuide(guideId);
	}

	public IEnumerator ListenerTargetMove()
	{
		yield return null;
	 
		backGround.SetActive(true);
		// Starts transparent and fades to 66% black over 0.5 s; the wait below lets the fade
		// finish before the target moves.
		backGround.GetComponent<Image>().color=new Color(0,0,0,0);
		backGround.GetComponent<Image>().DOColor(new Color(0,0,0,0.66f),0.5f);
		yield return new WaitForSeconds(0.5f);
 
		// Saved before reparenting so Disable can put the target back.
		lastTargetRoot = target.transform.parent.gameObject;
 
		target.transform.SetParent(backGround.transform);
		GuideFinger.transform.SetParent(target.transform);
		
		GuideFinger.SetActive(true);
		tip.SetActive(true);
		// The tip starts 1000 units to the left and slides to local x 0 over 0.2 s.
		tip.GetComponent<RectTransform>().anchoredPosition=new Vector3(-1000,-230,0);
		tip.GetComponent<RectTransform>().DOLocalMoveX(0,0.2f);
		
		GuideFinger.GetComponent<RectTransform>().anchoredPosition=new Vector3(57,-25,0);
		//点击监听
		if (target.GetComponent<Button>() != null)
		{
			target.GetComponent<Button>().onClick.AddListener(OnClickListener);
		}

	}
}
