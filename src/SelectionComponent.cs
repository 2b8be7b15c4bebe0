/*
 * Releasing the mouse here sets the linked selection option to this component's index.
 */
using UnityEngine;

public class SelectionComponent : MonoBehaviour {
	
	public MenuOptionSelection menuButton;
	public int index;
	
	void Start () {
	
	}
	

	void Update () {
		
	}
	
	void OnMouseUp()
	{
		menuButton.Set(index);
	}
}
