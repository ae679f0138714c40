using UnityEngine;

public class ObsItem2 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
    /// <summary>
    /// Each time it is enabled the body resets to a still, non-colliding state.
    /// </summary>
    private void OnEnable()
    {
        this.gameObject.SetActive(true);
        GetComponent<Rigidbody>().isKinematic = true;
        GetComponent<Rigidbody>().useGravity = false;
        GetComponent<BoxCollider>().enabled = false;
    }

    // Update is called once per frame
    void Update () {
        // Turns itself off once it falls below y -20.
        if (this.transform.position.y<-20)
        {
            this.gameObject.SetActive(false);
        }
	}
}
