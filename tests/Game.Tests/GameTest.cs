using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene, no saved files and the interpreter's queue empty.
/// </summary>
public abstract class GameTest
{
	protected readonly List<string> log = new List<string>();

	protected GameTest()
	{
		UnityHost.Reset();
		Directory.Delete(Application.persistentDataPath, true);
		PlayerPrefs.DeleteAll();
		Application.logMessageReceived += (message, stack, type) => log.Add(message);
		ScriptInterpreter.Init();
		ScriptInterpreter.functions.Clear();
		MenuButton.blocked = false;
		MenuOptionSelection.blocked = false;
		Data.menuSystem = null;
		Data.Player = null;
		Data.speakerTable.Clear();
		CameraManager.camObj.Clear();
		CameraManager.camSettings.Clear();
		CameraManager.MasterCam = null;
		CameraManager.activeCamSetting = null;
		CameraManager.state = CameraManager.CamState.Dynamic;
		CameraManager.dynamicMode = CameraManager.DynamicMode.Fix;
		CameraManager.currentFixCam = null;
		CameraManager.currentExplicitCam = null;
		foreach (Options.Option option in Options.optionTable.Values)
		{
			option.Value = 0;
			option.StateIfBool = false;
		}
		Options.setAndLoaded = false;
	}

	/// <summary>
	/// Starts the game as the example does and runs it into the main menu; built is told each
	/// scene after its objects are built, before they start.
	/// </summary>
	protected static void Boot(Action<string> built = null)
	{
		SceneManager.sceneLoaded += (scene, mode) =>
		{
			Scenes.Build(scene.name);
			built?.Invoke(scene.name);
		};
		SceneManager.LoadScene("IntroScene");
		UnityHost.Run(3f);
	}

	protected static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	/// <summary>
	/// The centre of a GUI element in screen pixels.
	/// </summary>
	protected static Vector2 Centre(string name)
	{
		Rect rect = Find(name).GetComponent<GUIElement>().GetScreenRect();
		return new Vector2(rect.x + rect.width / 2, rect.y + rect.height / 2);
	}

	protected static void Hover(string name)
	{
		Vector2 centre = Centre(name);
		UnityHost.SetMouse(centre.x, centre.y);
		UnityHost.Frame();
	}

	protected static void Click(string name)
	{
		Click(Find(name));
	}

	protected static void Click(GameObject element)
	{
		Rect rect = element.GetComponent<GUIElement>().GetScreenRect();
		UnityHost.Click(rect.x + rect.width / 2, rect.y + rect.height / 2);
	}

	protected static void Choose(string button)
	{
		Hover(button);
		Click(button);
	}

	/// <summary>
	/// New game from the main menu, into the village.
	/// </summary>
	protected static void StartNewGame()
	{
		Boot();
		Choose("5");
		UnityHost.Run(0.2f);
	}

	/// <summary>
	/// New game, then Return in the village: player and camera rig through StartInScene.
	/// </summary>
	protected static void EnterVillage()
	{
		StartNewGame();
		UnityHost.Press(KeyCode.Return);
	}

	protected static void TypeLine(string text)
	{
		UnityHost.Type(text);
		UnityHost.Frame();
		UnityHost.Press(KeyCode.Return);
	}
}
