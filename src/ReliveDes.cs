/*
 * Restores obstacles that touch this trigger, chosen by layer, tag or name. Each case calls
 * restore on the ObsItem found on the object itself or on an ancestor at a fixed depth.
 * OnTriggerEnter and OnTriggerStay share most cases; Stay is also called on each physics step
 * while an overlap lasts, and only Stay handles "Cylinder001" and "Item33". A static _instance is
 * set in Awake.
 */
using UnityEngine;

public class ReliveDes : MonoBehaviour
{
    /// <summary>
    /// Points to the most recently awakened instance.
    /// </summary>
    public static ReliveDes _instance;
    void Awake()
    {
        _instance = this;
    }
    void Start()
    {

    }

    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer==ObjLayerId.Item1)
        {
            // Item1 objects may have no ObsItem of their own. Those tagged "Lingzhui" or
            // "DaChuiBox" are handled by the checks below.
            if (other.gameObject.GetComponent<ObsItem>() != null)
            {
                other.gameObject.GetComponent<ObsItem>().restore();
            }
        }
        if (other.gameObject.layer == ObjLayerId.Item4)
        {
            other.gameObject.GetComponent<ObsItem>().restore();
        }
        if (other.gameObject.layer == ObjLayerId.Item6)
        {
            other.gameObject.GetComponent<ObsItem>().restore();
        }
        if (other.gameObject.layer == ObjLayerId.Item8)
        {
            other.gameObject.GetComponent<ObsItem>().restore();
        }
        if (other.gameObject.layer == ObjLayerId.Item10)
        {
            // For Item10, the ObsItem sits two parents above the collider.
            other.gameObject.transform.parent.parent.gameObject.GetComponent<ObsItem>().restore();
        }
        if (other.gameObject.layer == ObjLayerId.Item11)
        {
            other.gameObject.GetComponent<ObsItem>().restore();
        }
        // A "Cube" tag is checked apart from the layer checks, so an object can match both.
        if (other.gameObject.tag == "Cube")
        {
            other.gameObject.GetComponent<ObsItem>().restore();
        }
        if (other.gameObject.layer == ObjLayerId.Item1 && other.gameObject.tag == "Lingzhui")
        {
            // The Item1 "Lingzhui" ObsItem is three parents up.
            other.transform.parent.parent.parent.GetComponent<ObsItem>().restore();
        }
        if (other.gameObject.layer == ObjLayerId.Item1 && other.gameObject.tag == "DaChuiBox")
        {
            // An Item1 "DaChuiBox" goes through its own mRestore2.
            other.GetComponent<DaChuiBox>().mRestore2();
        }
    }
    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.layer == ObjLayerId.Item1)
        {
            // "Cylinder001" keeps its ObsItem four parents up.
            if (other.gameObject.name == "Cylinder001")
            {
                other.gameObject.transform.parent.parent.parent.parent.gameObject.GetComponent<ObsItem>().restore();
            }
            else if (other.gameObject.GetComponent<ObsItem>() != null)
            {
                other.gameObject.GetComponent<ObsItem>().restore();
            }
        }

        if (other.gameObject.layer == ObjLayerId.Item4)
        {
            other.gameObject.GetComponent<ObsItem>().restore();
        }
        if (other.gameObject.layer == ObjLayerId.Item6)
        {
            other.gameObject.GetComponent<ObsItem>().restore();
        }
        if (other.gameObject.layer == ObjLayerId.Item8)
        {
            other.gameObject.GetComponent<ObsItem>().restore();
        }
        if (other.gameObject.layer == ObjLayerId.Item10)
        {
            other.gameObject.transform.parent.parent.gameObject.GetComponent<ObsItem>().restore();
        }
        if (other.gameObject.layer == ObjLayerId.Item11)
        {
            other.gameObject.GetComponent<ObsItem>().restore();
        }
        //障碍物反弹
        if (other.gameObject.tag == "Cube")
        {
            other.gameObject.GetComponent<ObsItem>().restore();
        }
        // Both the parent and the grandparent are checked, and each one that has an ObsItem is
        // restored.
        if (other.gameObject.tag == "Item33")
        {
            if (other.transform.parent.GetComponent<ObsItem>() != null)
            {
                other.transform.parent.GetComponent<ObsItem>().restore();
            }
            if (other.transform.parent.parent.GetComponent<ObsItem>() != null)
            {
                other.transform.parent.parent.GetComponent<ObsItem>().restore();
            }
        }
    }
}
