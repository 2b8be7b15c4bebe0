using UnityEngine;

public class MenuOptionCheckbox : MenuButtonAction
{
    public GameObject checkBox;
    public bool isChecked;

    public Texture2D uncheckedTexture;
    public Texture2D checkedTexture;

    private void Start()
    {
        CheckBox c = checkBox.AddComponent<CheckBox>();
        c.menuButton = this;
    }

    private void Update()
    {
    }

    /// <summary>
    /// Menu confirm only toggles when the menu has an active selection and its pointer sits on this
    /// button's index; the one-argument overload toggles without that check.
    /// </summary>
    public override void Action()
    {
        if (Data.menuSystem.selected == true && Data.menuSystem.selectionPointer == gameObject.GetComponent<MenuButton>().index)
            Action(true);

        return;
    }

    public void Action(bool fromObj)
    {
        print("Action");

        Set(!isChecked);
        (Options.optionTable[valueName] as Options.Option).StateIfBool = isChecked;

        Options.OptionsGotChanged();
    }

    public void Set(bool val)
    {
        if (val)
        {
            isChecked = true;
            checkBox.GetComponent<GUITexture>().texture = checkedTexture;
        }
        else
        {
            isChecked = false;
            checkBox.GetComponent<GUITexture>().texture = uncheckedTexture;
        }
    }

    public override void InputLeft()
    {
    }

    public override void InputRight()
    {
    }

    public override void GotSelected()
    {
        print("Selektiere");
    }

    public override void GotDeselected()
    {
        print("Deselektiere");
    }

    public override void UpdateState()
    {
        // Only Bool-type options are read, so an option of another type leaves the box as it is.
        if ((Options.optionTable[valueName] as Options.Option).type == Options.OptionType.Bool)
            Set((Options.optionTable[valueName] as Options.Option).StateIfBool);
    }
}
