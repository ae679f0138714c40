/*
 * Runs the player tank in a forward-scrolling level. Each frame at normal time scale, LateUpdate
 * moves this transform forward, slides the model child (obj) inside lateral and depth bounds from
 * single-finger drags, ramps boost speed, steps a jump-then-two-bounces state machine and moves
 * the camera. FixedUpdate fires bullets on a step counter. Update handles falling off the road,
 * the invincibility countdown and the boss camera moves. Public flags such as moveZ,
 * shootingInfo.shooting, bossSuccess and closeupBool gate each behaviour; Initialization clears
 * them and resets speeds, health and positions before a run, and Die/ShowMain route the first
 * death to the revive dialog and later ones to an explosion and the result dialog.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 玩家控制器：线上逻辑
/// </summary>
public class Player : MonoSingleton<Player>
{
    [Header("开始时坦克上升的特效")]
    public GameObject startEffect;
    [Header("开始游戏开始路段底座动画")]
    public Animation dizuoAnima;
    [Header("死亡等待复活时闪动动画---开始游戏上升动画")]
    public Animation playerAnima;
    //=====================道路====================
    [Header("复活位置重置后打开附近障碍物的释放触发盒子")]
    public GameObject _reliveDes;
    /// <summary>
    /// The material's mainTextureOffset x acts as the health bar: 0 is full, and 0.5 is written
    /// when the tank falls and health is zeroed.
    /// </summary>
    [Header("坦克血条变化")]
    public Material tankeBlood;
    [Header("坦克模型")]
    public GameObject tankModel;
    [Header("坦克爆炸特效")]
    public GameObject bombEffect;
    /// <summary>
    /// Counts FixedUpdate steps while shooting; a bullet spawns when it reaches a multiple of
    /// Attribute.Instance.nowShootingSpeed, and the count then restarts at zero.
    /// </summary>
    private int time0 = 0;//射击计时器 修武器加成
    [Header("射击信息")]
    public ShootingInfo shootingInfo;
    [Header("模型")]
    public Transform obj;
    [Header("摄像机")]
    public Transform cameraPlayer;
    [Header("摄像机")]
    public Camera camera0;
    [Header("是否经过跳板加速")]
    public bool isTiaobanSpeedUp;
    [Header("跳板加速计时器")]
    public float _timer3;
    [Header("坦克血量")]
    public int BloodVolume = 3;
    [Header("开始往前移动")]
    public bool moveZ;
    [Header("往前移动的速度")]
    public float speedZ = 12;
    /// <summary>
    /// Last scaled vertical drag value from ModelMove, kept after the frame ends.
    /// </summary>
    public float _y2;
    [Header("中间变量不用管")]
    public float speedZ_2 = 12;
    /// <summary>
    /// Ceiling for the boost ramp; with speedZ at 12 and +1 per frame it is reached after 19
    /// frames.
    /// </summary>
    private float addSpeed = 31;
    private float objX;
    private float objZ;
    [Header("坦克的模型列表")]
    public List<GameObject> tankeModelList;
    [Header("坦克的履带材质列表")]
    public List<Material> tankeMaterialList;
    [Header("坦克的履带材质")]
    public Material tankeMaterial;
    /// <summary>
    /// Accumulated scroll of the track texture, growing by deltaTime times tankeSpeedRotate each
    /// running frame; Initialization sets it back to zero.
    /// </summary>
    private float offset = 0;

    /// <summary>
    /// Update overwrites left and right every frame (±3 when the model is at least 2.09 high,
    /// otherwise ±2.4), so inspector values here do not persist.
    /// </summary>
    [Header("左边距")]
    public float left = -2.4f;
    [Header("右边距")]
    public float right = 2.4f;
    /// <summary>
    /// up and down bound the model's local z (forward and back), not its height; ModelMove compares
    /// them against z.
    /// </summary>
    [Header("上边距")]
    public float up = 2f;
    [Header("下边距")]
    public float down = -7;
    [Header("左右上下移动的速度")]
    public float speed = 0.006f;
    [Header("初始位置")]
    Vector3 v0 = Vector3.zero;
    [Header("模型初始位置")]
    Vector3 v1 = new Vector3(0, 0, -5);
    [Header("坦克履带转动的速度")]
    public float tankeSpeedRotate = 0.4f;
    [Header("跳跃的速度")]
    public float jumpSpeed = 0.3f;
    [Header("跳跃的步长")]
    float jumpStep = 0.0175f;
    [Header("是否在地面上")]
    bool groundBool = true;
    [Header("是否可以跳跃")]
    public bool timeJumpBool = true;
    public int num_1 = 0;
    //===================加速=================
    [Header("加速")]
    public bool addSpeedBool = false;
    [Header("减速")]
    public bool reduceSpeedBool = false;
    /// <summary>
    /// Frame counter for the boost; at 120 frames the boost ends and the slow-down phase starts.
    /// </summary>
    public int time1;
    [Header("加速的速度线")]
    public GameObject suduxian;
    //====================================
    [Header("上升")]
    public bool jumpBool = false;
    [Header("下降")]
    public bool downBool = false;
    /// <summary>
    /// Pitch of the model during a jump: −2 degrees per frame rising and +2 per frame falling, then
    /// forced back to 0 on landing.
    /// </summary>
    float rotation_x;//翻滚
    /// <summary>
    /// The four rebound flags run in order after the first landing: a bounce starting at 0.15, its
    /// fall, a smaller bounce starting at 0.08, and its fall.
    /// </summary>
    bool reboundJump1 = false;
    bool reboundDown1 = false;
    bool reboundJump2 = false;
    bool reboundDown2 = false;
    [Header("拖尾")]
    public GameObject tail;
    /// <summary>
    /// Collider size and center that Initialization writes back onto PlayerTrigger's box collider.
    /// </summary>
    Vector3 v5 = new Vector3(0.5f, 0.5f, 0.5f);
    Vector3 v6 = new Vector3(0f, -0.24f, 0f);
    public bool dieBool;
    [Header("坦克往前走")]
    public bool objMoveBool = false;
    [Header("按下的时间")]
    public int time2 = 0;
    [Header("坦克落地烟尘的节点")]
    public Transform smokePoint;
    /// <summary>
    /// Latch so the fall death in Update triggers once per run; cleared only by Initialization.
    /// </summary>
    public bool dieBool2 = false;
    [Header("复活次数")]
    public int reliveTimes;
    [Header("是否过关")]
    public bool isPass;
    /// <summary>
    /// Camera local position restored by Initialization.
    /// </summary>
    Vector3 _cameraPos = new Vector3(0, 2f, -12f);
    [Header("摄像机的高度")]
    public float Y = 2f;
    float Z = -12f;
    [Header("左右移动的速度")]
    float speedLeftRight = 100;
    [Header("前后移动的速度")]
    float speedUpDown = 100;
    [Header("此局金币获得数量")]
    public long getCoin = 0;
    [Header("当前关卡收集到是钻石数量")]
    public int getDiamondsNum = 0;
    [Header("是否是大调死亡")]
    public bool jumpDie = false;
    [Header("过关后的彩带")]
    public GameObject successYanHua;
    [Header("角色父节点")]
    public GameObject peopleObj;
    [Header("摄像机上升")]
    public bool cameUpBool;
    [Header("摄像机下降")]
    public bool cameDownBool;
    [Header("角色模型")]
    public List<GameObject> peopleList;
    [Header("播放的动作id")]
    public int animIndex = 0;
    int id = 0;
    int _id;
    [Header("结算时候用于显示角色跟坦克的摄像机")]
    public GameObject resultPlayerCamera;
    [Header("是否有体验")]
    public bool testPlayer;
    [Header("保护罩")]
    public GameObject baohuzhao;
    public bool wudi;
    /// <summary>
    /// Update frames spent invincible; at 180 (about 3 seconds at 60 fps) the state ends.
    /// </summary>
    int time;
    [Header("坦克开始进入打Boss")]
    public bool startBoss = false;
    [Header("坦克开始进入打Boss")]
    public bool startBoss2 = true;
    /// <summary>
    /// Local position of the tank model after Initialization.
    /// </summary>
    Vector3 startV3 = new Vector3(0, -3, 0);
    [Header("边界")]
    public float zhuanBianJie = 20;
    [Header("旋转速度")]
    float zhuanSpeed = 1;
    [Header("旋转X轴")]
    private float zhuanX;
    [Header("旋转Y轴")]
    private float zhuanY;
    [Header("被攻击点")]
    public Transform hitPoint;
    [Header("打boss成功")]
    public bool bossSuccess = false;
    [Header("打Boss成功后摄像机的点")]
    public Transform bossCameStop;
    [Header("特写镜头摄像机的点")]
    public Transform closeupPoint;
    [Header("点")]
    public Vector3 v3;
    [Header("Boss特写")]
    public bool closeupBool;
    [Header("特写之后恢复")]
    public bool recoveryBool;
    Vector3 peopleEndPoint = new Vector3(0, 0, -1);
    Vector3 successV3 = new Vector3(0, 1.6f, -5.83f);
    /// <summary>
    /// Camera local position targeted when recovering from the boss close-up.
    /// </summary>
    Vector3 v2 = new Vector3(0, 7f, -12);
    public Vector3 shootingV3 = new Vector3(0, 0, 0);
    public SkillInfo skillInfo;
    int index = 0;

    #region Start
    /// <summary>
    /// 启动
    /// </summary>
    void Start()
    {
        // Mirrors part of Initialization for the first scene load, then builds the road pieces.
        speedLeftRight = 100;
        speedUpDown = 100;
        getCoin = 0;
        _timer3 = 0;
        isTiaobanSpeedUp = false;
        _reliveDes.SetActive(false);
        ShowTanke(AppData.Instance.nowPlayerID);
        tankeMaterial = tankeMaterialList[AppData.Instance.nowPlayerID];
        isPass = false;
        reliveTimes = 0;
        BloodVolume = 3;
        tankeBlood.mainTextureOffset = new Vector2(0, 0);//血量重置
        tankModel.SetActive(true);
        peopleObj.SetActive(true);
        bombEffect.SetActive(false);
        timeJumpBool = true;

        Road._instance.ChangeColor();
        //默认加载起点和障碍
        int createCount = 2;//创建的道路条数
        // When the shown level is within Road's level count, the number of road pieces comes from
        // that checkpoint's roadName list; otherwise two are made. Index 0 is then created once
        // more with the first flag set.
        if (AppData.Instance.showLevel <= Road._instance.lv)
        {
            createCount = Road._instance.checkpointInfo.checkpoint[AppData.Instance.showLevel].roadName.Count;
        }
        for (int i = 0; i < createCount; i++)
        {
            Road._instance.Create(i, false, false);
        }
        Road._instance.Create(0, true, false);
    }
    #endregion

    #region Update
    /// <summary>
    /// 更新
    /// </summary>
    private void Update()
    {
        // While the model is at least 2.09 high the lateral bounds widen from ±2.4 to ±3.
        if (obj.transform.localPosition.y >= 2.09f)
        {
            left = -3;
            right = 3;
        }
        else
        {
            left = -2.4f;
            right = 2.4f;
        }
        // Falling to y ≤ −1 kills the tank once per run. If not yet running, the early return also
        // skips the invincibility and boss camera updates for that frame.
        if (obj.transform.localPosition.y <= -1 && dieBool2 == false)//开始跑就开点
        {
            if (moveZ==false)
            {
                return;//没开始跑不让死
            }
            // On every fifth level (levelId 4, 9, 14…), when curTank is below 27 and no revive has
            // been used yet, RunDlg's playerDieBoss is set and ShowPlayer selects the tank
            // returned by Experience() before the death proceeds.
            if ((AppData.Instance.levelId + 1) % 5 == 0 && AppData.Instance.curTank < 27 && reliveTimes == 0)
            {
                RunDlg._instance.playerDieBoss = true;
                ShowPlayer.Instance.SelectTank(ShowPlayer.Instance.Experience());
            }
            tankeBlood.mainTextureOffset = new Vector2(0.5f, 0);//血量归零
            BloodVolume = 0;
            Die();
            dieBool2 = true;
        }
        WuDi();
        BossSuccess();
        BossCloseup();
    }
    #endregion
    #region 游戏开始初始
    /// <summary>
    /// 游戏开始初始
    /// </summary>
    public void Initialization()
    {
        // Resets all per-run state before a run: boss and invincibility flags, camera, character,
        // pooled objects, speeds, health, jump phases and the PlayerTrigger collider. It does not
        // start movement or shooting.
        bossSuccess = false;
        zhuanX = 0;
        zhuanY = 0;
        tankModel.transform.localPosition = startV3;
        tankModel.transform.localRotation = Quaternion.Euler(0,0,0);
        shootingInfo.bulletPoint.localRotation = Quaternion.Euler(0,0,0);
        UIMgr.Instance.addJinDan = 0;
        startBoss = false;
        startBoss2 = true;
        wudi = false;
        time = 0;
        baohuzhao.SetActive(false);
        testPlayer = false;

        obj.gameObject.SetActive(true);
        resultPlayerCamera.SetActive(false);
        OnSkill(false);
        Z = -12;
        cameDownBool = false;
        cameUpBool = false;
        Y = 2f;
        peopleObj.transform.localPosition = new Vector3(0,0,-1);
        peopleObj.transform.localRotation =Quaternion.Euler(0,-180,0);

        OnShowPlayer(AppData.Instance.peopleId);
        PlayAnim();

        getDiamondsNum = 0;
        jumpDie = false;

        // Returns pooled objects (bullets, effects) before positions are reset, so nothing from
        // the previous run remains.
        RestoreAllPool.Instance.RestoreAll();

        getCoin = 0;

        offset = 0;

        _timer3 = 0;
        isTiaobanSpeedUp = false;
        _reliveDes.SetActive(false);
        ShowTanke(AppData.Instance.nowPlayerID);
        tankeMaterial = tankeMaterialList[AppData.Instance.nowPlayerID];
        isPass = false;
        reliveTimes = 0;
        BloodVolume = 3;
        tankeBlood.mainTextureOffset = new Vector2(0, 0);//血量重置
        tankModel.SetActive(true);
        peopleObj.SetActive(true);
        bombEffect.SetActive(false);

        dieBool2 = false;
        num = 0;
        isKeyDown = false;
        isJump = false;

        cameraPlayer.transform.localPosition = _cameraPos;

        timeJumpBool = true;
        time2 = 0;
        groundBool = true;
        transform.localPosition = v0;
        obj.localPosition = v1;
        addSpeedBool = false;
        reduceSpeedBool = false;
        // Restores the working speed so any boost or ramp speed from the previous run is dropped.
        speedZ_2 = speedZ;
        jumpSpeed = 0.3f;
        downBool = false;
        jumpBool = false;
        obj.transform.localRotation = Quaternion.Euler(0, 0, 0);
        objMoveBool = false;
        // PlayerTrigger may not exist yet; its collider and gravity reset is skipped in that case.
        if (PlayerTrigger.Instance != null)
        {
            PlayerTrigger.Instance.objRigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
            PlayerTrigger.Instance.objBoxCollider.size = v5;
            PlayerTrigger.Instance.objBoxCollider.center = v6;
            PlayerTrigger.Instance.endBool = false;
            PlayerTrigger.Instance.carEndBool = false;
            PlayerTrigger.Instance.NoGravity();
        }
        successYanHua.SetActive(false);
        closeupBool = false;
        recoveryBool = false;
    }
    #endregion
    #region 开始位置
    /// <summary>
    /// 开始位置
    /// </summary>
    public void StartPosition()
    {
        transform.localPosition = v0;
        obj.localPosition = v1;
    }
    #endregion

    #region LateUpdate
    /// <summary>
    /// 延时更新
    /// </summary>
    private void LateUpdate()
    {
        // Runs only when timeScale is exactly 1, so a pause at 0 or any slow motion freezes all
        // movement here. Camera moves go first, then forward motion, drag, boost, jump and the
        // model's own forward motion.
        if (Time.timeScale == 1)
        {
            CameraUp();
            CameraDown();
            MoveZ();
            ModelMove();
            AddSpeed();
            JumpAndDown();
            MoveObj();
        }
    }
    #endregion

    #region FixedUpdate
    /// <summary>
    /// 固定更新
    /// </summary>
    private void FixedUpdate()
    {
        // Bullet timing is counted in physics steps, so fire rate does not depend on frame rate;
        // at a 0.02 s fixed step and nowShootingSpeed 10, a bullet fires every 0.2 s.
        if (Time.timeScale == 1)
        {
            OnCreateBullet();
        }
    }
    #endregion
    #region 开始射击
    /// <summary>
    /// 开始射击
    /// </summary>
    public void OnCreateBullet()
    {
        // Fires only while shootingInfo.shooting is set; Die, Die2 and LoadResult clear it.
        if (shootingInfo.shooting)
        {
            time0++;
            if (time0 % Attribute.Instance.nowShootingSpeed == 0)
            {
                SoundManager.Instance.Play(Enums.SoundId.Shooting, false, null, 6);
                time0 = 0;
                BulletPool._instance.Create(shootingInfo.bulletPoint);
            }
        }
    }
    #endregion

    #region 往前移动
    /// <summary>
    /// 往前移动
    /// </summary>
    void MoveZ()
    {
        // Moves this whole transform (camera included) forward along its local forward axis at
        // speedZ_2 per second and scrolls the track texture to match.
        if (moveZ)
        {
            // A ramp boost forces speed 30 every frame for one second, overriding any tap boost,
            // then restores speedZ.
            if (isTiaobanSpeedUp)
            {
                _timer3+=Time.deltaTime;
                speedZ_2 = 30;
                if (_timer3>=1)
                {
                    _timer3 = 0;
                    isTiaobanSpeedUp = false;
                    speedZ_2 = speedZ;
                }
            }

            offset += Time.deltaTime * tankeSpeedRotate;
            tankeMaterial.mainTextureOffset = new Vector2(offset, 0);
            transform.Translate(Vector3.forward * speedZ_2 * Time.deltaTime);
        }
    }

    #endregion


    #region 过关
    /// <summary>
    /// After 2 seconds, hides the run dialog, shows the result dialog, stops the model's own
    /// forward motion, and hides the trail and places it 0.4 below the model.
    /// </summary>
    public IEnumerator ShowMain2()
    {
        yield return new WaitForSeconds(2);
        RunDlg._instance.OnHide();
        UIMgr.Instance.ShowDlg(Enums.DlgId.DlgResult);
        objMoveBool = false;

        tail.SetActive(false);
        tail.transform.position = new Vector3(obj.position.x,obj.position.y-0.4f,obj.position.z);
    }
    #endregion

    #region 模型左右移动
    /// <summary>
    /// 模型左右移动
    /// </summary>
    void ModelMove()
    {
        // x and z are read once before any move, so the bound checks below use this frame's
        // starting position.
        objX = obj.transform.localPosition.x;
        objZ = obj.transform.localPosition.z;

        if (moveZ == true)
        {
            // Only a single touch steers; two or more fingers are ignored.
            if (Input.touchCount == 1)
            {
                if (RunDlg._instance != null)
                {
                    RunDlg._instance.isMove = true;
                }
                if (time2 <= 60)
                {
                    time2++;
                }
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    if (RunDlg._instance!=null)
                    {
                        RunDlg._instance.isMove = true;
                    }
                    if (time2 <= 60)
                    {
                        time2++;
                    }
                    if (Input.GetTouch(0).phase == TouchPhase.Moved)
                    {
                        Vector3 vec3 = Input.touches[0].deltaPosition;
                        // Horizontal step is deltaTime × x2 × speedLeftRight. Example: a 50 px
                        // drag gives x2 = 0.3; at 60 fps that is 0.0167 × 0.3 × 100 ≈ 0.5, which
                        // MoveTowards limits to 0.4 per frame.
                        float x2 = vec3.x * speed;
                        float y = vec3.y * speed * 0.9f;
                        //左右
                        if ((x2 < 0 && objX > left) || (x2 > 0 && objX < right))
                        {
                            // The clamps at the end of this block keep x inside left..right after
                            // any overshoot.
                            if (obj.transform.localPosition.x + Time.deltaTime * x2 * speedLeftRight > left || obj.transform.localPosition.x + Time.deltaTime * x2 * speedLeftRight < right)
                            {
                                obj.transform.localPosition = Vector3.MoveTowards(obj.transform.localPosition, new Vector3(obj.transform.localPosition.x + Time.deltaTime * x2 * speedLeftRight, obj.transform.localPosition.y, obj.transform.localPosition.z), 0.4f);
                            }
                        }
                        //上下
                        if (y < 0)
                        {
                            // Dragging down moves the model back in z; the move is skipped
                            // entirely if it would pass down, so z is not clamped the way x is.
                            if (obj.transform.localPosition.z > down)
                            {
                                if (obj.transform.localPosition.z + Time.deltaTime * y * speedUpDown > down)
                                {
                                    obj.transform.localPosition = Vector3.MoveTowards(obj.transform.localPosition, new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z + Time.deltaTime * y * speedUpDown), 0.4f);
                                }
                            }
                        }
                        if (y > 0)
                        {
                            // Dragging up moves the model forward in z, again skipped entirely if
                            // the target would reach up.
                            if (obj.transform.localPosition.z < up)
                            {
                                if (obj.transform.localPosition.z + Time.deltaTime * y * speedUpDown < up)
                                {
                                    obj.transform.localPosition = Vector3.MoveTowards(obj.transform.localPosition, new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z + Time.deltaTime * y * speedUpDown), 0.4f);
                                }
                            }
                        }
                        _y2 = y;
                        if (obj.transform.localPosition.x < left)
                        {
                            obj.transform.localPosition = new Vector3(left, obj.transform.localPosition.y, obj.transform.localPosition.z);
                        }
                        if (obj.transform.localPosition.x > right)
                        {
                            obj.transform.localPosition = new Vector3(right, obj.transform.localPosition.y, obj.transform.localPosition.z);
                        }
                    }
                }
            }
        }
    }
    #endregion

    #region 加速
    /// <summary>
    /// 点击加速
    /// </summary>
    public void AddSpeed()
    {
        // Tap boost: speed rises by 1 per frame to addSpeed and track scroll doubles to 0.8. After
        // 120 frames the boost ends and speed falls by 1 per frame; from 31 to 12 that takes 19
        // frames, after which scroll returns to 0.4.
        if (addSpeedBool)
        {
            tankeSpeedRotate = 0.8f;
            if (speedZ_2 < addSpeed)
            {
                speedZ_2 += 1;
            }
            time1++;
            if (time1 % 120 == 0)
            {
                time1 = 0;
                addSpeedBool = false;
                reduceSpeedBool = true;
            }
        }

        if (reduceSpeedBool)
        {
            if(speedZ_2 > speedZ)
            {
                speedZ_2 -= 1;
            }
            if (speedZ_2 <= speedZ)
            {
                tankeSpeedRotate = 0.4f;
                reduceSpeedBool = false;
                speedZ_2 = speedZ;
            }
        }
    }

    /// <summary>
    /// Turning the speed-line object off and on re-triggers anything that runs on enable. Resetting
    /// time1 restarts the full 120-frame window even during an active boost.
    /// </summary>
    public void ChangeSpeed()
    {
        suduxian.SetActive(false);
        suduxian.SetActive(true);
        addSpeedBool = true;
        time1 = 0;
    }
    #endregion

    #region 跳跃
    /// <summary>
    /// 跳跃和下降
    /// </summary>
    void JumpAndDown()
    {
        // Jump state machine: rise while jumpSpeed decays, fall while it grows, then two smaller
        // bounces. Translate uses the model's own axes, so the path follows its changing pitch.
        if (jumpBool)
        {
            groundBool = false;
            rotation_x -= 2f;

            jumpSpeed -= jumpStep;
            obj.transform.Translate(Vector3.up * jumpSpeed);

            obj.transform.localRotation = Quaternion.Euler(rotation_x, 0, 0);

            // Apex: vertical speed reaches zero and the fall phase begins from rest.
            if (jumpSpeed <= 0)
            {
                jumpBool = false;
                jumpSpeed = 0;
                downBool = true;
            }
        }

        if (downBool)
        {
            jumpBool = false;
            groundBool = false;

            rotation_x += 2f;

            jumpSpeed += jumpStep;
            obj.transform.Translate(Vector3.down * jumpSpeed);
            obj.transform.localRotation = Quaternion.Euler(rotation_x, 0, 0);
            // First landing at y ≤ 0.1: vibrates, plays the sound, restores speed, levels the
            // model, records in s2 the z distance since takeoff, spawns smoke and starts the first
            // bounce at 0.15.
            if (obj.transform.localPosition.y <= 0.1f)
            {
                SDKTool.Instance.Vibrations(100, true);
                SoundManager.Instance.Play(Enums.SoundId.DownGround, false, null, 6);
                groundBool = true;
                speedZ_2 = speedZ;
                jumpSpeed = 0.15f;
                downBool = false;

                obj.transform.localRotation = Quaternion.Euler(0, 0, 0);
                reboundJump1 = true;
                s2 = obj.transform.position.z - s1;
                TeXiaoPool._instance.Create(1, smokePoint);
            }
        }
        // With 0.15 and a step of 0.0175, the first bounce rises for 9 frames.
        if (reboundJump1)
        {
            jumpSpeed -= jumpStep;
            obj.transform.Translate(Vector3.up * jumpSpeed);

            if (jumpSpeed <= 0)
            {
                reboundJump1 = false;
                jumpSpeed = 0;
                reboundDown1 = true;
            }
        }

        if (reboundDown1)
        {
            jumpSpeed += jumpStep;
            obj.transform.Translate(Vector3.down * jumpSpeed);
            // Second bounce starts at 0.08, rising for 5 frames.
            if (obj.transform.localPosition.y <= 0.1f)
            {
                jumpSpeed = 0.08f;
                reboundDown1 = false;
                reboundJump2 = true;
            }
        }
        if (reboundJump2)
        {
            reboundJump1 = false;
            jumpSpeed -= jumpStep;
            obj.transform.Translate(Vector3.up * jumpSpeed);
            if (jumpSpeed<=0)
            {
                reboundJump2 = false;
                jumpSpeed = 0;
                reboundDown2 = true;
            }

        }

        if (reboundDown2)
        {
            reboundJump2 = false;
            jumpSpeed += jumpStep;
            obj.transform.Translate(Vector3.down * jumpSpeed);
            // Final landing leaves jumpSpeed at 0.35; ChangeJump overwrites it at the next jump.
            if (obj.transform.localPosition.y <= 0.1f)
            {
                groundBool = true;
                jumpSpeed = 0.35f;
                reboundDown2 = false;
            }
        }

    }

    /// <summary>
    /// Starts a jump with the given initial speed. It records takeoff z in s1, sets air speed to
    /// 18, and clears every rebound flag so a new jump cancels a bounce in progress.
    /// </summary>
    public void ChangeJump(float _jumpSpeed)
    {
        SoundManager.Instance.Play(Enums.SoundId.Jump, false, null, 6);
        s1 = obj.transform.position.z;
        rotation_x = 0;
        speedZ_2 = 18;
        jumpSpeed = _jumpSpeed;

        jumpBool = true;
        downBool = false;
        reboundJump1 = false;
        reboundDown1 = false;
        reboundJump2 = false;
        reboundDown2 = false;
    }
    #endregion

    #region 跳过后面结算
    /// <summary>
    /// 跳过后面结算
    /// </summary>
    public void TiaoGuo()
    {
        // Plays waitReliveAnima and, once UIMgr's listener reports it finished, runs ShowResult.
        playerAnima.Play("waitReliveAnima");
        StartCoroutine(
             UIMgr.Instance.AnimListener(playerAnima, "waitReliveAnima", () =>
             {
                 ShowResult();
             })
         );
    }
    #endregion

    #region 人物死亡
    /// <summary>
    /// Stops forward motion and shooting, then lets ShowMain choose between the revive dialog and
    /// the result dialog.
    /// </summary>
    public void Die()
    {
        if (RunDlg._instance != null)
        {
            RunDlg._instance.PauseBtn.gameObject.SetActive(false);
        }
        isPass = false;
        moveZ = false;
        shootingInfo.shooting = false;
        StartCoroutine(ShowMain());
    }

    /// <summary>
    /// Same stop as Die but goes straight to the explosion and result, with no revive offer.
    /// </summary>
    public void Die2()
    {
        if (RunDlg._instance != null)
        {
            RunDlg._instance.PauseBtn.gameObject.SetActive(false);
        }
        isPass = false;
        moveZ = false;
        shootingInfo.shooting = false;
        StartCoroutine(ShowMaine2());
    }

    /// <summary>
    /// 显示复活或结算
    /// </summary>
    /// <returns></returns>
    IEnumerator ShowMain()
    {
        // After 0.5 s, a first death (reliveTimes 0) shows the revive dialog and counts it. Any
        // later death plays the explosion, hides tank and character, waits 1.5 s and shows the
        // result. reliveTimes is reset only in Start and Initialization.
        yield return new WaitForSeconds(0.5f);
        if (reliveTimes == 0)
        {
            reliveTimes++;
            UIMgr.Instance.ShowDlg(Enums.DlgId.DlgRelive);

            playerAnima.Stop();
        }
        else
        {
            SoundManager.Instance.Play(Enums.SoundId.Bomb, false, null, 6);
            bombEffect.SetActive(true);
            tankModel.SetActive(false);
            peopleObj.SetActive(false);
            yield return new WaitForSeconds(1.5f);
            RunDlg._instance.OnHide();
            UIMgr.Instance.ShowDlg(Enums.DlgId.DlgResult);
            objMoveBool = false;
        }
    }

    public IEnumerator ShowMaine2()
    {
        yield return new WaitForSeconds(0.5f);
        SoundManager.Instance.Play(Enums.SoundId.Bomb, false, null, 6);
        bombEffect.SetActive(true);
        tankModel.SetActive(false);
        peopleObj.SetActive(false);

        yield return new WaitForSeconds(1.5f);
        RunDlg._instance.OnHide();
        UIMgr.Instance.ShowDlg(Enums.DlgId.DlgResult);
        objMoveBool = false;
    }


    #endregion




    #region 过关显示面板
    /// <summary>
    /// 过关显示
    /// </summary>
    public void ShowResult()
    {
        StartCoroutine(LoadResult());

    }
    /// <summary>
    /// 显示结算
    /// </summary>
    /// <returns></returns>
    public IEnumerator LoadResult()
    {
        // Stops the run immediately, then after 0.5 s explodes the tank and after another 1.5 s
        // shows the result dialog.
        if (RunDlg._instance != null)
        {
            RunDlg._instance.PauseBtn.gameObject.SetActive(false);
        }
        isPass = false;
        moveZ = false;
        shootingInfo.shooting = false;
        yield return new WaitForSeconds(0.5f);
        SoundManager.Instance.Play(Enums.SoundId.Bomb, false, null, 6);
        bombEffect.SetActive(true);
        tankModel.SetActive(false);
        peopleObj.SetActive(false);
        yield return new WaitForSeconds(1.5f);

        objMoveBool = false;
        RunDlg._instance.OnHide();

        UIMgr.Instance.ShowDlg(Enums.DlgId.DlgResult);
    }

    #endregion



    //模型往前运动
    void MoveObj()
    {
        // Moves the model child forward relative to the parent at speedZ_2, on top of the parent's
        // own forward motion.
        if (objMoveBool)
        {
            obj.transform.Translate(Vector3.forward * speedZ_2 * Time.deltaTime);
        }
    }


    #region 摄像机
    /// <summary>
    /// 摄像机向上
    /// </summary>
    public void CameraUp()
    {
        // Raises the camera 0.1 per frame from 2 to 7 (50 frames), clamping at 7. On level 1 with
        // twoTeach unset, reaching the top shows the guide arrow.
        if (cameUpBool)
        {
            Y += 0.1f;
            if (Y >= 7)
            {
                Y = 7;
                cameUpBool = false;
                if (AppData.Instance.levelId ==1 && AppData.Instance.twoTeach == false)
                {
                    RunDlg._instance.ShowJianTou();
                }
            }
            cameraPlayer.localPosition = new Vector3(0, Y,-12);
        }
    }

    /// <summary>
    /// 摄像机下降
    /// </summary>
    public void CameraDown()
    {
        if (cameDownBool)
        {
            // Moves toward this class's cameEndPoint at 5 units per second. The stop test measures
            // distance to RoadInitialization.Instance.cameEndPoint, so the flag clears only within
            // 0.2 of that point.
            cameraPlayer.position = Vector3.MoveTowards(cameraPlayer.position,cameEndPoint.transform.position, Time.deltaTime*5);
            if ((RoadInitialization.Instance.cameEndPoint.position-cameraPlayer.position).magnitude<=0.2f)
            {
                cameDownBool = false;
            }
        }
    }
    #endregion

    #region 播放帧动画
    /// <summary>
    /// 播放动作
    /// </summary>
    public void PlayAnim(bool test = false)
    {
        // Clip name comes from animNameStr at AppData's animationId. Test mode animates the
        // character chosen in UIMgr, otherwise the saved peopleId.
        animIndex = AppData.Instance.animationId;

        if (test)
        {
            peopleList[UIMgr.Instance.showPlayerId].GetComponent<Animation>().Play(AppData.Instance.animNameStr[animIndex]);
        }
        else
        {
            peopleList[AppData.Instance.peopleId].GetComponent<Animation>().Play(AppData.Instance.animNameStr[animIndex]);
        }
        
    }
    #endregion

    /// <summary>
    /// Activates only the character at index id3 and hides the rest; an out-of-range index hides
    /// all of them.
    /// </summary>
    public void OnShowPlayer(int id3)
    {
        for (int i = 0; i < peopleList.Count; i++)
        {
            if (i == id3)
            {
                peopleList[i].SetActive(true);
            }
            else
            {
                peopleList[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// While wudi is set, App's invincible flag stays on for 180 Update frames, then the shield
    /// hides and the state ends. While it is clear, invincible is forced off and the shield hidden
    /// every frame.
    /// </summary>
    public void WuDi()
    {
        if (wudi)
        {
            App.Instance.invincible = true;
            time++;
            if (time >= 180)
            {
                baohuzhao.SetActive(false);
                time = 0;
                wudi = false;
            }
        }
        else
        {
            App.Instance.invincible = false;
            baohuzhao.SetActive(false);
        }
    }




    /// <summary>
    /// 参考Boss 设定的点
    /// </summary>
    public void MoveShootBossPoint()
    {
    }
    /// <summary>
    /// 上移之后的射击
    /// </summary>
    public void ShootingBoss()
    {
    }

    /// <summary>
    /// 打Boss成功之后的结算
    /// </summary>
    /// <returns></returns>
    public void BossSuccess()
    {
        // Moves the camera to bossCameStop at 5 units per second, easing rotation toward it.
        // Within 0.1 it stops and shows the result dialog 1.5 s later.
        if (bossSuccess)
        {
            cameraPlayer.position = Vector3.MoveTowards(cameraPlayer.position, bossCameStop.position, Time.deltaTime * 5);
            cameraPlayer.rotation = Quaternion.Lerp(cameraPlayer.rotation, bossCameStop.rotation, Time.deltaTime * 6);

            if ((cameraPlayer.position - bossCameStop.position).magnitude <= 0.1f)
            {
                Debug.Log("结算..");
                bossSuccess = false;
                StartCoroutine(OutTime1());
            }
        }
    }

    IEnumerator OutTime1()
    {
        yield return new WaitForSeconds(1.5f);
        UIMgr.Instance.ShowDlg(Enums.DlgId.DlgResult);
    }

    /// <summary>
    /// Boss特写
    /// </summary>
    void BossCloseup()
    {
        if (closeupBool)
        {
            // The close-up target keeps the point's height and depth but forces x to 0, so the
            // camera stays centred.
            cameraPlayer.position = Vector3.MoveTowards(cameraPlayer.position, new Vector3(0,closeupPoint.position.y,closeupPoint.position.z), Time.deltaTime * 3);
            cameraPlayer.rotation = Quaternion.Lerp(cameraPlayer.rotation, closeupPoint.rotation, Time.deltaTime * 2);

            if ((cameraPlayer.position-new Vector3(0, closeupPoint.position.y, closeupPoint.position.z)).magnitude<=0.1f)
            {
                closeupBool = false;
            }
        }

        if (recoveryBool)
        {
            // Recovery returns the camera to local v2 with a 25 degree downward pitch and snaps
            // exactly once within 0.1. Shooting resumes only if the run is still moving.
            cameraPlayer.localPosition = Vector3.MoveTowards(cameraPlayer.localPosition, v2, Time.deltaTime * 5);
            cameraPlayer.localRotation = Quaternion.Lerp(cameraPlayer.localRotation, Quaternion.Euler(25,0,0), Time.deltaTime * 6);
            if ((cameraPlayer.localPosition-v2).magnitude<=0.1f)
            {
                cameraPlayer.localRotation = Quaternion.Euler(25, 0, 0);
                cameraPlayer.localPosition = v2;
                if (moveZ)
                {
                    shootingInfo.shooting = true;
                }
                recoveryBool = false;
            }
        }
    }

    /// <summary>
    /// 下降发射子弹
    /// </summary>
    public void DownShooting()
    {
    }

 




    #region 展示坦克
    /// <summary>
    /// 显示坦克
    /// </summary>
    public void ShowTanke(int _index2)
    {
        // Shows only the tank model at the given index, like OnShowPlayer; Start and
        // Initialization also index tankeMaterialList with the same id.
        for (int i = 0; i < tankeModelList.Count; i++)
        {
            if (i == _index2)
            {
                tankeModelList[i].SetActive(true);
            }
            else
            {
                tankeModelList[i].SetActive(false);
            }
        }
    }
    #endregion

    #region 技能状态
    /// <summary>
    /// 展示技能状态
    /// </summary>
    /// <param name="_skill"></param>
    public void OnSkill(bool _skill)
    {
    }
    #endregion

    public bool isJump = false;
    public bool isKeyDown = false;
    public int num ;
    /// <summary>
    /// World z at takeoff, set by ChangeJump.
    /// </summary>
    float s1;
    /// <summary>
    /// z distance covered from takeoff to the first landing.
    /// </summary>
    float s2;
    /// <summary>
    /// Target that CameraDown moves the camera toward.
    /// </summary>
    public GameObject cameEndPoint;
    int id3 = 0;
    //私有变量
    bool _test = false;
    Vector3 mousePosition;
    Vector3 targetPosition;
}
