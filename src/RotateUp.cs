using UnityEngine;

public class RotateUp : MonoBehaviour {

	// Use this for initialization
	void Start() {
	
	}
	
	// Update is called once per frame
	void Update() {
        // Re-applied every frame, so parent or animation rotation never tilts the object away from
        // world up.
        transform.up = new Vector3(0, 1, 0);
	}
}
