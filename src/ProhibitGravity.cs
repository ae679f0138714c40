/*
 * Handles obstacles that enter this trigger. A "Cube" with a Rigidbody is frozen and restored; a
 * "Lingzhui" restores its WeaponItem or its ObsItem; a "DaChuiBox" is restored through DaChuiBox.
 * The go flag and time1 counter form a 60-frame window after a restore3 or DaChuiBox call, during
 * which restore3 is skipped.
 */
using UnityEngine;

public class ProhibitGravity : MonoBehaviour
{
    private int time1;
    /// <summary>
    /// Set after a restore3 or DaChuiBox call and cleared by Update after 60 frames; OnEnable
    /// resets it.
    /// </summary>
    private bool go;

    private void OnEnable()
    {
        time1 = 0;
        go = false;
    }
    void Update()
    {
        if (go)
        {
            time1++;
            // The count is in frames, so the window is about one second at 60 fps.
            if (time1 >= 60)
            {
                time1 = 0;
                go = false;
            }
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Cube")
        {
            if (other.gameObject.GetComponent<Rigidbody>() != null)
            {
                other.gameObject.GetComponent<Rigidbody>().useGravity = false;
                other.gameObject.GetComponent<Rigidbody>().isKinematic = true;
                other.GetComponent<ObsItem>().restore();
            }
        }
        //子弹锥休消除
        if (other.gameObject.tag == "Lingzhui")
        {
            // restore3 runs only outside the cooldown window. The Item1 case below is checked
            // separately and can run in the same call.
            if (other.transform.parent.parent.GetComponent<WeaponItem>() != null && go == false)
            {
                go = true;
                other.transform.parent.parent.GetComponent<WeaponItem>().restore3();
            }
            if (other.gameObject.layer == ObjLayerId.Item1)
            {
                other.transform.parent.parent.parent.GetComponent<ObsItem>().restore();
            }
            
        }
        if (other.gameObject.tag == "DaChuiBox")
        {
            // Starts the window without checking it, so every DaChuiBox contact restores.
            go = true;
            other.transform.GetComponent<DaChuiBox>().mRestore();
        }
    }
}
