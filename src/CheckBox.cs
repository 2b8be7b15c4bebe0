/*
 * Releasing the mouse over this collider calls Action(true) on the linked checkbox option.
 */
using UnityEngine;

public class CheckBox : MonoBehaviour {

	public MenuOptionCheckbox menuButton;
	
	void Start () {
	
	}
	

	void Update () {
	
	}
	
	void OnMouseUp()
	{
		menuButton.Action(true);
	}
}
