/*
 * Base for tutorial steps: each guide names its own id and the lastId it follows. OnTriggerGuide
 * shows the guide only when the triggered id equals lastId, and Disable hides the background.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BaseGuide : MonoBehaviour
{
	public Constants.GuideId id;
	public Constants.GuideId lastId;
	
	public GameObject backGround;

	public virtual void OnEnable()
	{
		
	}

	public virtual void OnDisable()
	{
		
	}


	public virtual void Disable()
	{
		backGround.SetActive(false);
	}

	public virtual void OnClickListener()
	{
		
	}

	public virtual void OnTriggerGuide(object guideId)
	{
		if ((Constants.GuideId) guideId==lastId)
		{
			ShowGuide();
		}
	}

	public virtual void ShowGuide()
	{
		
	}
}
