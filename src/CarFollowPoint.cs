/*
 * Holds the follow points and the convoy list carDic that Door fills. Info empties the convoy. The
 * Move coroutine sends the cars to their end points from the last to the first, 0.3 s apart, and
 * then starts Player.ShowMain2. If there are no cars, it starts ShowMain2 at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarFollowPoint : MonoSingleton<CarFollowPoint>
{
    [Header("第一阶段的点")]
    public List<Transform> followPointList0;

    [Header("要跟随的点")]
    public List<Transform> followPointList1;

    [Header("已经占有的点")]
    public List<Transform> AlreadyPointList;

    [Header("车队")]
    public List<CarFollow> carDic;

    int index2;

    void OnEnable()
    {

    }

    void Update()
    {

    }

    public void Info()
    {
        for (int i = 0; i < carDic.Count; i++)
        {
            carDic.Remove(carDic[i]);
        }
        // carDic ends as a new empty list that Door adds joining cars to.
        carDic = new List<CarFollow>();
    }

    public IEnumerator Move()
    {
        if (carDic.Count==0)
        {
            StartCoroutine(MonoSingleton<Player>.Instance.ShowMain2());
            yield return null;
        }
        else
        {
            for (int i = carDic.Count-1; i >=0; i--)
            {
                MoveEnd(i);
                yield return new WaitForSeconds(0.3f);
            }
            StartCoroutine(MonoSingleton<Player>.Instance.ShowMain2());
        }
    }

    /// <summary>
    /// index2 is a field, so it alternates across calls and keeps its value between runs. With 3
    /// cars and index2 at 0, cars 2, 1 and 0 get end points 1, 0 and 1.
    /// </summary>
    void MoveEnd(int index)
    {
        if (index2 == 0)
        {
            index2 = 1;
        }
        else
        {
            index2 = 0;
        }
        carDic[index].index2 = index2;
        carDic[index].moveEndBool = true;
    }

}
