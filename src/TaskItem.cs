/*
 * One row of the task panel. Info reads the task's config by id and picks a progress counter: the
 * daily counter by id, or an achievement counter through a remap of id. It clamps that progress to
 * the target and shows one of three buttons: go, claim or claimed. Clicking claim logs a
 * statistic, starts a diamond animation, marks the task done in AppData and asks UIMgr to
 * recompute red dots.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// 任务单个Item
/// </summary>

public class TaskItem : MonoBehaviour {

    [Header("类型")]
    public TaskType taskType;

    [Header("下标")]
    public int id;

    [Header("图标Icon")]
    public Image icon;

    [Header("排名")]
    public Text rankingNum;
    [Header("描述")]
    public Text describe1;
    [Header("进度条图片")]
    public Image sliderValue;
    [Header("目前拥有的数量")]
    public Text nowNum;
    [Header("目标数量")]
    public Text allNum;
    [Header("前往按钮")]
    public GameObject playBtn;
    [Header("可以领取按钮")]
    public GameObject haveBtn;
    [Header("已经领取按钮")]
    public GameObject noHaveBtn;

    [Header("钻石图片")]
    public GameObject image;
    [Header("赠送的钻石数量")]
    public Text diamondsNum;
    float _nowNum;
    float _allNum;
    int _diamondsNum;
    public int _index;
    string str2 = string.Empty;
    private void OnEnale() {

    }

    public void Info(TaskType type,int _id) {
        TaskConfig config = ConfigManager.Instance.taskConfig;
        id = _id;
        _allNum = config.GetTaskInfo(id).needNum;
        taskType = type;
        icon.sprite = TaskInfo.Instance.iconList[config.GetTaskInfo(id).iconId];
        icon.SetNativeSize();
        rankingNum.gameObject.SetActive(false);
        // Ids 0 to 4 are daily tasks, shown with the rank number id + 1 and read from
        // dayHaveNum[id].
        if (id < 5) {
            rankingNum.gameObject.SetActive(true);
            rankingNum.text = (id + 1).ToString();
            _nowNum = AppData.Instance.dayHaveNum[id];
        } else {
            // Achievement ids map by id % 6 to a slot in achHaveNum: remainders 5, 0, 1, 2, 3, 4
            // give slots 0, 1, 2, 5, 3, 4. For example, id 8 leaves remainder 2 and reads slot 5,
            // and id 11 leaves 5 and reads slot 0.
            if(id % 6 == 5) {
                _index = 0;
            }
            if (id % 6 == 0) {
                _index = 1;
            }
            if (id % 6 == 1) {
                _index = 2;
            }
            if (id % 6 == 2) {
                _index = 5;
            }
            if (id % 6 == 3) {
                _index = 3;
            }
            if (id % 6 == 4) {
                _index = 4;
            }
            _nowNum = AppData.Instance.achHaveNum[_index];
        }



        // A finished task is clamped to its target, so the bar is full and the text shows 10/10
        // rather than 12/10. Finished but unclaimed achievements move to the top of their list.
        if (_nowNum >= _allNum) {
            _nowNum = _allNum;
            if(AppData.Instance.taskBool[id] == false) {
                playBtn.SetActive(false);
                haveBtn.SetActive(true);
                noHaveBtn.SetActive(false);
                if(type == TaskType.achievement) {
                    transform.SetSiblingIndex(0);
                }
            } else {
                playBtn.SetActive(false);
                haveBtn.SetActive(false);
                noHaveBtn.SetActive(true);
            }
        } else {
            playBtn.SetActive(true);
            haveBtn.SetActive(false);
            noHaveBtn.SetActive(false);
        }
        describe1.text = config.GetTaskInfo(id).describe;
        // Fill is progress over target; for example, 3 of 10 gives 0.3.
        sliderValue.fillAmount = _nowNum / _allNum;
        nowNum.text = _nowNum.ToString();
        allNum.text = _allNum.ToString();
        _diamondsNum = config.GetTaskInfo(id).diamonds;
        diamondsNum.text = "x" + _diamondsNum.ToString();
    }

    // Update is called once per frame
    void Update(){
    }
    public void BtnClickList(GameObject obj) {
        if(obj.name == "PlayBtn") {
            // Daily rows never set _index in Info, so for them the choice rests on id 1 or 2 plus
            // whatever _index already holds.
            if(_index == 1 || _index == 2 || id == 1 || id == 2) {
                TaskInfo.Instance.StartGame(true);
            } else {
                TaskInfo.Instance.StartGame(false);
            }
        }

        if(obj.name == "HvaeBtn") {
            if (id <5) {
                str2 = "每日任务"+ (id + 1).ToString() + "领取次数";
            } else {
                // Achievement labels count from one: id 5 gives 1 and id 34 gives 30. The
                // statistic id is id + 66.
                str2 = "成就任务"+ (id - 4).ToString() + "领取次数";
            }

            SDKTool.Instance.UMStatistics(id + 66, str2);
            UIAnimPool._instance.Create(0, image.transform.position, MainLayer.Instance.diamondsImg.gameObject, 10, _diamondsNum, MainLayer.Instance.RefreshNum, true);
            AppData.Instance.taskBool[id] = true;
            playBtn.SetActive(false);
            haveBtn.SetActive(false);
            noHaveBtn.SetActive(true);
            StartCoroutine(UIMgr.Instance.ShowRed());
        }
    }
}
