/*
 * Drives one pooled weapon instance whose behaviour depends on the index given by Info. Index 0
 * grows to a random size and material and then falls under physics. Index 1 slides along local -Z
 * while its huluobu child drops and spins. Index 5 rises from below and then plays one or two
 * daChui animations. Indexes 0 and 1 restore themselves after 240 OnUpdate calls. The go flag,
 * which WeaponPool clears before restoring, stops both the movement and that countdown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using JalveTia.Pool;

public class WeaponItem : Pooled_BehaviorUnit
{
    public int index;

    /// <summary>
    /// Update counters: time1 counts calls up to 60, time2 counts completed blocks of 60.
    /// </summary>
    private int time1;
    private int time2;
    public Rigidbody rigidbodyObj;
    private int x;
    private Vector3 directionV3;
    [Header("材质")]
    public List<Material> materialList;
    public MeshRenderer meshObj;
    private int materialId;
    private bool rotateBool;


    #region 

    [Header("移动速度")]
    float moveSpeed = 20;
    [Header("旋转速度")]
    private float RotateSpeed = 2000;
    Vector3 v3 = new Vector3(-1, 0, 0);
    Vector3 v2 = new Vector3(2, 2, 2);
    bool size = true;
    float forceV3 = -500;
    Vector3 v4 = new Vector3(0, 0, -1);
    Vector3 v5 = new Vector3(0, -1.6f, 0);
    Vector3 v6 = new Vector3(1.5f, 1.5f, 1.5f);

    #endregion


    [Header("胡萝卜")]
    public Transform huluobu;

    [Header("第三种武器")]
    public List<Transform> lingzhuList;
    List<Vector3> lingzhuStartV3 = new List<Vector3>();

    [Header("大锤")]
    public List<GameObject> daChuiList;
    [Header("大锤动画")]
    public List<DaChuiAnim> daChuiAnimList;
    private int randomNum;
    public bool go = true;
    [Header("大锤上升")]
    private bool goUp = true;
    [Header("显示的大锤的数量")]
    private int daChuiNum = 1;

    protected override void OnInitFirst()
    {

    }
    protected override void OnInitSecond()
    {

    }

    void OnEnable()
    {
        time1 = 0;
        time2 = 0;
        go = true;
    }

    protected override void OnUpdate()
    {
        if (go)
        {
            Move();


            if (index == 0 || index == 1)
            {
                time1++;

                // Every 60 calls time1 resets and time2 rises; when time2 reaches 4, after 240
                // calls (about four seconds at 60 updates per second), the item restores itself.
                if (time1 % 60 == 0)
                {
                    time1 = 0;
                    time2++;

                    if (time2 % 4 == 0)
                    {
                        time1 = 0;
                        time2 = 0;

                        if (WeaponPool._instance.weaponItemList.Count - 1 >= WeaponPool._instance.weaponItemList.Count)
                        {
                            WeaponPool._instance.weaponItemList.Remove(WeaponPool._instance.weaponItemList[WeaponPool._instance.weaponItemList.Count - 1]);
                        }
                        // Rotation is zeroed before restore so a reused instance does not start
                        // tilted.
                        transform.localRotation = Quaternion.Euler(0, 0, 0);
                        restore();
                    }



                }
            }

            if (rotateBool)
            {
                // v4 is (0,0,-1), so this turns the item 50 degrees per second about its Z axis in
                // the negative direction.
                transform.Rotate(v4 * Time.deltaTime * 50);
            }

            if (index == 1)
            {
                huluobu.Rotate(v4 * 7);
            }

        }

        // Outside the go check, so the rise still advances after go is cleared.
        if (index == 5)
        {
            DaChuiUp();
        }



    }

    /// <summary>
    /// 回收第三个list
    /// </summary>
    public void restore3()
    {
        if (WeaponPool._instance.weaponItemList3.Count - 1 >= WeaponPool._instance.weaponItemList3.Count)
        {
            WeaponPool._instance.weaponItemList3.Remove(WeaponPool._instance.weaponItemList3[WeaponPool._instance.weaponItemList3.Count - 1]);
        }
        transform.localRotation = Quaternion.Euler(0, 0, 0);
        restore();
    }


    public void Info(int _index)
    {
        index = _index;



        // randomNum is 0 to 99: below 50 gives tilt 0, scale 2.1 and material 0; 50 to 74 gives
        // tilt -40, scale 1.7 and material 1; 75 to 99 gives tilt -60, scale 1.2 and material 2.
        if (index == 0)
        {
            rotateBool = false;
            x = UnityEngine.Random.Range(-6, 0);
            randomNum = UnityEngine.Random.Range(0, 100);
            x = 0;
            if (randomNum < 50)
            {
                x = 0;
                v2 = new Vector3(2.1f, 2.1f, 2.1f);
                materialId = 0;
            }
            else if (randomNum >= 50 && randomNum < 75)
            {
                x = -40;
                v2 = new Vector3(2f, 2f, 2f);
                v2 = new Vector3(1.7f, 1.7f, 1.7f);
                materialId = 1;
            }
            else
            {
                v2 = new Vector3(1.2f, 1.2f, 1.2f);
                x = -60;
                materialId = 2;
            }

            meshObj.material = materialList[materialId];
            // Physics stays off while the 0.3 s scale tween runs; OutTime1 turns it on after the
            // same 0.3 s.
            rigidbodyObj.isKinematic = true;
            rigidbodyObj.useGravity = false;
            size = true;
            transform.localRotation = Quaternion.Euler(x, 0, 0);
            transform.DOScale(v2, 0.3f);
            StartCoroutine(OutTime1());



        }

        if (index == 1)
        {
            huluobu.localPosition = Vector3.zero;
            transform.DOScale(v6, 0.6f);
        }

        if (index == 5)
        {
            // All daChui are hidden first so a reused instance does not keep the count from its
            // previous run.
            for (int i = 0; i < daChuiList.Count; i++)
            {
                daChuiList[i].SetActive(false);
            }
            goUp = true;
            // Equal chance of showing one or two daChui; daChuiNum also limits how many animations
            // OutTime3 plays.
            if (UnityEngine.Random.Range(0, 100) < 50)
            {
                daChuiNum = 1;
            }
            else
            {
                daChuiNum = 2;
            }

            for (int i = 0; i < daChuiNum; i++)
            {
                daChuiList[i].SetActive(true);
            }
        }


    }

    IEnumerator OutTime1()
    {
        yield return new WaitForSeconds(0.3f);
        size = false;
        transform.localRotation = Quaternion.Euler(x, 0, 0);
        rigidbodyObj.isKinematic = false;
        rigidbodyObj.useGravity = true;
        // forceV3 is -500, so the push goes against the item's local forward after the tilt by x.
        directionV3 = transform.TransformDirection(new Vector3(0, 0, 1)).normalized;
        rigidbodyObj.AddForce(forceV3 * directionV3);

        rotateBool = true;
    }

    public void Move()
    {
        if (index == 1)
        {
            transform.Translate(v4 * Time.deltaTime * moveSpeed);
            // huluobu eases toward local (0,-1.6,0) at 10 units per second while the item itself
            // moves at moveSpeed, 20 units per second.
            huluobu.localPosition = Vector3.MoveTowards(huluobu.localPosition, v5, Time.deltaTime * 10);
        }
    }

    IEnumerator LingZhuDown()
    {
        // Each lingzhu is tweened down to local y -0.76 over 0.1 s, the tweens started 0.1 s
        // apart.
        for (int i = 0; i < lingzhuList.Count; i++)
        {
            lingzhuList[i].DOLocalMoveY(-0.76f, 0.1f);
            yield return new WaitForSeconds(0.1f);
        }
    }

    public void DaChuiUp()
    {
        if (goUp)
        {
            // WeaponPool places index 5 at y -20, so at 50 units per second the climb to -0.55
            // takes about 0.39 s, after which the position snaps to y -0.2.
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(0, -0.2f, transform.position.z), Time.deltaTime * 50);

            if (transform.position.y >= -0.55f)
            {
                goUp = false;
                transform.position = new Vector3(0, -0.2f, transform.position.z);
                StartCoroutine(OutTime3());
            }
        }
    }

    IEnumerator OutTime3()
    {
        yield return new WaitForSeconds(0.2f);
        // Only the first daChuiNum animations play, matching the objects made active in Info.
        for (int i = 0; i < daChuiNum; i++)
        {
            daChuiAnimList[i].PlayAnim();
        }
    }
}
