/*
 * Tutorial step for the tank-merge screen, shown only when EventKey.GuideSynthesisTank fires. It
 * lifts two targets onto the dimmed backdrop with the finger on target2 and hooks no click. Update
 * instead completes the step once AppData.curMaxTankLevel exceeds 1. Disable stops any pending
 * coroutine and puts both targets back under target's original parent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

public class GuideSynthesisTank : BaseGuide
{
    public GameObject target;
    public GameObject target2;

    public GameObject GuideFinger;

    GameObject lastTargetRoot = null;

    [SerializeField]
    GameObject tip;

    /// <summary>
    /// Makes the automatic completion in Update run only once per instance.
    /// </summary>
    bool isEnd = true;

    public override void OnEnable()
    {
        base.OnEnable();
        MonoSingleton<EventManager>.Instance.AddEvent(EventKey.GuideSynthesisTank, ShowGuide);
    }

    public override void OnDisable()
    {
        base.OnDisable();
        MonoSingleton<EventManager>.Instance.DelEvent(EventKey.GuideSynthesisTank, ShowGuide);
    }


    public override void Disable()
    {
        // Stops a ListenerTargetMove still in its wait, so it cannot lift the targets after the
        // guide has closed.
        StopAllCoroutines();
        GuideFinger.SetActive(false);
        tip.SetActive(false);
        GuideFinger.transform.SetParent(backGround.transform);
        // The targets were lifted only if ListenerTargetMove got past its wait.
        if (lastTargetRoot)
        {
            target.transform.SetParent(lastTargetRoot.transform);
            // Both targets return to target's parent; target2's own parent is not recorded.
            target2.transform.SetParent(lastTargetRoot.transform);
        }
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
        yield return null;
        backGround.SetActive(true);
        backGround.GetComponent<Image>().color = new Color(0, 0, 0, 0);
        backGround.GetComponent<Image>().DOColor(new Color(0, 0, 0, 0.66f), 0.5f);
        yield return new WaitForSeconds(0.5f);

        lastTargetRoot = target.transform.parent.gameObject;
        target.transform.SetParent(backGround.transform);
        target2.transform.SetParent(backGround.transform);
        GuideFinger.transform.SetParent(target2.transform);
        GuideFinger.SetActive(true);
        tip.SetActive(true);
        tip.GetComponent<RectTransform>().anchoredPosition = new Vector3(-1000, -230, 0);
        tip.GetComponent<RectTransform>().DOLocalMoveX(0, 0.2f);
        // The finger is offset from target2's pivot by (-140, -50).
        GuideFinger.GetComponent<RectTransform>().anchoredPosition = new Vector3(-140, -50, 0);
    }

    private void Update()
    {
        // Completes the step even if the guide was never shown, as soon as the level condition
        // holds and the id is not recorded.
        if (AppData.Instance.curMaxTankLevel > 1 && isEnd && !AppData.Instance.completeGuids.Contains(Constants.GuideId.SynthesisTank))
        {
            OnClickListener();
            isEnd = false;
        }
    }

}
