using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Global state shared by every script: the game states, the screenplay table (aObj, one row per
/// object, 16 columns), the localized texts and the components other scripts reach.
/// </summary>
public static class Data
{
	public enum GameState { Normal, Cutscene, Click, Loading, MainMenu, Konsole, Tutorial }

	public static GameState gameState = GameState.Loading;
	public static GameState overallGameState = GameState.Loading;

	public static GameData gameData = new GameData();
	public static MainGameScript MGS;

	public static string[,] aObj;
	public static string[,] aObjReset;
	public static string[] aText = new string[0];
	public static int[] screenplayOrder;
	public static int scriptLength;
	public static int cellCount;
	public static int currentSceneIndex = -1;
	public static string menuSceneIndex = string.Empty;

	public static GameObject Player;
	public static GameObject Inventar;
	public static GameObject SequenceHolder;
	public static GameObject GameOverText;
	public static GameObject inGameMenu;
	public static Hashtable speakerTable = new Hashtable();

	public static MenuSystemInterface menuSystem;
	public static MenuManager menuManager;
	public static InputManager inputManager;
	public static InputInterpreter inputInterpreter;
	public static ObjectSelection objectSelectionScript;
	public static InterfaceManager interfaceManager;
	public static ImageEffectManager imageEffectManager;
	public static SoundManager SoundM;
	public static TextManager TM;
	public static DialogManager dialogManager;
	public static TutorialManagerOverlay tutManagerOverlay;
	public static Blending blend;
	public static CutsceneManager cutsceneManager;
	public static ControllerRumbleManager rumbleManager;
	public static GCPresentationScript skip;
	public static ScriptKonsole konsole;
	public static LoadAssets loadAssets;
	public static MouseCursor mouse;

	public static Dictionary<string, bool> bundlesLoaded;
	public static bool firstStart;

	public static bool debugMode;
	public static bool showStatistics;
	public static bool keepLogFile;
	public static bool enableKonsole;
	public static bool gameInitialized;
	public static bool downloadScript;
	public static bool editorMode;
	public static int editorModePlayer;
	public static string SceneToLoad = string.Empty;
	public static bool loadOptions;
	public static bool sync;
	public static string LogName = string.Empty;

	/// <summary>
	/// Loads the game settings and the options; LoadOptionsScene waits for the latter.
	/// </summary>
	public static void Initialize()
	{
		gameData = new GameData();
		Options.LoadOptions();
	}

	public static void ChangeGameState(GameState newState)
	{
		gameState = newState;
	}

	public static void ChangeOverallGameState(GameState newState)
	{
		gameState = newState;
		overallGameState = newState;
	}

	/// <summary>
	/// Enters the scene of screenplay row index: the Unity scene is specialScene when given,
	/// otherwise the row's column 2. autoSave writes the autosave of the scene entered.
	/// </summary>
	public static void LoadScene(string index, string specialScene, bool autoSave)
	{
		currentSceneIndex = int.Parse(index);
		aObj[MGS.currentSceneScreenplay, 3] = index;
		SceneManager.LoadScene(specialScene != string.Empty ? specialScene : aObj[currentSceneIndex, 2]);
		if (autoSave)
		{
			SaveGameManager.AutoSave();
		}
		if (blend)
		{
			blend.EndBlendOnScreenLoad();
		}
	}

	/// <summary>
	/// The scene row (type 0) named name, or -1.
	/// </summary>
	public static int SearchForSceneIndex(string name)
	{
		for (int i = 0; i < scriptLength; i++)
		{
			if (aObj[i, 0] == "0" && aObj[i, 1] == name)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Among the rows the scene lists in its column 3, the one named name, or -1.
	/// </summary>
	public static int SearchForObjectIndex(string name, int sceneIndex)
	{
		if (sceneIndex < 0)
		{
			return -1;
		}
		foreach (string entry in aObj[sceneIndex, 3].Split('#'))
		{
			int row;
			if (int.TryParse(entry, out row) && aObj[row, 1] == name)
			{
				return row;
			}
		}
		return -1;
	}

	public static void StoreFreshScript()
	{
		aObjReset = (string[,])aObj.Clone();
	}

	public static void LoadLocalizedTexts()
	{
		TextAsset loca = (TextAsset)Resources.Load("Screenplays/loca_" + LocalizationOptionsManager.GetAliasOfActiveContent("text"), typeof(TextAsset));
		LoadLocalizedTexts(loca.text);
	}

	/// <summary>
	/// One text per line; the line number is the text's index.
	/// </summary>
	public static void LoadLocalizedTexts(string text)
	{
		aText = text.Replace("\r", "").Split('\n');
	}

	public static void AddLog(string text)
	{
		if (keepLogFile)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(LogName));
			File.AppendAllText(LogName, text + "\n");
		}
	}
}
