/*
 * A convoy car that joins the player after its door is passed. OnEnable resets its material,
 * flags, pose and diamond. Door calls Info, which starts phase 0: the car steers to a side point
 * in CarFollowPoint.followPointList0, then to followPointList1[0] (phase 1), then eases toward
 * followPointList1[index] (phase 2). While Player.moveZ is true and time is unpaused, Update runs
 * Move. Once moveZ is false it runs MoveEnd: the car drives forward until its "End" trigger, then
 * to RoadInitialization.carEndPointList[index2]. The diamond spins every frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class CarFollow : MonoBehaviour
{

    [Header("第一阶段跟随")]
    public bool followBool0;
    [Header("第二阶段跟随")]
    bool followBool1;
    [Header("移动到目标后，跟随")]
    bool followBool2;

    [Header("跟随的物体")]
    public Transform attach;
    public Transform target;

    [Header("点的ID")]
    public int index = -1;

    [Header("钻石")]
    public GameObject diamonds;

    public int index2;

    [Header("是否碰撞到终点")]
    public bool triggerEnd = false;

    int moveSpeed = 10;
    int rotateSpeed = 10;

    public Vector3 pos;

    Vector3 startV3 = new Vector3(0f, 0.552f, 0f);

    Vector3 v3 = Vector3.zero;

    Vector3 ro = new Vector3(0, 1f, 0);
    [Header("钻石转动的速度")]
    float roSpeed = 2f;

    [Header("车的材质")]
    public List<Material> carMaterialList;

    int id = 0;

    [Header("车的模型")]
    public List<MeshRenderer> carMeshList;

    public bool moveEndBool = false;
    private void OnEnable()
    {
        // The int Random.Range gives 0 or 1, so carMaterialList needs at least two materials.
        id = Random.Range(0, 2);
        for (int i = 0; i < carMeshList.Count; i++)
        {
            carMeshList[i].material = carMaterialList[id];
        }
        triggerEnd = false;
        moveEndBool = false;
        followBool0 = false;
        followBool1 = false;
        followBool2 = false;
        transform.localPosition = startV3;
        diamonds.SetActive(true);
        transform.localRotation=Quaternion.Euler(0f,-90f,0f);
    }
    void Update()
    {
        if (MonoSingleton<Player>.Instance.moveZ&&Time.timeScale==1f)
        {
            Move();
        }
        if (!MonoSingleton<Player>.Instance.moveZ)
        {
            MoveEnd();
        }
        diamonds.transform.Rotate(ro, roSpeed);
    }

    public void Info(int key)
    {
        index = key;
        attach = MonoSingleton<Player>.Instance.obj.transform;

        // A car whose parent is at x <= 0 heads for point 1 when the player is left of -1.5,
        // otherwise point 0. A car on the other side heads for point 0 when the player is right of
        // 1.9, otherwise point 1.
        if (transform.parent.localPosition.x<=0)
        {
            if (MonoSingleton<Player>.Instance.obj.localPosition.x<-1.5)
            {
                target = MonoSingleton<CarFollowPoint>.Instance.followPointList0[1];
            }
            else
            {
                target = MonoSingleton<CarFollowPoint>.Instance.followPointList0[0];
            }
        }
        else
        {
            if (MonoSingleton<Player>.Instance.obj.localPosition.x > 1.9f)
            {
                target = MonoSingleton<CarFollowPoint>.Instance.followPointList0[0];
            }
            else
            {
                target = MonoSingleton<CarFollowPoint>.Instance.followPointList0[1];
            }
        }
        pos = attach.position;
        followBool0 = true;
        followBool1 = false;
        followBool2 = false;
    }

    void Move()
    {


        if (followBool0)
        {
            // In phase 0 the side point is chosen again every frame, so the car switches targets
            // if the player changes lane.
            if (transform.parent.localPosition.x <= 0)
            {
                if (MonoSingleton<Player>.Instance.obj.localPosition.x < -1.5)
                {
                    target = MonoSingleton<CarFollowPoint>.Instance.followPointList0[1];
                }
                else
                {
                    target = MonoSingleton<CarFollowPoint>.Instance.followPointList0[0];
                }
            }
            else
            {
                if (MonoSingleton<Player>.Instance.obj.localPosition.x > 1.9f)
                {
                    target = MonoSingleton<CarFollowPoint>.Instance.followPointList0[0];
                }
                else
                {
                    target = MonoSingleton<CarFollowPoint>.Instance.followPointList0[1];
                }
            }
            // Slerp moves the facing part of the way each frame (10 × 1/60 ≈ 0.17 at 60 fps). The
            // car then drives forward at 10 units/s, so it curves onto the target instead of
            // turning at once.
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target.position - transform.position), rotateSpeed * Time.deltaTime);
            transform.position += transform.forward * moveSpeed * Time.deltaTime;

            // Within 1 unit of the side point, the car goes to phase 1 aimed at
            // followPointList1[0].
            if ((target.position - transform.position).magnitude <= 1)
            {
                target = MonoSingleton<CarFollowPoint>.Instance.followPointList1[0];
                followBool0 = false;
                followBool1 = true;
                followBool2 = false;
            }
        }

        if (followBool1)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target.position - transform.position), rotateSpeed * Time.deltaTime);
            transform.position += transform.forward * moveSpeed * Time.deltaTime;

            if ((target.position - transform.position).magnitude <= 1)
            {
                followBool0 = false;
                followBool1 = false;
                followBool2 = true;
            }
        }

        if (followBool2)
        {
            // v3 keeps the facing direction pointing toward larger z: toward the target when it is
            // ahead, away from it when it is behind.
            if (target.position.z >= transform.position.z)
            {
                v3 = target.position - transform.position;
            }
            else
            {
                v3 = transform.position - target.position;
            }
            // The slot target is updated after v3 is computed, so the facing uses the previous
            // frame's target.
            target = MonoSingleton<CarFollowPoint>.Instance.followPointList1[index];
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(v3), rotateSpeed * Time.deltaTime);
            var v2 = target.position - transform.position;
            // Position moves by a fraction of the remaining gap, moveSpeed × deltaTime (about 0.17
            // at 60 fps), so the car eases in and keeps tracking its slot as the slot moves.
            transform.position += v2 * moveSpeed * Time.deltaTime;
        }
    }

    void MoveEnd()
    {
        if (moveEndBool)
        {
            if (!triggerEnd)
            {
                transform.Translate(Vector3.forward * 12f * Time.deltaTime, Space.Self);
            }
            else
            {
                // index is -1 until Info has run, so cars that never joined stay in place after
                // touching the end.
                if (moveEndBool && index != -1)
                {


                    transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(MonoSingleton<RoadInitialization>.Instance.carEndPointList[index2].position - transform.position), rotateSpeed * Time.deltaTime);
                    transform.position += transform.forward * moveSpeed * Time.deltaTime;
                    // Within 1 unit of its end point, the car clears moveEndBool and stops.
                    if ((MonoSingleton<RoadInitialization>.Instance.carEndPointList[index2].position - transform.position).magnitude <= 1)
                    {
                        moveEndBool = false;
                    }
                }

            }
        }

    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "End")
        {
            //播放音效
            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Diamonds, false, null, 6);
            // The diamond's screen point is shifted so that the screen centre becomes the origin.
            // On a 1080-wide screen, x 540 becomes 0. This is the start point for the UI pool
            // item.
            Vector3 end = MonoSingleton<Player>.Instance.camera0.WorldToScreenPoint(diamonds.transform.position);
            end.x = end.x - Screen.width / 2;
            end.y = end.y - Screen.height / 2;
            UIPool._instance.startV3 = end;
            UIPool._instance.Create(1, RunDlg._instance.transform, false);
            diamonds.SetActive(false);
            triggerEnd = true;
        }
    }
}
