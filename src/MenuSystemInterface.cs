using UnityEngine;

/// <summary>
/// Base for menu screens driven from outside through InputDirection, ActionInput and AbortInput.
/// Each concrete menu decides how it navigates, selects and switches.
/// </summary>
public abstract class MenuSystemInterface : MonoBehaviour
{

	public MenuButton[] Buttons;

	/// <summary>
	/// Hidden from the inspector. Subclasses keep the previous Buttons array here while they
	/// rebuild Buttons at a new length.
	/// </summary>
	[HideInInspector]
	public MenuButton[] definedButtons;
	/// <summary>
	/// Index into Buttons of the highlighted entry. -1 means nothing is selected.
	/// </summary>
	public int selectionPointer;
	public bool selected = false;
	public float furtherDelay = 0.2f;
	/// <summary>
	/// A direction move is taken only while this is exactly 0. ResetDelay puts it back to 0.
	/// </summary>
	public float delay = 0;

	public bool isActiveOnStart = true;

	public bool isActive = true;

	public enum Directions {Nothing, Left, Right, Up, Down};

	public AudioClip switchSound;

	// Cancel Functions
	public MenuSystemInterface abortMenu;
	/// <summary>
	/// When set, this button is appended as the last entry of Buttons whenever the menu is shown.
	/// </summary>
	public MenuButton abortButton;

	/// <summary>
	/// Deactivates the buttons.
	/// </summary>
	public abstract void  DeactivateButtons();

	/// <summary>
	/// Activates the buttons.
	/// </summary>
	public abstract void  ActivateButtons();

	/// <summary>
	/// First routine.
	/// </summary>
	public abstract void  Start();

	/// <summary>
	/// Seconds routine.
	/// </summary>
	public abstract void  Initialize();
	
	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	public abstract void  Update();

	/// <summary>
	/// Resets the delay.
	/// </summary>
	public abstract void  ResetDelay();

	/// <summary>
	/// If a direction input is performed, this function gets called first. Set delay and so on here.
	/// </summary>
	/// <param name="direction">Direction.</param>
	public abstract void  InputDirection(InputInterpreter.Direction direction);

	/// <summary>
	/// If a direction input is performed, this function gets called as a second function. Make your Action based commands here.
	/// </summary>
	/// <param name="direction">Direction.</param>
	public abstract void  ActionDirection(InputInterpreter.Direction direction);

	/// <summary>
	/// Sets the pointer to a specific menu-button!
	/// </summary>
	/// <param name="_index">_index.</param>
	public abstract void  SetPointer(int _index);

	/// <summary>
	/// Clears the selection.
	/// </summary>
	public abstract void  ClearSelection();

	/// <summary>
	/// Action input is triggered by the player!
	/// </summary>
	public abstract void  ActionInput();

	/// <summary>
	/// Abort input is triggered by the player!
	/// </summary>
	public abstract void  AbortInput();

	/// <summary>
	/// Plays the sound of switching between the Menu-buttons.
	/// </summary>
	public abstract void  playSwitchSound();

	/// <summary>
	/// Tells the menu, it got switched to.
	/// </summary>
	public abstract void  GotSwitchedTo(bool infoForNextMenu);

	/// <summary>
	/// Tells the menu, it got switched from.
	/// </summary>
	public abstract void  GotSwitchedFrom();
}
