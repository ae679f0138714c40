/*
 * Snaps a horizontal ScrollRect to evenly spaced pages and keeps a tank selection panel in step
 * with the page shown. On each enable, a short coroutine builds the list of normalized page
 * positions and moves the target to the player's current tank. Update then eases the scroll toward
 * m_targetPos whenever no drag is in progress. Ending a drag picks the page nearest the release
 * point. ChangeSize then enlarges that page's entry, shrinks the others, and updates the shared
 * ChooseTanke labels and button state.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScrollHelper : MonoBehaviour, UnityEngine.EventSystems.IBeginDragHandler, UnityEngine.EventSystems.IEndDragHandler
{
    /// <summary>
    /// Lerp factor per second used in Update. ToTarPage sets it to highSpeed for a single frame.
    /// </summary>
    float smoothing = 5;
    float normalSpeed = 5;
    float highSpeed = 100;
    int pageCount = 1;
    public GameObject listItem;

    ScrollRect sRect;
    float pageIndex;
    bool isDrag = false;
    /// <summary>
    /// Normalized horizontal positions of the pages, running from 0 to 1.
    /// </summary>
    List<float> listPageValue = new List<float>() { 0 };
    public float m_targetPos;
    public int nowindex = 0;

    private float beginDragPos;
    private float endDragPos;

    public float sensitivity = 0.03f; // 灵敏度，值越大需要滑动的越少
  public  List<CTankItem> skinInfoList;
    private void Awake()
    {
        sRect = GetComponent<ScrollRect>();
    }

    IEnumerator Out()
    {
        yield return new WaitForSeconds(0.1f);
        sRect = GetComponent<ScrollRect>();
        ListPageValueInit();
        smoothing = normalSpeed;
        ShowNowPlayer();
    }
    private void OnEnable()
    {
        StartCoroutine(Out());
    }

    void ListPageValueInit()
    {
        // Integer division happens before the float store. With 5 children and pageCount 1 this
        // gives 4, and the loop adds 0.25, 0.5, 0.75 and 1 after the leading 0. With one child it
        // gives 0, and only the 0 stays.
        pageIndex = listItem.transform.childCount / pageCount - 1;
        listPageValue = new List<float>() { 0 };
        if (listItem!=null&&listItem.transform.childCount != 0)
        {
            // Each enable lays the pages out again after the initial 0.
            for (int i = 1; i <= pageIndex; i++)
            {
                listPageValue.Add(i / pageIndex);
            }
        }
       
    }

    /// <summary>
    /// Must be run with StartCoroutine. For one frame smoothing is 100, so at about 60 frames per
    /// second Update's Lerp factor exceeds 1 and Mathf.Lerp clamps it. The scroll lands on the page
    /// at once, and then normal easing resumes.
    /// </summary>
    public IEnumerator ToTarPage(int tarIndex)
    {
        nowindex = tarIndex;
        m_targetPos = listPageValue[tarIndex];
        smoothing = highSpeed;
        yield return null;
        smoothing = normalSpeed;
    }

    private void Update()
    {
        if (!isDrag&&sRect!=null)
        {
            // Each frame covers a fraction deltaTime * smoothing of the remaining distance. That
            // is about 8 percent at 60 frames per second with smoothing 5, so the motion slows as
            // it nears the target.
            sRect.horizontalNormalizedPosition = Mathf.Lerp(sRect.horizontalNormalizedPosition, m_targetPos, Time.deltaTime * smoothing);
        } 
    }

    /// <summary>
    /// 开始拖动
    /// </summary>
    public void OnBeginDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        isDrag = true;
        beginDragPos = sRect.horizontalNormalizedPosition;
    }

    /// <summary>
    /// 结束拖动
    /// </summary>
    public void OnEndDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {

        isDrag = false;
        endDragPos = sRect.horizontalNormalizedPosition;

        // Pushes the release point further in the drag direction so a short drag can cross to the
        // next page. With pages at 0, 0.25 and 0.5, a drag from 0.25 released at 0.36 becomes
        // 0.39, which is nearest 0.5. Without the push, 0.36 would snap back to 0.25.
        endDragPos = endDragPos > beginDragPos ? endDragPos + sensitivity : endDragPos - sensitivity;

        int index = 0;
        float offset = Mathf.Abs(listPageValue[index] - endDragPos);

        for (int i = 1; i < listPageValue.Count; i++)
        {
            float offsetTemp = Mathf.Abs(endDragPos - listPageValue[i]);
            // The comparison is strict, so on a tie the lower page index wins.
            if (offsetTemp < offset)
            {
                index = i;
                offset = offsetTemp;
            }
        }
        m_targetPos = listPageValue[index];
        nowindex = index;
        // ChooseTanke counts tanks from 1, while pages count from 0.
        MonoSingleton<ChooseTanke>.Instance.showTankId = nowindex + 1;

        ChangeSize();
    }

    public void ShowNowPlayer() {
        // curTank is 1-based, so tank 3 selects page 2.
        nowindex = AppData.Instance.curTank-1;

        m_targetPos = listPageValue[nowindex];
        ChangeSize();
    }
    public void ChangeSize()
    {
        for (int i = 0; i < skinInfoList.Count; i++)
        {
            // The highlighted entry is skinInfoList[nowindex + 1], one past the page index, so
            // page 0 enlarges the second list element.
            if (nowindex + 1 == i)
            {
                MonoSingleton<ChooseTanke>.Instance.lv.text = "Lv:"+(nowindex + 1).ToString();
                MonoSingleton<ChooseTanke>.Instance.tankeName.text = MonoSingleton<ConfigManager>.Instance.tankConfig.GetTankInfo(nowindex + 1).name;
                MonoSingleton<Attribute>.Instance.Info(i, false);
                skinInfoList[i].infoObj.DOScale(1.4f, 0.2f);
                // Button state is 0 when this is the tank in use, 1 when it is owned in tankIds,
                // and 2 otherwise.
                if (AppData.Instance.curTank == nowindex+1)
                {
                    MonoSingleton<ChooseTanke>.Instance.ShowBtn(0);
                }
                else
                {
                    if (AppData.Instance.tankIds.Contains(nowindex+1))
                    {
                        MonoSingleton<ChooseTanke>.Instance.ShowBtn(1);

                    }
                    else
                    {
                        MonoSingleton<ChooseTanke>.Instance.ShowBtn(2);

                    }
                }
            }
            else
            {
                skinInfoList[i].infoObj.DOScale(0.8f, 0.2f);

            }
        }
       
    }


}
