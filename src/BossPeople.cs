/*
 * Reacts to "SuiLie"-tagged colliders by shaking the camera, vibrating, hiding the object, and
 * playing a sound and effect 6. go1 then blocks further hits until 120 frames have passed.
 */
using UnityEngine;

public class BossPeople : MonoBehaviour
{
    bool go1;

    int time = 0;

    private void OnEnable()
    {
        go1 = false;
        time = 0;
    }

    private void Update()
    {
        if (go1)
        {
            time++;
            if (time>=120)
            {
                go1 = false;
                time = 0;
            }
        }
    }



    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == ("SuiLie")&&!go1)
        {
            CameraMove._instance.Init(10,15);
            CameraMove._instance.SetShake();
            SDKTool.Instance.Vibrations(70);
            go1 = true;
            other.gameObject.SetActive(false);
            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.SuiLie, false, null, 6);
            TeXiaoPool._instance.Create(6, other.transform, false);
        }
    }
}
