/*
 * A script command handler that turns a setMenu(...) order into an EasyMenu root level. Buttons
 * come from rows of Data.aObj. Column 3 holds '#'-separated child row indices, a column 0 value of
 * 12 marks a level-switch button, and column 6 is either an index into Data.aText or a literal
 * label. Submenus are built recursively, so the whole tree exists before InitializeMenu is called.
 */
using System;
using UnityEngine;

public class SIFunctions_EasyMenu : SIFunctions
{
    public override bool SetOrder(string para)
    {
        // Example: "setMenu(5)" splits into "setMenu" and "5)".
        String[] text = para.Split('(');
        switch (text[0])
        {
            case "setMenu":
                SetEasyMenu(text[1]);
                return true;
            default:
                // Returning false tells the caller that this handler did not take the order.
                return false;
        }
    }

    private static void SetEasyMenu(string para)
    {
        // This strips the trailing ")", so "5)" becomes "5". Only the first comma-separated value
        // is used afterwards.
        para = para.Substring(0, para.Length -1);

        String[] attributes = para.Split(',');
        // attributes is replaced by the child row indices of that row. For example, "7#8#9" yields
        // three buttons.
        attributes = Data.aObj[Int32.Parse(attributes[0]), 3].Split('#');
        EasyMenu_Menu.InitializeButton[] buttons = new EasyMenu_Menu.InitializeButton[attributes.Length];

        for (int i = 0; i < buttons.Length; i++)
        {
            print(Data.aObj[Int32.Parse(attributes[i]), 0]);
            if (Int32.Parse(Data.aObj[Int32.Parse(attributes[i]), 0]) == 12)
            {
                buttons[i] = CreateLevelSwitchButton(Int32.Parse(attributes[i]));
            }
            else
            {
                buttons[i] = CreateScriptButton(Int32.Parse(attributes[i]));
            }
        }

        EasyMenu.instance.InitializeMenu(buttons);
    }

    private static EasyMenu_Menu.InitializeButton CreateScriptButton(int index)
    {
		EasyMenu_Menu.InitializeButton result = new EasyMenu_Menu.InitializeButton ();

		int textIndex;
		// A numeric value is read as an index into Data.aText. Anything else is used directly as
		// the label.
		if (Int32.TryParse (Data.aObj [index, 6], out textIndex)) {
			result.text = Data.aText [textIndex];
		} else {
			result.text = Data.aObj [index, 6];
		}
        // The row index becomes the parameter that EasyMenu_ScriptButton parses when clicked.
        result.parameter = index.ToString();
        result.isLevelSwitchButton = false;

        return result;
    }

    private static EasyMenu_Menu.InitializeButton CreateLevelSwitchButton(int index)
    {

		EasyMenu_Menu.InitializeButton result = new EasyMenu_Menu.InitializeButton ();

		int textIndex;
		if (Int32.TryParse (Data.aObj [index, 6], out textIndex)) {
			result.text = Data.aText [textIndex];
		} else {
			result.text = Data.aObj [index, 6];
		}
        result.isLevelSwitchButton = true;

        String[] attributes = Data.aObj[index, 3].Split('#');

        EasyMenu_Menu.InitializeButton[] buttons = new EasyMenu_Menu.InitializeButton[attributes.Length];

        for (int i = 0; i < buttons.Length; i++)
        {
            print(attributes[i]);
            // The recursion ends only if the column-3 child lists form a tree, with no row listing
            // itself or an ancestor.
            if (Int32.Parse(Data.aObj[Int32.Parse(attributes[i]), 0]) == 12)
            {
                buttons[i] = CreateLevelSwitchButton(Int32.Parse(attributes[i]));
            }
            else
            {
                buttons[i] = CreateScriptButton(Int32.Parse(attributes[i]));
            }
        }
        result.furtherButtons = buttons;

        return result;
    }
}
