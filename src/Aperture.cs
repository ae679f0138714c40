/*
 * Spins its object about the local z axis at 200 degrees per second, scaled by deltaTime.
 */
using UnityEngine;

public class Aperture : MonoBehaviour
{
    void Update()
    {
        transform.Rotate(Vector3.forward * Time.deltaTime * 200);
    }
}
