/*
 * Hammer obstacle that strikes on a loop. OnEnable plays "Idle" and draws a frame delay. While
 * goTime is set, Update counts frames up to stopTime and then plays "DaJi". UIMgr.AnimListener's
 * callback sets goTime again when the clip ends, so the wait-and-strike cycle repeats. DaChuiSmoke
 * shakes the camera and spawns effect 1 at smokePoint.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DaChuiAnim : MonoBehaviour
{

    [Header("产生烟尘的点")]
    public Transform smokePoint;

    [Header("动画")]
    public Animation anim;

    [Header("开始计时")]
    public bool goTime = false;

    private int time1;

    [Header("停留时间,帧")]
    public int stopTime = 1;

    private void OnEnable()
    {
        anim.Play("Idle");
        goTime = false;
        // The int Random.Range gives a delay of 20 to 30 frames.
        stopTime = UnityEngine.Random.Range(20,31);
        time1 = 0;
    }

    void Update()
    {
        GoTime();
    }

    void DaChuiSmoke()
    {
        CameraMove._instance.Init(10, 15);
        CameraMove._instance.SetShake();
        TeXiaoPool._instance.Create(1, smokePoint, false);
    }

    public void GoTime()
    {
        if (goTime)
        {
            time1++;
            if (time1 >= stopTime)
            {
                //执行大锤落下动画
                PlayAnim();
            }
        }
    }

    public void PlayAnim()
    {
        // Counting stops while the strike plays and restarts from 0 when the listener sets goTime
        // again.
        goTime = false;
        time1 = 0;
        anim.Play("DaJi");
        StartCoroutine(MonoSingleton<UIMgr>.Instance.AnimListener(anim, "DaJi",
            () =>
             {
                 goTime = true;
             }
            ));
    }

}
