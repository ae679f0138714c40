/*
 * Drives a boss object along a chain of waypoints and then pulls it back toward the player. Start
 * collects the children of obj as waypoints. Info arms a run, and each frame Update calls Move and
 * then FarFrom. After the last waypoint, OutTime waits 3 seconds and then starts the pull-back.
 * When the pull-back arrives, the boss, the player's gravity and the run dialog are switched into
 * the boss-fight state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossInPoint : MonoSingleton<BossInPoint>
{
    [Header("路径点")]
    public List<Transform> pointList;

    public int index;

    [Header("开始寻路")]
    public bool go;

    [Header("移动物体")]
    private Transform moveObj;

    public System.Action callback;

    [Header("移动速度")]
    private float speed=1000;

    private Vector3 v3 = new Vector3(0, 0, 166f);

    private bool farFromBool=false;


    public Transform obj;


    void Start()
    {
        // The children are appended after any entries already in pointList, in sibling order.
        for (int i = 0; i < obj.childCount; i++)
        {
            pointList.Add(obj.GetChild(i));
        }
    }

    public void Info(Transform _moveObj,System.Action ac = null)
    {
        speed = 1000f;
        callback = ac;
        index = 0;
        go = true;
        moveObj = _moveObj;
        farFromBool = false;
        // This target is replaced in OutTime before FarFrom ever reads it.
        v3 = new Vector3(0, 0, (MonoSingleton<Player>.Instance.obj.position.z)+26f);
    }

    void Update()
    {

        Move();
        FarFrom();

    }

    void Move()
    {
        if (go && moveObj != null&&moveObj.gameObject.activeInHierarchy)
        {
            // From waypoint 2 on, speed drops by 2 each frame. The "speed - 2 > 10" test stops it
            // at 12: 1000, 998, and so on down to 12.
            if (index >= 2 && speed - 2 > 10)
            {
                speed -= 2;
            }
            if (speed <= 10)
            {
                speed = 10;
            }
            moveObj.position = Vector3.MoveTowards(moveObj.position, pointList[index].position, Time.deltaTime * speed);
            moveObj.rotation = Quaternion.Lerp(moveObj.rotation, pointList[index].rotation, Time.deltaTime * 20f);
            // The callback fires on the first frame the boss heads for waypoint 3 and is cleared,
            // so it runs only once per Info.
            if (index == 3&&callback!=null)
            {
                callback();
                callback = null;
            }

            if ((moveObj.position - pointList[index].position).magnitude <= 0.1f)
            {
                index++;
                if (index >= pointList.Count)
                {
                    moveObj.rotation = Quaternion.Euler(0, 0, 0);
                    // Index is held on the last waypoint so that pointList[index] stays valid
                    // after the run stops.
                    index = pointList.Count - 1;
                    go = false;
                    StartCoroutine(OutTime());
                    BossPool._instance.bossItemList[0].PlayProud();
                }
            }
        }
    }

    IEnumerator OutTime()
    {
        yield return new WaitForSeconds(3f);
        MonoSingleton<Player>.Instance.recoveryBool = true;
        farFromBool = true;
        // The pull-back target is 31 units ahead of the player's current z, taken at the end of
        // the wait.
        v3 = new Vector3(0, 0, (MonoSingleton<Player>.Instance.obj.position.z) + 31f);
        BossPool._instance.bossItemList[0].BossInBack();
    }


    void FarFrom()
    {
        if (farFromBool)
        {
            moveObj.position = Vector3.MoveTowards(moveObj.position, v3, Time.deltaTime * 40f);

            // On arrival this branch turns farFromBool off, so the hand-over to the boss fight
            // happens once.
            if ((moveObj.position - v3).magnitude <= 0.1f)
            {
                farFromBool = false;
                BossPool._instance.bossItemList[0].inBool = true;
                MonoSingleton<PlayerTrigger>.Instance.UseGravity();
                RunDlg._instance.bossHit = true;
            }
        }
    }
}
