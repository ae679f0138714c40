/*
 * Drives the player tank's reactions to the level from physics callbacks. OnTriggerEnter sorts
 * each contact by tag, layer or name and updates the shared Player singleton (moveZ, BloodVolume,
 * Die), the camera shake, sounds, effects and pooled obstacles. Update moves the tank forward
 * while its local z is at or below -7, freezes the rigidbody once it falls below y -20, and steers
 * toward RoadInitialization's endPoint after an "End" contact sets endBool. Many hazard blocks
 * return early, and a return leaves the whole method, so later checks are skipped for that
 * contact. UseGravity and NoGravity switch the body between solid falling physics and a kinematic
 * trigger.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class PlayerTrigger : MonoSingleton<PlayerTrigger>
{
    /// <summary>
    /// While true, Update stops deciding isMove from the z position; leaving a "cutSpeed" trigger
    /// clears it.
    /// </summary>
    public bool isCutspeed;
    /// <summary>
    /// When true, Update translates the tank along its own forward axis at 4.5 units per second.
    /// </summary>
    public bool isMove;
    [Header("坦克刚体")]
    public Rigidbody objRigidbody;
    [Header("碰撞盒子")]
    public BoxCollider objBoxCollider;
    [Header("是否是结束")]
    public bool endBool;
    [Header("车队结束开始运动")]
    public bool carEndBool;
    /// <summary>
    /// Collider size applied on a DieItem death, shrinking the box to a half-unit cube.
    /// </summary>
    private Vector3 v1 = new Vector3(0.5f, 0.5f, 0.5f);
    /// <summary>
    /// Collider center applied on a DieItem death, 0.24 below the pivot.
    /// </summary>
    private Vector3 v2 = new Vector3(0f, -0.24f, 0f);
    /// <summary>
    /// Holds the value from ShowPlayer.Experience so it can be passed to SelectTank.
    /// </summary>
    private int experienceID;
    void Start()
    {

    }

    void Update()
    {
        // Together with the next check this gives a threshold: at z -8 the tank moves, and once z
        // passes -7 it stops. Translate works in the object's own space, so z only rises if the
        // tank faces along its parent's +z.
        if (!isCutspeed)
        {
            if (transform.localPosition.z <= -7)
            {
                isMove = true;
            }
        }
        if (!isCutspeed)
        {
            if (transform.localPosition.z > -7)
            {
                isMove = false;
            }
        }
        if (isMove)
        {
            transform.Translate(Vector3.forward * Time.deltaTime * 4.5f);
        }

        // Below y -20 the body becomes kinematic with no gravity, so an object that fell after a
        // DieItem death stops falling.
        if (transform.localPosition.y <= -20)
        {
            objRigidbody.useGravity = false;
            objRigidbody.isKinematic = true;
        }
        if (endBool)
        {
            // Slerp with factor 5*dt turns the tank gradually. MoveTowards advances a fixed 0.08
            // per frame, not scaled by time, which is about 4.8 units per second at 60 fps.
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(MonoSingleton<RoadInitialization>.Instance.endPoint.position - transform.position), 5 * Time.deltaTime);
            transform.position = Vector3.MoveTowards(transform.position, MonoSingleton<RoadInitialization>.Instance.endPoint.position, 0.08f);
            // Arrival is tested on the z gap alone, so x and y offsets are ignored; it fires once
            // the gap is 0.5 or less.
            if (MonoSingleton<RoadInitialization>.Instance.endPoint.position.z - transform.position.z <= 0.5f)
            {
                //关闭技能展示
                RunDlg._instance.ShowRight(0);      
                // Clearing the flag makes the arrival steps run once instead of every frame.
                endBool = false;
                //转正
                MonoSingleton<Player>.Instance.peopleObj.transform.rotation = Quaternion.Euler(0, 180, 0);
                //播放动画
                if (MonoSingleton<Player>.Instance.testPlayer)
                {
                    // The PlayAnim argument simply follows testPlayer.
                    MonoSingleton<Player>.Instance.PlayAnim(true);
                }
                else
                {
                    MonoSingleton<Player>.Instance.PlayAnim(false);
                }
            }
        }
    }

    /// <summary>
    /// The blocks are independent ifs, so one collider can match several. A return inside any block
    /// ends the whole method.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        // The speed-change flags and timer are reset and the current speedZ is copied into
        // speedZ_2 before the jump is requested.
        if (other.gameObject.tag=="TiaoBan")
        {
            MonoSingleton<Player>.Instance.addSpeedBool = false;
            MonoSingleton<Player>.Instance.reduceSpeedBool = false;
            MonoSingleton<Player>.Instance.time1 = 0;
            MonoSingleton<Player>.Instance.speedZ_2 = MonoSingleton<Player>.Instance.speedZ;
            MonoSingleton<Player>.Instance.isTiaobanSpeedUp = true;
            MonoSingleton<Player>.Instance.ChangeJump(0.3f);
        }
        if (other.gameObject.tag == "DieItem")
        {
            
            // When invincible, the method returns before the vibration. When moveZ is false, it
            // returns after the vibration.
            if (MonoSingleton<App>.Instance.invincible)   //无敌
            {
                return;
            }
            SDKTool.Instance.Vibrations(100);
            if (!MonoSingleton<Player>.Instance.moveZ)
            {
                return;
            }
            MonoSingleton<Player>.Instance.jumpDie = true;
            // The tank becomes a solid body with gravity and the hazard becomes a trigger, so the
            // tank drops through instead of resting on it.
            objBoxCollider.isTrigger = false;
            objRigidbody.useGravity = true;
            objRigidbody.isKinematic = false;
            other.gameObject.GetComponent<Collider>().isTrigger = true;
            objBoxCollider.size = v1;
            objBoxCollider.center = v2;
            Debug.Log("死亡...");
            // Assumes the hazard has a parent. If that parent carries a RoadItem, its dieItemBox
            // is handed to Road and disabled.
            if (other.transform.parent.gameObject.GetComponent<RoadItem>() != null)
            {
                Road._instance.dieItem = other.transform.parent.gameObject.GetComponent<RoadItem>().dieItemBox;
                other.transform.parent.gameObject.GetComponent<RoadItem>().dieItemBox.enabled = false;

            }
            // Clearing the constraints lets the falling body rotate freely.
            objRigidbody.constraints = RigidbodyConstraints.None;
            MonoSingleton<Player>.Instance.moveZ = false;
            MonoSingleton<Player>.Instance.shootingInfo.shooting = false;
            MonoSingleton<Player>.Instance.BloodVolume = 0;
            MonoSingleton<Player>.Instance.tankeBlood.mainTextureOffset = new Vector2(0.5f, 0);
            // Player.Die runs after a 1.5 second delay, so the fall plays out first.
            StartCoroutine(Die());
        }
        // The reward is 5 × averageProfit; for example, 200 adds 1000 coins, and the label is
        // refreshed from the new total.
        if (other.gameObject.tag == "jindan")
        {
            other.gameObject.GetComponent<Collider>().isTrigger = true;
            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Jindan);
            TeXiaoPool._instance.Create(4, transform);
            other.gameObject.GetComponent<ObsItem>().restore();
            MonoSingleton<Player>.Instance.getCoin = MonoSingleton<Player>.Instance.getCoin + (AppData.Instance.averageProfit * 5);
            RunDlg._instance.coinGet.text = MainLayer.Instance.SetNumGUI(MonoSingleton<Player>.Instance.getCoin);
        }
        //障碍物撞击检测
        if (other.gameObject.tag == "Cube" || other.gameObject.tag == "Item33")
        {
            // Unlike the other hazard blocks, this one leaves BloodVolume unchanged and vibrates
            // before the invincibility check.
            SDKTool.Instance.Vibrations(100);
            if (MonoSingleton<App>.Instance.invincible)   //无敌
            {
                return;
            }
            if (!MonoSingleton<Player>.Instance.moveZ)
            {
                return;
            }
            // Init is called before SetShake on every death path in this file.
            CameraMove._instance.Init(20, 30);
            CameraMove._instance.SetShake();
            MonoSingleton<Player>.Instance.Die();
        }

        // Covers seven obstacle layers. The block picks which ObsItem to restore from the
        // collider's shape: "Tie" is restored after 0.5 s, Item10 two parents up, "Cylinder001"
        // four parents up, and "Lingzhui" and "DaChuiBox" are not restored here.
        if (other.gameObject.layer == ObjLayerId.Item1 || other.gameObject.layer == ObjLayerId.Item3 || other.gameObject.layer == ObjLayerId.Item4 || other.gameObject.layer == ObjLayerId.Item6 || other.gameObject.layer == ObjLayerId.Item8 || other.gameObject.layer == ObjLayerId.Item10 || other.gameObject.layer == ObjLayerId.Item11)
        {
            if (MonoSingleton<App>.Instance.invincible)   //无敌
            {
                return;
            }
            if (!MonoSingleton<Player>.Instance.moveZ)
            {
                return;
            }
            SDKTool.Instance.Vibrations(100);
            other.gameObject.GetComponent<Collider>().isTrigger = true;
            // The delay keeps the "Tie" object in place briefly before restore.
            if (other.gameObject.tag == "Tie")
            {
                StartCoroutine(LoadDead(other));
            }
            else if (other.gameObject.layer == ObjLayerId.Item10)
            {
                other.gameObject.transform.parent.parent.gameObject.GetComponent<ObsItem>().restore();
            }
            else
            if (other.gameObject.name == "Cylinder001")
            {
                other.gameObject.transform.parent.parent.parent.parent.GetComponent<ObsItem>().restore();
            }
            else
            {
                if (other.gameObject.tag == "Lingzhui")
                {
                }
                else
                {
                    if (other.gameObject.tag == "DaChuiBox")
                    {
                    }
                    else
                    {
                        other.gameObject.GetComponent<ObsItem>().restore();
                    }
                }
            }
            // Texture offset x 0.5 is what this file uses to show an empty health bar, before the
            // shake and death.
            MonoSingleton<Player>.Instance.BloodVolume = 0;
            MonoSingleton<Player>.Instance.tankeBlood.mainTextureOffset = new Vector2(0.5f, 0);
            CameraMove._instance.Init(20, 30);
            CameraMove._instance.SetShake();
            MonoSingleton<Player>.Instance.Die();
        }

        if (other.gameObject.tag == "Ground")
        {
            
        }
        //子弹的释放
        if (other.gameObject.layer == ObjLayerId.Bullet)
        {
            // A bullet touching the tank is stopped and made kinematic before restore.
            other.gameObject.GetComponent<Collider>().isTrigger = true;
            other.gameObject.GetComponent<Rigidbody>().useGravity = false;
            other.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            other.gameObject.GetComponent<BulletItem>().restore();
        }
        //终点检测
        if (other.gameObject.tag == "End" && MonoSingleton<Player>.Instance.moveZ)
        {
            // The camera end point is chosen by lateral x: -1.5 or less is left, 1.5 or more is
            // right, anything else is the center; for example, x 2 gives right.
            if (MonoSingleton<Player>.Instance.obj.transform.localPosition.x <= -1.5f)
            {
                MonoSingleton<Player>.Instance.cameEndPoint = MonoSingleton<RoadInitialization>.Instance.cameEndPointLeft.gameObject;
            }
            else if (MonoSingleton<Player>.Instance.obj.transform.localPosition.x >= 1.5f)
            {
                MonoSingleton<Player>.Instance.cameEndPoint = MonoSingleton<RoadInitialization>.Instance.cameEndPointRight.gameObject;
            }
            else
            {
                MonoSingleton<Player>.Instance.cameEndPoint = MonoSingleton<RoadInitialization>.Instance.cameEndPoint.gameObject;
            }
            MonoSingleton<Player>.Instance.resultPlayerCamera.SetActive(true);
            MonoSingleton<Player>.Instance.cameDownBool = true;
            //播放胜利烟花
            if (MonoSingleton<CarFollowPoint>.Instance.carDic.Count == 0)
            {
                // With no cars in carDic, the fireworks start at once.
                MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Success2);
                MonoSingleton<Player>.Instance.successYanHua.SetActive(true);
            }
            else
            {
                // The delay is 0.4 s per car; for example, 3 cars give 1.2 s.
                StartCoroutine(ShowSuccessYanHua(MonoSingleton<CarFollowPoint>.Instance.carDic.Count * 0.4f));
            }
            // With moveZ false, later hazard contacts return early.
            MonoSingleton<Player>.Instance.moveZ = false;
            if (RunDlg._instance != null)
            {
                RunDlg._instance.PauseBtn.gameObject.SetActive(false);
            }
            MonoSingleton<Player>.Instance.isPass = true;
            MonoSingleton<Player>.Instance.dieBool = true;
            MonoSingleton<Player>.Instance.shootingInfo.shooting = false;          
            // endBool starts the approach in Update; the CarFollowPoint.Move coroutine runs on
            // this component.
            endBool = true;
            carEndBool = true;
            StartCoroutine(MonoSingleton<CarFollowPoint>.Instance.Move());

        }
        if (other.gameObject.tag=="EndMove")
        {
            // Reaching "EndMove" starts the SuccessCaidai motion.
            MonoSingleton<SuccessCaidai>.Instance.move=true;        
        }
        //下一关Road Item1
        if (other.gameObject.tag == "NextRoad")
        {
            // Touching a "NextRoad" object asks Road to build the next boss road.
            Road._instance.CreateBossNextRoad();
        }
        if (other.gameObject.tag == "BossBall")
        {
            // The same boss-ball check also runs in OnCollisionEnter, for when the tank's box is
            // solid.
            if (MonoSingleton<App>.Instance.invincible || !MonoSingleton<Player>.Instance.moveZ)   //无敌
            {
                return;
            }
            RunDlg._instance.TankeReducBlood();
        }
        // "Lingzhui" on layer Item1 is excluded here.
        if ((other.gameObject.tag == "Lingzhui" && other.gameObject.layer != ObjLayerId.Item1) || other.gameObject.tag == "DaChuiBox")
        {
            if (MonoSingleton<App>.Instance.invincible || !MonoSingleton<Player>.Instance.moveZ)
            {
                return;
            }

            // Only when curTank is below 27 and no revive has been used, the boss death is flagged
            // and a tank from Experience is selected.
            if (AppData.Instance.curTank < 27 && MonoSingleton<Player>.Instance.reliveTimes == 0)
            {
                RunDlg._instance.playerDieBoss = true;
                experienceID = MonoSingleton<ShowPlayer>.Instance.Experience();
                MonoSingleton<ShowPlayer>.Instance.SelectTank(experienceID);
            }
            MonoSingleton<Player>.Instance.BloodVolume = 0;
            MonoSingleton<Player>.Instance.tankeBlood.mainTextureOffset = new Vector2(0.5f, 0);
            CameraMove._instance.Init(20, 30);
            CameraMove._instance.SetShake();
            MonoSingleton<Player>.Instance.Die();
        }
    }
    private IEnumerator LoadDead(Collider other)
    {
        // Keeps the collider reference across the wait and then restores its ObsItem.
        yield return new WaitForSeconds(0.5f);
        other.gameObject.GetComponent<ObsItem>().restore();
    }
    private IEnumerator ShowSuccessYanHua(float time)
    {
        // Waits the per-car delay before playing the success sound and fireworks.
        yield return new WaitForSeconds(time);
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Success2);
        MonoSingleton<Player>.Instance.successYanHua.SetActive(true);
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "cutSpeed")
        {
            // Clearing both flags lets Update decide isMove from z again on the next frame.
            isCutspeed = false;
            isMove = false;
        }
    }
    IEnumerator Die()
    {
        // Turns the tank's box back into a trigger before handing the death to Player.
        yield return new WaitForSeconds(1.5f);
        objBoxCollider.isTrigger = true;
        MonoSingleton<Player>.Instance.Die();
    }

    private void OnCollisionEnter(Collision other)
    {
        // Fires only while the tank's box is non-trigger, for example after UseGravity or a
        // DieItem hit.
        if (other.gameObject.tag == "BossBall")
        {
            if (MonoSingleton<App>.Instance.invincible || !MonoSingleton<Player>.Instance.moveZ)   //无敌
            {
                return;
            }
            RunDlg._instance.TankeReducBlood();
        }
    }

    /// <summary>
    /// 沙子上开启重力
    /// </summary>
    public void UseGravity()
    {
        // Leaves the collider size and center unchanged, unlike the DieItem path; NoGravity
        // reverses these three settings.
        objBoxCollider.isTrigger = false;
        objRigidbody.useGravity = true;
        objRigidbody.isKinematic = false;
    }

    /// <summary>
    /// 沙子上关掉重力
    /// </summary>
    public void NoGravity()
    {
        objBoxCollider.isTrigger = true;
        objRigidbody.useGravity = false;
        objRigidbody.isKinematic = true;
    }
}
