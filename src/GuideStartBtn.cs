/*
 * Tutorial step that spotlights one button. On enable it shows itself if the previous step
 * (lastId) is done or there is none, and this step is not yet recorded; EventKey.GuideStartBtn can
 * also show it. ListenerTargetMove fades in a dark backdrop, then reparents the target onto it so
 * it sits above the dim layer, attaches the finger and tip, and hooks the button's click. Clicking
 * records the id as complete, and Disable unhooks the click and restores the original parent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

public class GuideStartBtn : BaseGuide
{
    public GameObject target;

    public GameObject GuideFinger;

    /// <summary>
    /// The target's original parent, saved so Disable can return it.
    /// </summary>
    GameObject lastTargetRoot = null;

    [SerializeField]
    GameObject tip;

    public override void OnEnable()
    {
        base.OnEnable();
        if (lastId == 0 || AppData.Instance.completeGuids.Contains(lastId))
        {
            if (!AppData.Instance.completeGuids.Contains(id))
                ShowGuide();
        }
        MonoSingleton<EventManager>.Instance.AddEvent(EventKey.GuideStartBtn, ShowGuide);
    }

    public override void OnDisable()
    {
        base.OnDisable();
        MonoSingleton<EventManager>.Instance.DelEvent(EventKey.GuideStartBtn, ShowGuide);
    }


    public override void Disable()
    {
        GuideFinger.SetActive(false);
        tip.SetActive(false);
        GuideFinger.transform.SetParent(backGround.transform);
        // Relies on lastTargetRoot having been set by ListenerTargetMove after its 0.5 s wait.
        target.transform.SetParent(lastTargetRoot.transform);
        if (target.GetComponent<Button>() != null)
            target.GetComponent<Button>().onClick.RemoveListener(OnClickListener);
        base.Disable();
    }

    public override void OnClickListener()
    {
        base.OnClickListener();
        if (!AppData.Instance.completeGuids.Contains(id))
        {
            AppData.Instance.completeGuids.Add(id);
        }
        Disable();
    }

    public override void ShowGuide()
    {
        base.ShowGuide();
        StartCoroutine(ListenerTargetMove());
    }

    // 执行引导步骤
    public override void OnTriggerGuide(object guideId)
    {
        base.OnTriggerGuide(guideId);
    }


    //引导流程
    public IEnumerator ListenerTargetMove()
    {   
        // The one-frame wait lets base.ShowGuide finish its setup before the backdrop is used.
        yield return null;
        backGround.SetActive(true);
        // Starts fully transparent and tweens to 66% black over 0.5 s; the following wait matches
        // the tween.
        backGround.GetComponent<Image>().color = new Color(0, 0, 0, 0);
        backGround.GetComponent<Image>().DOColor(new Color(0, 0, 0, 0.66f), 0.5f);

        yield return new WaitForSeconds(0.5f);
       
        lastTargetRoot = target.transform.parent.gameObject;
        target.transform.SetParent(backGround.transform);
        GuideFinger.transform.SetParent(target.transform);
        GuideFinger.SetActive(true);
        tip.SetActive(true);
        // The tip starts at x = -1000 and slides to 0 in 0.2 s.
        tip.GetComponent<RectTransform>().anchoredPosition = new Vector3(-1000, -230, 0);
        tip.GetComponent<RectTransform>().DOLocalMoveX(0, 0.2f);
        GuideFinger.GetComponent<RectTransform>().anchoredPosition = new Vector3(45, -45, 0);
        if (target.GetComponent<Button>()!=null)
            target.GetComponent<Button>().onClick.AddListener(OnClickListener);
    }


}
