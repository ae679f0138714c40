using UnityEngine;
using UnityEngine.UI;

public class DestroyParticle : MonoBehaviour {
	// Use this for initialization
	void Start() {
		// The particle object removes itself 1.5 seconds after it starts.
		Invoke("Hide", 1.5f);
	}

	void Hide() {
		Destroy(gameObject);
	}
}
