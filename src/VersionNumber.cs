using UnityEngine;

public class VersionNumber : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Shows the application version from the player settings.
		GetComponent<GUIText>().text =  "Version " + Application.version;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
