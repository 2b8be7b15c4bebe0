using UnityEngine;

public class MenuOptionsSystem : MenuSystemInterface
{
    public override void Start()
    {
        // The root menu registers itself as the current menu; every other menu builds its button
        // list and hides itself until it is switched to.
        if (isActiveOnStart) // root object
        {
            Data.menuSystem = this;
        }
        else
        {
            Initialize();
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Duplicate indices throw before the abort button is appended. The abort button then goes at
    /// the end with an index equal to the old length, so with four defined buttons it becomes
    /// Buttons[4].
    /// </summary>
    public override void Initialize()
    {
        //check for a second index assignment
        System.Collections.ArrayList indexList = new System.Collections.ArrayList();

        foreach (MenuButton obj in Buttons)
        {
            if (indexList.Contains(obj.index))
                throw new System.Exception("Der Index \"" + obj.index + "\" wurde doppelt verwendet!");

            indexList.Add(obj.index);
        }

        if (abortButton != null)
        {
            definedButtons = Buttons;
            int length = Buttons.Length;

            Buttons = new MenuButton[length + 1];

            for (int i = 0; i < length; i++)
            {
                Buttons[i] = definedButtons[i];
            }

            Buttons[length] = abortButton;
            abortButton.index = length;
        }
    }

    public override void Update()
    {
    }

    public override void ResetDelay()
    {
        delay = 0;
    }

    public override void InputDirection(InputInterpreter.Direction direction)
    {
        // Called before the throttle check, so sliders move on every call and not only when delay
        // allows.
        ActionDirection(direction);

        // delay counts calls, not time. With furtherDelay at 3, a held direction acts on calls 1,
        // 5 and 9 and decrements in between; ResetDelay makes the next call act at once.
        if (delay == 0)
        {
            delay = furtherDelay;

            if (!selected) // no button is selected, the tapping is used as selection tapping first
            {
                selected = true;
                SetPointer(0);
            }
            else
            {
                switch (direction)
                {
                    case InputInterpreter.Direction.left:
                        // With forceDirection set and a neighbour assigned, left jumps to that
                        // neighbour. Otherwise a selection row on this button cycles its entry
                        // instead of moving the pointer.
                        if (Buttons[selectionPointer].forceDirection && Buttons[selectionPointer].leftDirection)
                            SetPointer(Buttons[selectionPointer].leftDirection.index);
                        else if (Buttons[selectionPointer].gameObject.GetComponent<MenuOptionSelection>())
                            Buttons[selectionPointer].gameObject.GetComponent<MenuOptionSelection>().InputLeft();
                        break;
                    case InputInterpreter.Direction.right:
                        if (Buttons[selectionPointer].forceDirection && Buttons[selectionPointer].rightDirection)
                                SetPointer(Buttons[selectionPointer].rightDirection.index);
                        else if (Buttons[selectionPointer].gameObject.GetComponent<MenuOptionSelection>())
                            Buttons[selectionPointer].gameObject.GetComponent<MenuOptionSelection>().InputRight();
                        break;
                    case InputInterpreter.Direction.down:
                        // A forced button without a down neighbour stays put; unforced buttons
                        // step to the next index, and SetPointer wraps past the end.
                        if (Buttons[selectionPointer].forceDirection)
                        {
                            if (Buttons[selectionPointer].downDirection)
                                SetPointer(Buttons[selectionPointer].downDirection.index);
                        }
                        else
                            SetPointer(selectionPointer + 1);
                        break;
                    case InputInterpreter.Direction.up:
                        if (Buttons[selectionPointer].forceDirection)
                        {
                            if (Buttons[selectionPointer].upDirection)
                                SetPointer(Buttons[selectionPointer].upDirection.index);
                        }
                        else
                            SetPointer(selectionPointer - 1);
                        break;
                }
            }
        }
        else
            delay--;
    }

    public override void ActionDirection(InputInterpreter.Direction direction)
    {
        switch (direction)
        {
            case InputInterpreter.Direction.left:
                if (selectionPointer != -1 && Buttons[selectionPointer].gameObject.GetComponent<MenuOptionBar>())
                    Buttons[selectionPointer].gameObject.GetComponent<MenuOptionBar>().InputLeft();
                break;
            case InputInterpreter.Direction.right:
                if (selectionPointer != -1 && Buttons[selectionPointer].gameObject.GetComponent<MenuOptionBar>())
                    Buttons[selectionPointer].gameObject.GetComponent<MenuOptionBar>().InputRight();
                break;
        }
    }

    public override void SetPointer(int _index)
    {
        if (selectionPointer != -1)
        {
            if (Buttons[selectionPointer].gameObject.GetComponent<MenuButtonAction>())
                Buttons[selectionPointer].gameObject.GetComponent<MenuButtonAction>().GotDeselected();

            Buttons[selectionPointer].DeHighlight();
        }

        playSwitchSound();

        // Only one step past either end is wrapped: with five buttons, -1 becomes 4 and 5 becomes
        // 0.
        if (_index < 0)
            _index = Buttons.Length - 1;

        if (_index == Buttons.Length)
            _index = 0;
            
        // This does not set selected; InputDirection sets it on the first tap.
        selectionPointer = _index;
        Buttons[selectionPointer].Highlight();

        if (Buttons[selectionPointer].gameObject.GetComponent<MenuButtonAction>())
            Buttons[selectionPointer].gameObject.GetComponent<MenuButtonAction>().GotSelected();
    }

    /// <summary>
    /// Removes the highlight but keeps selectionPointer, so the next tap in InputDirection selects
    /// again from index 0.
    /// </summary>
    public override void ClearSelection()
    {
        if (selectionPointer != -1)
        {
            Buttons[selectionPointer].DeHighlight();
        }

        selected = false;
    }
    public override void ActionInput()
    {
        if (selectionPointer != -1 && Buttons[selectionPointer].GetComponent<MenuButtonAction>())
        {
            Buttons[selectionPointer].GetComponent<MenuButtonAction>().Action();
        }
    }

    /// <summary>
    /// Order matters: the current menu saves through GotSwitchedFrom, the abort menu becomes
    /// Data.menuSystem, and this menu is hidden. Only then does the new menu run GotSwitchedTo.
    /// </summary>
    public override void AbortInput()
    {
        if (abortMenu != null)
        {
            Data.menuSystem.GotSwitchedFrom();

            abortMenu.gameObject.SetActive(true);
            Data.menuSystem = abortMenu.GetComponent<MenuSystemInterface>();

            gameObject.SetActive(false);

            Data.menuSystem.GotSwitchedTo(false);
        }
    }

    public override void playSwitchSound()
    {
        if (switchSound != null)
        {
            Data.SoundM.Start2DSound(switchSound);
        }
    }

    public override void GotSwitchedTo(bool infoForNextMenu)
    {
        print("-----------------------------LOAD OPTIONS");

        selectionPointer = -1;
        selected = false;

        // Options are reloaded before each button's UpdateState reads from the Options table.
        // Every button needs a MenuButtonAction, or this loop throws.
        Options.LoadOptions();

        foreach (MenuButton b in Buttons)
        {
            b.gameObject.GetComponent<MenuButtonAction>().UpdateState();
        }

        if (abortButton != null)
        {
            abortButton.gameObject.SetActive(true);
            // Keeps the abort button's index at the last slot, matching where Initialize appended
            // it.
            abortButton.GetComponent<MenuButton>().index = Buttons.Length - 1;
        }
    }

    public override void GotSwitchedFrom()
    {
        selectionPointer = -1;
        selected = false;

        if (abortButton != null)
            abortButton.gameObject.SetActive(false);

        Options.SaveOptions(true);
    }
    
    public override void DeactivateButtons()
    {
        for (int i = 0; i < Buttons.Length; i++)
        {
            Buttons[i].enabled = false;
        }
    }

    public override void ActivateButtons()
    {
        for (int i = 0; i < Buttons.Length; i++)
        {
            Buttons[i].enabled = true;
        }
    }
}
