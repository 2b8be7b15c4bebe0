/*
 * A GUITexture menu entry that swaps between normal and highlight textures and reports hover and
 * clicks to Data.menuSystem by its index. The static blocked flag, shared by every MenuButton,
 * stops highlighting, hover selection and clicks, but not DeHighlight or mouse exit.
 */
using UnityEngine;

public class MenuButton : MonoBehaviour {
	
	public int index;
	public Texture2D normal;
	public Texture2D	highlight;
	public static bool blocked=false;
	
	public bool forceDirection = false;
	public MenuButton leftDirection;
	public MenuButton rightDirection;
	public MenuButton downDirection;
	public MenuButton upDirection;
	
	// Use this for initialization
	void Start () 
	{
		gameObject.GetComponent<GUITexture>().texture=normal;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void Highlight()
	{
		if(blocked)return;
		gameObject.GetComponent<GUITexture>().texture=highlight;
	}
	
	public void DeHighlight()
	{
		gameObject.GetComponent<GUITexture>().texture=normal;
	}
	
	public void OnMouseEnter()
	{
		if(blocked)return;
		if(this.enabled)Data.menuSystem.SetPointer(index);
	}
	
	public void OnMouseExit()
	{
		if(this.enabled)Data.menuSystem.ClearSelection();
	}
	
	public void OnMouseUp()
	{
		if(blocked)return;
		Debug.Log(gameObject.name+"Mouse Up");
		// Clicks act only under touch control. The input manager blocks one click before the menu
		// action runs.
		if(Options.isTouchControl())
		{
			
			DeHighlight();
			Data.inputManager.BlockClickOnce();
			Data.menuSystem.ActionInput();
			DeHighlight();
		}
	}
	
	public void OnMouseOver()
	{
		if(blocked)return;
		if(this.enabled)
		{
			// Hover moves the menu pointer only when direct control is off.
			if(!Options.DirectControl)
			{
				Data.menuSystem.SetPointer(index);
			}
		}
	}
}
