using UnityEngine;
using System.Collections;

/// <summary>
/// The player's options by name, kept in PlayerPrefs. Value options hold a number (a slider's 0..1
/// or a selection's index), Bool options a state.
/// </summary>
public static class Options
{
	public enum OptionType { Bool, Value }

	public enum ControlType { PC, Touch, Gamepad }

	public class Option
	{
		public OptionType type;
		public float Value;
		public bool StateIfBool;

		public Option(OptionType type, float value, bool stateIfBool)
		{
			this.type = type;
			Value = value;
			StateIfBool = stateIfBool;
		}
	}

	public static Hashtable optionTable = DefaultOptions();
	public static bool setAndLoaded;
	public static ControlType GameControl = ControlType.PC;
	public static bool DirectControl;
	public static float mouseSensitivity = 1;

	/// <summary>
	/// Language 0 German, 1 English; CamSystem 0 fix, 1 free; Control 0 PC, 1 touch, 2 gamepad.
	/// </summary>
	static Hashtable DefaultOptions()
	{
		Hashtable table = new Hashtable();
		table.Add("Language", new Option(OptionType.Value, 0, false));
		table.Add("Sensitivity", new Option(OptionType.Value, 0.5f, false));
		table.Add("CamSystem", new Option(OptionType.Value, 0, false));
		table.Add("Control", new Option(OptionType.Value, 0, false));
		table.Add("Subtitles", new Option(OptionType.Bool, 0, true));
		table.Add("Quality", new Option(OptionType.Value, 2, false));
		return table;
	}

	public static bool isTouchControl()
	{
		return GameControl == ControlType.Touch;
	}

	public static bool isGamepadControl()
	{
		return GameControl == ControlType.Gamepad;
	}

	public static void LoadOptions()
	{
		foreach (DictionaryEntry entry in optionTable)
		{
			Option option = entry.Value as Option;
			string key = "Option" + entry.Key;
			if (option.type == OptionType.Bool)
			{
				option.StateIfBool = PlayerPrefs.GetInt(key, option.StateIfBool ? 1 : 0) == 1;
			}
			else
			{
				option.Value = PlayerPrefs.GetFloat(key, option.Value);
			}
		}
		GameControl = (ControlType)(int)(optionTable["Control"] as Option).Value;
		setAndLoaded = true;
	}

	/// <summary>
	/// Writes every option; writeToDisk also flushes PlayerPrefs at once.
	/// </summary>
	public static void SaveOptions(bool writeToDisk)
	{
		foreach (DictionaryEntry entry in optionTable)
		{
			Option option = entry.Value as Option;
			if (option.type == OptionType.Bool)
			{
				PlayerPrefs.SetInt("Option" + entry.Key, option.StateIfBool ? 1 : 0);
			}
			else
			{
				PlayerPrefs.SetFloat("Option" + entry.Key, option.Value);
			}
		}
		if (writeToDisk)
		{
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Hands the changed options to the camera (when a cam setting is active), the rumble manager
	/// and the running mini game.
	/// </summary>
	public static void OptionsGotChanged()
	{
		ControlType control = (ControlType)(int)(optionTable["Control"] as Option).Value;
		bool controlChanged = control != GameControl;
		GameControl = control;

		if (CameraManager.activeCamSetting != null && CameraManager.ActiveCamSetting != null)
		{
			CameraManager.OptionsGotChanged();
		}
		if (controlChanged && Data.rumbleManager)
		{
			Data.rumbleManager.ControlsGotChanged();
		}
		if (Data.inputManager && Data.inputManager.miniGame)
		{
			Data.inputManager.miniGame.OptionsGotChanged();
		}
	}
}
