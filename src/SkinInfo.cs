/*
 * Drives a skin selection panel with three categories, characters, bullets and actions, each
 * backed by a list of SkinItem entries and a scroll view. Enabling the panel or pressing a
 * category button does four things: it names the equipped item, switches MainTanks to the matching
 * preview mode, refreshes every item in the category through SkinItem.Info, and sets the visible
 * category panel, backgrounds and button images through ShowOrHide. Start fits the adaptive images
 * to half of the UIMgr width, and it moves the scroll views when App reports a screen that is not
 * long. Disabling the panel returns MainTanks to ShowType(0).
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkinInfo : MonoSingleton<SkinInfo>
{
    [Header("角色")]
    public List<SkinItem> peopleItemList;
    [Header("子弹")]
    public List<SkinItem> bulletItemList;
    [Header("动作")]
    public List<SkinItem> animItemList;
    [Header("按钮按压背景")]
    public List<GameObject> bgList;
    [Header("三种类型")]
    public List<GameObject> typeInfo;
    [Header("展示")]
    public GameObject showItem;
    [Header("名字")]
    public Text mName;
    [Header("底座")]
    public GameObject dizuo;
    [Header("子弹皮肤")]
    public List<Sprite> bulletSpriteList;
    [Header("子弹的ScrollView")]
    public Transform bulletScrollView;
    [Header("角色ScrollView")]
    public Transform peopleScrollView;
    [Header("动作ScrollView")]
    public Transform animScrollView;
    public int showSceneId;

    private float _width;
    [Header("短坐标")]
    Vector3 bulletScrollV3 = new Vector3(16, -190, 0);
    Vector2 bulletV2 = new Vector2(666, 580);

    /// <summary>
    /// 长坐标
    /// </summary>
    Vector3 _bulletScrollV3 = new Vector3(16, -235, 0);
    Vector2 _bulletV2 = new Vector2(666, 669);

    [Header("用于适配的图片")]
    public List<Transform> shipeiTransList;
    public   GameObject people;

    public List<Image> btnImg;

    [Header("子弹背景")]
    public GameObject bulletBG;
    private void OnEnable()
    {
        // Only the category named by UIMgr.skinType is set up. ChangeName writes text only for
        // bulletItem and peopleItem, so the later sceneItem call leaves mName as the first call
        // set it.
        if (MonoSingleton<UIMgr>.Instance.skinType == SkinType.peoploe)
        {
            ChangeName(UIItemType.peopleItem, AppData.Instance.peopleId);
            MonoSingleton<MainTanks>.Instance.ShowType(2);
            // ShowPeopleItem ends in ShowOrHide(2), and the ShowOrHide(0) that follows overrides
            // every object it touched, so the character panel and its backgrounds are what stay
            // visible.
            ShowPeopleItem();
            ShowOrHide(0);
            MonoSingleton<MainTanks>.Instance.RandomNum(AppData.Instance.peopleId, AppData.Instance.animationId);
            ChangeName(UIItemType.sceneItem, AppData.Instance.scenetId);
        }
        if (MonoSingleton<UIMgr>.Instance.skinType == SkinType.bullet)
        {
            ChangeName(UIItemType.bulletItem, AppData.Instance.bulletId); 
            MonoSingleton<MainTanks>.Instance.ShowType(1);  
            ShowBulletItem();
        }
        if (MonoSingleton<UIMgr>.Instance.skinType == SkinType.anim)
        {
            ChangeName(UIItemType.peopleItem, AppData.Instance.peopleId);
            MonoSingleton<MainTanks>.Instance.ShowType(2);
            ShowAnimItem();
            MonoSingleton<MainTanks>.Instance.RandomNum(AppData.Instance.peopleId, AppData.Instance.animationId);
            ChangeName(UIItemType.sceneItem, AppData.Instance.scenetId);
        }
    }

    private void Start()
    {
        //适配  
        _width = MonoSingleton<UIMgr>.Instance.transform.GetComponent<RectTransform>().rect.width / 2;  
        // Example: a UIMgr width of 1080 gives _width 540, so each adaptive image becomes 540 by
        // 108.
        for (int i = 0; i < shipeiTransList.Count; i++)
        {
            shipeiTransList[i].GetComponent<RectTransform>().sizeDelta = new Vector2(_width, 108);
        }
        // When the screen is not long, the bullet view takes the taller layout (y -235, height
        // 669), and the character and action views take the shorter one (y -190, height 580).
        if (!MonoSingleton<App>.Instance.longScreen)
        {
             
            bulletScrollView.localPosition = _bulletScrollV3;
            bulletScrollView.GetComponent<RectTransform>().sizeDelta = _bulletV2;
            peopleScrollView.localPosition = bulletScrollV3;
            peopleScrollView.GetComponent<RectTransform>().sizeDelta = bulletV2;
            animScrollView.localPosition = bulletScrollV3;
            animScrollView.GetComponent<RectTransform>().sizeDelta = bulletV2; 
        }
    }

    private void Update()
    {
    }



    /// <summary>
    /// 按钮点击
    /// </summary>
    /// <param name="obj"></param>
    public void BtnClickList(GameObject obj)
    {
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.UIBtn);
        // Dispatch is by the clicked GameObject's name, so a button whose name matches no case
        // does nothing beyond the sound. SceneBtn matches but only breaks.
        switch (obj.name)
        {
            case "SceneBtn":
                break;
            case "BulletBtn":
                // A repeat click on the bullet category while it is already visible returns after
                // the sound, without refreshing.
                if (typeInfo[1].activeInHierarchy)
                {
                    return;
                }
                ChangeName(UIItemType.bulletItem, AppData.Instance.bulletId);
                MonoSingleton<MainTanks>.Instance.ShowType(1); 
                ShowBulletItem();
                break;
            case "PeopleBtn":
                if (typeInfo[0].activeInHierarchy)
                {
                    return;
                }
                ChangeName(UIItemType.peopleItem, AppData.Instance.peopleId);
                MonoSingleton<MainTanks>.Instance.ShowType(2); 
                ShowPeopleItem();
                ShowOrHide(0);
                MonoSingleton<MainTanks>.Instance.RandomNum(AppData.Instance.peopleId, AppData.Instance.animationId);
                break;
            case "CloseBtn":
                // The SetActive(false) below triggers OnDisable, which calls ShowType(0) again.
                MainLayer.Instance.ShowHide(true);
                MonoSingleton<MainTanks>.Instance.ShowType(0);
               
                gameObject.SetActive(false);
                break;
            case "PeopleChooseBtn":
                // Same as PeopleBtn but without the already-showing check, so it always refreshes.
                ChangeName(UIItemType.peopleItem, AppData.Instance.peopleId);
                MonoSingleton<MainTanks>.Instance.ShowType(2); 
                ShowPeopleItem();
                ShowOrHide(0);
                MonoSingleton<MainTanks>.Instance.RandomNum(AppData.Instance.peopleId, AppData.Instance.animationId);
                ChangeName(UIItemType.sceneItem, AppData.Instance.scenetId);
                break;
            case "AnimChooseBtn":
                // Only refreshes the action list, leaving the name and preview as they are.
                ShowAnimItem();
                break; 
        }
    }

    
 
    private void OnDisable()
    {
        MonoSingleton<MainTanks>.Instance.ShowType(0);
    }
  

    public void ShowBulletItem()
    {
        // dizuo is switched on for bullets and characters, while ShowAnimItem leaves it as it is.
        dizuo.SetActive(true);
        ShowOrHide(1);
        for (int i = 0; i < bulletItemList.Count; i++)
        {
            bulletItemList[i].Info();
        }
    }

    public void ShowPeopleItem()
    {
        dizuo.SetActive(true); 
        ShowOrHide(2);
        for (int i = 0; i < peopleItemList.Count; i++)
        {
            peopleItemList[i].Info();
        }
    }
    public void ShowAnimItem()
    {
        ShowOrHide(2);
        for (int i = 0; i < animItemList.Count; i++)
        {
            animItemList[i].Info();
        }
    }

    /// <summary>
    /// 打开某一类，关闭其他
    /// </summary>
    /// <param name="id"></param>
    public void ShowOrHide(int id)
    { 
        // Id 1 is the bullet view, which hides the character model and shows the bullet
        // background. Any other id shows the character model and hides that background.
        if (id==1)
        {
            people.SetActive(false); 
            bulletBG.SetActive(true);
        }
        else
        {
            people.SetActive(true);
            bulletBG.SetActive(false);
        }
        showItem.SetActive(true);
        // Only typeInfo[id] stays active, and an id outside the list hides them all.
        for (int i = 0; i < typeInfo.Count; i++)
        {
            if (id == i)
            {
                typeInfo[i].SetActive(true);
            }
            else
            {
                typeInfo[i].SetActive(false);
            }
        }
        // Ids 0 and 1 toggle bgList[0], bgList[1] and the two button images, and id 0 also sets
        // bgList[2] and bgList[3]. Any id of 2 or more touches only bgList[2] and bgList[3], so
        // the first pair keeps its previous state. bgList needs at least four entries and btnImg
        // two.
        if (id<2)
        {
            if (id==0)
            {
                bgList[0].SetActive(false);
                bgList[1].SetActive(true);
                bgList[2].SetActive(true);
                bgList[3].SetActive(false);
                btnImg[0].enabled = true;
                btnImg[1].enabled = false;
            }
            else
            {
                bgList[0].SetActive(true);
                bgList[1].SetActive(false);
                btnImg[0].enabled = false;
                btnImg[1].enabled = true;
            }
        }
        else
        {
            bgList[2].SetActive(false);
            bgList[3].SetActive(true);
        } 
    }

    /// <summary>
    /// 名字
    /// </summary>
    /// <param name="type"></param>
    /// <param name="id"></param>
    public void ChangeName(UIItemType type,int id)
    {
        if (type== UIItemType.bulletItem)
        {   
            // id indexes the name arrays directly, so it must lie within bulletName or peopleName.
            mName.text = AppData.Instance.bulletName[id];
        }
        if (type == UIItemType.peopleItem)
        {
            mName.text = AppData.Instance.peopleName[id];
        }
    }
}
