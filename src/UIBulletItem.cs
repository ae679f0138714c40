using UnityEngine;

/// <summary>
/// This has no behaviour of its own.
/// </summary>
public class UIBulletItem : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
