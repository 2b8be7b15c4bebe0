using UnityEngine;

public class MenuSaveLoadButton : MenuButtonAction
{
    public enum ActionType { SaveButton, LoadButton, AutoLoad, NewSave, Default};

    public ActionType action;

    /// <summary>
    /// Slot number used for saving and loading and for reporting the active slot to the save menu.
    /// </summary>
    public int index;

    public bool openSpeechPkgBefore = false;

    public EventMenuMain saveRequester;
    public EventMenuMain loadRequester;
    /// <summary>
    /// Set by RealAction to whichever requester handles the current choice; Reset(true) follows
    /// saves and Reset(false) follows loads.
    /// </summary>
    [HideInInspector]
    public EventMenuMain activeRequester;

    private void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// Writes the slot and refreshes the slot list. It then closes the menus, restores the overall
    /// game state and sets timeScale back to 1 so the game runs again.
    /// </summary>
    private void SaveAction()
    {
        SaveGameManager.UpdateSaveGame(index);
        SaveGameManager.SaveSlot(index);
        SaveGameManager.LoadSaveGameInfos();

        if (activeRequester)
            activeRequester.Reset(true);

        Data.menuSystem.GotSwitchedFrom();
        Data.menuSystem.AbortInput();
        Data.menuSystem.GotSwitchedFrom();
        Data.menuSystem.gameObject.SetActive(false);
        Data.ChangeGameState(Data.overallGameState);
        Time.timeScale = 1;
    }

    /// <summary>
    /// Everything tied to the running scene is stopped and cleared first. The slot is read only at
    /// the end, after the in-game and main menus are hidden.
    /// </summary>
    private void LoadAction()
    {
        Data.SoundM.StopMusic(0.0f);
        ScriptInterpreter.StopTimer();
        ScriptInterpreter.StopAllAtmos();

        Data.ChangeOverallGameState(Data.GameState.Normal);

        Data.interfaceManager.DeleteOnSceneSwitch();

        if (activeRequester)
            activeRequester.Reset(false);

        Data.menuSystem.AbortInput();

        Data.inGameMenu.SetActive(false);

        if (Data.loadAssets)
            Data.loadAssets.MAINMENU.SetActive(false);

        SaveGameManager.LoadFromSlot(index);
        print("This");
    }

    /// <summary>
    /// Follows the same sequence as LoadAction but reads the autosave, and the time scale is reset
    /// to 1 after the load.
    /// </summary>
    private void AutoLoadAction()
    {
        Data.SoundM.StopMusic(0.0f);
        ScriptInterpreter.StopTimer();
        ScriptInterpreter.StopAllAtmos();
        Data.interfaceManager.DeleteOnSceneSwitch();

        Data.ChangeOverallGameState(Data.GameState.Normal);

        if (activeRequester)
            activeRequester.Reset(false);

        Data.menuSystem.AbortInput();

        Data.inGameMenu.SetActive(false);

        if (Data.loadAssets)
            Data.loadAssets.MAINMENU.SetActive(false);

        SaveGameManager.LoadAutoSave();
        Time.timeScale = 1;
        print("This");
    }

    private void CancelActionSave()
    {
        activeRequester.Reset(true);
    }

    private void CancelActionLoad()
    {
        activeRequester.Reset(false);
    }

    public override void Action()
    {                
        if (openSpeechPkgBefore)
        {
            LocalizationManager.UnblockAndLoadSpeechBundle();
            // The action waits until the speech bundle has loaded; RealAction takes the handler
            // off again.
            LocalizationManager.locaManager.OnAssetBundleLoaded += RealAction;
        }
        else
        {
            RealAction();
        }
    }

    public void RealAction()
    {
        if (openSpeechPkgBefore)
            LocalizationManager.locaManager.OnAssetBundleLoaded -= RealAction;

        switch (action)
        {
            case ActionType.SaveButton:
                // Without a requester, the save runs immediately. With one, the save is registered
                // as the requester's button 0 and the cancel as button 1, instead of running here.
                if (saveRequester == null)
                {
                    SaveAction();
                }
                else
                {
                    activeRequester = saveRequester;
                    activeRequester.SetButton(0, SaveAction);
                    activeRequester.SetButton(1, CancelActionSave);
                }

                break;
            case ActionType.LoadButton:
                if (loadRequester == null)
                {
                    LoadAction();
                }
                else
                {
                    activeRequester = loadRequester;
                    activeRequester.SetButton(0, LoadAction);
                    activeRequester.SetButton(1, CancelActionLoad);
                }
                break;
            case ActionType.AutoLoad:
                if (loadRequester == null)
                {
                    AutoLoadAction();
                }
                else
                {
                    activeRequester = loadRequester;
                    activeRequester.SetButton(0, AutoLoadAction);
                    activeRequester.SetButton(1, CancelActionLoad);
                }
                break;
            case ActionType.NewSave:
                // -1 is passed instead of a slot index, and the slot written afterwards is the
                // last entry of saveGames.
                SaveGameManager.UpdateSaveGame(-1);
                SaveGameManager.SaveSlot(SaveGameManager.saveGames.Count - 1);
                SaveGameManager.LoadSaveGameInfos();

                Data.menuSystem.AbortInput();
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
        // The current menu is cast to SaveMenuScript, so these buttons only work inside that menu;
        // any other menu makes the cast yield null and the call throw.
        switch (action)
        {
            case ActionType.SaveButton:
                (Data.menuSystem as SaveMenuScript).UpdateActiveSlot(index, "SaveButton");
                break;
            case ActionType.LoadButton:
                (Data.menuSystem as SaveMenuScript).UpdateActiveSlot(index, "Loadbutton");
                break;
            case ActionType.NewSave:
                (Data.menuSystem as SaveMenuScript).UpdateActiveSlot(index, "NewSave");
                break;
            case ActionType.AutoLoad:
                (Data.menuSystem as SaveMenuScript).UpdateActiveSlot(index, "AutoLoad");
                break;
            case ActionType.Default:
                (Data.menuSystem as SaveMenuScript).UpdateActiveSlot(index, "Default");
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
