using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

/// <summary>
/// Save slots and the autosave, as files under persistentDataPath/SaveGames: the scene row, the
/// title, the date, the tutorial book and the screenplay's state, each with a picture of the view.
/// pictures holds the slots' pictures, then the autosave's, then the new-save placeholder.
/// </summary>
public static class SaveGameManager
{
	public class SaveGameInfo
	{
		public string title;
		public string date;
		public DateTime dateReal;
	}

	public static List<SaveGameInfo> saveGames = new List<SaveGameInfo>();
	public static SaveGameInfo autoSaveGameInfos;
	public static Texture2D[] pictures = new Texture2D[0];
	public static int slotCount = 6;
	public static GameObject autoSaveDisplay;
	private static SaveGameInfo activeSaveInfo;

	public static int saveGameCount
	{
		get { return saveGames.Count; }
	}

	static string SavePath(string name)
	{
		Directory.CreateDirectory(Application.persistentDataPath + "/SaveGames");
		return Application.persistentDataPath + "/SaveGames/" + name;
	}

	static string SlotName(int index)
	{
		return "slot" + index;
	}

	public static void LoadSaveGameInfos()
	{
		saveGames.Clear();
		List<Texture2D> loaded = new List<Texture2D>();
		for (int i = 0; File.Exists(SavePath(SlotName(i) + ".sav")); i++)
		{
			saveGames.Add(ReadInfo(SlotName(i)));
			loaded.Add(ReadPicture(SlotName(i)));
		}
		autoSaveGameInfos = File.Exists(SavePath("autosave.sav")) ? ReadInfo("autosave") : null;
		loaded.Add(ReadPicture("autosave"));
		loaded.Add(new Texture2D(Screen.width / 2, Screen.height / 2));
		pictures = loaded.ToArray();
	}

	/// <summary>
	/// Takes the current scene and time as the info of slot index, or of a new slot for -1.
	/// </summary>
	public static void UpdateSaveGame(int index)
	{
		activeSaveInfo = NewInfo();
		if (index == -1)
		{
			saveGames.Add(activeSaveInfo);
		}
		else
		{
			saveGames[index] = activeSaveInfo;
		}
	}

	public static void SaveSlot(int index)
	{
		Write(SlotName(index), saveGames[index]);
	}

	public static void LoadFromSlot(int index)
	{
		Load(SlotName(index));
	}

	public static void LoadAutoSave()
	{
		Load("autosave");
	}

	/// <summary>
	/// Writes the autosave of the scene being entered while autoSaveDisplay shows.
	/// </summary>
	public static void AutoSave()
	{
		if (autoSaveDisplay)
		{
			autoSaveDisplay.SetActive(true);
		}
		autoSaveGameInfos = NewInfo();
		Write("autosave", autoSaveGameInfos);
		if (autoSaveDisplay)
		{
			autoSaveDisplay.SetActive(false);
		}
	}

	public static void ResetAutoSave()
	{
		File.Delete(SavePath("autosave.sav"));
		File.Delete(SavePath("autosave.png"));
		autoSaveGameInfos = null;
	}

	public static void ResetActiveSaveInfo()
	{
		activeSaveInfo = null;
	}

	static SaveGameInfo NewInfo()
	{
		string title = Data.aObj[Data.currentSceneIndex, 6];
		int textIndex;
		return Info(int.TryParse(title, out textIndex) ? Data.aText[textIndex] : title, DateTime.Now);
	}

	static SaveGameInfo Info(string title, DateTime dateReal)
	{
		SaveGameInfo info = new SaveGameInfo();
		info.title = title;
		info.dateReal = dateReal;
		info.date = dateReal.ToString("dd.MM.yyyy HH:mm", CultureInfo.InvariantCulture);
		return info;
	}

	/// <summary>
	/// Lines: scene row, title, date ticks, tutorial book data, then the screenplay rows with their
	/// columns tab-separated.
	/// </summary>
	static void Write(string name, SaveGameInfo info)
	{
		List<string> lines = new List<string>();
		lines.Add(Data.currentSceneIndex.ToString());
		lines.Add(info.title);
		lines.Add(info.dateReal.Ticks.ToString());
		lines.Add(Data.tutManagerOverlay ? Data.tutManagerOverlay.GetSaveData() : string.Empty);
		for (int i = 0; i < Data.scriptLength; i++)
		{
			string[] cells = new string[16];
			for (int o = 0; o < 16; o++)
			{
				cells[o] = Data.aObj[i, o];
			}
			lines.Add(string.Join("\t", cells));
		}
		File.WriteAllText(SavePath(name + ".sav"), string.Join("\n", lines));
		CameraManager.TakeScreenShot(SavePath(name + ".png"));
	}

	static SaveGameInfo ReadInfo(string name)
	{
		string[] lines = File.ReadAllText(SavePath(name + ".sav")).Split('\n');
		return Info(lines[1], new DateTime(long.Parse(lines[2])));
	}

	static Texture2D ReadPicture(string name)
	{
		Texture2D picture = new Texture2D(Screen.width / 2, Screen.height / 2);
		if (File.Exists(SavePath(name + ".png")))
		{
			picture.LoadImage(File.ReadAllBytes(SavePath(name + ".png")));
		}
		return picture;
	}

	static void Load(string name)
	{
		string[] lines = File.ReadAllText(SavePath(name + ".sav")).Split('\n');
		for (int i = 4; i < lines.Length; i++)
		{
			string[] cells = lines[i].Split('\t');
			for (int o = 0; o < cells.Length; o++)
			{
				Data.aObj[i - 4, o] = cells[o];
			}
		}
		if (Data.tutManagerOverlay)
		{
			Data.tutManagerOverlay.LoadFromSaveData(lines[3]);
		}
		Data.LoadScene(lines[0], string.Empty, false);
	}
}
