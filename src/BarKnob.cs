/*
 * Holds a reference to an option bar, and its Start and Update do nothing.
 */
using UnityEngine;

public class BarKnob : MonoBehaviour {

public MenuOptionBar menuButton;
	
	void Start () {
	
	}
	
	
	void Update () {
		
	}
	
}
