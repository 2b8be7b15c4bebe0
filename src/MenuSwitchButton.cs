using UnityEngine;

public class MenuSwitchButton : MenuButtonAction
{
    public GameObject MenuToSwitch;
    public GameObject moreGamesBtn;

    public bool infoForNextMenu;

    private void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// The old menu runs GotSwitchedFrom and is hidden while Data.menuSystem still points to it.
    /// Only then is the target made current, activated and told GotSwitchedTo with infoForNextMenu.
    /// </summary>
    public override void Action()
    {
        Debug.Log(gameObject.name);

        if (moreGamesBtn)
        {
            // A MoreAppsBtn component is hidden through its own MySetActive; otherwise the object
            // itself is deactivated.
            if (moreGamesBtn.GetComponent<MoreAppsBtn>())
                moreGamesBtn.GetComponent<MoreAppsBtn>().MySetActive(false);
            else
                moreGamesBtn.SetActive(false);
        }

        Data.menuSystem.GotSwitchedFrom();

        gameObject.GetComponent<MenuButton>().DeHighlight();
        Data.menuSystem.gameObject.SetActive(false);

        Data.menuSystem = MenuToSwitch.GetComponent<MenuSystemInterface>();
        MenuToSwitch.SetActive(true);
        MenuToSwitch.GetComponent<MenuSystemInterface>().GotSwitchedTo(infoForNextMenu);
    }

    public override void InputLeft()
    {
    }

    public override void InputRight()
    {
    }

    public override void GotSelected()
    {
    }

    public override void GotDeselected()
    {
    }

    public override void UpdateState()
    {
    }
}
