using DG.Tweening;
using UnityEngine;

public class Test : MonoBehaviour
{
    private float bloodValue;

    // Start is called before the first frame update
    private void Start()
    {
        // Integer division keeps the result whole: i runs 5 to 120 and logs 4 up to 27.
        for (int i = 5; i < 125; i = i + 5)
        {
            bloodValue = i / 5 + 3;
            Debug.Log(bloodValue);
        }
    }

    // Update is called once per frame
    private void Update()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "TiaoBan")
        {
            Debug.Log("触发..." + other.gameObject.name);
        }
    }
}
