/*
 * Plays a burst of images that later fly to a target. Enabling shows the effect and images and
 * starts the animation after a 0.1 second delay. Ok switches on the per-frame pull of every image
 * toward targetObj. Disabling hides everything and stops the pull.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIBombAnim : MonoBehaviour
{
    [Header("目标点")]
    public Transform targetObj;

    [Header("特效")]
    public GameObject effectsObj;

    [Header("炸开的图片")]
    public List<Transform> imgList;

    [Header("动画")]
    public Animation anim;

    private bool go1 = true;
    private bool go2 = false;
    private float speed = 0;
    private bool huishouBool = false;

    private void OnEnable()
    {
        speed = 0;
        go1 = true;
        go2 = false;
        huishouBool = false;
        if (effectsObj != null)
        {
            effectsObj.SetActive(true);
        }
        StartCoroutine(OutTime1());
    }

   

    System.Collections.IEnumerator OutTime1()
    {
        for (int i = 0; i < imgList.Count; i++)
        {
            imgList[i].gameObject.SetActive(true);
        }
        yield return new WaitForSeconds(0.1f);

        // The clip name must exist on the assigned Animation component.
        anim.Play("AddCoinAnima2");
    }

    void Update()
    {
        if (huishouBool)
        {
            RandomLocation();
        }
    }

    private void OnDisable()
    {       
        if (effectsObj != null)
        {
            effectsObj.SetActive(false);
        }

        for (int i = 0; i < imgList.Count; i++)
        {
            imgList[i].gameObject.SetActive(false);
        }
        huishouBool = false;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 收回动画
    /// </summary>
    public void RandomLocation()
    {
        if (go1)
        {
            // Speed climbs 0.03 per frame to 0.3 in about ten frames, then falls 0.02 per frame to
            // 0.12 in nine more, and from then on stays at 0.1.
            speed += 0.03f;
            if (speed >= 0.3f)
            {
                go1 = false;
                go2 = true;
            }
        }

        if (go2)
        {
            speed -= 0.02f;
            if (speed <= 0.12f)
            {
                go1 = false;
                go2 = false;
                speed = 0.1f;
            }
        }

        for (int i = 0; i < imgList.Count; i++)
        {
            // Speed is a world distance per frame, not scaled by deltaTime, so the flight time
            // depends on frame rate; MoveTowards stops each image at the target without
            // overshooting.
            imgList[i].position = Vector3.MoveTowards(imgList[i].position, targetObj.position, speed);
        }
    }

    public void Ok()
    {
        speed = 0;
        go1 = true;
        go2 = false;
        huishouBool = true;
        StartCoroutine(OutTime2());
    }

    IEnumerator OutTime2()
    {
        yield return new WaitForSeconds(1.5f);
    }
}
