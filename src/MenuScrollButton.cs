using UnityEngine;

/// <summary>
/// Scroll buttons have no behaviour; every action type is ignored.
/// </summary>
public class MenuScrollButton : MenuButtonAction
{
    public enum ActionType { ScrollLeft, ScrollRight, ScrollUp, ScrollDown };

    public ActionType action;

    private void Start()
    {
    }

    private void Update()
    {
    }

    public override void Action()
    {
    }

    public override void InputLeft()
    {
    }

    public override void InputRight()
    {
    }

    public override void GotSelected()
    {
        switch (action)
        {
            case ActionType.ScrollLeft:
                break;
            case ActionType.ScrollRight:
                break;
            default:
                break;
        }
    }

    public override void GotDeselected()
    {
    }

    public override void UpdateState()
    {
    }
}
