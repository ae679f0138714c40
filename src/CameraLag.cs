/*
 * Moves this transform smoothly toward attach in LateUpdate, after other Updates have moved it,
 * and turns it to look at target when one is set.
 */
using UnityEngine;

public class CameraLag : MonoSingleton<CameraLag>
{
    public Transform attach;
    public Transform target;
    public Vector3 pos;
    public float time = 1.0f;
    /// <summary>
    /// Velocity state that SmoothDamp carries between frames by ref; time is the approximate time
    /// taken to catch up.
    /// </summary>
    private Vector3 spd = Vector3.zero;
    // Use this for initialization
    void Start()
    {

        if (attach)
        {
            pos = attach.position;
        }
    }


    // Update is called once per frame
    void LateUpdate()
    {
        if (attach)
        {
            var to = attach.position;

            pos = Vector3.SmoothDamp(pos, to, ref spd, time);

            transform.position = pos;

            if (target)
            {
                transform.rotation = Quaternion.LookRotation(target.position - pos);
            }

        }
    }
}
