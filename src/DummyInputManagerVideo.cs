using UnityEngine;

/// <summary>
/// Holds a video manager reference and polls Return release each frame.
/// </summary>
public class DummyInputManagerVideo : MonoBehaviour {

    public VideoManager_OBDAVIA vm;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp(KeyCode.Return))
        {
        }
	}
}
