/*
 * Turns a menu button into a dialog choice. Pressing it reports the choice to the dialog manager
 * and records the chosen answer with the script interpreter. It then queues either the next dialog
 * display or the end of the dialog. While the button is selected, a separate highlight object is
 * shown.
 */
using UnityEngine;

public class MenuDialogButton : MenuButtonAction
{
    public enum ActionType { DialogButton, DialogEndButton };

    public ActionType action;

    public GameObject externSelectionDisplay;

    private void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// The answer number comes from the GameObject's name, so each choice button must be named with
    /// an integer; a non-numeric name makes int.Parse throw.
    /// </summary>
    public override void Action()
    {
        Data.dialogManager.ButtonOrTimeResult();

        switch (action)
        {
            case ActionType.DialogButton:
                print("Action");
                Data.inputManager.BlockClickOnce();
                ScriptInterpreter.SetAction(int.Parse(gameObject.name));

                ScriptInterpreter.PushOrder(0, 0, 0, "displayDialog()", true);
                break;
            case ActionType.DialogEndButton:
                Data.inputManager.BlockClickOnce();
                ScriptInterpreter.SetAction(int.Parse(gameObject.name));

                ScriptInterpreter.PushOrder(0, 0, 0, "endDialog()", true);
                break;
            default:
                break;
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
        externSelectionDisplay.SetActive(true);
    }

    public override void GotDeselected()
    {
        externSelectionDisplay.SetActive(false);
    }

    public override void UpdateState()
    {
    }
}
