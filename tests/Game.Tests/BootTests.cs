using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void StartReachesTheMainMenu()
	{
		Boot();

		Assert.Contains("Scene loaded: LoadOptionsScene", log);
		Assert.Contains("Scene loaded: GameInitialize_ge", log);
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		Assert.Equal(Data.GameState.MainMenu, Data.overallGameState);
		Assert.Equal("Neues Spiel", Data.aText[0]);
		Assert.Equal(4, Data.currentSceneIndex);
		Assert.Equal("4", Data.aObj[Data.MGS.currentSceneScreenplay, 3]);
		Assert.True(Data.gameInitialized);
	}

	[Fact]
	public void MainMenuPointerFollowsTheMouse()
	{
		Boot();

		Hover("Quit");

		Assert.Equal(3, Data.menuSystem.selectionPointer);
		Assert.Same(Find("Quit").GetComponent<MenuButton>().highlight, Find("Quit").GetComponent<GUITexture>().texture);
		Assert.Same(Find("5").GetComponent<MenuButton>().normal, Find("5").GetComponent<GUITexture>().texture);
	}

	[Fact]
	public void ScreenplayOnDiskIsReadFirst()
	{
		// This drops the last five characters of the data path and then everything from the last
		// '/', so "/p/q/r12345" becomes "/p/q" and the folder "/p/q/Documents/ExternResources/".
		string dataPath = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
		string folder = dataPath.Substring(0, dataPath.LastIndexOf('/')) + "/Documents/ExternResources/";
		Directory.CreateDirectory(folder);
		string[] rows =
		{
			"3,,1",
			"0\tglobal\tGlobal\t0\t\t\t\t\t\t\t\t\t\t\t\t",
			"2\tcurrentPlayer\t\t7\t\t\t\t\t\t\t\t\t\t\t\t",
			"2\tcurrentScene\t\t9\t\t\t\t\t\t\t\t\t\t\t\t",
			"0\tStart\tMainMenu\t\t\t\t\t\t\t\t\t\t\t\t\t",
		};
		File.WriteAllText(folder + "screenplay.txt", string.Join("\n", rows));
		try
		{
			Boot();
		}
		finally
		{
			// The file is deleted even when Boot throws, so no other test reads this screenplay.
			File.Delete(folder + "screenplay.txt");
		}

		Assert.Equal(new[] { 3, 1, 1 }, Data.screenplayOrder);
		Assert.Equal("0", Data.aObj[1, 3]);
		Assert.Equal("3", Data.aObj[2, 3]);
		Assert.Equal("3", Data.menuSceneIndex);
		Assert.Equal("Start", Data.aObj[Data.currentSceneIndex, 1]);
	}

	[Fact]
	public void EnglishLanguageLoadsTheEnglishInitializeScene()
	{
		PlayerPrefs.SetFloat("OptionLanguage", 1);

		Boot();

		Assert.Contains("Scene loaded: GameInitialize_en", log);
		Assert.Equal("New game", Data.aText[0]);
	}

	[Fact]
	public void OptionsSurviveARestart()
	{
		(Options.optionTable["Sensitivity"] as Options.Option).Value = 0.7f;
		(Options.optionTable["Subtitles"] as Options.Option).StateIfBool = true;
		Options.SaveOptions(true);
		(Options.optionTable["Sensitivity"] as Options.Option).Value = 0;
		(Options.optionTable["Subtitles"] as Options.Option).StateIfBool = false;

		// Reset empties the PlayerPrefs cache but keeps the files, so LoadOptions can only bring
		// back 0.7 and true if SaveOptions(true) wrote them through to storage.
		UnityHost.Reset();
		Options.LoadOptions();

		Assert.Equal(0.7f, (Options.optionTable["Sensitivity"] as Options.Option).Value);
		Assert.True((Options.optionTable["Subtitles"] as Options.Option).StateIfBool);
		Assert.True(Options.setAndLoaded);
	}

	[Fact]
	public void StatisticsWaitForAKey()
	{
		// The callback gets the name of each scene as it loads; only the GameInitialize scenes get
		// the debug and statistics flags.
		Boot(scene =>
		{
			if (scene.StartsWith("GameInitialize"))
			{
				GameInitialize initialize = Find("GameInitialize").GetComponent<GameInitialize>();
				initialize.debugMode = true;
				initialize.showStatistics = true;
			}
		});

		Assert.Equal("GameInitialize_ge", SceneManager.GetActiveScene().name);
		Assert.Contains("ObjektTyp:<b>   Scene</b>  Anzahl:   <b>3</b>", Find("DebugText").GetComponent<GUIText>().text);

		// Press holds Space for one frame and releases it in the next, so the move to MainMenu
		// must happen within those two frames.
		UnityHost.Press(KeyCode.Space);

		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
	}
}
