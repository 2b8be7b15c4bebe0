/*
 * Boots the game. Start wires scene objects, cameras and inspector options into the shared static
 * Data, CameraManager and SaveGameManager state, picks the input style for the platform, and then
 * loads the screenplay. The screenplay comes from a web download in the editor when
 * Data.downloadScript is set, and otherwise from a text file on disk or from Resources. Each of
 * these paths takes the first line as the screenplay order and hands the other rows to FileLoaded.
 * FileLoaded fills the Data.aObj table and finds key rows and the start scene. It then loads that
 * scene at once, or, when debug statistics are shown, waits in Update for a key or touch before
 * LoadNextScene runs.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;


[AddComponentMenu("Main/Special Scenes/Game Initialize")]
public class GameInitialize : MonoBehaviour {
	public string specialLanguageScene;
	public GameObject SequenceHolderObj;
	public GameObject InGameMenu;
	public GameObject GameOverText;
	public GameObject AutoSaveDisplay;
	public GameObject MasterCam;
	public GameObject NormalCam;
	public GameObject         Cam3DGUI;
	public GameObject         Cam2DGUI;
	public bool debugMode = false;
	public GUIText DebugText = null;
	public GameObject GameAnalyser;
    public string screenplayName = "screenplay";
    public string scriptFile = "obj";
    public string scriptDownloadPath = string.Empty;
    public string locaDownloadPath = string.Empty;
	public bool showStatistics=false;
	public bool keepLogFile= false;
	public bool konsole= false;
	private string nameOfNextScene = string.Empty;
	private string nameOfSavedScene = string.Empty;
	/// <summary>
	/// Row index, as text, of the scene whose column 2 matches nameOfSavedScene. Empty means no
	/// saved scene was found, so play starts in the main menu.
	/// </summary>
	private string indexOfSavedScene = string.Empty;
	private	TextAsset myTextFile; 
	/// <summary>
	/// Row counts per object type number, shown in the debug statistics. The array is indexed
	/// directly by the number in column 0.
	/// </summary>
	private	int[] objectEntrys = new int[30];
	/// <summary>
	/// Display names for the 30 type slots, filled in Start from objectTypeNames or from the slot
	/// number.
	/// </summary>
	private	string[] objectNames = new string[30];
	/// <summary>
	/// Set only when statistics are shown, so that Update waits for input before moving on.
	/// </summary>
	private	bool dataLoaded = false;
	/// <summary>
	/// Row index, as text, of the scene LoadNextScene starts. It is the main-menu scene row unless
	/// a saved scene was found.
	/// </summary>
	private	string indexOfNextScene = string.Empty;
	public	string[] objectTypeNames;
	/// <summary>
	/// Screenplay rows without the header line.
	/// </summary>
	private string[] aLines = new string[0];


	/// <summary>
    /// Download screenPlay script and loca files if they will not be downloaded and predownloaded.
	/// </summary>
	void Start () 
	{
		// The FPS counter is switched off before the debug check, so GameAnalyser has to be
		// assigned even when debug mode is off.
		GameAnalyser.GetComponent<GameAnalyser>().FPSCounter.SetActive(false);
		if(!debugMode)Destroy(GameAnalyser);
		if(GameAnalyser==null)debugMode=false;
		// CameraManager.MasterCam is replaced only when a MasterCam is assigned here.
		if(MasterCam != null)
		{
			CameraManager.MasterCam = MasterCam;
		}
		CameraManager.InitializeNormalSetting(NormalCam);
		CameraManager.Gui3DCam=Cam3DGUI;
		CameraManager.Gui2DCam=Cam2DGUI;
		ScriptInterpreter.Init();
		CameraManager.CameraReal=Camera.main.gameObject;
		CameraManager.CameraReal.SetActive(false);
		QualitySettingsManager.Init();
		Data.SequenceHolder=SequenceHolderObj;
		Data.GameOverText=GameOverText;
		GameOverText.SetActive(false);
		Data.inGameMenu=InGameMenu;
		Data.inGameMenu.SetActive(false);
		
		// Slots beyond objectTypeNames are named by their index. For example, with 5 type names,
		// slot 7 is named "7".
		for(int i=0;i<objectNames.Length;i++)
		{
            if (i < objectTypeNames.Length)
            {
                objectNames[i] = objectTypeNames[i];
            }
            else
            {
                objectNames[i] = i.ToString();
            }
		}

        SaveGameManager.autoSaveDisplay = AutoSaveDisplay;

        Data.ChangeGameState(Data.GameState.Loading);

        // SetOptions must run before LoadGameScript and FileLoaded, which check Data.debugMode and
        // Data.showStatistics.
        SetOptions();


        SaveGameManager.LoadSaveGameInfos();

        // Only in the Unity editor with Data.downloadScript set is localization fetched from
        // Data.gameData.locaPath. DownloadLoca finishes that work in a coroutine after Start has
        // returned.
        if (((Application.platform == RuntimePlatform.WindowsEditor
            || Application.platform == RuntimePlatform.OSXEditor))
		                    && Data.downloadScript)
		{
			print("LOAD LOCA FROM WWW");
            locaRequest = new WWW(Data.gameData.locaPath);
			StartCoroutine(DownloadLoca());	
			                    
		}
		else
		{
			print("LOAD LOCA FROM Resources");
            // Otherwise localized texts are loaded only when LocalizationOptionsManager already
            // holds contents.
            if (LocalizationOptionsManager.contents != null)
            {
                print("really");
                Data.LoadLocalizedTexts();
            }
		}
		
		// Mobile players get touch inventory dragging and others get PC dragging. In both cases
		// the behavior is locked and the tooltip follows the mouse.
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
	    {
			Data.Inventar.GetComponent<DragDropInventory>().behavior = DragDropInventory.Behavior.Touch;
			Data.Inventar.GetComponent<DragDropInventory>().behaviorChangeable = false;

            if (Data.objectSelectionScript.interactDisplayObj.GetComponent<InteractDisplayTooltip>())
            {
                Data.objectSelectionScript.interactDisplayObj.GetComponent<InteractDisplayTooltip>().tooltipPosition = InteractDisplayTooltip.TooltipPosition.Mouse;
            }
	    }
		else
		{
			Data.Inventar.GetComponent<DragDropInventory>().behavior = DragDropInventory.Behavior.PC;
			Data.Inventar.GetComponent<DragDropInventory>().behaviorChangeable = false;
			
			if (Data.objectSelectionScript.interactDisplayObj.GetComponent<InteractDisplayTooltip>())
			{
				Data.objectSelectionScript.interactDisplayObj.GetComponent<InteractDisplayTooltip>().tooltipPosition = InteractDisplayTooltip.TooltipPosition.Mouse;
			}
		}
		
		// On mobile the interface panel stays locked.
		if (Application.platform == RuntimePlatform.Android || 
			Application.platform == RuntimePlatform.IPhonePlayer)
	    {
		 	Data.interfaceManager.panelBehavior = InterfaceManager.PanelBehavior.AlwaysLocked;
	    }
		// Runs last, after every Data reference above is set, because FileLoaded may load the next
		// scene straight away.
		LoadGameScript();
	}

	void Update ()
	{
		// dataLoaded is set only when statistics are shown, and then any key or touch moves on.
		if(dataLoaded)
		{
			if(Input.anyKey || Input.touchCount > 0)
			{
				LoadNextScene();
			}
		}
	}
	
	/// <summary>
	/// Loads the game script.
	/// </summary>
	void LoadGameScript()
	{
		if(Data.debugMode && Data.showStatistics)
		{
			DebugText.text+="Loading GameScript...\n";
			DebugText.text+="GameScriptName: "+screenplayName+"\n\n";
			DebugText.text+="ControlType: "+Options.GameControl+"\n\n";
		}
		
		// Day, month, year, hour, minute and second are joined by underscores without
		// zero-padding, so a minute of 7 appears as "_7_".
		Data.LogName = Application.dataPath + "/ErrorLogs/ErrorLog_" + 
							System.DateTime.Now.Day + "_" + 
							System.DateTime.Now.Month + "_" + 
							System.DateTime.Now.Year + "_" + 
							System.DateTime.Now.Hour + "_" + 
							System.DateTime.Now.Minute + "_" + 
							System.DateTime.Now.Second + ".txt";
		
		ArrayList lines = new ArrayList();
		
		string path = "";
		// Mobile builds read the screenplay from persistentDataPath.
		if(Application.platform == RuntimePlatform.Android || 
			Application.platform == RuntimePlatform.IPhonePlayer)
	    {
        path = Application.persistentDataPath + "/";
	    }
		else
		{
			// Cuts 5 characters from dataPath and then everything from the last '/'. For example,
			// "/x/Game_Data" becomes "/x/Game" and then "/x", followed by
			// "/Documents/ExternResources/".
			path = Application.dataPath.Substring(0, Application.dataPath.Length-5);
			path = path.Substring(0, path.LastIndexOf('/')) + "/Documents/ExternResources/";
		}
		
        print(path + screenplayName + ".txt");
               
		
		// In the editor with downloading on, DownloadFile parses the screenplay later, in a
		// coroutine.
		if(((Application.platform == RuntimePlatform.WindowsEditor
            || Application.platform == RuntimePlatform.OSXEditor))
		                    && Data.downloadScript)
        {
			string url = Data.gameData.screenplayPath;
			
			screenplayRequest = new WWW(url);
			
			StartCoroutine(DownloadFile());
		}
		else
		{
			// A screenplay file on disk takes priority over the one bundled in Resources, unless it
			// is empty.
			if (System.IO.File.Exists(path + screenplayName + ".txt") && new FileInfo(path + screenplayName + ".txt").Length > 0)
	    	{
				// Read errors are swallowed, so the lines collected so far are used; a read that
				// fails at once leaves lines.Count at 0 and the indexing below fails.
				try
				{
					string line;
					StreamReader theReader = new StreamReader(path + 
					                                          screenplayName + ".txt", 
					                                          System.Text.Encoding.Default);
					
					using (theReader)
					{
						do
						{
							line = theReader.ReadLine();
							if (line != null)
							{
								lines.Add(line);		
							}
						}
						while (line != null);
						
						theReader.Close();
					}
				}
				catch (Exception)
				{
		
		
				}
				// The first line is the order header and aLines gets the rest, so 4 lines read
				// give 3 rows.
				aLines = new string[lines.Count-1];
				for(int i=0; i< (lines.Count-1); i++)
				{
					aLines[i] = (lines[i+1] as string);
				}
	
				// The header is split at commas, and a blank entry defaults to its own position.
				// For example, "2,,0" gives the order [2,1,0].
				string[] parts = (lines[0]as string).Split(","[0]);
				Data.screenplayOrder = new int[parts.Length];
				for(int i=0; i<parts.Length; i++)
				{
          if(parts[i].Trim() != string.Empty)
          {
					Data.screenplayOrder[i] = int.Parse(parts[i]);
          }
          else
          {
            Data.screenplayOrder[i] = i;
          }
				}
		
				FileLoaded();
			}
			else
			{
				// The fallback is the bundled TextAsset, decoded as UTF-8 and split at '\n'. A
				// newline at the end of the file leaves an empty last row, which FileLoaded logs
				// in debug mode.
				myTextFile = (TextAsset)Resources.Load("Screenplays/"+screenplayName, typeof(TextAsset));
		     	
		     	string[] parts   = System.Text.Encoding.UTF8.GetString(myTextFile.bytes).Split("\n"[0]);
		     	aLines = new string[parts.Length-1];
		 		for(int i=0; i<(parts.Length-1);i++)
		     	{
		     		aLines[i] = parts[i+1];
		     	}
		     
			 	parts   = parts[0].Split(","[0]);	
				Data.screenplayOrder = new int[parts.Length];
				for(int i=0; i<parts.Length; i++)
				{
          if(parts[i].Trim() != string.Empty)
          {
            Data.screenplayOrder[i] = int.Parse(parts[i]);
          }
          else
          {
            Data.screenplayOrder[i] = i;
          }
				}
		     	
		     	FileLoaded();
			}
		}
	}
	
	void LoadFromResources()
	{
	}
	 
	/// <summary>
	/// Copies the inspector switches into the static Data flags.
	/// </summary>
	void SetOptions()
	{
		Data.debugMode = debugMode;
		Data.keepLogFile = keepLogFile;
		Data.showStatistics = showStatistics;
		Data.enableKonsole = konsole;
	}

	/// <summary>
	/// Loads the next scene.
	/// </summary>	
	void LoadNextScene()
	{
		// With no saved scene found, the state becomes MainMenu. Otherwise it becomes Normal and
		// the saved scene is resumed.
		if(indexOfSavedScene == string.Empty)
		{
			Data.ChangeOverallGameState(Data.GameState.MainMenu);
		}
		else
		{
			Data.ChangeOverallGameState(Data.GameState.Normal);
		}
		
		print(indexOfNextScene);
		
		// The special language scene is passed only on a fresh start, never when a saved scene is
		// resumed.
		if(specialLanguageScene != string.Empty && indexOfSavedScene == string.Empty)
		{
        	print("SPECIAL LANGUGAE!");
			Data.LoadScene(indexOfNextScene, specialLanguageScene, false);
		}
		else
		{
			Data.LoadScene(indexOfNextScene, string.Empty, false);
		}
		Data.gameInitialized = true;
	}

   
    /// <summary>
    /// Waits for the request, writes the raw bytes over the Resources loca file, and loads texts
    /// decoded as UTF-16 (Encoding.Unicode).
    /// </summary>
    private IEnumerator DownloadLoca()
    {
        yield return locaRequest;

        string loca = System.Text.Encoding.Unicode.GetString(locaRequest.bytes);

        string path = Application.dataPath + "/Resources/Screenplays/loca_ge.txt";

        print(path);
        System.IO.File.WriteAllBytes(path, locaRequest.bytes);

        Data.LoadLocalizedTexts(loca);
    }
    private WWW screenplayRequest;
    private WWW locaRequest;
    
    /// <summary>
    /// Parses the same way as the file branches, except that the text is decoded as UTF-16 and
    /// header entries are trimmed. The downloaded bytes are also saved over the Resources
    /// screenplay.
    /// </summary>
    private IEnumerator DownloadFile()
    {
        yield return screenplayRequest;

        string script = System.Text.Encoding.Unicode.GetString(screenplayRequest.bytes);

        string path = Application.dataPath + "/Resources/Screenplays/" + screenplayName + ".txt";

        print(path);
        System.IO.File.WriteAllBytes(path, screenplayRequest.bytes);

        string[] parts = script.Split("\n"[0]);
        aLines = new string[parts.Length - 1];
        for (int i = 0; i < (parts.Length - 1); i++)
        {
            aLines[i] = parts[i + 1];
        }

        parts = parts[0].Split(","[0]);
       
        Data.screenplayOrder = new int[parts.Length];
        for (int i = 0; i < parts.Length; i++)
        {
            if (parts[i].Trim() != string.Empty)
            {
                Data.screenplayOrder[i] = int.Parse(parts[i].Trim());
            }
            else
            {
                Data.screenplayOrder[i] = i;
            }
        }

        FileLoaded();
    }
	
	/// <summary>
	/// Each row becomes up to 16 tab-separated cells of Data.aObj, and aObjReset is allocated at
	/// the same size. For example, 200 rows give a cellCount of 3200.
	/// </summary>
	void FileLoaded()
	{
		Data.scriptLength=aLines.Length;
		Data.cellCount=(Data.scriptLength)*16;
		Data.aObj= new string[Data.scriptLength,16];	
		Data.aObjReset= new string[Data.scriptLength,16];	
	
		if(Data.debugMode && Data.showStatistics)
		{
		DebugText.text+="Lines in Script: "+Data.scriptLength.ToString();
		}
	
		// Editor mode takes the scene name from Data.SceneToLoad: the part after the last '/'
		// minus its last 6 characters. For example, "Assets/Scenes/Hall.unity" gives "Hall".
		if(Data.editorMode)
		{
			ScriptInterpreter.SwitchPlayer(Data.editorModePlayer.ToString()+")");
			Data.loadOptions = true;
			SaveGameManager.ResetActiveSaveInfo();
			Data.TM.subtitlesOn = true;
			print("EditorMode");
			nameOfSavedScene = Data.SceneToLoad;
			print(nameOfSavedScene);
			int lastPos=nameOfSavedScene.LastIndexOf("/");
			nameOfSavedScene=nameOfSavedScene.Substring(lastPos+1,(nameOfSavedScene.Length-lastPos-1-6));
		}
			
		for(int i=0; i<aLines.Length; i++)
		{
			
	    	// In debug mode an empty row is logged, but it is still split and stored like any
	    	// other row.
	    	if(Data.debugMode && aLines[i].Trim()==string.Empty)
			{
				if(Data.showStatistics)DebugText.text+="\n<color=red>Leere Zeile bei "+i.ToString()+" !</color>\n";
				Data.AddLog("Leere Zeile bei "+i.ToString()+" !");
			}
				string[] parts = aLines[i].Split("\t"[0]);
		      	for(int o=0; o<parts.Length; o++)
		      	{
		      		Data.aObj[i,o] = parts[o];
		      	}
				// Column 0 is the object type number; type 0 rows are scenes and type 2 rows are
				// variables, found here by name.
				// Rows whose column 0 is not a number are skipped.
				int rowType;
				if(Int32.TryParse(Data.aObj[i,0], out rowType))
				{
					if(int.Parse(Data.aObj[i,0])==0 && Data.aObj[i,1]=="global")
					{
					   	Data.MGS.globalScene=i;
					}
					if(int.Parse(Data.aObj[i,0])==2 && Data.aObj[i,1]=="currentPlayer")
					{
					   	Data.MGS.currentPlayerScreenplay=i;
						// The currentPlayer and currentScene variables have column 3 reset to "0"
						// before StoreFreshScript saves the table.
						Data.aObj[i,3]="0";
					}
					
					if(int.Parse(Data.aObj[i,0])==2 && Data.aObj[i,1]=="GlobalPlayerSwitch")
					{
					   	Data.MGS.globalPlayerSwitchObject=i;
					}
					
					if(int.Parse(Data.aObj[i,0])==2 && Data.aObj[i,1]=="currentScene")
					{
					   	Data.MGS.currentSceneScreenplay=i;
						Data.aObj[i,3]="0";
					}
					
					// When several scene rows match the saved name, the last one wins. The
					// main-menu match below works the same way.
					if(nameOfSavedScene!=string.Empty)
					{
						if(int.Parse(Data.aObj[i,0]) == 0 
			   			&& Data.aObj[i,2] == nameOfSavedScene)
						{
							indexOfSavedScene = i.ToString();
							Data.menuSceneIndex = indexOfSavedScene;
						}
					}
					
					if(int.Parse(Data.aObj[i,0])==0 && Data.aObj[i,2]==Data.gameData.mainMenuScene)
					{
						indexOfNextScene = i.ToString();
					}
					
					int intDummy = 0;

					// Counts each row under its type number, except type 123.
					if (Int32.TryParse(Data.aObj[i,0],out intDummy) && int.Parse(Data.aObj[i,0])!=123)
					{
			      		objectEntrys[int.Parse(Data.aObj[i,0])]++;	
			      	}
			      	
				}
		}
			// menuSceneIndex ends up as the main-menu row even when a saved scene set it above.
			// The saved scene then becomes the start scene instead.
			Data.menuSceneIndex = indexOfNextScene;
		if(indexOfSavedScene != string.Empty)
		{
			indexOfNextScene=indexOfSavedScene;
		}
		
		
		// Runs after the table is built and its variables are reset.
		Data.StoreFreshScript();
		
		// With statistics shown, the per-type counts are listed and Update waits for input.
		// Otherwise the next scene loads now.
		if(Data.debugMode && Data.showStatistics)
		{
			for(int i=0; i<objectEntrys.Length; i++)
			{
				if(objectEntrys[i]>0)
				{
					DebugText.text+="\n\nObjektTyp:<b>   "+objectNames[i]+"</b>  Anzahl:   <b>"+objectEntrys[i]+"</b>";
				}
			}
			
			DebugText.text+="\n\nHit any key to Continue...";
		
			dataLoaded=true;
		}
		else
		{
			LoadNextScene();
		}
		

	}
}
