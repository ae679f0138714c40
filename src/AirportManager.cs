/*
 * Runs the tank board: layoutBox holds the slots, LoadAirportInfo rebuilds them from
 * AppData.airIds on entry, and the create methods fill empty slots with tanks, gift boxes or
 * airdrops. Every change ends in SaveAirInfo, which rewrites airIds from the slots in order.
 * Update drives the timed spawns. Box components call back through the static Instance to save
 * after their own changes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AirportManager : MonoBehaviour
{
    [SerializeField]
    private LayoutBox layoutBox;
    public LayoutBox layoutBoxes
    {
        get
        {
            return layoutBox;
        }
    }
    [SerializeField]
    private Box boxItem;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is usable only while this manager exists.
    /// </summary>
    public static AirportManager Instance;
    private void Awake()
    {
        Instance = this;
    }
    private void OnDestroy()
    {
        Instance = null;
    }
    // 读取并加载飞机信息（进游戏时）
    public void LoadAirportInfo()
    {
        // Saved ids are in slot order; GetAirport creates any slot that does not exist yet before
        // its id is applied.
        List<int> airIds = AppData.Instance.airIds;
        for (int i = 0, j = airIds.Count; i < j; i++)
        {
            Box box = GetAirport(i);
            box.gameObject.SetActive(true);
            box.SetId(airIds[i]);
        }
        layoutBox.RefreshLayout();      // 补充缺失的位置
    }
    private float elapse;
    private void Start ()
    {

    }
    private float airdropTime;
    private void Update ()
    {
        // An airdrop is tried every 0.25 s while airdropCount is positive; the count only drops
        // when an empty slot was found, so pending drops wait for space.
        airdropTime += Time.deltaTime;
        if (AppData.Instance.airdropCount > 0 && airdropTime > 0.25f)
        {
            airdropTime = 0;
            CreateAirdrop();
        }
        elapse += Time.deltaTime;
        // elapse keeps growing before the guide is complete, so if 20 s have passed, the first
        // gift box appears on the frame the guide finishes.
        if (elapse > 20f && AppData.Instance.completeGuids.Contains(Constants.GuideId.SynthesisTank))
        {
            elapse = 0;
            CreateGiftBox();
        }
    }
    //飞机完成
    public bool CreatePlane(int id)
    {
        // Returns false and saves nothing when the board has no empty slot.
        Box box = layoutBox.GetEmptyBox();
        if (box)
        {
            box.SetId(id);
            SaveAirInfo();
            return true;
        }
        return false;
    }

    
    #region  飞机格子获取
    public Box GetAirport(int index)
    {
        // Adds at most one slot per call, so index must not exceed the current count;
        // LoadAirportInfo walks upward from 0 and meets this.
        if (index >= layoutBox.boxes.Count)
        {
            Box box = CreateAirport();
            layoutBox.boxes.Add(box);
        }
        return layoutBox.boxes[index];
    }
    #endregion

    #region 礼物盒
    public void CreateGiftBox()
    {
        Box box = layoutBox.GetEmptyBox();
        if (box)
        {
			box.SetId (-1);
            SaveAirInfo ();
        }

    }
    public void BuyPlaneGiftBox(int id)
    {
        Box box = layoutBox.GetEmptyBox();
        if (box)
        {
            box.SetBuyPlaneId(id);
            SaveAirInfo();
        }
        
    }
    public void CreateAirdrop()
    {
        Box box = layoutBox.GetEmptyBox();
        if (box)
        {
			box.SetAirdropId (-1);
            // The pending airdrop count is consumed only when the drop was actually placed.
            AppData.Instance.airdropCount -= 1;
            SaveAirInfo();
        }
    }
    #endregion


    //获取一个飞机格子
    public Box CreateAirport()
    {
        // New slots are parented under layoutBox so its layout arranges them.
        GameObject plane = Instantiate(boxItem.gameObject, layoutBox.transform);
        return plane.GetComponent<Box>();
    }

    #region  判断能否飞机合并
    public List<Box> CanMergePlane()
    {
        List<Box> boxes = layoutBox.GetNotEmptyBox();
        // Null, not an empty list, when no slot holds anything.
        return boxes.Count == 0 ? null : boxes;
    }
    #endregion

    // 将飞机信息保存至本地
    public void SaveAirInfo()
    {
        // 记录飞机信息-2-空格子，-1-礼品盒，其他-坦克
        AppData.Instance.airIds.Clear();
        // Airdrop and bought boxes also carry id -1, so they are stored as -1 and reload as
        // ordinary gift boxes.
        foreach (Box item in layoutBox.boxes)
        {
            AppData.Instance.airIds.Add(item.GetId());
        }
    }

    #region NewPlane
    public void ShowEffectNewPlane()
    {
        
    }
	#endregion
}
