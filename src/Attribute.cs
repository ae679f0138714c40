/*
 * Builds the stat panel for one tank and caches the stats of the currently selected tank, reading
 * every value through date.GetTankInfo(id). OnEnable hides the panel and refreshes the cached now*
 * fields from AppData.Instance.curTank. Info places the panel at one of two local positions, shows
 * it, and fills each text and bar. Hide only switches the panel off.
 */
using DG.Tweening;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class Attribute : MonoSingleton<Attribute>
{
    [Header("节点")]
    public GameObject infoObj;

    public TankConfig date;

    [Header("坦克血量数值")]
    public Text bloodVolume;

    [Header("坦克血量图片")]
    public Image bloodVolumeFill;

    [Header("坦克子弹伤害")]
    public Text tankeHurt;

    [Header("坦克子弹伤害图片")]
    public Image tankeHurtFill;

    [Header("坦克射击速度数值")]
    public Text shootingSpeed;

    [Header("坦克射击速度图片")]
    public Image shootingSpeedFill;

    [Header("坦克射程数值")]
    public Text shootingDistance;

    [Header("坦克射程图片")]
    public Image shootingDistanceFill;

    [Header("动画")]
    public Animation anim;

    public Transform obj;

    [Header("当前所选的坦克血量")]
    public int nowBloodVolume = 30;
    [Header("当前所选的坦克子弹伤害")]
    public int nowTankeHurt = 10;
    [Header("当前所选的坦克射击速度")]
    public int nowShootingSpeed = 7;
    [Header("当前所选的坦克射程")]
    public int nowShootingDistance = 70;

    private int _num;

    private Vector3 v1 = new Vector3(0, -221f, 0f);
    private Vector3 v2 = new Vector3(900, -221f, 0f);

    private void OnEnable()
    {
        infoObj.SetActive(false);

        AttributeRefresh(AppData.Instance.curTank);
    }

    /// <summary>
    /// animBol picks the panel position: false puts obj at v1 (x 0), true at v2 (x 900).
    /// </summary>
    public void Info(int id,bool animBol=false)
    {
        if (!animBol)
        {
            obj.localPosition = v1;
        }
        else
        {
            obj.localPosition = v2;
        }
        infoObj.SetActive(true);
        bloodVolume.text = date.GetTankInfo(id).bloodVolume.ToString();
        // Health bar is scaled against 120, so a health of 60 gives a fill of 0.5.
        bloodVolumeFill.fillAmount =(float)(date.GetTankInfo(id).bloodVolume) / 120f;
        tankeHurt.text= date.GetTankInfo(id).tankeHurt.ToString();
        // This bar is driven by the tank id rather than by the damage value: id 27 fills it and id
        // 9 gives one third.
        tankeHurtFill.fillAmount = (float)id / 27f;
        // Fire rate maps to a display value: 7 gives 25, 6 gives 50, 5 gives 75 and 4 gives 100.
        // Any other value leaves _num as it was from the previous call.
        switch (date.GetTankInfo(id).shootingSpeed)
        {
            case 7:
                _num = 25;
                break;
            case 6:
                _num = 50;
                break;
            case 5:
                _num = 75;
                break;
            case 4:
                _num = 100;
                break;
            default:
                break;
        }
        shootingSpeed.text = _num.ToString();
        shootingSpeedFill.fillAmount = ((float)_num / 100f);

        shootingDistance.text= date.GetTankInfo(id).shootingDistance.ToString();
        // Range bar runs from 0.55 to 1: a range of 70 gives (83-70)/13 = 1 and a fill of 0.55,
        // while 83 gives 0 and a fill of 1.
        shootingDistanceFill.fillAmount = 0.55f + 0.45f * (1- (((83-date.GetTankInfo(id).shootingDistance) / 13f)));

    }

    public void Hide()
    {
        infoObj.SetActive(false);
    }

    private void Update()
    {
    }

    /// <summary>
    /// Copies the four stats of tank id into the now* fields, so they always follow the last tank
    /// passed in.
    /// </summary>
    public void AttributeRefresh(int id)
    {
        nowBloodVolume = date.GetTankInfo(id).bloodVolume;
        nowTankeHurt = date.GetTankInfo(id).tankeHurt;
        nowShootingSpeed = date.GetTankInfo(id).shootingSpeed;
        nowShootingDistance = date.GetTankInfo(id).shootingDistance;
    }
}
