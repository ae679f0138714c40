/*
 * A door the player passes to add a car to the convoy. OnEnable re-arms it: the arrow shows only
 * on level 1, and the mesh, effect and collider are turned on. HideDoor counts the addChe task,
 * hides the door and sets moveOut. Update then waits until the player is within 15 units in z of
 * the door's car. At that point it hands the car to the convoy once and clears moveOut.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    public MeshRenderer doorMesh;

    public bool moveOut;

    public CarFollow carFollow;

    [Header("箭头")]
    public GameObject jianTou;

    [Header("特效")]
    public GameObject texiao;

    [Header("距离多少的时候开始跟随")]
    float distance=15f;

    float _dis=20f;

    int key = -1;

    void OnEnable()
    {
        if (AppData.Instance.levelId==1)
        {
            jianTou.SetActive(true);
        }
        else
        {
            jianTou.SetActive(false);
        }
        texiao.SetActive(true);
        doorMesh.enabled = true;
        moveOut = false;
        _dis = 20f;
        GetComponent<BoxCollider>().enabled = true;
    }


    void Update()
    {
        if (moveOut && MonoSingleton<Player>.Instance != null)
        {
            // Only the z gap is measured, so lateral distance does not delay the join.
            _dis = Mathf.Abs(carFollow.transform.position.z - MonoSingleton<Player>.Instance.obj.position.z);
            if (_dis <= distance)
            {
                // key stays -1 here, so the new car's index starts at -1. When others are already
                // in carDic, the loop then raises every index by one. The new car gets slot 0, and
                // a car that was at 0 moves to 1.
                carFollow.Info(key);
                MonoSingleton<CarFollowPoint>.Instance.carDic.Add(carFollow);

                if (MonoSingleton<CarFollowPoint>.Instance.carDic.Count>1)
                {
                    for (int i = 0; i < MonoSingleton<CarFollowPoint>.Instance.carDic.Count; i++)
                    {
                        MonoSingleton<CarFollowPoint>.Instance.carDic[i].index+=1;
                    }
                }
                else
                {
                    // The first car in the convoy is given slot 0 directly.
                    carFollow.Info(0);
                }
                moveOut = false;
            }
        }
    }

    public void HideDoor()
    {
        MonoSingleton<UIMgr>.Instance.AddTaskNum(TaskIndex.addChe, 0);
        jianTou.SetActive(false);
        GetComponent<BoxCollider>().enabled = false;
        doorMesh.enabled = false;
        moveOut = true;
        texiao.SetActive(false);
    }
}
