/*
 * Represents one selectable skin entry of a given kind (scene, bullet, character or action),
 * identified by its index into the matching AppData arrays of unlock flags and equipped ids. Info
 * redraws the entry from that data: the lock, the check mark and the buy buttons. BtnClick
 * previews the entry and equips it when unlocked; otherwise it charges diamonds or shows a video
 * ad, and both routes end in Unlock. Unlock plays the lock animation, and its callback records the
 * unlock, equips the entry, saves AppData and redraws. Update clears the check mark once another
 * entry of the same kind is equipped.
 */
using DG.Tweening; 
using UnityEngine;
using UnityEngine.UI;

public class SkinItem : MonoBehaviour
{ 
    [Header("类型")]
    public UIItemType uIItemType;
    public int index;

    [Header("打钩")]
    public GameObject selectOk;
    [Header("锁头")]
    public GameObject lockImg;
    [Header("钻石购买")]
    public GameObject diamBuyBtn;
    [Header("钻石数量")]
    public Text diamNum;
    [Header("看视频购买按钮")]
    public GameObject adBuyBtn;
    [Header("是否是钻石购买")]
    public bool diamBuyBool;
    [Header("解锁的特效")]
    public GameObject texiao;
    [Header("锁头晃动动画")]
    public Animation lockImgAnim;

    /// <summary>
    /// Unlock flag cached by the last Info or BtnClick. After its type branches, BtnClick reads it
    /// to choose between redrawing and buying.
    /// </summary>
    bool show = false;
    int _usedId;
    [Header("文字")]
    public GameObject signText;
    [Header("钻石购买所需要的钻石")]
    public int num = 99;
    /// <summary>
    /// Local position given to the MainTanks effect before each play.
    /// </summary>
    Vector3 v3 = new Vector3(0, 0, -23);
    private void OnEnable()
    {
        // Hides the unlock particles from an earlier unlock each time the entry is enabled.
        texiao.SetActive(false);
    }
 
    private void Update()
    {
        // Update only clears the check mark and never sets it; Info sets it. So when a click
        // equips another entry, this one loses its mark on the next frame without being redrawn.
        if (uIItemType == UIItemType.sceneItem)
        {
            if (AppData.Instance.scenetOk[index]&&index!=AppData.Instance.scenetId)
            {
                selectOk.SetActive(false);
            }
        }
        if (uIItemType == UIItemType.bulletItem)
        {
            if (AppData.Instance.bulletOk[index] && index != AppData.Instance.bulletId)
            {
                selectOk.SetActive(false);
            }
        }
        if (uIItemType == UIItemType.peopleItem)
        {
            if (AppData.Instance.peopleOk[index] && index != AppData.Instance.peopleId)
            {
                selectOk.SetActive(false);
            }
        }
        if (uIItemType == UIItemType.animItem)
        {
            if (AppData.Instance.animationOk[index] && index != AppData.Instance.animationId)
            {
                selectOk.SetActive(false);
            }
        }
    }

    public void Info()
    { 
        // show and _usedId are then read from the AppData arrays for this entry's type.
        selectOk.SetActive(false);
        if (uIItemType == UIItemType.sceneItem)
        {
            show = AppData.Instance.scenetOk[index];
            _usedId = AppData.Instance.scenetId;
        }
        if (uIItemType == UIItemType.bulletItem)
        { 
            show = AppData.Instance.bulletOk[index];
            _usedId = AppData.Instance.bulletId;
        }
        if (uIItemType == UIItemType.peopleItem)
        {
            show = AppData.Instance.peopleOk[index];
            _usedId = AppData.Instance.peopleId;
        }
        if (uIItemType == UIItemType.animItem)
        {
            show = AppData.Instance.animationOk[index];
            _usedId = AppData.Instance.animationId;
        }
        if (show)
        {
            diamBuyBtn.SetActive(false);
            adBuyBtn.SetActive(false);
            lockImg.SetActive(false);
            // The check mark appears only on the unlocked entry whose index equals the equipped
            // id.
            if (index == _usedId)
            {
                selectOk.SetActive(true);
            }
            else
            {
                selectOk.SetActive(false);
            }
            if (signText!=null)
            {
                signText.SetActive(false);
            }
        }
        else
        {
            lockImg.SetActive(true);
            // Indices 12 and 13 are not bought here. When locked, they show signText and leave the
            // buy buttons as they were.
            if (index == 12 || index == 13)
            {
                signText.SetActive(true);
            }
            else
            {
                diamNum.text = "x" + num.ToString();

                diamBuyBtn.SetActive(true);
                adBuyBtn.SetActive(false);

                // diamBuyBool picks the purchase route: the diamond button when true, the ad
                // button when false.
                if (!diamBuyBool) {
                    diamBuyBtn.SetActive(false);
                    adBuyBtn.SetActive(true);
                }
            }
        }
    }
    public void BtnClick()
    {
        if (uIItemType == UIItemType.sceneItem)
        {
            // Clicking the equipped scene while SkinInfo shows it returns with no sound or change.
            if (index == AppData.Instance.scenetId&& MonoSingleton<SkinInfo>.Instance.showSceneId == index)
            {
                return;
            }
            show = AppData.Instance.scenetOk[index];
            if (show)
            {
              
                AppData.Instance.scenetId = index;
            }
        }
        if (uIItemType == UIItemType.bulletItem)
        {
            if (index == AppData.Instance.bulletId && MonoSingleton<ShowBullet>.Instance.showBulleId== index)
            {
                return;
            }
            MonoSingleton<MainTanks>.Instance.PlayInAnim(0);
            show = AppData.Instance.bulletOk[index];
            // The bullet is previewed through ShowBullet even when locked, but only an unlocked
            // bullet becomes the equipped one.
            MonoSingleton<ShowBullet>.Instance.Info(index); 
            if (show)
            {
                AppData.Instance.bulletId = index;
            }
            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.SwithTank);
            // The effect is reset to rotation (-90, 0, 0) and position v3 before each play.
            MonoSingleton<MainTanks>.Instance.effect.transform.localRotation = Quaternion.Euler(-90,0,0);
            MonoSingleton<MainTanks>.Instance.effect.transform.localPosition = v3;
            MonoSingleton<MainTanks>.Instance.effect.Play();
        }
        if (uIItemType == UIItemType.peopleItem)
        {
            if (index == AppData.Instance.peopleId && MonoSingleton<ShowPeople>.Instance.index == index)
            {
                return;
            }
            MonoSingleton<MainTanks>.Instance.PlayInAnim(1);
            show = AppData.Instance.peopleOk[index];
            MonoSingleton<ShowPeople>.Instance.Info(index); 
            if (show)
            {
                AppData.Instance.peopleId = index;
            }
            
            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.SwithTank);
            MonoSingleton<MainTanks>.Instance.effect.transform.localRotation = Quaternion.Euler(-90, 0, 0);
            MonoSingleton<MainTanks>.Instance.effect.transform.localPosition = v3;
            MonoSingleton<MainTanks>.Instance.effect.Play();
            // The clicked character is previewed with the equipped action.
            MonoSingleton<MainTanks>.Instance.RandomNum(index,AppData.Instance.animationId);
        }
        if (uIItemType == UIItemType.animItem)
        {
            // Returns early only when three things hold: the action is equipped, MainTanks is
            // already on it, and ShowPeople shows the equipped character.
            if (index == AppData.Instance.animationId && MonoSingleton<MainTanks>.Instance.animIndex == index && MonoSingleton<ShowPeople>.Instance.index == AppData.Instance.peopleId)
            {
                return;
            }
            MonoSingleton<MainTanks>.Instance.PlayInAnim(1);
            show = AppData.Instance.animationOk[index];
            MonoSingleton<ShowPeople>.Instance.Info(AppData.Instance.peopleId);
            if (show)
            {
                AppData.Instance.animationId = index;
            }
            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.SwithTank);
            MonoSingleton<MainTanks>.Instance.effect.transform.localRotation = Quaternion.Euler(-90, 0, 0);
            MonoSingleton<MainTanks>.Instance.effect.transform.localPosition = v3;
            MonoSingleton<MainTanks>.Instance.effect.Play();
            // Previews the equipped character performing this action.
            MonoSingleton<MainTanks>.Instance.RandomNum(AppData.Instance.peopleId, index);

        }
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.UIBtn);
        if (show)
        {
            // Redraws only this entry; other entries drop their check marks in their own Update.
            Info();
        }
        else
        {
            // Locked entries 12 and 13 only set the name and a ShowPeople preview of that index.
            // They then return before the purchase code and the closing ChangeName.
            if (index ==12||index==13) {
                MonoSingleton<SkinInfo>.Instance.ChangeName(uIItemType, index);
                MonoSingleton<ShowPeople>.Instance.Info(index);
                    return;
            }

            if (diamBuyBool) {

                // Example: a price of 99 with 120 diamonds leaves 21, adds 99 to the addDia task,
                // updates the label and unlocks. With 98 diamonds, the getDiamonds panel opens
                // instead and nothing is deducted.
                if (num <= AppData.Instance.diamonds)
                {
                    MonoSingleton<UIMgr>.Instance.AddTaskNum(TaskIndex.addDia, num);
                    AppData.Instance.diamonds -= num;
                    MainLayer.Instance.diamondsCount.text = MonoSingleton<UIMgr>.Instance.SetNumGUI(AppData.Instance.diamonds);
                    Unlock();
                }
                else
                {
                    MonoSingleton<UIMgr>.Instance.getDiamonds.SetActive(true);
                }
            }
            else
            {
                if (uIItemType == UIItemType.sceneItem)
                {
                    // Each type sends its own placement string and passes Unlock as the callback
                    // for SDKTool to invoke.
                    SDKTool.Instance.ShowAd(AdType.Video.ToString(), "400010", Unlock);
                } 
                if (uIItemType == UIItemType.bulletItem)
                {
                    SDKTool.Instance.ShowAd(AdType.Video.ToString(), "400011", Unlock);
                }
                if (uIItemType == UIItemType.peopleItem)
                {
                    SDKTool.Instance.ShowAd(AdType.Video.ToString(), "400012", Unlock);
                }
                if (uIItemType == UIItemType.animItem)
                {
                    SDKTool.Instance.ShowAd(AdType.Video.ToString(), "400020", Unlock);
                }
            }
        }
        // Runs for every click that did not return early, so the panel names the clicked entry
        // even when it is locked.
        MonoSingleton<SkinInfo>.Instance.ChangeName(uIItemType, index);
    }

    /// <summary>
    /// 解锁
    /// </summary>
    public void Unlock()
    {   
        // The unlock work sits in the callback given to UIMgr.AnimListener along with this
        // animation. The coroutine runs on this MonoBehaviour, so deactivating the entry first can
        // stop it before the unlock is recorded.
        lockImgAnim.Play("LockImgAnim");
        StartCoroutine(MonoSingleton<UIMgr>.Instance.AnimListener(lockImgAnim, "LockImgAnim", () =>
        { 
            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.BoxOpen);
            if (uIItemType == UIItemType.sceneItem)
            {
                // Statistics ids are a per-type base plus the index; for example, bullet 3 reports
                // 34. The action label uses index + 1.
                SDKTool.Instance.UMStatistics(26 + index, "解锁场景" + index.ToString());
                AppData.Instance.scenetId = index;
                AppData.Instance.scenetOk[index] = true;
            }
            if (uIItemType == UIItemType.bulletItem)
            {
                SDKTool.Instance.UMStatistics(31 + index, "解锁子弹" + index.ToString());
                AppData.Instance.bulletId = index;
                AppData.Instance.bulletOk[index] = true;
                MonoSingleton<ShowBullet>.Instance.Info(index);
            }
            if (uIItemType == UIItemType.peopleItem)
            {
                SDKTool.Instance.UMStatistics(42 + index, "解锁角色" + index.ToString());
                AppData.Instance.peopleId = index;
                AppData.Instance.peopleOk[index] =true;
                MonoSingleton<ShowPeople>.Instance.Info(index);
            }
            if (uIItemType == UIItemType.animItem)
            {
                SDKTool.Instance.UMStatistics(107 + index, "舞蹈" + (index + 1).ToString() + "解锁次数");
                AppData.Instance.animationId = index;
                AppData.Instance.animationOk[index] = true; 
            }
            // SaveData runs after both the unlock flag and the equipped id have changed, so the
            // two are stored together.
            AppData.Instance.SaveData();
            texiao.SetActive(true);
            texiao.GetComponent<ParticleSystem>().Play();

            lockImg.SetActive(false);
            // Info now finds the entry unlocked and equipped, so it hides the buy buttons and
            // shows the check mark.
            Info();
        }));
    }




}
