/*
 * Records the local position and rotation of every child under five parent transforms (shape,
 * cube, capsule, sphere, item) and later puts them back. Each re-enable after the first therefore
 * resets those children to their recorded layout and turns them on again. Start launches the
 * recording pass, and OnEnable launches a restore pass on each enable after the first. Both go
 * through one coroutine, which waits 0.1 seconds and then either appends each child's pose to the
 * per-parent lists or reads the poses back by child index. The lists and the recorded flag are the
 * state the two passes share.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
  
public class RoadInitialization : MonoSingleton<RoadInitialization>
{ 
    [Header("终点")]
    public Transform endPos;
    [Header("不同的形状")]
    public Transform shape;
    [Header("立方体")]
    public Transform cube;
    [Header("胶囊")]
    public Transform capsule;

    [Header("球体")]
    public Transform sphere;
    [Header("障碍物")]
    public Transform item;
    [Header("结束时候停靠的点")]
    public Transform endPoint;
    /// <summary>
    /// Counts OnEnable calls. It is still 0 on the first enable, which Unity runs before Start, so
    /// that enable does no work and Start does the recording.
    /// </summary>
    public int index=0;
    // Set once the recording pass has run; an enable before that records instead of restoring.
    bool recorded = false;
    [Header("车队结束后停靠的点")]
    public List<Transform> carEndPointList;
    [Header("结束时候摄像机停留的位置中间")]
    public Transform cameEndPoint;
    [Header("结束时候摄像机停留的位置左边")]
    public Transform cameEndPointLeft;
    [Header("结束时候摄像机停留的位置右边")]
    public Transform cameEndPointRight;


    /// <summary>
    /// Pose lists, one pair per parent: entry i holds the local position or rotation that the
    /// parent's child i had when recorded.
    /// </summary>
    List<Vector3> shapeV3 = new List<Vector3>();
    List<Vector3> cubeV3 = new List<Vector3>();
    List<Vector3> capsuleV3 = new List<Vector3>();
    List<Vector3> sphereV3 = new List<Vector3>();
    List<Vector3> itemV3 = new List<Vector3>();
    List<Quaternion> shapeQu = new List<Quaternion>();
    List<Quaternion> cubeQu = new List<Quaternion>();
    List<Quaternion> capsuleQu = new List<Quaternion>();
    List<Quaternion> sphereQu = new List<Quaternion>();
    List<Quaternion> itemQu = new List<Quaternion>();
    Quaternion qu = new Quaternion(0, 0, 0, 0);

    private void Start()
    {
        StartCoroutine(StartInitialization(true));  
    }
    private void OnEnable()
    {
        // Skipped on the first enable. On later enables, passing !recorded records if Start's pass
        // has not yet set the flag, and restores otherwise.
        if (index != 0)
        {
            StartCoroutine(StartInitialization(!recorded)); 
        }  
        index++;
    }
    private void Update()
    {
    }

    /// <summary>
    /// When first is true, it appends the current pose of each child. When false, it writes back
    /// the stored pose for each child index and activates the child. A null parent is skipped in
    /// either mode.
    /// </summary>
    IEnumerator StartInitialization(bool first) {
        // Both modes begin 0.1 seconds after the coroutine is launched, not in the frame of Start
        // or OnEnable.
        yield return new WaitForSeconds(0.1f);
        if (first)
        {
            recorded = true;
        }
        if (shape != null)
        {
            for (int i = 0; i < shape.childCount; i++)
            {
                if (first)
                {
                    shapeV3.Add(shape.GetChild(i).transform.localPosition);
                    shapeQu.Add(shape.GetChild(i).transform.localRotation);
                }
                else
                {
                    // Restoring relies on the children keeping the same order and count they had
                    // when recorded, because child i is matched to list entry i. For example, the
                    // third child under shape gets shapeQu[2] and shapeV3[2].
                    shape.GetChild(i).transform.localRotation = shapeQu[i];
                    shape.GetChild(i).transform.localPosition = shapeV3[i];
                    // Restoring also activates every child, whatever its active state was when
                    // recorded.
                    shape.GetChild(i).gameObject.SetActive(true); 
                } 
            }
        } 
        if (cube != null)
        {
            for (int i = 0; i < cube.childCount; i++)
            {
                if (first)
                {
                    cubeQu.Add(cube.GetChild(i).transform.localRotation);
                    cubeV3.Add(cube.GetChild(i).transform.localPosition);
                }
                else
                {
                    cube.GetChild(i).transform.localRotation = cubeQu[i];
                    cube.GetChild(i).transform.localPosition = cubeV3[i];
                    cube.GetChild(i).gameObject.SetActive(true);
                }             
            }
        }
        if (capsule != null)
        {
            for (int i = 0; i < capsule.childCount; i++)
            {
                if (first)
                {
                    capsuleQu.Add(capsule.GetChild(i).transform.localRotation);
                    capsuleV3.Add(capsule.GetChild(i).transform.localPosition);
                }
                else
                {
                    capsule.GetChild(i).transform.localRotation = capsuleQu[i];
                    capsule.GetChild(i).transform.localPosition = capsuleV3[i];
                    capsule.GetChild(i).gameObject.SetActive(true);
                }
            }
        }
        if (sphere != null)
        {
            for (int i = 0; i < sphere.childCount; i++)
            {
                if (first)
                {
                    sphereQu.Add(sphere.GetChild(i).transform.localRotation);
                    sphereV3.Add(sphere.GetChild(i).transform.localPosition);
                }
                else
                {
                    sphere.GetChild(i).transform.localRotation = sphereQu[i];
                    sphere.GetChild(i).transform.localPosition = sphereV3[i];
                    sphere.GetChild(i).gameObject.SetActive(true);
                }
            }
        }
        if (item != null)
        { 
            for (int i = 0; i < item.childCount; i++)
            {
                if (first)
                {
                    itemQu.Add(item.GetChild(i).transform.localRotation);
                    itemV3.Add(item.GetChild(i).transform.localPosition);
                }
                else
                {
                    item.GetChild(i).transform.localRotation = itemQu[i];
                    item.GetChild(i).transform.localPosition = itemV3[i];
                    item.GetChild(i).gameObject.SetActive(true);
                }
            }
        }
    } 
}
