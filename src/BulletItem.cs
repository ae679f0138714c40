/*
 * A pooled projectile that moves a fixed step each frame and counts updates until its range runs
 * out. On a trigger contact it hands the hit to the touched object's components, then usually
 * returns itself to its pool through restore. BulletPool.Create sets its direction v6 and position
 * and then calls Initialize, which puts the body into kinematic trigger flight. Some obstacle hits
 * in OnTriggerEnter switch it to a falling physics body instead. Several exits remove an entry
 * from BulletPool's live list before calling restore.
 */
using System.Collections.Generic;
using UnityEngine;
using JalveTia.Pool;

public class BulletItem : Pooled_BehaviorUnit
{
    [Header("刚体")]
    public Rigidbody mRigidbody;
    [Header("碰撞盒子")]
    public MeshCollider bulletCollider;

    /// <summary>
    /// Counts OnUpdate calls while the countdown runs; Initialize resets it, and so does every exit
    /// path in OnUpdate.
    /// </summary>
    int time1 = 0;

    int time2 = 0;

    [Header("爆炸点的物体")]
    public GameObject bomb;

    [Header("爆炸的上升力")]
    float upforce = 0f;

    float size = 0f;

    [Header("旋转的物体")]
    public GameObject obj;

    [Header("是否移动")]
    bool move = true;

    [Header("向前移动的速度")]
    public float speed = 0.5f;

    [Header("多少秒后释放...")]
    int time3 = 1;

    [Header("是否开始倒计时")]
    public bool goCountDown = true;

    [Header("爆炸的力")]
    float power = 20f;

    [Header("爆炸范围")]
    float radius = 1f;
    bool changeSize = true;

    Vector3 v0 = Vector3.zero;
    Vector3 v1 = new Vector3(1, 1, 1);

    [Header("旋转")]
    bool ro = true;

    [Header("方向")]
    public Vector3 v6 = new Vector3(0, 0, 1);
    /// <summary>
    /// Axis for the spin of obj: 20 degrees about local x on each update while ro is true.
    /// </summary>
    Vector3 ve = new Vector3(1, 0, 0);

    protected override void OnInitFirst()
    {

    }

    protected override void OnInitSecond()
    {

    }

    protected override void OnUpdate()
    {
        // The countdown pauses while the player is dead; the branch further down handles that
        // case.
        if (goCountDown && !MonoSingleton<Player>.Instance.dieBool)
        {
            time1++;
            // Range is measured in updates, not distance: with nowShootingDistance at 40, the 40th
            // call after Initialize gives 40 % 40 == 0, so the bullet ends its countdown, drops
            // the last entry of BulletPool's live list and goes back to the pool.
            if (time1 % MonoSingleton<Attribute>.Instance.nowShootingDistance == 0 )
            {
                time1 = 0;
                time2 = 0;
                goCountDown = false;
               
                BulletPool._instance.bulletItemList.Remove(BulletPool._instance.bulletItemList[BulletPool._instance.bulletItemList.Count - 1]);
               
                restore();
            }
        }

        // Catches a bullet whose x has become infinite or NaN or has reached the float limits; it
        // is moved back to v0 before it is returned.
        if (transform.localPosition.x >= float.MaxValue || transform.localPosition.x <= float.MinValue || float.IsInfinity(transform.localPosition.x) || float.IsNaN(transform.localPosition.x))
        {
            Debug.Log("子弹异常..");
            transform.localPosition = v0;
            time1 = 0;
            time2 = 0;
            goCountDown = false;
          
            BulletPool._instance.bulletItemList.Remove(BulletPool._instance.bulletItemList[BulletPool._instance.bulletItemList.Count - 1]);
            restore();
        }

        else if (MonoSingleton<Player>.Instance != null && MonoSingleton<Player>.Instance.dieBool)
        {
            // Once the player has died, each live bullet returns itself on its next update, and
            // each one removes one list entry.
            BulletPool._instance.bulletItemList.Remove(BulletPool._instance.bulletItemList[BulletPool._instance.bulletItemList.Count - 1]);
            goCountDown = false;
            time1 = 0;
            time2 = 0;
            restore();
        }

        // Spinning stops once any trigger contact sets ro to false, and stays off until Initialize
        // turns it back on.
        if(ro)
            obj.transform.Rotate(ve, 20);
    }

    public override void restore()
    {
        base.restore();
    }

    private void FixedUpdate()
    {

    }

    private void LateUpdate()
    {
        // Moves v6 * speed in the bullet's own axes once per rendered frame, so speed is a
        // distance per frame, not per second.
        if (move)
        {
            this.transform.Translate(v6 * speed, Space.Self);
        }
    }

    /// <summary>
    /// 初始化...
    /// </summary>
    public void Initialize()
    {
        // Undoes what the obstacle branch of OnTriggerEnter changes (gravity on, non-kinematic
        // body, solid collider, move off), because pooled instances are reused.
        ro = true;
        size = 0;
        time1 = 0;
        goCountDown = true;
        mRigidbody.useGravity = false;
        mRigidbody.isKinematic = true;

        bulletCollider.isTrigger = true;
        move = true;
        this.transform.localScale = v1;
    }

    private void OnTriggerEnter(Collider other)
    {
        // Each check below is a separate if, so a collider that matches several tags or layers
        // runs every matching branch, and later branches still run after restore has been called.
        ro = false;

        if (other.gameObject.tag == "Cube")
        {
            TeXiaoPool._instance.Create(3, transform, false);
            Vector3 v = new Vector3(bomb.transform.position.x, -0.3f, bomb.transform.position.z);
            other.GetComponent<ObsItem>().CubeBomb(v);
        }

        if (other.gameObject.tag == "EndCube")
        {
            TeXiaoPool._instance.Create(3, transform, false);
            Vector3 v = new Vector3(bomb.transform.position.x, -0.3f, bomb.transform.position.z);
            // A velocity-change explosion at the lowered bomb point, followed by a push of 10
            // along world z on the same body.
            other.GetComponent<Rigidbody>().AddExplosionForce(power, v, radius, upforce, ForceMode.VelocityChange);
            other.GetComponent<Rigidbody>().AddForce(new Vector3(0, 0, 10), ForceMode.VelocityChange);
        }

        if (other.gameObject.layer == ObjLayerId.Item0)
        {
            TeXiaoPool._instance.Create(3, transform, false);
            restore();
        }

        // These obstacles do not return the bullet: it stops moving, becomes a solid body under
        // gravity and is moved under bulletOutParent, while the countdown in OnUpdate keeps
        // running and later returns it.
        if (other.gameObject.tag == "TiaoBan" || other.gameObject.tag == "ShiTou" || other.gameObject.tag == "Tie" || other.gameObject.tag == "Item33")
        {
            if(other.gameObject.GetComponent<ObsItem>() != null && other.gameObject.GetComponent<ObsItem>().hitChangeColor != null)
            {
                other.gameObject.GetComponent<ObsItem>().hitChangeColor.ChangeBool();
            }

            TeXiaoPool._instance.Create(3, transform, false);
            move = false;
            bulletCollider.isTrigger = false;
            mRigidbody.useGravity = true;
            mRigidbody.isKinematic = false;

            transform.parent = BulletPool._instance.bulletOutParent;
        }

        if (other.gameObject.layer == ObjLayerId.Item3)
        {
            mRigidbody.useGravity = true;
            mRigidbody.isKinematic = false;
            TeXiaoPool._instance.Create(3, transform, false);

            Vector3 v = bomb.transform.position;
            other.GetComponent<ObsItem>().OnMoveFront(v);
            restore();
        }

        if (other.gameObject.layer == ObjLayerId.Item4)
        {
            SDKTool.Instance.Vibrations(100,true);
            if (other.GetComponent<ObsItem>() != null)
            {
                other.GetComponent<ObsItem>().OnBomb();
            }
            TeXiaoPool._instance.Create(3, transform, false);
            restore();
        }

        if (other.gameObject.layer == ObjLayerId.Item6)
        {
            other.GetComponent<ObsItem>().DesItem6Bomb(transform);
            TeXiaoPool._instance.Create(3, transform, false);
            restore();
        }

        if (other.gameObject.tag == "Item9")
        {
            other.GetComponent<ObsItem>().DesItem9Bomb(transform);
            TeXiaoPool._instance.Create(3, transform, false);
            restore();
        }

        // Item7 contacts only play the effect and notify the parent's ObsItem; the bullet keeps
        // flying.
        if (other.gameObject.layer == ObjLayerId.Item7)
        {
            TeXiaoPool._instance.Create(3, transform, false);
            if (other.transform.parent.GetComponent<ObsItem>() != null)
            {
                other.transform.parent.GetComponent<ObsItem>().CenterPoint();
            }
        }

        if (other.gameObject.layer == ObjLayerId.Item8)
        {
            other.GetComponent<ObsItem>().DesItem8Bomb(transform);
            TeXiaoPool._instance.Create(3, transform, false);
            restore();
        }

        if (other.gameObject.layer == ObjLayerId.Item10)
        {
            // For Item10 the ObsItem sits two levels above the collider, and the collider's own
            // object is passed along with the bullet.
            if (other.transform.parent.parent.GetComponent<ObsItem>() != null)
            {
                other.transform.parent.parent.GetComponent<ObsItem>().DesItem10Bomb(transform,other.gameObject);
            }
            TeXiaoPool._instance.Create(3, transform, false);
            restore();
        }

        if (other.gameObject.layer == ObjLayerId.Item11)
        {
            if (other.transform.GetComponent<ObsItem>() != null)
            {
                other.transform.GetComponent<ObsItem>().Item11Bomb();
            }
            TeXiaoPool._instance.Create(3, transform, false);
            restore();
        }

        if (other.gameObject.tag == "jindan")
        {
            SDKTool.Instance.Vibrations(100, true);
            other.GetComponent<ObsItem>().DesJindanBomb();
            restore();

            // The reward is half of averageProfit truncated to long, so 1000 gives 500, and the
            // coin label is updated straight away.
            MonoSingleton<Player>.Instance.getCoin += (long)(AppData.Instance.averageProfit * 0.5f);
            RunDlg._instance.coinGet.text = MainLayer.Instance.SetNumGUI(MonoSingleton<Player>.Instance.getCoin);
        }

        if (other.gameObject.tag == "Door")
        {
            if(other.gameObject.GetComponent<Door>()!= null)
            {
                other.gameObject.GetComponent<Door>().HideDoor();
                restore();
            }
        }

        if (other.gameObject.tag == "Boss")
        {
            // Damage is applied only while the player's moveZ flag is set, but any Boss hit
            // returns the bullet.
            if (MonoSingleton<Player>.Instance.moveZ)
            {
                if (other.transform.parent.parent.GetComponent<BossItem>() != null)
                {
                    other.transform.parent.parent.GetComponent<BossItem>().ReducBlood(MonoSingleton<Attribute>.Instance.nowTankeHurt);
                    TeXiaoPool._instance.Create(7, transform, false);
                }
            }
            restore();
        }
    }
}
