/*
 * Shows only the plane matching the current tank selection and keeps the whole display turning
 * slowly about its vertical axis.
 */
using System.Collections.Generic;
using UnityEngine;

public class AirPortRotate : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> planes;

    void Start()
    {
        SelectPlane(AppData.Instance.curTank);     
    }

    public void SelectPlane(int id)
    {
        for (int i = 0; i < planes.Count; i++)
        {
            // The id is 1-based: id 1 shows planes[0], and an id outside the list hides every
            // plane.
            if (i == id - 1)
            {
                planes[i].SetActive(true);
            }
            else
            {
                planes[i].SetActive(false);
            }
        }
    }

    void Update()
    {
        // Scaled by frame time, so the turn is 15 degrees per second at any frame rate.
        transform.Rotate(-Vector3.up * Time.deltaTime * 15f);
    }
}
