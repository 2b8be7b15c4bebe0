/*
 * Holding the left mouse button over this collider drags the linked option bar to the cursor
 * position.
 */
using UnityEngine;

public class Bar : MonoBehaviour {
	
	public MenuOptionBar menuButton;
	
	void Start () {
	
	}
	

	void Update () {
		
	}
	
	void OnMouseOver()
	{
		if(Input.GetMouseButton(0))
		{
			menuButton.AdjustToPosition(Input.mousePosition);
		}
	}

}
