/*
 * Runs one pooled obstacle whose behaviour is picked by obsType. Info resets that obstacle's
 * per-type state. LateUpdate moves it each frame while the player is moving forward, and most
 * motion starts only once the player's z comes within a trigger distance of this object's z. The
 * public hit methods count hits in the shared _bloodVolume counter, flash or push the object, and
 * hide it or send it back to the pool at a per-type threshold. OnUpdate scrolls a speed-strip
 * texture and returns the object to the pool once it falls below y = -5.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using JalveTia.Pool;

/// <summary>
/// Obstacle component. Its fields cover every ObsType, and each type reads only the fields its
/// branch in Info, LateUpdate or its hit method touches.
/// </summary>
public class ObsItem:Pooled_BehaviorUnit
{
    [Header("受击颜色变化")]
    public HitChangeColor hitChangeColor;

    [Header("障碍物类型")]
    public ObsType obsType;

    [Header("是否左右来回运动")]
    public bool pingpongBool;
    [Header("左右来回运动")]
    public Pingpong pingpong;

    [Header("打到是否往前运动")]
    public bool moveFrontBool;
    [Header("打到往前运动的信息")]
    public MoveFront moveFront;

    [Header("Item--固定不动的")]
    [Header("距离角色的距离")]
    private float distancePlayer=100;

    //***********************ObsType是6的障碍物****************************//
    [Header("Item6血量")]
    public int item6BloodVolume=10;

    //***********************ObsType是11的障碍物****************************//
    [Header("煤车的血量")]
    public int itemBloomVolume=20;
    /// <summary>
    /// On each Info call for Item10, the children's local positions are appended here. The restore
    /// loop only reads the first entries, so children always return to the pose recorded on the
    /// first Info call.
    /// </summary>
    public List<Vector3> v3List = new List<Vector3>();
    /// <summary>
    /// Target for the Item11/Item24 forward slide. It is set once when the slide starts: current
    /// local position with moveDistance taken off z.
    /// </summary>
    private Vector3 v3End=Vector3.zero;
    public List<Quaternion> quList = new List<Quaternion>();

    //***********************ObsType是13的障碍物****************************//
    [Header("金蛋的血量")]
    public int jindanBloomVolume=3;

    /// <summary>
    /// One hit counter shared by every hit method. Info resets it to 0, and each type compares it
    /// against its own limit (moveFront.bloodVolume, item6BloodVolume, itemBloomVolume,
    /// jindanBloomVolume).
    /// </summary>
    private int _bloodVolume;
    [Header("被打到长条的颜色")]
    public List<Color> colorList;
    [Header("被打到长条的颜色2")]
    public List<Color> colorList2;

    [Header("红色砖块的爆炸力")]
    public float power=20;

    [Header("被击中一次闪烁的时间")]
    public int time1=3;

    [Header("炸弹")]
    public BombOnfo bombOnfo;


    //***********************ObsType是17的障碍物****************************//
    [Header("加速带")]
    public AddSpeedInfo addSpeedInfo;
    /// <summary>
    /// Horizontal texture offset for the speed strip, written in OnUpdate.
    /// </summary>
    private float offset;

    [Header("Item7动画")]
    public Animation item7Anima;
    [Header("Item7模型")]
    public GameObject item7Obj;

    [Header("Item8是否前后移动")]
    public bool moveItemBool;
    [Header("铁球的信息")]
    public Item8Info item8Info;
    /// <summary>
    /// Front/back bounds for Item8/Item13, set in Info as local z plus/minus half of moveDistance;
    /// e.g. z = 10 and moveDistance = 4 give z_1 = 12 and z_2 = 8.
    /// </summary>
    private float z_1 = 0;
    private float z_2 = 0;

    [Header("Item10子节点")]
    public List<Transform> item10ChildList;

    [Header("Item11动画")]
    public Animator item11Anima;
    /// <summary>
    /// Counts Info calls. It is 0 only on the first one, which is the call that records the Item10
    /// child poses rather than restoring them.
    /// </summary>
    private int id = 0;
    [Header("Item11信息")]
    public Item11Info item11Info;

    [Header("Item11或24是否运动")]
    public bool item11MoveBool=false;

    //***********************ObsType是14的障碍物****************************//
    [Header("Item14信息")]
    public Item14Info item14Info;

    //***********************ObsType是9的障碍物****************************//
    [Header("item9旋转的")]
    public Transform item9Obj;

    [Header("Item33旋转信息")]
    public Item33RotateInfo item33RotateInfo;


    [Header("Item3用于消失后生成的爆炸点")]
    public List<Transform> item3BombPoint;

    [Header("凌锥信息")]
    public LingZhuiInfo lingZhuiInfo;

    [Header("大锤信息")]
    public ItemDaChuiInfo itemDaChuiInfo;
    /// <summary>
    /// True while the hammer rests between strikes. It is set by the DaJi2 animation-finished
    /// callback and cleared when the next strike starts.
    /// </summary>
    private bool dajiBool = false;
    /// <summary>
    /// Frames counted while the hammer rests; a new strike starts once this exceeds
    /// itemDaChuiInfo.stopFrame.
    /// </summary>
    private int _stopFrame=0;

    [Header("改变")]
    private bool change;
    [Header("颜色ID")]
    private int colorId;
    private int time2;


    /// <summary>
    /// Public entry to the pool's restore.
    /// </summary>
    public void Restore()
    {
        restore();
    }

    //方块初始化信息
    public void Info()
    {
        // Cancels any bar flash left over from the last use of this pooled object.
        change = false;
        // Caches the HitChangeColor on this same object if there is one; every hit method checks
        // it for null before flashing.
        if (this.GetComponent<HitChangeColor>() != null)
        {
            hitChangeColor = this.GetComponent<HitChangeColor>();
        }
        // Objects tagged Jiasudai keep their collider as it is. The rest get a solid, enabled
        // collider, which undoes the trigger set in DesItem6Bomb and the disable done in OnBomb.
        if (gameObject.GetComponent<BoxCollider>()!=null&&gameObject.tag!="Jiasudai")
        {
            gameObject.GetComponent<BoxCollider>().isTrigger = false;
            gameObject.GetComponent<BoxCollider>().enabled = true;
        }
        offset = 0;
        _bloodVolume = 0;
      
        if (moveFrontBool)
        {
            // Puts the bar back to its base colour; colorList needs at least one entry when
            // moveFrontBool is set.
            moveFront.cube.GetComponent<Renderer>().material.color = colorList[0];
        }
        if (bombOnfo.obj!=null)
        {
            // Shows the mesh again after OnBomb hid it.
            gameObject.GetComponent<MeshRenderer>().enabled = true;
        }
        pingpong.moveBool = false;
        item11Info.moveBool = false;
        // Holds the ball kinematic with no gravity until a hit or motion releases it.
        if (item8Info.obj!=null && moveItemBool)
        {
            item8Info.moveBool = false;
            item8Info.obj.GetComponent<Rigidbody>().isKinematic = true;
            item8Info.obj.GetComponent<Rigidbody>().useGravity = false;
        }
        if (obsType == ObsType.Item8|| obsType == ObsType.Item13)
        {
            if (item8Info.obj != null && moveItemBool)
            {
                // The bounds come from this object's own local z, while LateUpdate later compares
                // them with item8Info.obj's local z.
                z_1 = transform.localPosition.z + item8Info.moveDistance / 2;
                z_2 = transform.localPosition.z - item8Info.moveDistance / 2;
            }
        }
        if (obsType == ObsType.Item10 && item10ChildList.Count != 0)
        {
            for (int i = 0; i < item10ChildList.Count; i++)
            {
                //记录子节点的坐标
               
                v3List.Add(item10ChildList[i].localPosition);
                quList.Add(item10ChildList[i].localRotation);
            }
        }
        // From the second call on, Item10 children are given their first recorded pose and
        // re-parented under item11Info.obj. With an empty child list the loop does nothing.
        if (id >= 1)
        {
            for (int i = 0; i < item10ChildList.Count; i++)
            {
                //第二次回收赋值上一次的坐标
                item10ChildList[i].localPosition = v3List[i];
                item10ChildList[i].transform.SetParent(item11Info.obj.transform, false);
                item10ChildList[i].localRotation = quList[i];
            }
        }
        // Assumes objList has at least two entries: both are turned back to zero rotation and the
        // laser effect is re-armed so it can play once more.
        if (item14Info.objList.Count != 0)
        {
            item14Info.objList[0].localRotation = Quaternion.Euler(0, 0, 0);
            item14Info.objList[1].localRotation = Quaternion.Euler(0, 0, 0);
            item14Info.teXiao.SetActive(false);
            item14Info.playAnim = false;
        }
       
        id += 1;


        //重置魔方方块
        if (obsType == ObsType.Item24)
        {
            // Item24 is slid along z in LateUpdate, so it is put back at its local origin.
            this.transform.localPosition = Vector3.zero;
        }
        //重置枪炮
        if (obsType == ObsType.Item7)
        {
            // Shows the cannon model and hides the death-animation object that DesItem6Bomb
            // switches on.
            item7Obj.SetActive(true);
            item7Anima.gameObject.SetActive(false);
        }
        //重置风扇叶
        if (obsType == ObsType.Item32)
        {
            for (int i = 0; i < item33RotateInfo.fengShanYeList.Count; i++)
            {
                item33RotateInfo.fengShanYeList[i].SetActive(false);
                item33RotateInfo.fengShanYeList[i].transform.localScale = item33RotateInfo.scaleV3;
                item33RotateInfo.fengShanYeList[i].transform.localPosition = item33RotateInfo.positionV3;
            }
            // Turns on only the first num blades; num must not exceed the list length.
            for (int i = 0; i < item33RotateInfo.num; i++)
            {
                item33RotateInfo.fengShanYeList[i].SetActive(true);
            }
            // Blade 0 keeps its own rotation and the others are spaced evenly: with 2 blades the
            // second goes to 180 degrees, with 3 they go to 120 and 240.
            if (item33RotateInfo.num == 2)
            {
                //风扇叶如果只有两个就是相对
                item33RotateInfo.fengShanYeList[1].transform.localRotation = Quaternion.Euler(0, 180, 0);
            }

            if (item33RotateInfo.num == 3)
            {
                item33RotateInfo.fengShanYeList[1].transform.localRotation = Quaternion.Euler(0, 120, 0);
                item33RotateInfo.fengShanYeList[2].transform.localRotation = Quaternion.Euler(0, 240, 0);
            }
        }

        //重置凌锥
        if (obsType == ObsType.Lingzhui)
        {
            // Hides the cone's shadow by scaling it to zero and re-arms the one-time drop.
            lingZhuiInfo.yingzi.localScale = Vector3.zero;
            lingZhuiInfo.lingZhuiDown = true;
        }

        //重置大锤
        if (obsType == ObsType.DaChui)
        {
            // Lets the hammer rise again and clears any rest count left from the last use.
            itemDaChuiInfo.up = true;
            dajiBool = false;
            _stopFrame = 0;
        }
    }

    //改变颜色的长条
    public void ChangeBool()
    {
        // Starts a flash only if none is running, so a hit during a flash neither restarts nor
        // extends it.
        if (change == false)
        {
            colorId = 0;
            time2 = 0;
            change = true;
        }
    }
    /// <summary>
    /// Called every frame for Item3 while the player moves. With time1 = 3, frames 1 and 2 show
    /// colorList2[1], and frame 3 sets it again and then immediately goes back to colorList2[0] and
    /// ends the flash.
    /// </summary>
    private void ChangeColor()
    {
        if (change)
        {
            colorId = 1;
            changeColor2();
            time2 += 1;
            if (time2 >= time1)
            {
                colorId = 0;
                changeColor2();
                time2 = 0;
                change = false;
            }
        }
    }
    /// <summary>
    /// colorList2 needs at least two entries, since colorId is 0 or 1.
    /// </summary>
    private void changeColor2()
    {
        moveFront.cube.GetComponent<Renderer>().material.color = colorList2[colorId];
    }

    //凌锥--下落
    private void LingzhuiDown()
    {
        // Fires once: the drop animation plays the first time the cone is no more than dowmDis
        // ahead of the player in z, or once the player has passed it.
        if (lingZhuiInfo.lingZhuiDown)
        {
            if (this.transform.position.z - Player.Instance.obj.position.z <= lingZhuiInfo.dowmDis)
            {
                lingZhuiInfo.lingZhuiDown = false;
                lingZhuiInfo.anim.Play("LingzhuiDown");
            }
        }
    }

    //大锤--上升
    private void DaChuiUp()
    {
        if (itemDaChuiInfo.up)
        {
            // Moves toward y = -0.2 at 50 units per second.
            this.transform.position = Vector3.MoveTowards(this.transform.position, new Vector3(this.transform.position.x, -0.2f, this.transform.position.z), Time.deltaTime * 50);
            // Stops as soon as y reaches -0.55, which is before -0.2, then snaps to -0.2 and
            // schedules the first strike.
            if (this.transform.position.y>=-0.55f)
            {
                itemDaChuiInfo.up = false;
                this.transform.position = new Vector3(this.transform.position.x, -0.2f, this.transform.position.z);
                StartCoroutine(Out2());
            }
        }
    }

    /// <summary>
    /// After 0.2 s it plays the first strike and its smoke. The callback passed to
    /// UIMgr.Instance.AnimListener sets dajiBool, which starts the rest count in DaChuiDaJi.
    /// </summary>
    IEnumerator Out2()
    {
        yield return new WaitForSeconds(0.2f);
        itemDaChuiInfo.daChuiAnim.Play("DaJi2");
        StartCoroutine(DaChuiSmoke());
        StartCoroutine(UIMgr.Instance.AnimListener(itemDaChuiInfo.daChuiAnim, "DaJi2", () =>
        {
            dajiBool = true;
        }));
    }

    /// <summary>
    /// Runs every frame for DaChui. While resting it counts frames, and when the count goes past
    /// stopFrame it strikes again; e.g. with stopFrame = 30 the next strike starts on the 31st
    /// resting frame. The cycle repeats through the same callback.
    /// </summary>
    public void DaChuiDaJi()
    {
        if (dajiBool)
        {
            _stopFrame++;
            if (_stopFrame>itemDaChuiInfo.stopFrame)
            {
                _stopFrame = 0;
                dajiBool = false;
                itemDaChuiInfo.daChuiAnim.Play("DaJi2");
                StartCoroutine(DaChuiSmoke());
                StartCoroutine(UIMgr.Instance.AnimListener(itemDaChuiInfo.daChuiAnim, "DaJi2", () =>
                {
                    dajiBool = true;
                }));
            }
        }
    }

    /// <summary>
    /// Delays the camera shake and the dust effect (pool index 1 at smokePoint) by 0.3 s after each
    /// strike starts.
    /// </summary>
    private IEnumerator DaChuiSmoke()
    {
        yield return new WaitForSeconds(0.3f);
        CameraMove._instance.Init(10, 15);
        CameraMove._instance.SetShake();

        TeXiaoPool._instance.Create(1, itemDaChuiInfo.smokePoint, false);
    }

    void LateUpdate () {
        //旋转的ob
        if (obsType == ObsType.Item32)
        {
            if (item33RotateInfo.rotateObj!=null)
            {
                // The fan turns by rotateSpeed degrees every frame, whether or not the player is
                // moving.
                item33RotateInfo.rotateObj.Rotate(new Vector3(0, 1, 0)*item33RotateInfo.rotateSpeed);
            }
        }

        // All other per-type motion runs only while Player.Instance.moveZ is true.
        if (Player.Instance.moveZ)
        {
            switch (this.obsType)
            {
                //是//1.边扫边转
                case ObsType.Item1:
                    break;
                    //是2.左右往返运动 8.前后左右往返运动//是2.左右往返运动
                case ObsType.Item2:
                case ObsType.Item8:
                case ObsType.Item9:
                case ObsType.Item13:
                    //2.左右来回运动
                    if (pingpongBool)
                    {
                        // Side-to-side motion starts once the player is within pingpong.distance
                        // in z, and moveBool then stays true until Info clears it.
                        distancePlayer = Player.Instance.obj.transform.position.z - this.transform.position.z;
                        if (Mathf.Abs(distancePlayer) <= pingpong.distance || distancePlayer == 0)
                        {
                            if (pingpong.moveBool == false)
                            {
                                pingpong.moveBool = true;
                            }
                        }
                        if (pingpong.moveBool)
                        {
                            var tempX = pingpong.obj.transform.position.x;
                            // Past +dis or below -dis in world x, index is chosen so that index
                            // times speed points back inward, so a negative speed works too. With
                            // speed 2 and x > dis, index becomes -1 and the object moves at -2 per
                            // second.
                            if (tempX > pingpong.dis)
                            {
                                if (pingpong.speed > 0)
                                {
                                    pingpong.index = -1;
                                }
                                else
                                {
                                    pingpong.index = 1;
                                }
                            }
                            if (tempX < -pingpong.dis)
                            {
                                if (pingpong.speed > 0)
                                {
                                    pingpong.index = 1;
                                }
                                else
                                {
                                    pingpong.index = -1;
                                }
                            }
                            // Translate without a Space argument moves in the object's local axes,
                            // while the bounds test above uses world x.
                            pingpong.obj.transform.Translate(new Vector3(pingpong.index, 0, 0) * Time.deltaTime * pingpong.speed);
                            if (obsType == ObsType.Item9)
                            {
                                // The spin follows the travel direction and scales with speed per
                                // frame.
                                item9Obj.Rotate(new Vector3(0, 0, -pingpong.index) * pingpong.speed);
                            }
                            if (obsType == ObsType.Item8)
                            {
                                item8Info.item.Rotate(new Vector3(0, 0, -pingpong.index) * pingpong.speed);
                            }
                        }
                    }
                    //前后往返运动
                    if (obsType == ObsType.Item8 || obsType == ObsType.Item13)
                    {
                        // An Item8/Item13 that moves side to side skips the front/back motion, and
                        // return ends LateUpdate for this frame.
                        if (pingpongBool == true)
                        {
                            return;
                        }
                        // A speed of 0 turns the front/back motion off.
                        if (item8Info.speed == 0)
                        {
                            return;
                        }
                        if (moveItemBool)
                        {
                            distancePlayer = Player.Instance.obj.transform.position.z - this.transform.position.z;
                            if (Mathf.Abs(distancePlayer) <= item8Info.triggerDistance || distancePlayer == 0)
                            {
                                if (item8Info.moveBool == false)
                                {
                                    item8Info.moveBool = true;
                                }
                            }
                            if (item8Info.moveBool)
                            {
                                var tempZ = item8Info.obj.transform.localPosition.z;

                                // Uses the same bounce rule as the side-to-side motion, applied to
                                // the z_1/z_2 bounds set in Info.
                                if (tempZ > z_1)
                                {
                                    if (item8Info.speed < 0)
                                    {
                                        item8Info.index = 1;
                                    }
                                    else
                                    {
                                        item8Info.index = -1;
                                    }
                                }
                                if (tempZ < z_2)
                                {
                                    if (item8Info.speed < 0)
                                    {
                                        item8Info.index = -1;
                                    }
                                    else
                                    {
                                        item8Info.index = 1;
                                    }
                                }

                                item8Info.obj.transform.Translate(new Vector3(0, 0, item8Info.index) * Time.deltaTime * item8Info.speed, Space.Self);
                                // The ball's visual rolls around x in the direction of travel.
                                item8Info.item.Rotate(new Vector3(item8Info.index, 0, 0) * item8Info.speed);
                            }
                        }

                    }
                    break;
                case ObsType.Item3:
                    //3.打到往前运动
                    ChangeColor();
                    break;
                case ObsType.Item4:
                    //4.固定不动的炸弹 有爆炸特效
                    break;
                case ObsType.Item5:
                    //5.固定不动的发射炸弹
                    break;
                case ObsType.Item6:
                    break;
                case ObsType.Item7:
                    //7.方块炮筒--打到后有动画碎片特效
                    break;
                case ObsType.Item10:
                    break;
                case ObsType.Item11:
                case ObsType.Item24:
                    if (item11MoveBool)
                    {
                        // The Item11/Item24 trigger distance is read from
                        // item8Info.triggerDistance.
                        distancePlayer = Player.Instance.obj.transform.position.z - this.transform.position.z;
                        if (Mathf.Abs(distancePlayer) <= item8Info.triggerDistance || distancePlayer == 0)
                        {
                            if (item11Info.moveBool == false)
                            {
                                item11Info.moveBool = true;
                                v3End = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - item11Info.moveDistance);
                            }
                        }
                        if (item11Info.moveBool)
                        {
                            // Steps item11Info.speed units per frame toward v3End; e.g. speed 0.1
                            // and moveDistance 5 arrive in 50 frames.
                            transform.localPosition = Vector3.MoveTowards(transform.localPosition, v3End, item11Info.speed);
                        }
                    }
                    break;
                case ObsType.Item12:
                    //12.海浪
                    break;
                case ObsType.Item14:
                    //14.激光
                    if (item14Info.anim != null && Player.Instance.moveZ == true)
                    {
                        distancePlayer = Player.Instance.obj.transform.position.z - this.transform.position.z;
                        if (Mathf.Abs(distancePlayer) <= item14Info.triggerDistance || distancePlayer == 0)
                        {
                            // The laser plays once per Info call, because playAnim stays true
                            // until Info resets it.
                            if (item14Info.playAnim == false)
                            {
                                item14Info.teXiao.SetActive(true);
                                item14Info.playAnim = true;
                                item14Info.anim.Play("jiguangAnima");
                            }
                        }
                    }
                    break;
                case ObsType.Item15:
                    //15.盾牌
                    break;
                case ObsType.Item16:
                    //16.囚牢
                    break;
                case ObsType.Item17:
                    //17.加速带
                    break;
                case ObsType.Item18:
                    //18.空翻桥
                    break;
                case ObsType.Item19:
                    //19.风轮
                    break;
                case ObsType.Item20:
                    break;
                case ObsType.Item21:
                    break;
                case ObsType.Item22:
                    break;
                case ObsType.Item23:
                    break;
                case ObsType.Item25:
                    break;
                case ObsType.Item26:
                    break;
                case ObsType.Item27:
                    break;
                case ObsType.Item28:
                    break;
                case ObsType.Item29:
                    break;
                case ObsType.Lingzhui:
                    LingzhuiDown();
                    break;
                case ObsType.DaChui:
                    //大锤上升
                    if (itemDaChuiInfo.up)
                    {
                        // The hammer starts rising only once it is no more than dowmDis ahead of
                        // the player in z.
                        if (this.transform.position.z - Player.Instance.obj.position.z <= itemDaChuiInfo.dowmDis)
                        {
                            DaChuiUp();
                        }
                    }
                    //大锤--下落
                    DaChuiDaJi();
                    break;
            }
        }
    }

    //3.打到往前运动--3.打到往前运动（角色方向）---不消失
    public void OnMoveFront( Vector3 explosionPos)
    {
        // Each hit counts once. The push is a fixed 90000 along local forward, applied at the
        // hit's horizontal offset from the centre, so off-centre hits also turn the object.
        _bloodVolume++;
        Vector3 dir1 = new Vector3(explosionPos.x-this.transform.position.x,0, explosionPos.z - this.transform.position.z);
        Vector3 dir2 = this.transform.TransformDirection(new Vector3(0, 0, 1)).normalized;
        Vector3 force = dir2 * 90000;
        GetComponent<Rigidbody>().AddForceAtPosition(force, transform.position+ dir1, ForceMode.Force);
        // From the 10th hit on, the bar switches to colorList[1] and gets its own flash; earlier
        // hits use HitChangeColor instead.
        if (_bloodVolume>=10)
        {
            moveFront.cube.GetComponent<Renderer>().material.color = colorList[1];
            ChangeBool();
        }
        else
        {
            if (hitChangeColor != null)
            {
                hitChangeColor.ChangeBool();
            }
        }
        //消失
        if (_bloodVolume >= moveFront.bloodVolume)
        {
            TeXiaoPool._instance.Bomb(item3BombPoint);
            moveFront.moveBool = false;
            pingpongBool = false;
            this.gameObject.SetActive(false);
        }
    }

    //4.固定不动的炸弹
    public void OnBomb()
    {
        if (hitChangeColor != null)
        {
            hitChangeColor.ChangeBool();
        }

        // Shakes the camera, plays the sound and spawns effect 0. The mesh and collider go off at
        // once, and the object itself is deactivated 0.4 s later by Hide. Info turns the mesh and
        // collider back on.
        CameraMove._instance.Init(20, 30);
        CameraMove._instance.SetShake();

        SoundManager.Instance.Play(Enums.SoundId.Bomb,false,null,6);
        TeXiaoPool._instance.Create(0, transform, false);

        StartCoroutine(Hide());
        gameObject.GetComponent<MeshRenderer>().enabled = false;
        gameObject.GetComponent<BoxCollider>().enabled = false;

        Vector3 explosionPos = bombOnfo.obj.transform.position;

        //爆炸力
        Collider[] colliders = Physics.OverlapSphere(explosionPos, bombOnfo.radius);
        foreach (Collider hit in colliders)
        {
            Rigidbody rb = hit.GetComponent<Rigidbody>();
            if (rb != null)
            {
                if (rb.gameObject.tag=="Cube")
                {
                    rb.AddExplosionForce(bombOnfo.power, explosionPos, bombOnfo.radius, bombOnfo.upforce, ForceMode.VelocityChange);
                }
            }
        }
    }

    /// <summary>
    /// Delay that lets the bomb effect start before the object is deactivated.
    /// </summary>
    IEnumerator Hide()
    {
        yield return new WaitForSeconds(0.4f); 
        this.gameObject.SetActive(false);
    }

    //6.--砖块--3.有出现概率（-爆炸）--引爆后消失（定时）
    //爆炸-由上面炸弹带动爆炸
    public void DesItem6Bomb(Transform bullet)
    {
        // Hits after the limit is reached are ignored.
        if (_bloodVolume >= item6BloodVolume)
        {
            return;
        }
        if (hitChangeColor != null)
        {
            hitChangeColor.ChangeBool();
        }
        _bloodVolume++;
        if (_bloodVolume >= item6BloodVolume)
        {
            // With no death animation the object goes straight back to the pool. Otherwise the
            // collider becomes a trigger, the model is swapped for the "dead" animation, and it is
            // restored when that animation ends.
            if (item7Anima==null)
            {
                restore();
            }
            else
            {
                GetComponent<BoxCollider>().isTrigger = true;
                item7Obj.SetActive(false);
                item7Anima.gameObject.SetActive(true);
                item7Anima.Play("dead");
                StartCoroutine(UIMgr.Instance.AnimListener(item7Anima, "dead", () =>
                {
                    item7Anima.gameObject.SetActive(false);
                    restore();
                }));
            }
        }
    }

    //**********************3.打到往前运动--爆炸---消失**********************
    public void DesItem9Bomb(Transform bullet)
    {
        if (hitChangeColor != null)
        {
            hitChangeColor.ChangeBool();
        }
        _bloodVolume++;
        // Shares item6BloodVolume as its limit. At that count it spawns effect 2 and is
        // deactivated rather than restored to the pool.
        if (_bloodVolume >= item6BloodVolume)
        {
            TeXiaoPool._instance.Create(2, this.transform, false);
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Deactivates the object at once, spawning effect 2 only if it is tagged Item9.
    /// </summary>
    public void CenterPoint()
    {
        if (this.gameObject.tag=="Item9")
        {
            TeXiaoPool._instance.Create(2, this.transform, false);
        }
        this.gameObject.SetActive(false);
    }


    public void DesItem8Bomb(Transform bullet)
    {
        if (hitChangeColor != null)
        {
            hitChangeColor.ChangeBool();
        }
        Vector3 explosionPos = bullet.transform.position;

        // A small push (0.5 within radius 1) from the bullet's position, with no hit counting.
        GetComponent<Rigidbody>().AddExplosionForce(0.5f, explosionPos, 1, 0, ForceMode.VelocityChange);
    }

    #region  4.固定不动的--砖块+爆炸（+沿外表面往前运动）
    /// <summary>
    /// Pushes the given obj rather than this object, with force 4 from the bullet's position.
    /// </summary>
    public void DesItem10Bomb(Transform bullet,GameObject obj)
    {
        if (hitChangeColor != null)
        {
            hitChangeColor.ChangeBool();
        }
        Vector3 explosionPos = bullet.transform.position;

        obj.GetComponent<Rigidbody>().AddExplosionForce(4, explosionPos, 1, 0, ForceMode.VelocityChange);
    }

    #endregion


    #region 7.--打到后有动画碎片特效--+爆炸

    //砖块--7-爆炸
    public void Item11Bomb()
    {
        if (hitChangeColor != null)
        {
            hitChangeColor.ChangeBool();
        }

        _bloodVolume++;
        if (item11Anima!=null)
        {
            // The attack trigger is only set when the base layer is not already in the attack
            // state.
            if (!item11Anima.GetCurrentAnimatorStateInfo(0).IsName("attack"))
            {
                item11Anima.SetTrigger("attack");
            }
        }
        // At itemBloomVolume hits the dead trigger fires, and any rigidbody is released to gravity
        // and pushed with force 20 from its own centre. Every later hit repeats this.
        if (_bloodVolume >= itemBloomVolume)
        {
            if (item11Anima != null)
            {
                if (!item11Anima.GetCurrentAnimatorStateInfo(0).IsName("dead"))
                {
                    item11Anima.SetTrigger("dead");
                }
            }
            
            if (this.GetComponent<Rigidbody>()!=null)
            {
                Debug.Log(gameObject.name);
                GetComponent<Rigidbody>().useGravity = true;
                GetComponent<Rigidbody>().isKinematic = false;
                Vector3 explosionPos = this.transform.position;
                this.GetComponent<Rigidbody>().AddExplosionForce(20, explosionPos, 1, 0, ForceMode.VelocityChange);
            }
        }
    }

    #endregion

    #region 13.金蛋--引爆-消失
    public void DesJindanBomb()
    {
        if (hitChangeColor != null)
        {
            hitChangeColor.ChangeBool();
        }
        _bloodVolume++;
        // At jindanBloomVolume hits (default 3) it plays the egg sound, spawns effect 4 and goes
        // back to the pool.
        if (_bloodVolume >= jindanBloomVolume)
        {
            SoundManager.Instance.Play(Enums.SoundId.Jindan, false, null, 6);
            TeXiaoPool._instance.Create(4, transform, false);

            restore();
        }
    }

    #endregion

    /// <summary>
    /// The pool's init hooks are left empty, so Info is where per-use setup happens.
    /// </summary>
    protected override void OnInitFirst()
    {
       
    }

    protected override void OnInitSecond()
    {
    }

    protected override void OnUpdate()
    {
        if (addSpeedInfo.obj != null)
        {
            // The offset comes from Time.time rather than being added up frame by frame; at 10 s
            // it is -8.
            offset = -Time.time * 0.8f;
            addSpeedInfo.material.mainTextureOffset = new Vector2(offset, 0);
        }
        // Anything that falls below y = -5 goes back to the pool, except objects tagged DaChuiBox.
        if (transform.position.y <= -5&&gameObject.tag!="DaChuiBox")
        {
            restore();
        }
    }

    public void CubeBomb(Vector3 explosionPos)
    {
        // A local x that is infinite, NaN or at the float limit freezes the rigidbody, puts the
        // object at its local origin and deactivates it.
        if (this.transform.localPosition.x >= +float.MaxValue || this.transform.localPosition.x <= -float.MaxValue || float.IsInfinity(this.transform.localPosition.x) || float.IsNaN(this.transform.localPosition.x))
        {
            GetComponent<Rigidbody>().useGravity = false;
            GetComponent<Rigidbody>().isKinematic = true;
            this.transform.localPosition = Vector3.zero;
            this.gameObject.SetActive(false);
        }
        else
        {
            // Otherwise it gets an explosion of strength power within radius 1, plus an extra 15
            // units of velocity along world z.
            this.GetComponent<Rigidbody>().AddExplosionForce(power, explosionPos, 1, 0, ForceMode.VelocityChange);
            this.GetComponent<Rigidbody>().AddForce(new Vector3(0, 0, 15), ForceMode.VelocityChange);
        }
    }

}
