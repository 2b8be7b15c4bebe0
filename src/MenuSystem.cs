using UnityEngine;

public class MenuSystem : MenuSystemInterface
{
    public override void Start()
    {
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
    /// The abort button is appended first, so the duplicate checks also cover it: a button listed
    /// twice, or two buttons sharing an index, makes this throw.
    /// </summary>
    public override void Initialize()
    {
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

        //check for a second index usage and dublicate button use
        System.Collections.ArrayList indexList = new System.Collections.ArrayList();
        System.Collections.ArrayList buttonList = new System.Collections.ArrayList();

        foreach (MenuButton obj in Buttons)
        {
            if (buttonList.Contains(obj))
                throw new System.Exception("Der Button \"" + obj.name + "\" wurde doppelt zugewiesen!");

            if (indexList.Contains(obj.index))
                throw new System.Exception("Der Index \"" + obj.index + "\" wurde doppelt verwendet!");

            indexList.Add(obj.index);
            buttonList.Add(obj);
        }
    }

    /// <summary>
    /// Leaving hides the abort button and clears the pointer and selection, so the next entry
    /// starts unselected.
    /// </summary>
    public override void GotSwitchedFrom()
    {
        if (abortButton != null)
            abortButton.gameObject.SetActive(false);

        selectionPointer = -1;
        selected = false;
    }

    public override void Update()
    {
        // Counts down in seconds of frame time, unlike the per-call counter of the options menu.
        if (delay > 0)
        {
            delay -= Time.deltaTime;
        }
    }

    public override void ResetDelay()
    {
        delay = 0;
    }

    public override void InputDirection(InputInterpreter.Direction direction)
    {
        if (!isActive)
            return;
    }

    public override void ActionDirection(InputInterpreter.Direction direction)
    {
        if (!isActive)
            return;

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
        if (!isActive)
            return;

        if (selectionPointer != -1)
        {
            if (Buttons[selectionPointer].gameObject.GetComponent<MenuButtonAction>())
                Buttons[selectionPointer].gameObject.GetComponent<MenuButtonAction>().GotDeselected();

            Buttons[selectionPointer].DeHighlight();
        }

        playSwitchSound();

        // Wraps one step past either end: with five buttons, -1 becomes 4 and 5 becomes 0.
        if (_index < 0)
            _index = Buttons.Length - 1;

        if (_index == Buttons.Length)
            _index = 0;


        selectionPointer = _index;
        // Setting the pointer also marks the menu as selected, which ActionInput requires.
        selected = true;
        Buttons[selectionPointer].Highlight();

        if (Buttons[selectionPointer].gameObject.GetComponent<MenuButtonAction>())
            Buttons[selectionPointer].gameObject.GetComponent<MenuButtonAction>().GotSelected();
    }

    public override void ClearSelection()
    {
        if (!isActive)
            return;

        if (selectionPointer != -1)
        {
            Buttons[selectionPointer].DeHighlight();
        }

        selected = false;
    }

    public override void ActionInput()
    {
        if (!isActive)
            return;

        // Acting needs a pointer, an action component and selected. The menu component is then
        // disabled, which stops Update from ticking delay. The button loses its highlight before
        // its action runs, and the pointer is cleared, so a second confirm does nothing until a
        // new selection is made.
        if (selectionPointer != -1 && Buttons[selectionPointer].GetComponent<MenuButtonAction>() && selected)
        {
            enabled = false;

            Buttons[selectionPointer].GetComponent<MenuButton>().DeHighlight();
            Buttons[selectionPointer].GetComponent<MenuButtonAction>().Action();

            selectionPointer = -1;
        }
    }

    public override void AbortInput()
    {
        if (!isActive)
            return;

        if (abortMenu != null)
        {
            // The current menu is switched out and hidden, and the abort menu becomes current and
            // visible. It runs GotSwitchedTo before this object is deactivated.
            Data.menuSystem.GotSwitchedFrom();
            Data.menuSystem.gameObject.SetActive(false);

            Data.menuSystem = abortMenu.GetComponent<MenuSystemInterface>();
            abortMenu.gameObject.SetActive(true);
            print("BAAM");
            Data.menuSystem.GotSwitchedTo(false);

            gameObject.SetActive(false);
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
        selectionPointer = -1;
        selected = false;

        if (abortButton != null)
        {
            abortButton.gameObject.SetActive(true);
            // Same index rule as in Initialize: the abort button stays at the last slot.
            abortButton.GetComponent<MenuButton>().index = Buttons.Length - 1;
        }

        // Each button component is enabled again on entry.
        ActivateButtons();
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
