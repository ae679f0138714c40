/*
 * Builds each level's track from pooled road segments placed 100 units apart along local z,
 * starting at 58, with a building under each, and applies the current scene's colors to shared
 * materials and render settings. Initialize returns everything from the previous run and picks a
 * random scene. It then calls Create for each segment, once more for the end, and finally calls
 * CreateJinDan. Every fifth level (showLevel 4, 9, 14 and so on) gets a special layout: a boss
 * segment at index 1, reward segments elsewhere, a random end from bossEndless, and an extra
 * hidden segment that ShowJinDan reveals later.
 */
using System.Collections.Generic;
using UnityEngine;
using JalveTia.Comp;
using JalveTia.Pool;

/// <summary>
/// Segment names for one level, in order, read by Create through its index.
/// </summary>
[System.Serializable]
public class RoadInfo
{
    //一关的路段
    public List<string> roadName;
}

/// <summary>
/// Indexed by showLevel for levels below lv; past that, Create draws from entries 11 to 17.
/// </summary>
[System.Serializable]
public class CheckpointInfo
{
    //所有关卡的路段
    public List<RoadInfo> checkpoint;
}

public class Road : BaseBehavior
{
    public static Road _instance;

    [Header("终点")]
    public Transform endPos;

    [Header("是否打开测试路段")]
    public bool test;

    [Header("测试路段")]
    public GameObject testRoad;

    [Tooltip("组件对象池")]
    private Pool_Comp m_roadPool;

    [Header("关卡道路名字")]
    public CheckpointInfo checkpointInfo;

    [Header("是否是第一关教学路段")]
    public bool isTeachRoad;

    [Header("结束路段")]
    public GameObject roadEnd;

    [Header("生成道路的道路的列表")]
    public List<RoadItem> roadItemList;
    Vector3 v0 = Vector3.zero;
    Vector3 v1 = new Vector3(1, 1, 1);
    int id = -1;

    [Header("旁边建筑的颜色1")]
    public List<Color> colorList1;
    [Header("路崖颜色")]
    public List<Color> colorList2;
    [Header("摄像机的颜色")]
    public List<Color> colorList3;
    [Header("明亮的颜色")]
    public List<Color> colorList4;
    [Header("旁边建筑的材质球")]
    public Material material;
    [Header("当前颜色的ID")]
    public int colorId;

    [Header("路牙颜色材质球")]
    public Material luyaM;

    string _roadName = "Road0";
    [Header("拥有道路的关卡")]
    public int lv = 6;

    public BoxCollider dieItem;

    [Header("建筑物")]
    public List<GameObject> building;
    [Tooltip("组件对象池")]
    private Pool_Comp buildingPool;
    public List<BuildingItem> bulletItemList;

    [Header("道路路面颜色")]
    public List<Color> colorList5;
    [Header("道路路面颜色2")]
    public List<Color> colorList6;
    [Header("路面材质1")]
    public Material lu1;
    [Header("路面材质2")]
    public Material lu2;

    [Header("天空的材质")]
    public List<Material> skyMaterial;

    [Header("奖励路段")]
    List<string> rewardRoadList = new List<string>()
    {
        "Road4_0","Road9_1","Road14_1","Road19_0","Road24_0"
    };


    [Header("boss路段")]
    public GameObject road_Boss;

    [Header("无尽boss路段")]
    public List<GameObject> bossEndless;

    [Header("Boss出生地点")]
    public GameObject bossPoint;

    [Header("金蛋路段")]
    List<string> jindanRoadList = new List<string>()
    {
        "RoadGold_0","RoadGold_1","RoadGold_2","RoadGold_3","RoadGold_4"
    };
    [Header("生成的金蛋路段列表")]
    public List<RoadItem> jindanList;

    [Header("结束点")]
    public Transform endPoint;
    Vector3 v9 = new Vector3(0, 0, 90);

    [Header("大锤柱子的材质")]
    public Material zhu001;

    [Header("方块颜色")]
    public List<Color> cubeColorList;
    [Header("方块材质")]
    public Material cubeMaterial;

    GameObject obj1;
    string _poolName = string.Empty;
    /// <summary>
    /// The z at which Create places its next segment; it is reset to 58 before each build.
    /// </summary>
    float z = 58;

    int rewardId = 0;

    int bossRoadId = 0;

    protected override void OnInitFirst()
    {
        _instance = this;
    }

    protected override void OnInitSecond()
    {

    }

    protected override void OnUpdate()
    {

    }

    private void OnEnable()
    {
    }

    /// <summary>
    /// 删除道路
    /// </summary>
    public void des()
    {
        Debug.Log("删除...");
        z = 58;
        int count = 2;

        // Levels from lv onward always build two segments; earlier levels build as many as their
        // RoadInfo lists.
        if (AppData.Instance.showLevel < lv)
        {
            count = checkpointInfo.checkpoint[AppData.Instance.showLevel].roadName.Count;
        }

        Debug.Log(count);
        for (int i = 0; i < count; i++)
        {
            Create(i, false, false);
        }
        Create(0, true, false);
        ChangeColor();
    }

    /// <summary>
    /// 生成道路
    /// </summary>
    public void Initialize()
    {
        // Random.Range with int bounds excludes the upper one, so scenetId lies between 0 and
        // scenetOk.Count - 1 and must be a valid index into every color, sky and building list.
        AppData.Instance.scenetId = Random.Range(0, AppData.Instance.scenetOk.Count);
        ChangeColor();
        if (roadItemList.Count != 0)
        {
            for (int i = 0; i < roadItemList.Count; i++)
            {
                roadItemList[i].restore();
            }
        }

        if (bulletItemList.Count != 0)
        {
            for (int i = 0; i < bulletItemList.Count; i++)
            {
                bulletItemList[i].restore();
            }
        }
        bulletItemList = new List<BuildingItem>();
        roadItemList = new List<RoadItem>();


        if (jindanList.Count != 0)
        {
            for (int i = 0; i < jindanList.Count; i++)
            {
                jindanList[i].restore();
            }
        }

        jindanList = new List<RoadItem>();

        BossPool._instance.Initialize(false);

        z = 58;
        int count = 2;

        if (AppData.Instance.showLevel < lv)
        {
            count = checkpointInfo.checkpoint[AppData.Instance.showLevel].roadName.Count;
        }
        for (int i = 0; i < count; i++)
        {
            Create(i, false, false);
        }
        Create(0, true, false);
        CreateJinDan();
    }

    public void CreateBossNextRoad()
    {
        // Once more than three segments exist, the oldest road and the oldest building are
        // returned before another end segment is added at the current z.
        if (roadItemList.Count > 3)
        {
            roadItemList[0].restore();
            roadItemList.Remove(roadItemList[0]);

            bulletItemList[0].restore();
            bulletItemList.Remove(bulletItemList[0]);
        }

        Create(0, true, false);
    }

    public void Create(int index, bool isEnd, bool hide = false)
    {
        if (isEnd)
        {
            // On a boss level the end segment is a random bossEndless entry, otherwise roadEnd;
            // obj1 is set here because the template step below loads obj1 only for non-end
            // segments.
            if (AppData.Instance.showLevel != 0 && (AppData.Instance.showLevel + 1) % 5 == 0)
            {
                bossRoadId = Random.Range(0, bossEndless.Count);

                _roadName = bossEndless[bossRoadId].name;
                obj1 = bossEndless[bossRoadId];
            }
            else
            {
                _roadName = roadEnd.name;
                obj1 = roadEnd;
            }
        }
        else
        {
            if (AppData.Instance.showLevel != 0 && (AppData.Instance.showLevel + 1) % 5 == 0)
            {
                if (index == 1)
                {
                    _roadName = road_Boss.name;
                }
                else
                {
                    // Past levelId 27 any of the five reward names can be chosen; otherwise
                    // levelId % 4 reaches only the first four, so levelId 6 gives 2, which is
                    // Road14_1.
                    if (AppData.Instance.levelId > 27)
                    {
                        rewardId = Random.Range(0, rewardRoadList.Count);
                    }
                    else
                    {
                        rewardId = AppData.Instance.levelId % 4;
                    }
                    _roadName = rewardRoadList[rewardId];
                }
            }
            else if (AppData.Instance.showLevel < lv)
            {
                _roadName = checkpointInfo.checkpoint[AppData.Instance.showLevel].roadName[index];
            }
            else
            {
                // Random.Range(11, 18) picks checkpoint 11 to 17, and index must exist in that
                // entry's list.
                _roadName = checkpointInfo.checkpoint[Random.Range(11, 18)].roadName[index];
            }
        }

        _poolName = "Pool_" + _roadName;
        // In test mode every segment, the end included, comes from one Pool_test pool built from
        // testRoad.
        if (test)
        {
            _poolName = "Pool_test";
            this.m_roadPool = Singletons.Get<Pool_Comp>(this._poolName);
            this.m_roadPool.getList<RoadItem>().setTemplate(this.testRoad);
        }
        else
        {
            this.m_roadPool = Singletons.Get<Pool_Comp>(this._poolName);
            if (!isEnd)
            {
                if (AppData.Instance.showLevel != 0 && (AppData.Instance.showLevel + 1) % 5 == 0)
                {
                    if (index == 1)
                    {
                        obj1 = road_Boss;
                    }
                    else
                    {
                        obj1 = MonoSingleton<ResourceManager>.Instance.GetResource<GameObject>(_roadName);
                    }
                }
                else if (AppData.Instance.showLevel < lv)
                {
                    obj1 = MonoSingleton<ResourceManager>.Instance.GetResource<GameObject>(_roadName);
                }
                else
                {
                    obj1 = MonoSingleton<ResourceManager>.Instance.GetResource<GameObject>(_roadName);
                }
            }
            this.m_roadPool.getList<RoadItem>().setTemplate(obj1);
        }
        this.m_roadPool.transform.parent = this.transform;
        RoadItem takeUnit = this.m_roadPool.takeUnit<RoadItem>();
        this.m_roadPool.transform.localPosition = this.v0;
        this.m_roadPool.transform.localScale = this.v1;
        takeUnit.transform.localScale = this.v1;
        takeUnit.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);

        // RoadItem.Info runs as a coroutine on this component, with false for a normal segment and
        // true for the hidden one in CreateJinDan.
        StartCoroutine(takeUnit.GetComponent<RoadItem>().Info(false));

        takeUnit.transform.localPosition = new Vector3(0, 0, z);

        // endPoint is moved onto the end segment's origin only on non-boss levels; on boss levels
        // CreateJinDan places it instead.
        if (isEnd && (AppData.Instance.showLevel + 1) % 5 != 0)
        {
            endPoint.SetParent(takeUnit.transform);
            endPoint.localPosition = Vector3.zero;
        }

        // Each segment gets a building from the pool named after the current scene's building
        // prefab, scaled by 1.5 and set 10 below the road, or 15 below for scene 3.
        buildingPool = Singletons.Get<Pool_Comp>(building[AppData.Instance.scenetId].name);
        buildingPool.getList<BuildingItem>().setTemplate(building[AppData.Instance.scenetId]);

        buildingPool.transform.parent = this.transform;
        BuildingItem takeUnit2 = buildingPool.takeUnit<BuildingItem>();
        this.buildingPool.transform.localPosition = this.v0;
        this.buildingPool.transform.localScale = this.v1;
        takeUnit2.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        takeUnit2.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);

        if (AppData.Instance.scenetId == 3)
        {
            takeUnit2.transform.localPosition = new Vector3(0, -15, z);
        }
        else
            takeUnit2.transform.localPosition = new Vector3(0, -10, z);
        // Buildings are tracked even when hide is true, while the road is tracked only when it is
        // not.
        bulletItemList.Add(takeUnit2);

        // For example, the first segment sits at z 58, the second at 158, and the end after two
        // segments at 258.
        z += 100;

        if (!hide)
        {
            roadItemList.Add(takeUnit.GetComponent<RoadItem>());
            if (isEnd)
            {
                if (AppData.Instance.showLevel != 0 && (AppData.Instance.showLevel + 1) % 5 == 0)
                {

                }
                else
                {
                    if (takeUnit.GetComponent<RoadInitialization>() != null)
                    {
                        // endPos comes from the end segment's RoadInitialization on non-boss
                        // levels; otherwise it keeps its last value.
                        this.endPos = takeUnit.GetComponent<RoadInitialization>().endPos;
                    }
                }
            }
        }
    }

    public void CreateJinDan()
    {
        // Only boss levels get this segment; it is created inactive at (0, -4, 0), and endPoint is
        // attached 90 units along its local z.
        if (AppData.Instance.showLevel != 0 && (AppData.Instance.showLevel + 1) % 5 == 0)
        {
            rewardId = Random.Range(0, jindanRoadList.Count);
            _roadName = jindanRoadList[rewardId];

            obj1 = MonoSingleton<ResourceManager>.Instance.GetResource<GameObject>(_roadName);
            // _roadName is reused here to hold the pool name.
            _roadName = "Pool_" + _roadName;

            this.m_roadPool = Singletons.Get<Pool_Comp>(this._roadName);
            this.m_roadPool.getList<RoadItem>().setTemplate(this.obj1);

            this.m_roadPool.transform.parent = this.transform;
            RoadItem takeUnit = this.m_roadPool.takeUnit<RoadItem>();
            this.m_roadPool.transform.localPosition = this.v0;
            this.m_roadPool.transform.localScale = this.v1;
            takeUnit.transform.localScale = this.v1;
            takeUnit.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);

            takeUnit.gameObject.SetActive(false);

            StartCoroutine(takeUnit.GetComponent<RoadItem>().Info(true));

            takeUnit.transform.localPosition = new Vector3(0, -4, 0);
            jindanList.Add(takeUnit.GetComponent<RoadItem>());


            endPoint.SetParent(takeUnit.transform);
            endPoint.localPosition = v9;
        }
    }

    /// <summary>
    /// 展示金蛋路段
    /// </summary>
    /// <param name="jinDanZ"></param>
    public void ShowJinDan(float jinDanZ)
    {
        // Needs CreateJinDan to have added a segment during this build, or index 0 is out of
        // range; the segment is placed 60 past jinDanZ and then shown.
        jindanList[0].transform.localPosition = new Vector3(0, 0, jinDanZ + 60);
        jindanList[0].gameObject.SetActive(true);
    }

    public void ChangeColor()
    {
        // Every list is indexed by scenetId, so each needs at least scenetId + 1 entries. The
        // materials are shared assets, so their new colors reach every renderer that uses them.
        // colorList2 drives both luyaM and zhu001, and colorList3 drives both the camera
        // background and the fog.
        colorId = AppData.Instance.scenetId;

        material.color = colorList1[colorId];
        material.SetColor("_EmissionColor", colorList4[colorId]);

        luyaM.color = colorList2[colorId];

        MonoSingleton<Player>.Instance.camera0.backgroundColor = colorList3[colorId];
        RenderSettings.fogColor = colorList3[colorId];
        lu1.color = colorList5[colorId];
        lu2.color = colorList6[colorId];
        RenderSettings.skybox = skyMaterial[colorId];
        zhu001.color = colorList2[colorId];

        cubeMaterial.color = cubeColorList[colorId];
    }
}
