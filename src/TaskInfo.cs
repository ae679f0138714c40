/*
 * Task panel with two tabs, daily tasks and achievements, selected by index (0 or 1). Opening the
 * panel returns to the daily tab. ShowBtn swaps the tab buttons and scroll views; on a tab's first
 * showing it builds that tab's TaskItem rows, and later it refreshes the existing rows from config
 * and saved progress. Update mirrors the UIMgr red-dot flags every frame, and StartGame closes the
 * panel after its exit animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 游戏按钮任务
/// </summary>

public class TaskInfo : MonoSingleton<TaskInfo> {
    [Header("动画")]
    public Animation anim;
    [Header("预置")]
    public GameObject taskItem;
    [Header("按钮状态")]
    public List<GameObject> btnStateList;
    [Header("每日任务的父节点")]
    public GameObject dayScrollView;
    [Header("每日任务Item父节点")]
    public Transform dayContent;
    [Header("成就的父节点")]
    public GameObject achievementScrollView;
    [Header("成就Item父节点")]
    public Transform achievementContent;

    [Header("每日任务的Item")]
    public List<TaskItem> dayItemList;
    [Header("成就的Item")]
    public List<TaskItem> achievementItemList;

    Vector3 v1 = new Vector3(1, 1, 1);

    [Header("类型")]
    public int index;///0为每日任务,1为成就

    [Header("图标Icon")]
    public List<Sprite> iconList;

    [Header("红点")]
    public List<GameObject> redList;

    private void OnEnable() {
        StartCoroutine(UIMgr.Instance.ShowRed());
        index = 0;
        ShowBtn();
    }


    /// <summary>
    /// btnStateList works in pairs: entries 0 and 3 show for the daily tab, 1 and 2 for
    /// achievements. Rows are built only while that tab's list is still empty; later showings call
    /// Refresh.
    /// </summary>
    public void ShowBtn() {
        if (index == 0) {
            btnStateList[0].SetActive(true);
            btnStateList[1].SetActive(false);
            btnStateList[2].SetActive(false);
            btnStateList[3].SetActive(true);
            dayScrollView.SetActive(true);
            achievementScrollView.SetActive(false);
            if (dayItemList.Count == 0) {
                StartCoroutine(Create());
            } else {
                Refresh();
            }
        } else {
            btnStateList[0].SetActive(false);
            btnStateList[1].SetActive(true);
            btnStateList[2].SetActive(true);
            btnStateList[3].SetActive(false);
            dayScrollView.SetActive(false);
            achievementScrollView.SetActive(true);
            if (achievementItemList.Count == 0) {
                StartCoroutine(Create());
            } else {
                Refresh();
            }
        }

    }

    /// <summary>
    /// Waits one frame before building. Daily rows get task ids 0 to 4 and achievement rows get ids
    /// 5 to 34, so one config table serves both tabs.
    /// </summary>
    IEnumerator Create() {
        yield return null;
        if(index == 0) {
            for(int i = 0;i < 5; i++) {
                GameObject ms = Instantiate(taskItem);
                ms.SetActive(true);
                ms.transform.SetParent(dayContent);
                // Local scale is set back to one after SetParent, because reparenting this way
                // keeps the world scale.
                ms.transform.localScale = v1;
                ms.GetComponent<TaskItem>().Info(TaskType.day, i);
                dayItemList.Add(ms.GetComponent<TaskItem>());
            }
        } else {
            for (int i = 5; i < 35; i++) {
                GameObject ms = Instantiate(taskItem);
                ms.SetActive(true);
                ms.transform.SetParent(achievementContent);
                ms.transform.localScale = v1;
                ms.GetComponent<TaskItem>().Info(TaskType.achievement, i);
                achievementItemList.Add(ms.GetComponent<TaskItem>());
            }
        }
    }
    
    public void Refresh() {
        if(index == 0) {
            for (int i = 0; i < dayItemList.Count; i++) {
                dayItemList[i].Info(TaskType.day, i);
            }
        } else {
            for (int i = 0; i < achievementItemList.Count; i++) {
                // The +5 offset matches the ids given in Create: list slot 0 holds task 5.
                achievementItemList[i].Info(TaskType.achievement, i + 5);
            }
        }
    }

    // Update is called once per frame
    void Update(){
        // Red dots are driven every frame from the UIMgr flags rather than only when they change.
        if (UIMgr.Instance.dayRed) {
            redList[0].SetActive(true);
        } else {
            redList[0].SetActive(false);
        }
        if (UIMgr.Instance.achievementRed) {
            redList[1].SetActive(true);
        } else {
            redList[1].SetActive(false);
        }
    }

    /// <summary>
    /// Dispatches on the clicked object's name; a name matching none of the three does nothing.
    /// </summary>
    public void BtnClickList(GameObject obj) {
        if(obj.name == "HideBtn") {
            StartGame();
        }
        if(obj.name == "DayBtn") {
            index = 0;
            ShowBtn();
        }
        if(obj.name == "AchievementBtn") {
            index = 1;
            ShowBtn();
        }

    }


    /// <summary>
    /// BtnClickList calls this with no argument, so only callers passing true, such as TaskItem's
    /// PlayBtn, start a game. Once the exit animation finishes, the callback starts the game if
    /// asked, calls ShowRed1 and hides the panel.
    /// </summary>
    public void StartGame(bool _startGame = false) {
        anim.Play("TankShopDlg_Exit");
        StartCoroutine(UIMgr.Instance.AnimListener(anim, "TankShopDlg_Exit", () => {
            if (_startGame) {
                MainLayer.Instance.StartGame();
            }
            UIMgr.Instance.ShowRed1();
            this.gameObject.SetActive(false);
        }));
    }

    public void Red() {

    }

}
