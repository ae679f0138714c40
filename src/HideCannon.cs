using UnityEngine;

public class HideCannon : MonoBehaviour
{
    void Start()
    {
        // Invoke finds Hide by name, so renaming it silently breaks this.
        Invoke("Hide", 2.5f);
    }

    void Hide()
    {
        gameObject.SetActive(false);
    }
}
