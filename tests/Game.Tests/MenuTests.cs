/*
 * Drives the menus through the shared test host and checks what they change in Data, the active
 * scene and the log. Each test boots the main menu or starts a game, presses keys, chooses or
 * clicks named objects, and moves time on with Run or Frame. It then asserts which MenuSystem is
 * current, which objects exist, and what game state, time scale or log lines result. Tests write a
 * script into column 13 of a Data.aObj row and read its outcome from column 3 of a row. Static
 * flags such as MenuButton.blocked are set directly to reach the blocked paths.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Uses the transform position's x and y directly as the click point, which only works for
	/// objects placed in screen coordinates.
	/// </summary>
	static void ClickUI(string name)
	{
		Vector3 position = Find(name).transform.position;
		UnityHost.Click(position.x, position.y);
	}

	[Fact]
	public void SwitchButtonOpensASubmenuAndBackOrEscapeReturn()
	{
		Boot();

		// Opening a submenu swaps the current MenuSystem and removes both the main menu and the
		// More Apps button rather than hiding them.
		Choose("More");
		Assert.Same(Find("MoreMenu").GetComponent<MenuSystem>(), Data.menuSystem);
		Assert.Null(Find("MainMenu"));
		Assert.Null(Find("MoreApps"));

		// Escape inside a submenu acts like its back button and rebuilds the main menu.
		UnityHost.Press(KeyCode.Escape);
		Assert.Same(Find("MainMenu").GetComponent<MenuSystem>(), Data.menuSystem);
		Assert.Null(Find("MoreMenu"));

		Choose("More");
		// Returning through the back button must leave both the main menu and More Apps active
		// again.
		Choose("MoreBack");
		Assert.True(Find("MainMenu").activeSelf);
		Assert.True(Find("MoreApps").activeSelf);
	}

	[Fact]
	public void SubmenuButtonsCompareAndOpenTheirLink()
	{
		Boot();
		Choose("More");

		// CompareB selects index 1 on the comparison, so only ComponentB remains.
		Choose("CompareB");
		Assert.Equal(1, Find("Comparison").GetComponent<ComponentComparison>().selected);
		Assert.Null(Find("ComponentA"));
		Assert.NotNull(Find("ComponentB"));

		// Link buttons go through Application.OpenURL, which shows up in the log with its target.
		Choose("Website");
		Assert.Contains("OpenURL https://localhost/more", log);
	}

	[Fact]
	public void BlockedButtonsIgnoreThePointer()
	{
		Boot();
		// With the static block flag set, choosing does nothing: the main menu stays current and
		// the button keeps its normal texture.
		MenuButton.blocked = true;

		Choose("More");

		Assert.Same(Find("MainMenu").GetComponent<MenuSystem>(), Data.menuSystem);
		Assert.Same(Find("More").GetComponent<MenuButton>().normal, Find("More").GetComponent<GUITexture>().texture);
	}

	[Fact]
	public void QuitEndsTheGame()
	{
		Boot();

		Choose("Quit");

		Assert.Contains("Application.Quit", log);
	}

	[Fact]
	public void ScriptButtonWaitsForTheSpeechBundleWhenAsked()
	{
		Boot();
		// With openSpeechPkgBefore set, the click only prepares the menu: levels[0] is empty at
		// once and has two buttons after 0.1 s.
		Find("19").GetComponent<MenuActionButton>().openSpeechPkgBefore = true;

		Choose("19");
		Assert.Empty(EasyMenu.instance.levels[0].buttons);

		UnityHost.Run(0.1f);
		Assert.Equal(2, EasyMenu.instance.levels[0].buttons.Length);

		// A script written into row 19 after the click must not run when the speech bundle is
		// unblocked and loaded, so row 7 never reads again.
		Data.aObj[19, 13] = "Set(7,again)";
		LocalizationManager.UnblockAndLoadSpeechBundle();
		UnityHost.Run(0.1f);
		Assert.NotEqual("again", Data.aObj[7, 3]);
	}

	[Fact]
	public void NewGameEntersTheFirstScene()
	{
		StartNewGame();

		Assert.Equal("Village", SceneManager.GetActiveScene().name);
		Assert.Equal(Data.GameState.Normal, Data.overallGameState);
	}

	[Fact]
	public void EscapeOpensTheInGameMenuAndContinueClosesIt()
	{
		StartNewGame();

		UnityHost.Press(KeyCode.Escape);
		// Escape pauses play: the in-game menu shows, the state becomes MainMenu and
		// Time.timeScale drops to 0, and Continue restores Normal and 1.
		Assert.True(Data.inGameMenu.activeSelf);
		Assert.Equal(Data.GameState.MainMenu, Data.gameState);
		Assert.Equal(0, Time.timeScale);

		Choose("Continue");
		Assert.False(Data.inGameMenu.activeSelf);
		Assert.Equal(Data.GameState.Normal, Data.gameState);
		Assert.Equal(1, Time.timeScale);

		UnityHost.Press(KeyCode.Escape);
		// Closing by a click on InGameContinue parks the menu at x 100 instead of deactivating it.
		Click("InGameContinue");
		Assert.Equal(100, Data.inGameMenu.transform.position.x);
		Assert.Equal(Data.GameState.Normal, Data.gameState);
	}

	[Fact]
	public void BackToMainMenuAsksTheRequester()
	{
		StartNewGame();
		UnityHost.Press(KeyCode.Escape);

		// Back to main menu first opens a requester: No removes it and stays in Village, while
		// Return confirms and loads MainMenu after 0.1 s.
		Choose("BackToMainMenu");
		Assert.True(Find("Requester").activeSelf);
		Click("RequesterNo");
		Assert.Null(Find("Requester"));
		Assert.Equal("Village", SceneManager.GetActiveScene().name);

		Choose("BackToMainMenu");
		UnityHost.Press(KeyCode.Return);
		UnityHost.Run(0.1f);
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		Assert.Equal(Data.GameState.MainMenu, Data.gameState);
	}

	[Fact]
	public void InGameBackToMenuReturnsOnClick()
	{
		StartNewGame();
		UnityHost.Press(KeyCode.Escape);

		Click("InGameBackToMenu");
		UnityHost.Frame();

		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void AfterAGameTheMainMenuTakesInputAgain()
	{
		EnterVillage();
		// Coming back through the BackToMenu script order must leave the main menu taking input,
		// so choosing 5 enters Village again.
		ScriptInterpreter.PushOrder(0, 0, 0, "BackToMenu()", false);
		UnityHost.Run(0.2f);

		Choose("5");
		UnityHost.Run(0.2f);
		Assert.Equal("Village", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void DialogueChoicesRunTheirRowsAndEndTheDialogue()
	{
		StartNewGame();

		// displayDialog switches the state to MainMenu while the dialogue is up. Choosing 21
		// removes the menu, runs its row, then brings the menu back; choosing 22 runs its row and
		// ends the dialogue, restoring Normal.
		ScriptInterpreter.PushOrder(0, 0, 0, "displayDialog()", false);
		UnityHost.Frame();
		Assert.Equal(Data.GameState.MainMenu, Data.gameState);

		Choose("21");
		Assert.Null(Find("DialogMenu"));
		UnityHost.Run(0.1f);
		Assert.Equal("chosen", Data.aObj[21, 3]);
		Assert.True(Find("DialogMenu").activeSelf);

		Choose("22");
		UnityHost.Run(0.1f);
		Assert.Equal("bye", Data.aObj[22, 3]);
		Assert.Null(Find("DialogMenu"));
		Assert.Equal(Data.GameState.Normal, Data.gameState);
	}

	[Fact]
	public void MoreGamesPageOpensBlockingTheMenu()
	{
		Boot();

		// The More Games canvas sets MenuButton.blocked while open, and closing destroys the
		// canvas and clears the flag.
		ClickUI("MoreApps");
		Assert.True(Find("MoreGamesCanvas").activeSelf);
		Assert.True(MenuButton.blocked);

		ClickUI("MoreGamesStore");
		Assert.Contains("OpenURL itms-apps://itunes.apple.com/app/id123456", log);

		ClickUI("MoreGamesClose");
		Assert.Null(Find("MoreGamesCanvas"));
		Assert.False(MenuButton.blocked);
	}

	[Fact]
	public void OlderMenuMovesWithWrapAndFiresItsButtons()
	{
		Boot();
		// Builds a MenuManager by hand with the main menu hidden: a script button named 7 and a
		// switch that shows a page parked at x 1001.
		Find("MainMenu").SetActive(false);
		GameObject root = new GameObject("Old");
		GameObject script = new GameObject("7");
		script.AddComponent<GUI_ScriptButton>();
		GameObject page = new GameObject("Page");
		GameObject pageSwitch = new GameObject("Switch");
		pageSwitch.AddComponent<MainMenuSwitch>().showPages = new[] { page };
		pageSwitch.GetComponent<MainMenuSwitch>().hidePages = new GameObject[0];
		foreach (GameObject button in new[] { script, pageSwitch })
		{
			button.AddComponent<GUITexture>();
			button.AddComponent<MenuButton>().enabled = false;
		}
		page.transform.position = new Vector3(1001, 0, 0);
		MenuManager manager = root.AddComponent<MenuManager>();
		manager.delayTime = 0.1f;
		// The list starts at pointer -1; the Run(0.2f) calls before later presses outlast
		// delayTime 0.1.
		manager.Menus = new[] { new MenuManager.MenuList { buttons = new[] { script, pageSwitch }, pointer = -1 } };
		UnityHost.Frame();

		// Down from -1 lands on 0, and Up from 0 wraps to the last index, 1.
		UnityHost.Press(KeyCode.DownArrow);
		Assert.Equal(0, manager.activeList.pointer);
		UnityHost.Run(0.2f);
		UnityHost.Press(KeyCode.UpArrow);
		Assert.Equal(1, manager.activeList.pointer);

		// Return on the switch moves the page from x 1001 to the origin.
		UnityHost.Press(KeyCode.Return);
		Assert.Equal(Vector3.zero, page.transform.position);

		UnityHost.Run(0.2f);
		// Down wraps from 1 back to 0, and Return fires the script button, which sets row 7 to
		// seen.
		UnityHost.Press(KeyCode.DownArrow);
		UnityHost.Press(KeyCode.Return);
		UnityHost.Run(0.1f);
		Assert.Equal("seen", Data.aObj[7, 3]);
	}
}
