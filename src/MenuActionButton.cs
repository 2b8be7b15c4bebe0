/*
 * This menu button runs one of four actions: trigger a script action numbered by the object's
 * name, go back to the main menu, resume the game, or quit. With openSpeechPkgBefore set, Action
 * first asks LocalizationManager to load the speech bundle and defers RealAction to its loaded
 * event. Going back to the main menu asks requester for confirmation when one is assigned, wiring
 * its two buttons to the back and cancel handlers.
 */
using UnityEngine;

public class MenuActionButton : MenuButtonAction {
	
	public enum ActionType{ScriptButton, BackToMainMenu, BackToGame, EndGame};
	public ActionType action;
	public bool openSpeechPkgBefore;
	public EventMenuMain requester;
	public bool deactivateMainmenu;
	public GameObject mainMenu;
	
	void Start () {
	
	}
	

	void Update () {
		
	}
	
	/// <summary>
	/// Clears the autosave, resets the requester, hides the in-game menu and drops the active menu
	/// system before returning to the menu.
	/// </summary>
	private void BackToMainMenuAction()
	{
		SaveGameManager.ResetAutoSave();
		requester.Reset(true);
		Data.inGameMenu.SetActive(false);
		Data.menuSystem = null;
		ScriptInterpreter.BackToMenu();
	}
	
	private void CancelAction()
	{
		requester.Reset(true);
	}

	/// <summary>
	/// Runs either straight away or once the speech bundle has loaded, depending on
	/// openSpeechPkgBefore; a run after the load takes the handler off again.
	/// </summary>
	public void RealAction()
	{
		if(openSpeechPkgBefore)
		{
			LocalizationManager.locaManager.OnAssetBundleLoaded -= RealAction;
		}
		print(gameObject.name);
		switch(action)
		{
			case ActionType.ScriptButton:
				print("Action");

                // The main menu is hidden only when the flag is set and Data.loadAssets exists.
                if (deactivateMainmenu && Data.loadAssets)
                {
                    print("DEACTIVATE MAINMENU");
                    Data.loadAssets.MAINMENU.SetActive(false);
                }
				
				// The GameObject's name must be an integer. For example, "12" sets action 12, and
				// any other name makes int.Parse throw.
				ScriptInterpreter.SetAction(int.Parse(gameObject.name));
			break;
			
			case ActionType.BackToMainMenu:
				if(requester == null)
				{
					BackToMainMenuAction();
				}
				else
				{
					requester.SetButton(0, BackToMainMenuAction);
					requester.SetButton(1, CancelAction);
				}
			break;
			
			// Same resume steps as InGame_Continue, except that the in-game menu is deactivated
			// rather than moved.
			case ActionType.BackToGame:
				Data.ChangeOverallGameState(Data.overallGameState);
				Data.inGameMenu.SetActive(false);
				Data.menuSystem = null;
				Time.timeScale = 1;
				print ("This");
			break;
			
			case ActionType.EndGame:
				Application.Quit();
			break;
			
		}
	}
	
	public override void Action()
	{
		if(openSpeechPkgBefore)
		{
			LocalizationManager.UnblockAndLoadSpeechBundle();
			// RealAction takes the handler off when it runs, so each press acts on one load.
			LocalizationManager.locaManager.OnAssetBundleLoaded += RealAction;
		}
		else
		{
			RealAction();
		}
	}
	
	public override void InputLeft(){}
	public override void InputRight(){}
	public override void GotSelected(){}
	public override void GotDeselected(){}
	public override void UpdateState(){}
}
