using UnityEngine;

/// <summary>
/// The dialogue menu: a menu system whose MenuDialogButtons are named by their choice rows. It is
/// taken away while a choice plays, then shown again with the menu input (displayDialog()) or
/// closed, giving the game state back (endDialog()).
/// </summary>
public class DialogManager : MonoBehaviour
{
	public MenuSystemInterface dialogMenu;

	void Awake()
	{
		Data.dialogManager = this;
	}

	public void ButtonOrTimeResult()
	{
		dialogMenu.gameObject.SetActive(false);
		Data.menuSystem = null;
	}

	public void DisplayDialog()
	{
		dialogMenu.gameObject.SetActive(true);
		Data.menuSystem = dialogMenu;
		dialogMenu.GotSwitchedTo(false);
		Data.ChangeGameState(Data.GameState.MainMenu);
	}

	public void EndDialog()
	{
		dialogMenu.gameObject.SetActive(false);
		Data.menuSystem = null;
		Data.ChangeGameState(Data.overallGameState);
	}
}
