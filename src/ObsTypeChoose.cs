/*
 * Plain inspector data for one obstacle, mirroring ObsItem's settings: its type, the motion and
 * effect blocks for each type, and the hit limits and blast power. Start and Update are empty, so
 * the class has no behaviour of its own.
 */
using UnityEngine;

public class ObsTypeChoose : MonoBehaviour {
    [Header("障碍物类型")]
    public ObsType ObsType;
    [Header("否左右运动")]
    public bool moveLeftRight;
    [Header("左右来回运动--2左右往返运动")]
    public Pingpong pingpong;
    [Header("打到往前运动的信息--3打到向前运动")]
    public MoveFront moveFront;
    [Header("炸弹")]
    public BombOnfo bombOnfo;
    [Header("加速带")]
    public AddSpeedInfo addSpeedInfo;
    [Header("铁球的信息--8/13前后运动")]
    public Item8Info item8Info;
    [Header("Item11信息--11/24向前运动")]
    public Item11Info item11Info;
    [Header("Item14信息")]
    public Item14Info item14Info;
    [Header("Item33旋转信息")]
    public Item33RotateInfo item33RotateInfo;
    [Header("凌锥信息")]
    public LingZhuiInfo lingZhuiInfo;
    [Header("大锤信息")]
    public ItemDaChuiInfo itemDaChuiInfo;

    [Header("Item6血量")]
    public int item6BloodVolume = 10;
    [Header("煤车的血量")]
    public int itemBloomVolume = 20;
    [Header("金蛋的血量")]
    public int jindanBloomVolume = 3;
    /// <summary>
    /// Same default as ObsItem.power.
    /// </summary>
    [Header("红色砖块的爆炸力，默认20")]
    public float power = 20;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
