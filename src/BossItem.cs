/*
 * Drives a pooled boss tank through one fight. Info resets the per-spawn state, computes health
 * from the level and hands BossInBack to BossInPoint as the entry callback. Each pooled update
 * runs Move and BossShooting. Both act only while the boss is alive, Player.startBoss and
 * Player.moveZ are set and inBool is true. Move alternates Idle and Move states and may drop
 * obstacles or attack on arriving at a target; BossShooting fires on a frame timer. ReducBlood
 * drains bloodValue2 and starts the death sequence. Animation events forwarded by AnimBack put the
 * state back to Idle or Die.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using JalveTia.Pool;
using IXTADOR.Core;

/// <summary>
/// Boss类
/// </summary>
public partial class BossItem : Pooled_BehaviorUnit
{
    /// <summary>
    /// Boss当前状态
    /// </summary>
    [Header("Boss当前状态")]
    public Enums.BossState bossState;

    /// <summary>
    /// 武器发射点
    /// </summary>
    [Header("武器发射点")]
    public Transform weaponPoint;

    /// <summary>
    /// 动画组件
    /// </summary>
    public Animator anim;

    /// <summary>
    /// boss的id
    /// </summary>
    public int index;

    /// <summary>
    /// 帧数临时
    /// </summary>
    int time = 0;

    /// <summary>
    /// 动画序号
    /// </summary>
    int animIndex;

    /// <summary>
    /// 血量
    /// </summary>
    [Header("boss血量1")]
    public long bloodValue;

    /// <summary>
    /// 血量
    /// </summary>
    [Header("boss血量2")]
    public float bloodValue2 = 0;

    /// <summary>
    /// 随机走帧数
    /// </summary>
    int time1 = 0;

    /// <summary>
    /// 随机走临时间
    /// </summary>
    int time2 = 0;

    /// <summary>
    /// 移动速度
    /// </summary>
    [Header("移动速度")]
    public float moveSpeed = 20;

    /// <summary>
    /// Boss射击点
    /// </summary>
    [Header("射击点")]
    public Transform shootIngPoint;

    /// <summary>
    /// 目标点
    /// </summary>
    [Header("目标点")]
    public Vector3 endPoint = new Vector3(0, 0, 0);

    /// <summary>
    /// 停留时间(秒)
    /// </summary>
    [Header("停留时间秒")]
    public int stopTime = 2;

    /// <summary>
    /// 站立后，开炮帧数
    /// </summary>
    int time3;

    /// <summary>
    /// boss移动的节点
    /// </summary>
    [Header("前后移动的节点")]
    public Transform moveObj;

    /// <summary>
    /// X轴移动的幅度
    /// </summary>
    [Header("X轴移动的幅度")]
    float moveX = 1;

    /// <summary>
    /// Y轴移动的幅度
    /// </summary>
    [Header("Y轴移动的幅度")]
    float moveY = 1;

    /// <summary>
    /// 左边界
    /// </summary>
    [Header("左边界")]
    float left = -1.5f;

    /// <summary>
    /// 右边界
    /// </summary>
    [Header("右边界")]
    float right = 1.5f;

    /// <summary>
    /// 上边界
    /// </summary>
    [Header("上边界")]
    float up = 9f;

    /// <summary>
    /// 动画组件
    /// </summary>
    [Header("后坐力动画")]
    public Animation moveObj2Anim;

    /// <summary>
    /// Boss发射圆球的间隔帧数
    /// </summary>
    [Header("Boss发射圆球的速度,帧数")]
    int shootingSpeed = 110;

    /// <summary>
    /// 坦克是否在发射
    /// </summary>
    [Header("坦克是否在发射")]
    bool bossShooting;

    /// <summary>
    /// 坦克爆炸特效
    /// </summary>
    [Header("坦克爆炸特效")]
    public GameObject tank_bomb;

    /// <summary>
    /// 坦克是否进场完
    /// </summary>
    [Header("坦克是否进场完")]
    public bool inBool = false;

    /// <summary>
    /// 是否往后移动了
    /// </summary>
    [Header("是否往后移动了")]
    public bool backBool = false;

    /// <summary>
    /// 后移动帧数
    /// </summary>
    int time4 = 0;

    /// <summary>
    /// 菱柱生成的点
    /// </summary>
    [Header("菱柱生成的点")]
    public Transform lingZhuPoint;

    /// <summary>
    /// 大锤生成的点
    /// </summary>
    [Header("大锤生成的点")]
    public Transform daChuiPoint;

    /// <summary>
    /// 连续没武器了
    /// </summary>
    [Header("没有武器")]
    int noWeapon = 0;

    /// <summary>
    /// 烟尘的点
    /// </summary>
    [Header("生成烟尘的点")]
    public Transform smokePoint;

    /// <summary>
    /// 坦克连续没菱柱了
    /// </summary>
    [Header("没有菱柱的")]
    int noLingZhui = 0;

    /// <summary>
    /// 连续没小动物了
    /// </summary>
    [Header("胡萝卜")]
    public int noHuLuoBo = 0;

    /// <summary>
    /// 坦克上的小动物
    /// </summary>
    [Header("坦克上的动物")]
    public Animation bossPeople;

    /// <summary>
    /// 履带材质
    /// </summary>
    [Header("履带材质")]
    public Material lvdai;

    /// <summary>
    /// 履带的传送带是否朝向正方向
    /// </summary>
    bool positive = false;

    /// <summary>
    /// 贴图材质的xy偏移量默认0,0
    /// </summary>
    float offset = 0;

    /// <summary>
    /// 履带转动速度
    /// </summary>
    [Header("履带转动速度")]
    float lvdaiSpeed = 0.4f;

    /// <summary>
    /// 转换用
    /// </summary>
    float _bloodValue = 0;

    /// <summary>
    /// 转换用
    /// </summary>
    int _bloodValue2 = 0;

    protected override void OnInitFirst()
    {

    }

    protected override void OnInitSecond()
    {
        
    }

    protected override void OnUpdate()
    {
        Move();
        BossShooting();
    }

    public void Info(int _id)
    {
        tank_bomb.SetActive(false);
        moveObj2Anim.gameObject.SetActive(true);
        time3 = 0;
        time = 0;
        index = _id;
        // Health grows 1.4x every five levels: levelId 4 gives exponent 0 and 2000, levelId 9
        // gives 2800, levelId 14 gives 3920. Levels 0 to 3 give exponent -1, and the cast
        // truncates to 1428.
        bloodValue = (long)(2000 * Mathf.Pow(1.4f, ((AppData.Instance.levelId + 1) / 5 - 1)));
        bloodValue2 = bloodValue;
        // The die flag lives on BossPool and is read by ReducBlood, Move and BossShooting.
        BossPool._instance.die = false;
        bossState = Enums.BossState.Idle;
        stopTime = 1;
        time1 = 0;
        time2 = 0;
        anim.transform.localRotation = Quaternion.Euler(0, 180, 0);
        // The target starts at the current position, so nothing moves until Idle picks a new one.
        endPoint = moveObj.localPosition;
        bossShooting = false;
        inBool = false;
        MonoSingleton<BossInPoint>.Instance.Info(transform, BossInBack);
        backBool = false;
        time4 = 0;
        noWeapon = 0;
        noLingZhui = 0;
        noHuLuoBo = 0;
        offset = 0;
        positive = false;
        // Uses the same five-level step: levelId 9 gives 16.5, truncated to 16; levels 0 to 3 give
        // 13.
        AppData.Instance.bossHit = (int)(15f + 1.5f* ((AppData.Instance.levelId + 1) / 5 - 1));
    }

    public void BossInBack()
    {
        moveObj2Anim.Play("BossTankeIn");        
        StartCoroutine(MonoSingleton<UIMgr>.Instance.AnimListener(moveObj2Anim, "moveObj2Anim", delegate
        {

        }));
    }

    /// <summary>
    /// 发射子弹
    /// </summary>
    private void BossShooting()
    {
        if (!BossPool._instance.die && MonoSingleton<Player>.Instance.startBoss && inBool)
        {
            // The shot timer pauses while an Attack animation is running.
            if (bossState != Enums.BossState.Attack && MonoSingleton<Player>.Instance.moveZ)
            {
                time3++;

                // With shootingSpeed 110 a volley fires every 110 eligible frames, about 1.8 s at
                // 60 fps.
                if (time3 >= shootingSpeed)
                {
                    bossShooting = true;
                    time3 = 0;
                    WeaponPool._instance.Create(0, shootIngPoint);

                    // A 10% chance of extra shots; with _num = 1 that is one more shot 0.1 s
                    // later.
                    if (Random.Range(0, 100) < 10)
                    {
                        _num = 1;
                        StartCoroutine(Shooting2());
                    }

                    // bossShooting stays true until the recoil clip finishes, and Move skips while
                    // it is set, so the boss stands still while firing.
                    moveObj2Anim.Play("MoveObj2");

                    StartCoroutine(MonoSingleton<UIMgr>.Instance.AnimListener(moveObj2Anim, "MoveObj2", delegate
                    {
                        bossShooting = false;
                    }));
                }
            }
        }
    }

    /// <summary>
    /// 追加发射
    /// </summary>
    /// <returns></returns>
    IEnumerator Shooting2()
    {
        // Waits 0.1 s, then fires _num shots 0.1 s apart from shootIngPoint.
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < _num; i++)
        {
            WeaponPool._instance.Create(0, shootIngPoint);
            yield return new WaitForSeconds(0.1f);
        }        
    }

    int _num = 1;

    /// <summary>
    /// 等待动画结束
    /// </summary>
    /// <returns></returns>
    public IEnumerator YieldAniFinish(string aniName, System.Action act)
    {
        // Polls layer 0 every frame until the state named aniName has normalizedTime above 1,
        // meaning one full play has passed, then runs act.
        AnimatorStateInfo stateinfo = anim.GetCurrentAnimatorStateInfo(0);//获取当前动画的状态
        Debug.LogError("播放1..." + stateinfo.IsName(aniName));
        while (true)
        {
            stateinfo = anim.GetCurrentAnimatorStateInfo(0);
            Debug.Log("播放2..." + stateinfo.IsName(aniName));
            if (stateinfo.IsName(aniName) && stateinfo.normalizedTime > 1.0f)//播放时间大于1.0代表当前动画播放完毕
            {
                if (act != null)
                {
                    act();
                }
                break;
            }
            yield return null;//等待
        }
    }

    public void PlayAnim(string animName)
    {
        // The AnimatorExtension overload registers Back to run when this state finishes.
        anim.Play(animName, Back);
    }

    public void Back()
    {
        Debug.Log("回调...");
    }

    public override void restore()
    {
        base.restore();
    }

    /// <summary>
    /// 减血
    /// </summary>
    /// <param name="_value"></param>
    public void ReducBlood(int _value)
    {
        // Damage is ignored once the boss is dead or while RunDlg.bossHit is false.
        if (!BossPool._instance.die)
        {
            if (RunDlg._instance.bossHit)
            {
                bloodValue2 = bloodValue2 - _value;
                // At zero health the boss marks the level passed, sets die and plays both death
                // clips. It then schedules the explosion and reward coroutines, makes the player
                // invincible and turns off the player's gravity.
                if (bloodValue2 <= 0)
                {
                    MonoSingleton<Player>.Instance.isPass = true;

                    // 死亡
                    BossPool._instance.die = true;
                    anim.Play("Die");

                    moveObj2Anim.Play("BossDie");

                    StartCoroutine(OutTime2());

                    StartCoroutine(OutJinDan());

                    MonoSingleton<App>.Instance.invincible = true;
                    MonoSingleton<PlayerTrigger>.Instance.NoGravity();
                }
            }
        }
    }

    IEnumerator OutTime2()
    {
        // The explosion comes 0.25 s after death, and OutTime3 shows tips 1.5 s after that, 1.75 s
        // in total.
        yield return new WaitForSeconds(0.25f);
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.BossDie, false, null, 6);
        tank_bomb.SetActive(true);
        StartCoroutine(OutTime3());
    }

    IEnumerator OutJinDan()
    {
        yield return new WaitForSeconds(0.25f);
        // The reward road section is placed at the boss's current z.
        Road._instance.ShowJinDan(transform.position.z);
        RunDlg._instance.ShowBossInfo(false, "金蛋奖励路段");
    }

    IEnumerator OutTime3()
    {
        yield return new WaitForSeconds(1.5f);
        RunDlg._instance.TipsAnim();
    }

    public float BloodVaule()
    {
        // Remaining fraction in float division: 1400 of 2800 gives 0.5. It starts at 1 and drops
        // to zero or below on death.
        return bloodValue2 / bloodValue;
    }

    public int NowBossBloodVaule()
    {
        // Clamps to 0 for display and truncates the fractional part.
        if (bloodValue2 <= 0)
        {
            _bloodValue2 = 0;
        }
        else
        {
            _bloodValue2 = (int)bloodValue2;
        }
        return _bloodValue2;
    }

    public void JumpDown()
    {
        // Chains two rider clips; the landing sound plays between them.
        bossPeople.Play("BossPeopleGo");
        StartCoroutine(MonoSingleton<UIMgr>.Instance.AnimListener(bossPeople, "BossPeopleGo", delegate{
            //跳下
            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.DownGround, false, null, 6);
            bossPeople.Play("BossPeopleBack");
            StartCoroutine(MonoSingleton<UIMgr>.Instance.AnimListener(bossPeople, "BossPeopleBack", delegate {

            }));
        }));
    }

    public void PlayProud()
    {
        anim.Play("Proud");
    }
    /// <summary>
    /// 死亡后的回调
    /// </summary>
    public void DieBack()
    {
        // Called through AnimBack when the death clip reaches its event; it hides the recoil node.
        bossState = Enums.BossState.Die;
        moveObj2Anim.gameObject.SetActive(false);
    }

    /// <summary>
    /// 受伤后动作回调
    /// </summary>
    public void HieBack()
    {
        bossState = Enums.BossState.Idle;
    }

    /// <summary>
    /// 攻击后动作回调
    /// </summary>
    public void AttackBack()
    {
        bossState = Enums.BossState.Idle;
    }

    /// <summary>
    /// 生成武器
    /// </summary>
    public void CreateWeapon()
    {
        // Only boss 0 spawns weapon 1 from this animation event.
        if (MonoSingleton<UIMgr>.Instance.bossId == 0)
        {
            WeaponPool._instance.Create(1, weaponPoint);
        }
    }

    public void ProudBack()
    {

    }

    public void Move()
    {
        if (!BossPool._instance.die 
            && MonoSingleton<Player>.Instance.startBoss 
            && !bossShooting 
            && MonoSingleton<Player>.Instance.moveZ
            && inBool)
        {
            if (bossState == Enums.BossState.Move)
            {
                // Approaches endPoint at 10 local units per second.
                moveObj.localPosition = Vector3.MoveTowards(moveObj.localPosition, endPoint, Time.deltaTime * 10.0f);

                MoveLvDai();

                // Arrival within 0.1. Half the time a weapon follows; otherwise noWeapon counts
                // up, and a third miss in a row forces OtherWeapon, which resets the count.
                if ((moveObj.localPosition - endPoint).magnitude <= 0.1f)
                {
                    bossState = Enums.BossState.Idle;
                    if (Random.Range(0, 100) < 50)
                    {
                        OtherWeapon();
                    }
                    else
                    {
                        noWeapon++;
                    }

                    if (noWeapon >= 3)
                    {
                        OtherWeapon();
                    }
                }
            }

            if (bossState == Enums.BossState.Idle)
            {
                MoveLvDai();
                positive = true;

                time1++;
                // Every 60 frames is one tick of time2, so stopTime counts roughly seconds.
                // Random.Range(1, 3) makes the next pause 1 or 2 ticks.
                if (time1 % 60 == 0)
                {
                    time1 = 0;
                    time2++;
                    if (time2 >= stopTime)
                    {
                        time1 = 0;
                        time2 = 0;
                        stopTime = Random.Range(1, 3);
                        bossState = Enums.BossState.Move;
                        moveX = 1.0f;
                        moveY = 0;

                        positive = false;
                        // Steps one unit sideways. If the step would cross a bound, the target
                        // becomes bound minus the step: x = 1.0 going right targets 0.5, and x =
                        // -1.0 going left targets -0.5.
                        if (Random.Range(0, 2) == 0)
                        {
                            if (moveObj.localPosition.x + moveX > right)
                            {
                                moveX = right - moveX;
                            }
                            else
                            {
                                moveX = moveObj.localPosition.x + moveX;
                            }
                        }
                        else
                        {
                            if (moveObj.localPosition.x - moveX < left)
                            {
                                moveX = left + moveX;
                            }
                            else
                            {
                                moveX = moveObj.localPosition.x - moveX;
                            }
                        }

                        // With 49% odds (values 51 to 99), and only when not already backed off,
                        // the target moves back to z = up (9) and the treads reverse.
                        if (Random.Range(0, 100) > 50 && !backBool)
                        {
                            backBool = true;
                            moveY = up;
                            positive = true;
                        }

                        bossState = Enums.BossState.Move;
                        // Clamps the chosen x into [left, right].
                        if (moveX < left)
                        {
                            moveX = left;
                        }

                        if (moveX > right)
                        {
                            moveX = right;
                        }
                        endPoint = new Vector3(moveX, 0, moveY);
                    }
                }

                // After 110 Idle frames backBool clears, allowing a later back move.
                if (backBool)
                {
                    time4++;
                    if (time4 >= 110)
                    {
                        time4 = 0;
                        backBool = false;
                        moveY = 0;
                    }
                }
            }
        }

        if (MonoSingleton<Player>.Instance.moveZ)
        {
            // Independent of the state machine, the whole boss advances at the player's speedZ_2
            // whenever moveZ is set; moveObj offsets are local to this motion.
            this.transform.Translate(Vector3.forward * MonoSingleton<Player>.Instance.speedZ_2 * Time.deltaTime, Space.World);
        }
    }

    /// <summary>
    /// 随机攻击
    /// </summary>
    public void AttackAnim()
    {
        // Only index 0 and index 1 attack, each with its own sound. Index 1 also sends the rider
        // down after 1.5 s; other indexes leave the state unchanged.
        if(index==0)
        {
            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.TuAttack, false, null, 6);
            bossState = Enums.BossState.Attack;
            anim.Play("Attack");
        }
        if(index==1)
        {
            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.JiAttack, false, null, 6);
            bossState = Enums.BossState.Attack;
            anim.Play("Attack");
            StartCoroutine(OutTime5());
        }
    }


    IEnumerator OutTime5()
    {
        yield return new WaitForSeconds(1.5f);
        JumpDown();
    }
    /// <summary>
    /// 游戏赢了回调
    /// </summary>
    public IEnumerator End()
    {
        // Stops the run, then after 2 s shows the success camera, fireworks and player animation
        // before removing the last list entry and returning this object to the pool.
        MonoSingleton<Player>.Instance.moveZ = false;
        yield return new WaitForSeconds(2f);
        MonoSingleton<Player>.Instance.bossSuccess = true;
        MonoSingleton<Player>.Instance.resultPlayerCamera.SetActive(true);
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Success2, false, null, 6);
        MonoSingleton<Player>.Instance.successYanHua.SetActive(true);
        MonoSingleton<Player>.Instance.peopleObj.transform.rotation = Quaternion.Euler(0, 180, 0);
        if (MonoSingleton<Player>.Instance.testPlayer)
        {
            MonoSingleton<Player>.Instance.PlayAnim(true);
        }
        else
        {
            MonoSingleton<Player>.Instance.PlayAnim(false);
        }
        BossPool._instance.bossItemList.Remove(BossPool._instance.bossItemList[BossPool._instance.bossItemList.Count - 1]);
        this.restore();
    }

    /// <summary>
    /// 随机生成武器
    /// </summary>
    public void OtherWeapon()
    {
        noWeapon = 0;
        // About 39% of calls (values 61 to 99) count toward noLingZhui; a second such call in a
        // row attacks instead of dropping.
        if (Random.Range(0, 100) > 60)
        {
            noLingZhui++;
            if (noLingZhui > 1)
            {
                AttackAnim();
            }
            else
            {
                LingZhui();
            }
        }
        else
        {
            LingZhui();
        }
    }

    /// <summary>
    /// 生成菱柱或大锤，连续生成过一次后改为攻击
    /// </summary>
    private void LingZhui()
    {
        noHuLuoBo++;
        // noHuLuoBo makes drops and attacks alternate: the first call drops, the second attacks
        // and resets the count.
        if (noHuLuoBo > 1)
        {
            AttackAnim();
            noHuLuoBo = 0;
        }
        else
        {
            noLingZhui = 0;

            // Boss 0 always drops a prism. Boss 1 drops a hammer 80% of the time and a prism
            // otherwise. Other ids spawn nothing.
            if (MonoSingleton<UIMgr>.Instance.bossId == 0)
            {
                LingZhui2();
            }

            if (MonoSingleton<UIMgr>.Instance.bossId == 1)
            {
                if (Random.Range(0, 100) < 80)
                {
                    DaChui();
                }
                else
                {
                    LingZhui2();
                }
            }
        }
    }

    int lingzhuId = 2;
    private void LingZhui2()
    {
        // The Attack state pauses the shot timer during the drop. When the clip ends, a weapon id
        // from 2 to 4 spawns (the upper bound of Range is exclusive) with smoke and camera shake,
        // and the boss returns to Idle.
        bossState = Enums.BossState.Attack;
        moveObj2Anim.Play("BossJumpDown");
        StartCoroutine(MonoSingleton<UIMgr>.Instance.AnimListener(moveObj2Anim, "BossJumpDown", delegate
        {
            //跳下
            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.DownGround, false, null, 6);
            lingzhuId = Random.Range(2, 5);
            TeXiaoPool._instance.Create(8, smokePoint);
            CameraMove._instance.Init(20, 30);
            CameraMove._instance.SetShake();
            WeaponPool._instance.Create(lingzhuId, lingZhuPoint);
            bossState = Enums.BossState.Idle;
        }));
    }

    /// <summary>
    /// 大锤
    /// </summary>
    private void DaChui()
    {
        WeaponPool._instance.Create(5, daChuiPoint);
    }

    /// <summary>
    /// 履带材质
    /// </summary>
    public void MoveLvDai()
    {
        // Scrolls the tread texture at lvdaiSpeed, 0.4 per second; positive picks the direction.
        if (positive)
        {
            offset -= (Time.deltaTime * lvdaiSpeed);
        }
        else
        {
            offset += (Time.deltaTime * lvdaiSpeed);
        }
        lvdai.mainTextureOffset = new Vector2(offset, 0f);
    }
}
