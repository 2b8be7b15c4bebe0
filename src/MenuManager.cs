/*
 * Keeps a set of menus, each holding its buttons and a pointer to the highlighted one (-1 for
 * none). SetPointer moves the highlight and wraps indices that fall outside the list. After each
 * move, direction input is ignored for delayTime seconds until Update's countdown calls
 * ResetInput. ActionInput forwards a press to the selected button's GUI_ScriptButton or
 * MainMenuSwitch.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {

	[System.Serializable]
	public class MenuList
	{
		public GameObject[]	buttons;
		public int 		pointer;
	}
	
	public MenuList[]	Menus;
	
	[HideInInspector]
	public MenuList		activeList;
	
	/// <summary>
	/// True until a pointer is set, so the first direction press selects button 0 instead of
	/// moving.
	/// </summary>
	private bool		first = true;
	
	/// <summary>
	/// A value of -1 means no countdown is running.
	/// </summary>
	private float		timer = -1;
	public float		delayTime = 1;
	private bool		allowInput = true;
	
	// Use this for initialization
	void Start () 
	{
		Data.menuManager = this;
		// Registers itself in Data and starts on the first menu, so Menus needs at least one
		// entry.
		SwitchMenu(Menus[0]);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(timer > 0)
		{
			timer -= Time.deltaTime;
			if(timer < 0)
			{
				timer = -1;
				ResetInput();
			}
		}
	}
	
	public void SwitchMenu(MenuList list)
	{
		activeList = list;	
	}
	
	public void ResetPointer()
	{
		if(activeList.pointer != -1)activeList.buttons[activeList.pointer].GetComponent<MenuButton>().DeHighlight();
		activeList.pointer = -1;
		first = true;
	}
	
	public void SetPointer(int index)
	{
		
		if(index != activeList.pointer)
		{
			if(activeList.pointer != -1) activeList.buttons[activeList.pointer].GetComponent<MenuButton>().DeHighlight();
			activeList.pointer = index;
			
			// Wraps around: with 4 buttons, index 4 becomes 0 and -1 becomes 3.
			if(activeList.pointer >= activeList.buttons.Length) activeList.pointer = 0;
			if(activeList.pointer <  0 ) activeList.pointer = activeList.buttons.Length-1;

			activeList.buttons[activeList.pointer].GetComponent<MenuButton>().Highlight();
			
			allowInput = false;
		
			timer = delayTime;
			
			first = false;
		}
	}
	
	public void DirectionInput(InputInterpreter.Direction direction)
	{
		if(allowInput && !first)
		{
			// Left and up both step back, while right and down step forward.
			switch (direction)
			{
				case InputInterpreter.Direction.left:
					SetPointer(activeList.pointer-1);
				break;
				
				case InputInterpreter.Direction.right:
					SetPointer(activeList.pointer+1);
				break;
				
				case InputInterpreter.Direction.up:
					SetPointer(activeList.pointer-1);
				break;
				
				case InputInterpreter.Direction.down:
					SetPointer(activeList.pointer+1);
				break;
			}
		}

		else if(first)
		{
			SetPointer(0);
		}
	}
	
	public void ResetInput()
	{
		allowInput = true;
	}
	
	public void ActionInput()
	{
		if(activeList.pointer != -1)
		{
			GameObject current = activeList.buttons[activeList.pointer];
			if(current.GetComponent<GUI_ScriptButton>()) current.GetComponent<GUI_ScriptButton>().OnMouseUp();
			if(current.GetComponent<MainMenuSwitch>()) current.GetComponent<MainMenuSwitch>().OnMouseUp();
		}
	}
	
	public void AbortInput()
	{
	}
}
