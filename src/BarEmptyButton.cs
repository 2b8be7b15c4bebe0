/*
 * Holding the left mouse button over this collider calls Empty on the linked option bar.
 */
using UnityEngine;

public class BarEmptyButton : MonoBehaviour {
	
	public MenuOptionBar menuButton;
	
	void Start () {
	
	}
	
	
	void Update () {
		
	}
	
	void OnMouseOver()
	{
		if(Input.GetMouseButton(0))
		{
			menuButton.Empty();
		}
	}
	
}
