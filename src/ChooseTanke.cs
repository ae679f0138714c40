/*
 * Tank selection screen. The first OnEnable creates 28 cells with ids 0 to 27 and registers each
 * one with scrollHelper.skinInfoList. Later enables only call Info on each cell again, so lock
 * states refresh. BtnClick dispatches on the clicked object's name. ChooseBtn stores showTankId as
 * the current tank, resizes the scroll view and shows that tank on the main player model. ShowBtn
 * toggles which of the two buttons is visible.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChooseTanke : MonoSingleton<ChooseTanke>
{

    [Header("滑动到的坦克ID")]
    public int showTankId;

    [Header("预设")]
    public GameObject item;

    [Header("生成的item放置的几点")]
    public Transform content;

    Vector3 v0 = new Vector3(0f, 0f, 0f);
    Vector3 v1 = new Vector3(1f, 1f, 1f);

    [Header("Item列表")]
    public List<CTankItem> cTankItemList;

    public ScrollHelper scrollHelper;

    [Header("已经选择按钮")]
    public GameObject selectBtn;

    [Header("选择按钮")]
    public GameObject chooseBtn;

    [Header("等级")]
    public Text lv;
    [Header("名字")]
    public Text tankeName;


    void OnEnable()
    {
        if (cTankItemList.Count == 0)
        {
            Create();
        }
        else
        {
            // Info(i) depends on the list order matching the ids given in Create.
            for (int i = 0; i < cTankItemList.Count; i++)
            {
                cTankItemList[i].Info(i);
            }
        }
    }


    void Create()
    {
        for (int i = 0; i < 28; i++)
        {
            //生成
            GameObject go = Instantiate(item);
            go.SetActive(true);
            //设置item的父节点
            go.transform.SetParent(content);
            //大小位置
            go.transform.localPosition = v0;
            go.transform.localScale = v1;

            cTankItemList.Add(go.GetComponent<CTankItem>());
            go.GetComponent<CTankItem>().Info(i);
            scrollHelper.skinInfoList.Add(go.GetComponent<CTankItem>());
        }
    }



    void Update()
    {

    }

    public void BtnClick(GameObject obj)
    {
        if (obj.name == "HideBtn")
        {
            MonoSingleton<Attribute>.Instance.Hide();
            gameObject.SetActive(false);
        }

        if (obj.name=="ChooseBtn")
        {
            AppData.Instance.curTank = showTankId;
            scrollHelper.ChangeSize();
            MonoSingleton<MainTanks>.Instance.showPlayer.SelectTank(AppData.Instance.curTank);
        }
    }

    public void ShowBtn(int _id)
    {
        // 0 shows the "already selected" button, 1 shows the choose button, and any other value
        // hides both.
        if (_id == 0)
        {
            selectBtn.SetActive(true);
            chooseBtn.SetActive(false);
        }
        else if (_id == 1)
        {
            selectBtn.SetActive(false);
            chooseBtn.SetActive(true);
        }
        else
        {
            selectBtn.SetActive(false);
            chooseBtn.SetActive(false);
        }
    }

}
