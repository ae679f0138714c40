/*
 * On enable, registers bossPoint with Road and sets UIMgr.bossId from the next level number. A
 * multiple of 5 that is not a multiple of 10 gives 0, anything else gives 1; for example, levelId
 * 4 gives lv 5 and 0, while levelId 9 gives lv 10 and 1.
 */
using UnityEngine;

public class Road_Boss : MonoSingleton<Road_Boss>
{
    [Header("Boss出生地点")]
    public GameObject bossPoint;
    private int lv;
    void OnEnable()
    {
        Info();
    }
    public void Info()
    {
        Road._instance.bossPoint = bossPoint;
        lv = AppData.Instance.levelId + 1;
        if (lv % 5 == 0 && lv % 10 != 0)
        {
            //大乘
            MonoSingleton<UIMgr>.Instance.bossId = 0;
        }
        else
        {
            //Boss
            MonoSingleton<UIMgr>.Instance.bossId = 1;
        }
    }
    void Update()
    {

    }
}
