/*
 * Eight-slot prize wheel. A spin starts from the free, video-ad or 20-diamond button, which
 * disables every button and draws a weighted random slot. Update then turns the wheel frame by
 * frame, speeding up, cruising and slowing near the end, until it stops on that slot. The stopped
 * slot's TurntableItem plays its highlight and calls back RewardInfo, which handles that slot's
 * reward. RewardInfo then runs RefreshInfo to re-enable the buttons and recompute which skin
 * prizes are still available. When every skin of a kind is owned, that slot falls back to a
 * diamond prize.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
[Serializable]
public class TurntTipInfo {
    [Header("发光背景")]
    public GameObject bG_Guang;
    [Header("图片")]
    public List<GameObject> imgList;
    [Header("提示关闭按钮")]
    public GameObject closeTipBtn;
    [Header("动画1")]
    public Animation anim1;
    [Header("动画2")]
    public Animation anim2;
    [Header("文本")]
    public Text tipText;
}

public class Turntable : MonoSingleton<Turntable> {
    [Header("旋转节点")]
    public Transform turnInfo;
    [Header("旋转速度")]
    public int turnSpeed = 20;
    /// <summary>
    /// _turnSpeed is the current step in degrees per frame; turnSpeed is its cap.
    /// </summary>
    float _turnSpeed;
    float _rotation;
    [Header("随机到的index")]
    public int index = 0;
    [Header("随机的圈数")]
    public int cycleNum = 0;
    int num0;
    /// <summary>
    /// Slot weights in percent, summing to 100: slots 3 and 6 each come up 3 times in 100, and slot
    /// 7 once.
    /// </summary>
    List<int> pro = new List<int>() { 14,23,23,3,23,10,3,1};
    [Header("开始旋转")]
    public bool turnBool;
    [Header("递增")]
    bool add;
    [Header("递减")]
    bool decrement;
    /// <summary>
    /// end is the total angle the spin must cover; _end is how far the wheel has turned so far.
    /// </summary>
    [Header("目标角度")]
    public float end;
    public float _end;


    [Header("按钮")]
    public List<Button> btnList;


    [Header("具体Item")]
    public List<TurntableItem> turntableItemList;
    [Header("显示的类型")]
    public List<GameObject> typeList;

    [Header("是否有角色送")]
    public bool havePeople;
    [Header("送的角色的id")]
    public int peopleId;

    [Header("是否有子弹送")]
    public bool haveBullet;
    [Header("送的子弹的id")]
    public int bulletId;

    [Header("是否有动作送")]
    public bool haveAnimation;
    [Header("送的动作的Id")]
    public int animationId;

    [Header("提示")]
    public GameObject tip;
    [Header("提示文本")]
    public Text tipText;
    int time = 0;
    bool go = false;
    public Animation anim;

    [Header("动作或者角色展示界面")]
    public GameObject peopleInfo;
    [Header("名字")]
    public Text peopleName;

    Vector3 v3 = new Vector3(0, 0, -1);

    [Header("显示的ID")]
    int showIndex = 0;
    string str = string.Empty;
    bool show = true;

    /// <summary>
    /// Each opening hides the tip and the skin panel, then recomputes the buttons and prizes.
    /// </summary>
    private void OnEnable() {
        time = 0;
        go = false;
        tip.SetActive(false);
        haveBullet = false;
        RefreshInfo();
        peopleInfo.SetActive(false);
    }

    /// <summary>
    /// Resets the spin state and re-enables the buttons, then uses turntableNum to choose between
    /// button 0 and buttons 1 and 2. It also picks the first unowned character, bullet and
    /// animation. For each of these, one of the typeList pairs 0/1, 2/3 and 4/5 shows either the
    /// skin prize or its fallback.
    /// </summary>
    public void RefreshInfo() {
        haveBullet = false;
        haveAnimation = false;
        turnBool = false;
        havePeople = false;
        _rotation = 0;
        add = false;
        decrement = false;
        _end = 0;
        BtnState(true);
        if (AppData.Instance.turntableNum <= 0) {
            btnList[0].gameObject.SetActive(false);
            btnList[1].gameObject.SetActive(true);
            btnList[2].gameObject.SetActive(true);
        } else {
            btnList[0].gameObject.SetActive(true);
            btnList[1].gameObject.SetActive(false);
            btnList[2].gameObject.SetActive(false);
        }

        // The last two characters are left out of the search, so they never come up as prizes. The
        // loop runs zero times if there are fewer than three characters.
        for (int i = 0; i < AppData.Instance.peopleOk.Count - 2; i++) {
            if(AppData.Instance.peopleOk[i] == false) {
                havePeople = true;
                peopleId = i;
                break;
            }
        }

        // havePeople stays false when every searched character is owned, and slot 3 then pays
        // diamonds instead.
        if (havePeople) {
            typeList[0].SetActive(true);
            typeList[1].SetActive(false);
        } else {
            typeList[0].SetActive(false);
            typeList[1].SetActive(true);
        }

        for(int i = 0; i < AppData.Instance.bulletOk.Count; i++) {
            if(AppData.Instance.bulletOk[i] == false) {
                bulletId = i;
                haveBullet = true;
                break;
            }
        }

         
        
        if (haveBullet) {
            typeList[2].SetActive(true);
            typeList[3].SetActive(false);
        } else {
            typeList[2].SetActive(false);
            typeList[3].SetActive(true);
        }

        for (int i = 0; i < AppData.Instance.animationOk.Count; i++) {
            if(AppData.Instance.animationOk[i] == false) {
                animationId = i;
                haveAnimation = true;
                break;
            }
        }

        if (haveAnimation) {
            typeList[4].SetActive(true);
            typeList[5].SetActive(false);
        } else {
            typeList[4].SetActive(false);
            typeList[5].SetActive(true);
        }
    }


    // Update is called once per frame
    void Update(){
        Turning();
        ShowTip();
    }


    /// <summary>
    /// Dispatches on the clicked object's name; every press plays the click sound first.
    /// </summary>
    public void BtnClick(GameObject obj) {
        SoundManager.Instance.Play(Enums.SoundId.UIBtn, false, null, 6);
        if (obj.name == "HideBtn") {
            anim.Play("TankShopDlg_Exit");
            StartCoroutine(UIMgr.Instance.AnimListener(anim, "TankShopDlg_Exit", () => {
                MainTanks.Instance.ShowType(0, false);
                this.gameObject.SetActive(false);
            }));
        }
        if (obj.name == "FreeBtn") {
            SDKTool.Instance.UMStatistics(102, "每天免费抽奖按钮点击次数");
            // The guard keeps the free count from going below zero; the spin itself runs either
            // way.
            if (AppData.Instance.turntableNum > 0) {
                AppData.Instance.turntableNum--;
            }
            AdBack();
        }
        if (obj.name == "AdBtn") {
            SDKTool.Instance.UMStatistics(103, "看视频抽奖按钮点击次数");
            // The spin starts only when the ad SDK invokes AdBack.
            SDKTool.Instance.ShowAd(AdType.Video.ToString(), "400019", AdBack);
        }

        if (obj.name == "DiamondsBtn") {
            SDKTool.Instance.UMStatistics(104, "钻石抽奖按钮点击次数");
            // With fewer than 20 diamonds, the diamond panel opens and no spin happens. Otherwise
            // 20 are spent and counted toward the diamond task.
            if (AppData.Instance.diamonds < 20) {
                UIMgr.Instance.getDiamonds.SetActive(true);
                return;
            }
            UIMgr.Instance.AddTaskNum(TaskIndex.addDia, 20);
            AppData.Instance.diamonds -= 20;
            AdBack();
        }

        // Closes the reward tip and stops its timer.
        if (obj.name == "BGBtnClose") {
            go = false;
            time = 0;
            tip.SetActive(false);
        }

        if (obj.name == "CloseShowBtn") {
            peopleInfo.SetActive(false);
        }

        if (obj.name == "SkinBtn") {
            anim.Play("TankShopDlg_Exit");
            StartCoroutine(UIMgr.Instance.AnimListener(anim, "TankShopDlg_Exit", () => {
                peopleInfo.SetActive(false);
                MainLayer.Instance.ShowSkin();
                this.gameObject.SetActive(false);
            }));
        }
    }

    IEnumerator Hide() {
        yield return new WaitForSeconds(1.1f);
        this.gameObject.SetActive(false);
    }


    /// <summary>
    /// Picks the prize by comparing a roll of 0 to 99 against the cumulative weights 14, 37, 60,
    /// 63, 86, 96, 99. For example, 62 is at least 60 and under 63, so it gives slot 3; only 99
    /// reaches slot 7. The target angle is 4 to 9 full turns plus 45 degrees per slot, so 5 turns
    /// to slot 3 gives 1800 + 135 = 1935.
    /// </summary>
    void RandomIndex() {
        SoundManager.Instance.Play(Enums.SoundId.Turntable, false, null, 6);
        cycleNum = UnityEngine.Random.Range(4, 10);
        num0 = UnityEngine.Random.Range(0, 100);
        if (num0 < pro[0]) {
            index = 0;
        }else if(num0 >= pro[0] && num0 < pro[0] + pro[1]) {
            index = 1;
        } else if (num0 >= pro[0] + pro[1] && num0 < pro[0] + pro[1] + pro[2]) {
            index = 2;
        } else if (num0 >= pro[0] + pro[1] + pro[2] && num0 < pro[0] + pro[1] + pro[2] + pro[3]) {
            index = 3;
        } else if (num0 >= pro[0] + pro[1] + pro[2] + pro[3] && num0 < pro[0] + pro[1] + pro[2] + pro[3] + pro[4]) {
            index = 4;
        } else if (num0 >= pro[0] + pro[1] + pro[2] + pro[3] + pro[4] && num0 < pro[0] + pro[1] + pro[2] + pro[3] + pro[4] + pro[5]) {
            index = 5;
        } else if (num0 >= pro[0] + pro[1] + pro[2] + pro[3] + pro[4] + pro[5] && num0 < pro[0] + pro[1] + pro[2] + pro[3] + pro[4] + pro[5] + pro[6]) {
            index = 6;
        } else {
            index = 7;
        }

        showIndex = index;
        _end = 0;
        turnBool = true;
        add = true;
        decrement = false;
        
        _rotation = 0;
        end = cycleNum * 360 + 45 * index;
    }

    /// <summary>
    /// Runs each frame while turnBool is set. Speed rises by 1 per frame up to turnSpeed. Once the
    /// wheel is within 720 degrees of its target, speed falls by 0.3 per frame to a floor of 5.
    /// Each frame adds the current speed to _end.
    /// </summary>
    void Turning() {
        if (turnBool) {
            turnInfo.localRotation = Quaternion.Euler(0, 0, -(turnInfo.localRotation.z + _end));
            if (add) {
                _turnSpeed+=1f;
                
                if (_turnSpeed >= turnSpeed) {
                    _turnSpeed = turnSpeed;
                    add = false;
                    decrement = true;
                }
            }


            // With the default cap of 20, slowing to 5 takes 50 frames and covers about 620
            // degrees, which fits inside the last 720. The speed-up covers about 210 degrees, well
            // short of the at least 1440 that end requires.
            if(_end >= end - 720 && decrement) {
                _turnSpeed-=0.3f;
                if(_turnSpeed <= 5) {
                    _turnSpeed = 5;
                    decrement = false;
                }
            }


            _end +=_turnSpeed;


            // On reaching the target, the angle is clamped so the wheel stops exactly at -end
            // degrees around z. Whole turns drop out, so this lands on the chosen slot; the slot's
            // item then plays, which leads to RewardInfo.
            if(_end >= end) {
                _end = end;
                turnBool = false;
                turnInfo.localRotation = Quaternion.Euler(0, 0, -_end);
                turntableItemList[index].Play();
            }
        }
    }


    /// <summary>
    /// Turns the Button components on or off rather than their objects, so the buttons stay visible
    /// but ignore clicks during a spin.
    /// </summary>
    public void BtnState(bool show) {
        for(int i = 0;i < btnList.Count; i++) {
            btnList[i].enabled = show;
        }
    }

    void AdBack() {
        BtnState(false);
        RandomIndex();
    }

    /// <summary>
    /// Called by the winning TurntableItem when its highlight ends. For skin prizes, show is
    /// cleared and peopleInfo opens with the skin's name instead of the RewardTip popup. Other
    /// slots set showIndex and the text for RewardTip.
    /// </summary>
    public void RewardInfo() {

        show = true;
        if(index == 0) {
            showIndex = 0;
            str = "恭喜获得3颗复活爱心";
        }
        if (index == 1) {
            showIndex = 1;
            AppData.Instance.airdropCount += 6;
            str = "恭喜获得6个空投坦克";
        }
        if (index == 2) {
            showIndex = 2;
            // Boost time adds up across wins but is capped at Second1800Time.
            AppData.Instance.curQuickTime += Constants.Default.Second150Time;
            if (AppData.Instance.curQuickTime >= Constants.Default.Second1800Time) {
                AppData.Instance.curQuickTime = Constants.Default.Second1800Time;
            }
            UIMgr.Instance.GetLayer<MainLayer>(Enums.LayerId.LayerMain).QuickRate();
            str = "恭喜获得双倍加速150s";
        }
        if (index == 3) {
            // A character prize's id was chosen by RefreshInfo before the spin; here it is marked
            // owned and equipped.
            if (havePeople) {
                UIMgr.Instance.skinType = SkinType.peoploe;
                UIMgr.Instance.UICaiDai();
                show = false;
                AppData.Instance.peopleId = peopleId;
                AppData.Instance.peopleOk[peopleId] = true;
                peopleName.text = AppData.Instance.peopleName[peopleId];
                peopleInfo.SetActive(true);
                MainTanks.Instance.ShowType(2, false);
                ShowPeople.Instance.Info(peopleId);
                MainTanks.Instance.RandomNum(peopleId, AppData.Instance.animationId);
            } else {
                showIndex = 5;
                str = "恭喜获得100钻石";
            }
        }
        if (index == 4) {
            showIndex = 3;
            AppData.Instance.ProfitRateTime += Constants.Default.Second60Time;
            UIMgr.Instance.GetLayer<MainLayer>(Enums.LayerId.LayerMain).ProfitRate();
            str = "恭喜获得5倍收益60s";
        }
        if (index == 5) {
            showIndex = 4;
            str = "恭喜获得半小时金币收益";
        }
        if (index == 6) {
            if (haveBullet) {
                UIMgr.Instance.UICaiDai();
                AppData.Instance.bulletId = bulletId;
                AppData.Instance.bulletOk[bulletId] = true;
                str = "恭喜获得一个子弹皮肤";
                show = false;
                peopleName.text = AppData.Instance.bulletName[bulletId];
                UIMgr.Instance.skinType = SkinType.bullet;
                ShowBullet.Instance.Info(bulletId);
                MainTanks.Instance.ShowType(1, false);
                peopleInfo.SetActive(true);
            } else {
                showIndex = 6;
                str = "恭喜获得50钻石";
            }
        }
        if (index == 7) {
            if (haveAnimation) {
                show = false;
                AppData.Instance.animationId = animationId;
                AppData.Instance.animationOk[animationId] = true;
                UIMgr.Instance.skinType = SkinType.anim;
                UIMgr.Instance.UICaiDai();
                peopleName.text = AppData.Instance.animName[animationId];
                peopleInfo.SetActive(true);
                MainTanks.Instance.ShowType(2, false);
                // An animation prize is previewed on the currently equipped character.
                ShowPeople.Instance.Info(AppData.Instance.peopleId);
                MainTanks.Instance.RandomNum(AppData.Instance.peopleId, AppData.Instance.animationId);
            } else {
                showIndex = 7;
                str = "恭喜获得50钻石";
            }
        }

        // RefreshInfo runs after the reward, so the next prize pick and the button state take
        // account of the skin just unlocked and of turntableNum.
        RefreshInfo();
        time = 0;
        go = true;
        if (show) {
            RewardTip.Instance.Show(showIndex, str, 0, 0);
        }
    }

    private void ShowTip() {
    }
}
