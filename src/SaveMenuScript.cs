/*
 * Runs a save/load slot menu. GotSwitchedTo rebuilds it on each entry: it shows one button per
 * stored save, placed after a new-save button when saving and a slot is free. It spawns a text
 * object for each button, hides unused buttons, shows the autosave in load mode and appends the
 * abort button to Buttons. Direction input moves selectionPointer through Buttons, with -1 meaning
 * no selection, and UpdateActiveSlot shows the picture and date of the focused slot. Buttons grows
 * by the abort button on each entry and shrinks again at the start of the next entry.
 */
using UnityEngine;
using System.Collections;

public class SaveMenuScript : MenuSystemInterface {

	public bool showAutoSave = true;
	public GameObject autoSaveButton;

	public GUIText title;
	public GUIText subtitle;
	public GUIText buttonTextPrefab;
	public GUIText autoSaveButtonTextHeaderPrefab;
	public GUIText autoSaveButtonTextPrefab;
	public GameObject picture;
	public Vector3 buttonTextOffset;

	public string newSaveGameText = "Neuer Spielstand!";

	public Texture2D freeSlot;

	/// <summary>
	/// Text objects spawned by GotSwitchedTo, destroyed on the next switch to or from this menu.
	/// </summary>
	private ArrayList texts = new ArrayList();

	/// <summary>
	/// True while abortButton sits at the end of Buttons, so the next GotSwitchedTo knows to cut it
	/// off.
	/// </summary>
	private bool abortAdded;

	public override void Start() {
		// A menu active at start becomes the current Data.menuSystem. Any other menu validates its
		// button indices, then hides itself, its texts and its picture until it is switched to.
		if (isActiveOnStart)
		{
			Data.menuSystem = this;
		}
		else
		{
			Initialize();
			this.gameObject.SetActive(false);
			title.gameObject.SetActive(false);
			subtitle.gameObject.SetActive(false);
			autoSaveButtonTextHeaderPrefab.gameObject.SetActive(false);
			buttonTextPrefab.gameObject.SetActive(false);
			if(autoSaveButtonTextPrefab) {
				autoSaveButtonTextPrefab.gameObject.SetActive(false);
			}
			picture.SetActive(false);
		}
	}
	
	public override void Update() {
		
	}

	public override void GotSwitchedTo (bool infoForNextMenu)
	{
		if((texts!= null) && (texts.Count>0))
		{
			foreach (GUIText txt in texts) {
				// GotSwitchedFrom leaves destroyed texts in the list, and Unity's null check is
				// also true for destroyed objects.
				if(txt != null)Destroy (txt.gameObject);
			}
		}

		if(abortAdded){
			definedButtons = Buttons;
			// Keeps every entry but the last, dropping the abort button added on the previous
			// entry. For example, 6 buttons including abort become 5.
			int length = Buttons.Length-1;
			Buttons = new MenuButton[length];
			for (int i=0;i<length;i++) 
			{
				Buttons[i] = definedButtons[i];
			}
			abortAdded = false;
		}

		// Re-enables the MenuButton components. Visibility is set separately below with SetActive.
		ActivateButtons();

		autoSaveButtonTextHeaderPrefab.gameObject.SetActive(false);
		texts = new ArrayList();
		// Both branches below assume Buttons holds at least savedGamesCount buttons, plus one more
		// when a new-save button is shown.
		int savedGamesCount = SaveGameManager.saveGames.Count;
		int pointerNow = 0;
		int addingPointer = 0;

		if(infoForNextMenu)
		{
			// Set Button-Action to "SaveButton"
			for (int i=0;i<Buttons.Length-1;i++) 
			{
				print (i);
				// In save mode every button but the last gets the save action, whether or not it
				// ends up shown.
				Buttons[i].GetComponent<MenuSaveLoadButton>().action = MenuSaveLoadButton.ActionType.SaveButton;
			}
			// If a free slot is there, activate it, change the text to "New Save-Button"
			if(savedGamesCount < SaveGameManager.slotCount) 
			{
				// A free slot turns the first button into a new-save entry with save index -1,
				// which shifts the saved games down by one button.
				MenuButton button = Buttons[pointerNow]; // free button
				button.gameObject.SetActive(true);

				GUIText n = Instantiate(buttonTextPrefab, button.gameObject.transform.position + buttonTextOffset, Quaternion.identity);
				if(button.GetComponent<GUI_SaP_ObjRelative>())
				{
					if(!button.GetComponent<GUI_SaP_ObjRelative>().adjusted)
					{
						button.GetComponent<GUI_SaP_ObjRelative>().AdjustGUI();
					}
					n.GetComponent<GUI_SaP_Text>().referenceObject = button.gameObject.GetComponent<GUI_SaP_ObjRelative>();
					n.GetComponent<GUI_SaP_Text>().Adjust();
				}
				n.gameObject.SetActive(true);
				n.text = newSaveGameText;
				button.GetComponent<MenuSaveLoadButton>().index = SaveGameManager.saveGameCount;
				button.gameObject.GetComponent<MenuSaveLoadButton>().action = MenuSaveLoadButton.ActionType.NewSave;
				button.gameObject.GetComponent<MenuSaveLoadButton>().index = -1;
				texts.Add(n);
				pointerNow++;
				addingPointer++;
			}
		}
		else
		{
			// Set Button-Action to Load
			for (int i=0;i<savedGamesCount;i++) 
			{
				// In load mode only the first savedGamesCount buttons get the load action. No
				// new-save button is placed, so those buttons hold the saves.
				Buttons[i].gameObject.GetComponent<MenuSaveLoadButton>().action = MenuSaveLoadButton.ActionType.LoadButton;
			}
		}

		if(savedGamesCount > 0)
		{
			for (int i=0;i<savedGamesCount;i++){
				// Each save takes the next unused button. For example, with 2 saves and a free
				// slot in save mode, button 0 is the new-save entry and buttons 1 and 2 hold saves
				// 0 and 1.
				MenuButton button = Buttons[pointerNow]; //The Slots
				button.gameObject.SetActive(true);
				GUIText n = Instantiate(buttonTextPrefab, button.gameObject.transform.position + buttonTextOffset, Quaternion.identity);
				if(button.GetComponent<GUI_SaP_ObjRelative>())
				{
					if(!button.GetComponent<GUI_SaP_ObjRelative>().adjusted)
					{
						button.GetComponent<GUI_SaP_ObjRelative>().AdjustGUI();
					}
					n.GetComponent<GUI_SaP_Text>().referenceObject = button.gameObject.GetComponent<GUI_SaP_ObjRelative>();
					n.GetComponent<GUI_SaP_Text>().Adjust();
				}
				n.gameObject.SetActive(true);
				n.text = SaveGameManager.saveGames[i].title;
				// Overwritten on each pass, so the subtitle ends with the last save's date.
				subtitle.text = SaveGameManager.saveGames[i].date;
				// Stores the save index on the slot button, not the button's position.
				Buttons[pointerNow].GetComponent<MenuSaveLoadButton>().index = i;

				texts.Add(n);
				pointerNow++;
			}
		}

		for (int i=pointerNow;i<Buttons.Length;i++) {
			Buttons[i].gameObject.SetActive(false);
		}

		// The autosave entry appears only in load mode, when showAutoSave is set and autosave info
		// exists.
		if(!infoForNextMenu && showAutoSave)
		{
			if(SaveGameManager.autoSaveGameInfos != null)
			{
				autoSaveButton.SetActive(true);

				// Positioned from localPosition, unlike the slot texts, which use world position.
				GUIText n = Instantiate(autoSaveButtonTextPrefab, autoSaveButton.gameObject.transform.localPosition + buttonTextOffset, Quaternion.identity);
				if(autoSaveButton.GetComponent<GUI_SaP_ObjRelative>())
				{
					if(!autoSaveButton.GetComponent<GUI_SaP_ObjRelative>().adjusted)
					{
						autoSaveButton.GetComponent<GUI_SaP_ObjRelative>().AdjustGUI();
					}
					n.GetComponent<GUI_SaP_Text>().referenceObject = autoSaveButton.gameObject.GetComponent<GUI_SaP_ObjRelative>();
					n.GetComponent<GUI_SaP_Text>().Adjust();
				}
				n.gameObject.SetActive(true);
				n.text = SaveGameManager.autoSaveGameInfos.title;
				subtitle.text = SaveGameManager.autoSaveGameInfos.date;

				texts.Add(n);
				if(autoSaveButtonTextHeaderPrefab)
				{
					autoSaveButtonTextHeaderPrefab.gameObject.SetActive(true);
					autoSaveButtonTextHeaderPrefab.GetComponent<GUI_SaP_Text>().Adjust();
				}
			}
		}

		// Add Abort-Option
		if(abortButton != null)
		{
			// Appends abortButton at the end and sets its index to that position, so SetPointer
			// with its index lands on it.
			definedButtons = Buttons;
			int length = Buttons.Length + 1;
			Buttons = new MenuButton[length];
			for (int i=0;i<(length-1);i++) 
			{
				Buttons[i] = definedButtons[i];
			}
			Buttons[length-1] = abortButton;
			abortButton.index = length-1;
			abortButton.gameObject.SetActive(true);
			abortAdded = true;
		}

		Data.menuSystem = this;
	}

	public override void GotSwitchedFrom ()
	{
		// Destroyed entries stay in the list, and GotSwitchedTo checks for them.
		foreach (GUIText txt in texts) {
			Destroy (txt.gameObject);
		}

		if(abortButton != null)
		{
			abortButton.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Updates the active slot and shows the pictures and subtitle.
	/// </summary>
	/// <param name="index">Index.</param>
	public void UpdateActiveSlot(int index, string btnInfo)
	{
		// A negative index means an empty slot, shown with a placeholder date and the last
		// picture.
		if(index >= 0)
		{
			// Making sure date is saved in the right way...!
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
			// Dates are formatted with de-DE when the active text alias is ge, and with en-US
			// otherwise.
			if(LocalizationOptionsManager.GetAliasOfActiveContent("text")=="ge")
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
			}
			if(btnInfo == "AutoLoad")
			{
				// The autosave picture is the second-to-last entry in SaveGameManager.pictures.
				// The last entry is the empty-slot picture used in the else branch.
				picture.GetComponent<GUITexture>().texture = SaveGameManager.pictures[SaveGameManager.pictures.Length-2];
				subtitle.text = SaveGameManager.autoSaveGameInfos.dateReal.ToShortDateString() + "-" + SaveGameManager.autoSaveGameInfos.dateReal.ToLongTimeString();
				// Date and time are joined by a hyphen, so replacing hyphens puts them on separate
				// lines.
				subtitle.text = subtitle.text.Replace("-","\n");
			}
			else
			{
				picture.GetComponent<GUITexture>().texture = SaveGameManager.pictures[index];
				subtitle.text = SaveGameManager.saveGames[index].dateReal.ToShortDateString() + "-" + SaveGameManager.saveGames[index].dateReal.ToLongTimeString();
				subtitle.text = subtitle.text.Replace("-","\n");
			}
			// Reset saving independant culture
			System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
			subtitle.gameObject.SetActive(true);
		}
		else
		{
			subtitle.text = "--/--/----";
			picture.GetComponent<GUITexture>().texture = SaveGameManager.pictures[SaveGameManager.pictures.Length-1];
			subtitle.gameObject.SetActive(true);
		}

		subtitle.GetComponent<GUI_SaP_Text>().Adjust();

		picture.SetActive(true);
	}

	public override void Initialize ()
	{
		// ArrayList.Contains compares boxed ints by value, so two buttons sharing an index throw
		// here.
		ArrayList indexList = new ArrayList();

		foreach (MenuButton menuBut in Buttons)
		{
			if(indexList.Contains(menuBut.index))
			{
				throw new System.Exception("Der Index \""+menuBut.index+"\" wurde doppelt verwendet!");
			}
			else
			{
				indexList.Add (menuBut.index);
			}
		}
	}

	public override void ResetDelay() {
		delay = 0;
	}

	public override void InputDirection (InputInterpreter.Direction direction)
	{
		// Option bars get every direction call, before the delay check. Moving between buttons
		// below happens only while delay is zero.
		ActionDirection(direction);
		
		if(delay == 0)
		{
			// Arms the delay. While it is nonzero, each call counts it down by one instead of
			// moving, and ResetDelay sets it back to zero.
			delay = furtherDelay;
			
			// The first direction input only selects button 0, and so does any input while no
			// button could be selected.
			if(!selected || selectionPointer == -1)
			{
				selected = true;
				SetPointer(0);
			}
			else
			{
				switch (direction) {
				case InputInterpreter.Direction.left:
					// When forceDirection is set and a left neighbour exists, the pointer jumps
					// first, so the MenuOptionSelection check below applies to the new button.
					if(Buttons[selectionPointer].forceDirection && Buttons[selectionPointer].leftDirection)
					{
						SetPointer(Buttons[selectionPointer].leftDirection.index);
					}
					if(Buttons[selectionPointer].gameObject.GetComponent<MenuOptionSelection>())
					{
						Buttons[selectionPointer].gameObject.GetComponent<MenuOptionSelection>().InputLeft();
					}
					break;
				case InputInterpreter.Direction.right:
					if(Buttons[selectionPointer].forceDirection && Buttons[selectionPointer].rightDirection)
					{
						SetPointer(Buttons[selectionPointer].rightDirection.index);
					}
					if(Buttons[selectionPointer].gameObject.GetComponent<MenuOptionSelection>())
					{
						Buttons[selectionPointer].gameObject.GetComponent<MenuOptionSelection>().InputRight();
					}
					break;
				case InputInterpreter.Direction.down:
					if(Buttons[selectionPointer].forceDirection)
					{
						if(Buttons[selectionPointer].downDirection)
						{
							SetPointer(Buttons[selectionPointer].downDirection.index);
						}
					}
					else
					{			
						// Without forced directions, down and up step by one. SetPointer ignores
						// steps outside Buttons or onto inactive buttons, so the pointer stops at
						// either end.
						SetPointer(selectionPointer + 1);
					}
					break;
				case InputInterpreter.Direction.up:
					if(Buttons[selectionPointer].forceDirection)
					{
						if(Buttons[selectionPointer].upDirection)
						{
							SetPointer(Buttons[selectionPointer].upDirection.index);
						}
					}else
					{
						SetPointer(selectionPointer - 1);
					}
					break;
				}
			}
		}
		else
		{
			delay--;
		}
	}

	public override void ActionDirection (InputInterpreter.Direction direction)
	{
		switch (direction) {
		case InputInterpreter.Direction.left:
			if(selectionPointer != -1 && Buttons[selectionPointer].gameObject.GetComponent<MenuOptionBar>())
			{
				Buttons[selectionPointer].gameObject.GetComponent<MenuOptionBar>().InputLeft();
			}
			break;
		case InputInterpreter.Direction.right:
			if(selectionPointer != -1 && Buttons[selectionPointer].gameObject.GetComponent<MenuOptionBar>())
			{
				Buttons[selectionPointer].gameObject.GetComponent<MenuOptionBar>().InputRight();
			}
			break;
		}
	}

	public override void SetPointer (int _index)
	{
		// Out-of-range indices and inactive buttons are ignored, with no sound and no change.
		if(_index >= 0 && _index < Buttons.Length)
		{
			if(Buttons[_index].gameObject.activeSelf)
			{
				// The old button is deselected and dehighlighted before the new one is highlighted
				// and told it was selected.
				if(selectionPointer != -1 && Buttons[selectionPointer].gameObject.GetComponent<MenuButtonAction>())
				{
					Buttons[selectionPointer].gameObject.GetComponent<MenuButtonAction>().GotDeselected();
				}
				playSwitchSound();
				if(_index < 0)
				{
					_index = Buttons.Length-1;
				}
				if(_index == Buttons.Length) 
				{
					_index = 0;
				}
				
				if(selectionPointer != -1)
				{
					Buttons[selectionPointer].DeHighlight();
				}
				
				selectionPointer = _index;
				
				selected = true;
				
				Buttons[selectionPointer].Highlight();
				
				if(Buttons[selectionPointer].gameObject.GetComponent<MenuButtonAction>())
				{
					Buttons[selectionPointer].gameObject.GetComponent<MenuButtonAction>().GotSelected();
				}
			}
		}
	}

	public override void ClearSelection ()
	{
		// -1 is the no-selection marker that the other input methods check.
		if(selectionPointer != -1)
		{
			Buttons[selectionPointer].DeHighlight();
		}
		selected = false;
		selectionPointer = -1;
		title.gameObject.SetActive(false);
		subtitle.gameObject.SetActive(false);
		picture.SetActive(false);
	}
	
	public override void ActionInput ()
	{
		// MoreGamesButtons.Open sets this flag, which blocks confirming any button.
		if(MenuButton.blocked)
		{
			return;
		}
		if(selectionPointer != -1 && Buttons[selectionPointer].GetComponent<MenuButtonAction>() && selected)
		{
			Buttons[selectionPointer].GetComponent<MenuButtonAction>().Action();
		}
	}

	public override void AbortInput ()
	{
		ClearSelection();
		// Without abortMenu, abort only clears the selection.
		if(abortMenu != null)
		{
			abortMenu.gameObject.SetActive(true);
			// Makes the abort menu's MenuSystem component the current menu, then hides this menu
			// and destroys its texts.
			Data.menuSystem = abortMenu.GetComponent<MenuSystem>();
			this.gameObject.SetActive(false);
			GotSwitchedFrom();
		}
	}

	public override void playSwitchSound() 
	{
		if(switchSound != null)
		{
			// Plays as a 2D sound through Data.SoundM, and only when a clip is set.
			Data.SoundM.Start2DSound(switchSound);
		}
	}

	public override void DeactivateButtons()
	{
		for (int i=0;i<(Buttons.Length);i++) 
		{
			// Toggles the MenuButton components rather than their GameObjects, so visibility is
			// unchanged.
			Buttons[i].enabled = false;
		}
	}

	public override void ActivateButtons()
	{
		for (int i=0;i<(Buttons.Length);i++) 
		{
			Buttons[i].enabled = true;
		}
	}


}
