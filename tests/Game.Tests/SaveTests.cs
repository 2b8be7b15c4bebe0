/*
 * Checks saving and loading through the in-game and main menus, and the files they leave in the
 * SaveGames folder under Application.persistentDataPath. Tests save into menu entries, restart
 * with UnityHost.Reset and Boot, then load. They compare the scene, Data.aObj entries and tutorial
 * state with what was saved. SaveGameManager.saveGames and autoSaveGameInfos are read directly to
 * check the list the menus build from.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SaveTests : GameTest
{
	static string SaveFile(string name)
	{
		return Application.persistentDataPath + "/SaveGames/" + name;
	}

	static void SaveToFirstEntry()
	{
		UnityHost.Press(KeyCode.Escape);
		Choose("Save");
		Choose("SaveMenuSlot0");
	}

	[Fact]
	public void NewSaveLoadsBackTheScreenplayAndTheBook()
	{
		StartNewGame();
		ScriptInterpreter.PushOrder(0, 0, 0, "initTutorialManager(10)", false);
		Data.aObj[11, 3] = "open";
		UnityHost.Press(KeyCode.Escape);
		Choose("Save");
		// An empty entry shows the placeholder text and a date of --/--/----.
		Assert.Equal("Neuer Spielstand!", Find("SaveMenuSlotText(Clone)").GetComponent<GUIText>().text);
		Hover("SaveMenuSlot0");
		Assert.Equal("--/--/----", Find("SaveMenuDate").GetComponent<GUIText>().text);

		// The GUILayer added to the active camera must still be enabled after saving. Saving
		// writes slot0.sav and a 960-pixel-wide slot0.png, and leaves the in-game menu current.
		GUILayer layer = CameraManager.ActiveCamSetting.AddComponent<GUILayer>();
		Click("SaveMenuSlot0");
		Assert.True(layer.enabled);
		Assert.True(File.Exists(SaveFile("slot0.sav")));
		Texture2D picture = new Texture2D(1, 1);
		Assert.True(picture.LoadImage(File.ReadAllBytes(SaveFile("slot0.png"))));
		Assert.Equal(960, picture.width);
		Assert.Same(Data.inGameMenu.GetComponent<MenuSystem>(), Data.menuSystem);

		// After a restart the entry shows the scene title and a date of two, two and four digits
		// with the time on a second line. Loading needs Return to confirm, then restores row 11
		// and the tutorial data 10 given to initTutorialManager.
		UnityHost.Reset();
		Boot();
		Choose("Load");
		Hover("LoadMenuSlot0");
		Assert.Equal("Das Dorf", Find("LoadMenuSlotText(Clone)").GetComponent<GUIText>().text);
		Assert.Matches(@"^\d\d\.\d\d\.\d{4}\n\d\d:\d\d:\d\d$", Find("LoadMenuDate").GetComponent<GUIText>().text);
		Click("LoadMenuSlot0");
		UnityHost.Press(KeyCode.Return);
		UnityHost.Run(0.1f);

		Assert.Equal("Village", SceneManager.GetActiveScene().name);
		Assert.Equal("open", Data.aObj[11, 3]);
		Assert.Equal("10", Data.tutManagerOverlay.GetSaveData());
	}

	[Fact]
	public void OverwritingAsksTheRequester()
	{
		StartNewGame();
		SaveToFirstEntry();
		long first = SaveGameManager.saveGames[0].dateReal.Ticks;

		UnityHost.Press(KeyCode.Escape);
		Choose("Save");
		// With one save present, entry 1 is a SaveButton that overwrites saveGames[0], so choosing
		// it asks first. No keeps the first timestamp; Yes rewrites the single save with a later
		// one, and Time.time still advances afterwards.
		Assert.Equal(MenuSaveLoadButton.ActionType.SaveButton, Find("SaveMenuSlot1").GetComponent<MenuSaveLoadButton>().action);
		Choose("SaveMenuSlot1");
		Assert.NotNull(Find("SaveMenuRequester"));
		Click("SaveMenuRequesterNo");
		Assert.Null(Find("SaveMenuRequester"));
		Assert.Equal(first, SaveGameManager.saveGames[0].dateReal.Ticks);

		Choose("SaveMenuSlot1");
		Click("SaveMenuRequesterYes");
		Assert.Single(SaveGameManager.saveGames);
		Assert.True(SaveGameManager.saveGames[0].dateReal.Ticks > first);
		float time = Time.time;
		UnityHost.Run(0.1f);
		Assert.True(Time.time > time);
	}

	[Fact]
	public void SavesAreListedAfterARestart()
	{
		StartNewGame();
		UnityHost.Press(KeyCode.Escape);
		Choose("Save");
		// With openSpeechPkgBefore set, the save waits for the speech bundle to load. After a
		// restart exactly one save is listed, in entry 0.
		Find("SaveMenuSlot0").GetComponent<MenuSaveLoadButton>().openSpeechPkgBefore = true;
		Choose("SaveMenuSlot0");
		UnityHost.Run(0.1f);
		LocalizationManager.UnblockAndLoadSpeechBundle();
		UnityHost.Run(0.1f);

		UnityHost.Reset();
		Boot();
		Choose("Load");

		Assert.Single(SaveGameManager.saveGames);
		Assert.NotNull(Find("LoadMenuSlot0"));
		Assert.Null(Find("LoadMenuSlot1"));
		Assert.Equal("Das Dorf", SaveGameManager.saveGames[0].title);
	}

	[Fact]
	public void EnteringAGameSceneWritesTheAutosaveWhichLoadsBack()
	{
		StartNewGame();
		// Starting a game writes autosave.sav. The Escape, Return and Left presses around opening
		// Load must log no exception, and entry 6 then brings row 12 back to 0 instead of taken.
		Assert.True(File.Exists(SaveFile("autosave.sav")));
		Data.aObj[12, 3] = "taken";

		UnityHost.Press(KeyCode.Escape);
		Click("InGameBackToMenu");
		UnityHost.Run(0.1f);
		Choose("Load");
		UnityHost.Press(KeyCode.Escape);
		Choose("Load");
		UnityHost.Press(KeyCode.Return);
		UnityHost.Press(KeyCode.LeftArrow);
		UnityHost.Press(KeyCode.LeftArrow);
		Assert.DoesNotContain(log, line => line.Contains("Exception"));
		Choose("LoadMenuSlot6");
		UnityHost.Press(KeyCode.Return);
		UnityHost.Run(0.1f);

		Assert.Equal("Village", SceneManager.GetActiveScene().name);
		Assert.Equal("0", Data.aObj[12, 3]);
	}

	[Fact]
	public void BackToTheMainMenuDropsTheAutosave()
	{
		// Confirming back to the main menu deletes autosave.sav and sets autoSaveGameInfos to
		// null.
		StartNewGame();
		UnityHost.Press(KeyCode.Escape);
		Choose("BackToMainMenu");
		UnityHost.Press(KeyCode.Return);
		UnityHost.Run(0.1f);

		Assert.False(File.Exists(SaveFile("autosave.sav")));
		Assert.Null(SaveGameManager.autoSaveGameInfos);
	}
}
