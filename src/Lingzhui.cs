using UnityEngine;

/// <summary>
/// 旋转的凌锥
/// </summary>
public class Lingzhui : MonoBehaviour
{
    /// <summary>
    /// Degrees per physics step about local -Y. It is private, so the inspector header has no
    /// effect.
    /// </summary>
    [Header("旋转速度")]
    float speed = 5;
    Vector3 v3 = new Vector3(0,-1,0);
    private void OnEnable()
    {
        // Resets the spin on every enable, so a pooled cone always starts level.
        transform.localRotation = Quaternion.Euler(0, 0, 0);
    }
    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Rotating in FixedUpdate ties the spin rate to the physics timestep, not the frame rate.
    /// </summary>
    private void FixedUpdate()
    {
        transform.Rotate(v3 * speed, Space.Self);
    }
}
