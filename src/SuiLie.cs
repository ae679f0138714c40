/*
 * Toggles obj: each enable shows it and clears die, and ObjHide hides it again and sets die to
 * true.
 */
using UnityEngine;

public class SuiLie : MonoBehaviour
{
    public GameObject obj;
    [Header("是否可以死亡")]
    public bool die;
    void OnEnable()
    {
        die = false;
        obj.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ObjHide() {
        Debug.Log("隐藏...");
        obj.SetActive(false);
        die = true;
    }
}
