/*
 * Holds a reference to the tutorial overlay, and Start and Update are empty.
 */
using UnityEngine;

public class TutorialManagerSwipePlane : MonoBehaviour {
	public TutorialManagerOverlay script;

	void Start () {
	
	}
	
	void Update () {
	
	}
}
