using UnityEngine;

/// <summary>
/// The objects of each scene the game loads (the scene files are not part of the project).
/// </summary>
public static class Scenes
{
	public static void Build(string name)
	{
		SceneBuilder scene = new SceneBuilder();
		if (name == "IntroScene")
		{
			scene.Root("Intro").AddComponent<IntroScene>().secondsToWait = 1;
		}
		else if (name == "LoadOptionsScene")
		{
			LoadOptionsScene options = scene.Root("LoadOptions").AddComponent<LoadOptionsScene>();
			options.languageSensitive = true;
			options.germanSuffix = "_ge";
			options.englishSuffix = "_en";
		}
		else if (name.StartsWith("GameInitialize"))
		{
			GameInitialize(scene);
		}
		else if (name == "MainMenu")
		{
			MainMenu(scene);
		}
		scene.Activate();
	}

	/// <summary>
	/// The global objects live on under "Global" (the main game script keeps them through every
	/// scene); the scene's own camera and the initializer go with the next scene.
	/// </summary>
	static void GameInitialize(SceneBuilder scene)
	{
		GameObject global = scene.Root("Global");
		global.AddComponent<MainGameScript>();
		global.AddComponent<InputManager>();
		global.AddComponent<ControllerRumbleManager>();

		GameObject normalCam = SceneBuilder.Child(global, "NormalCam");
		normalCam.AddComponent<Camera>();
		normalCam.tag = "MainCamera";
		GameObject gui3D = SceneBuilder.Child(global, "Cam3DGUI");
		gui3D.AddComponent<Camera>();
		GameObject gui2D = SceneBuilder.Child(global, "Cam2DGUI");
		gui2D.AddComponent<Camera>();

		GameObject selection = SceneBuilder.Child(global, "ObjectSelection");
		selection.AddComponent<ObjectSelection>().interactDisplayObj = SceneBuilder.Child(selection, "InteractDisplay");
		selection.GetComponent<ObjectSelection>().interactDisplayObj.AddComponent<InteractDisplayTooltip>();
		SceneBuilder.Child(global, "Inventory").AddComponent<DragDropInventory>();
		SceneBuilder.Child(global, "Interface").AddComponent<InterfaceManager>();
		SceneBuilder.Child(global, "ImageEffects").AddComponent<ImageEffectManager>();

		GameObject sound = SceneBuilder.Child(global, "Sound");
		SoundManager soundManager = sound.AddComponent<SoundManager>();
		soundManager.music = SceneBuilder.Child(sound, "Music").AddComponent<AudioSource>();
		soundManager.listener = SceneBuilder.Child(sound, "Listener").AddComponent<AudioListener>();

		GameObject text = SceneBuilder.Child(global, "TextManager");
		TextManager textManager = text.AddComponent<TextManager>();
		textManager.subtitle = SceneBuilder.Text(text, "Subtitle", 0.5f, 0.1f);
		textManager.speech = text.AddComponent<AudioSource>();

		GameObject sequenceHolder = SceneBuilder.Child(global, "SequenceHolder");
		ClickActionSequenceHandler sequence = sequenceHolder.AddComponent<ClickActionSequenceHandler>();
		sequence.mainScript = sequenceHolder.AddComponent<ClickAction>();
		sequence.mainScript.sequence = sequence;
		sequence.additionalDisplays = new GameObject[] { SceneBuilder.Gui(sequenceHolder, "Display", 0.5f, 0.8f, 200, 50).gameObject };
		sequence.additionalDisplays[0].SetActive(false);
		sequence.mainScript.prompts = new ClickActionButton[6];
		for (int i = 0; i < 6; i++)
		{
			GUITexture prompt = SceneBuilder.Gui(sequenceHolder, "Prompt" + (ClickAction.Inputs)i, 0.5f, 0.5f, 100, 100);
			sequence.mainScript.prompts[i] = prompt.gameObject.AddComponent<ClickActionButton>();
			sequence.mainScript.prompts[i].action = (ClickAction.Inputs)i;
			prompt.gameObject.SetActive(false);
		}

		GameObject inGameMenu = SceneBuilder.Child(global, "InGameMenu");
		MenuSystem inGameMenuSystem = inGameMenu.AddComponent<MenuSystem>();
		inGameMenuSystem.Buttons = new MenuButton[]
		{
			Button(inGameMenu, "Continue", 0, 0.5f, 0.6f).gameObject.AddComponent<MenuActionButton>().GetComponent<MenuButton>(),
			Button(inGameMenu, "BackToMainMenu", 1, 0.5f, 0.4f).gameObject.AddComponent<MenuActionButton>().GetComponent<MenuButton>(),
		};
		inGameMenuSystem.Buttons[0].GetComponent<MenuActionButton>().action = MenuActionButton.ActionType.BackToGame;
		inGameMenuSystem.Buttons[1].GetComponent<MenuActionButton>().action = MenuActionButton.ActionType.BackToMainMenu;
		inGameMenuSystem.Buttons[1].GetComponent<MenuActionButton>().requester = Requester(inGameMenu);
		SceneBuilder.Gui(inGameMenu, "InGameContinue", 0.2f, 0.2f, 200, 50).gameObject.AddComponent<InGame_Continue>();
		SceneBuilder.Gui(inGameMenu, "InGameBackToMenu", 0.8f, 0.2f, 200, 50).gameObject.AddComponent<InGame_BackToMenu>();

		GameObject speech = SceneBuilder.Child(global, "Speech");
		speech.AddComponent<LocaManagerEdit>().handler = speech.AddComponent<AssetBundleHandler>();

		GameObject dialog = SceneBuilder.Child(global, "Dialog");
		MenuSystem dialogMenu = SceneBuilder.Child(dialog, "DialogMenu").AddComponent<MenuSystem>();
		dialogMenu.isActiveOnStart = false;
		dialogMenu.Buttons = new MenuButton[] { Button(dialogMenu.gameObject, "21", 0, 0.5f, 0.3f), Button(dialogMenu.gameObject, "22", 1, 0.5f, 0.2f) };
		foreach (MenuButton choice in dialogMenu.Buttons)
		{
			MenuDialogButton dialogButton = choice.gameObject.AddComponent<MenuDialogButton>();
			dialogButton.externSelectionDisplay = SceneBuilder.Gui(choice.gameObject, "Selected", 0, 0, 310, 70).gameObject;
			dialogButton.action = choice.index == 0 ? MenuDialogButton.ActionType.DialogButton : MenuDialogButton.ActionType.DialogEndButton;
		}
		dialog.AddComponent<DialogManager>().dialogMenu = dialogMenu;

		SceneBuilder.Child(global, "Konsole").AddComponent<ScriptKonsole>();
		GameObject functions = SceneBuilder.Child(global, "ScriptFunctions");
		functions.AddComponent<SIFunctions_EasyMenu>();
		functions.AddComponent<SIFuntions_Tutorial>();

		GameObject analyser = SceneBuilder.Child(global, "GameAnalyser");
		analyser.AddComponent<GameAnalyser>().FPSCounter = SceneBuilder.Text(analyser, "FPSCounter", 0.95f, 0.95f).gameObject;

		GameObject realCam = scene.Root("Main Camera");
		realCam.tag = "MainCamera";
		realCam.AddComponent<Camera>();

		GameInitialize initialize = scene.Root("GameInitialize").AddComponent<GameInitialize>();
		initialize.specialLanguageScene = string.Empty;
		initialize.SequenceHolderObj = sequenceHolder;
		initialize.InGameMenu = inGameMenu;
		initialize.GameOverText = SceneBuilder.Text(global, "GameOverText", 0.5f, 0.5f, "Game Over").gameObject;
		initialize.AutoSaveDisplay = SceneBuilder.Gui(global, "AutoSaveDisplay", 0.9f, 0.1f, 64, 64).gameObject;
		initialize.NormalCam = normalCam;
		initialize.Cam3DGUI = gui3D;
		initialize.Cam2DGUI = gui2D;
		initialize.GameAnalyser = analyser;
		initialize.DebugText = SceneBuilder.Text(initialize.gameObject, "DebugText", 0.05f, 0.95f);
		initialize.objectTypeNames = new string[] { "Scene", "Button", "Variable", "Result", "", "Object", "", "Sequence", "", "", "", "", "Menu" };
		initialize.konsole = true;
	}

	/// <summary>
	/// A hidden requester with its confirm and cancel buttons.
	/// </summary>
	static EventMenuMain Requester(GameObject parent)
	{
		GameObject requester = SceneBuilder.Child(parent, "Requester");
		EventMenuMain eventMenu = requester.AddComponent<EventMenuMain>();
		eventMenu.buttons = new GameObject[] { SceneBuilder.Gui(requester, "RequesterYes", 0.4f, 0.5f, 150, 50).gameObject, SceneBuilder.Gui(requester, "RequesterNo", 0.6f, 0.5f, 150, 50).gameObject };
		requester.SetActive(false);
		return eventMenu;
	}

	static MenuButton Button(GameObject parent, string name, int index, float x, float y)
	{
		MenuButton button = SceneBuilder.Gui(parent, name, x, y, 300, 60).gameObject.AddComponent<MenuButton>();
		button.index = index;
		button.normal = new Texture2D(300, 60);
		button.highlight = new Texture2D(300, 60);
		return button;
	}

	static void MainMenu(SceneBuilder scene)
	{
		GameObject root = scene.Root("MainMenu");
		MenuSystem menu = root.AddComponent<MenuSystem>();
		MenuButton newGame = Button(root, "5", 0, 0.5f, 0.7f);
		newGame.gameObject.AddComponent<MenuActionButton>().action = MenuActionButton.ActionType.ScriptButton;
		MenuButton extras = Button(root, "19", 1, 0.5f, 0.6f);
		extras.gameObject.AddComponent<MenuActionButton>().action = MenuActionButton.ActionType.ScriptButton;
		newGame.GetComponent<MenuActionButton>().deactivateMainmenu = true;
		MenuButton more = Button(root, "More", 2, 0.5f, 0.5f);
		MenuButton quit = Button(root, "Quit", 3, 0.5f, 0.3f);
		quit.gameObject.AddComponent<MenuActionButton>().action = MenuActionButton.ActionType.EndGame;
		menu.Buttons = new MenuButton[] { newGame, extras, more, quit };
		GameObject moreApps = MoreGames(scene);
		MenuSwitchButton toMore = more.gameObject.AddComponent<MenuSwitchButton>();
		toMore.MenuToSwitch = MoreMenu(scene, menu, moreApps);
		toMore.moreGamesBtn = moreApps;
		EasyMenu(scene);
	}

	/// <summary>
	/// A submenu: two comparison buttons, a web link and a back button (also Escape).
	/// </summary>
	static GameObject MoreMenu(SceneBuilder scene, MenuSystem mainMenu, GameObject moreApps)
	{
		GameObject root = scene.Root("MoreMenu");
		MenuSystem menu = root.AddComponent<MenuSystem>();
		menu.isActiveOnStart = false;
		menu.abortMenu = mainMenu;
		GameObject comparison = SceneBuilder.Child(root, "Comparison");
		ComponentComparison compare = comparison.AddComponent<ComponentComparison>();
		compare.components = new GameObject[] { SceneBuilder.Child(comparison, "ComponentA"), SceneBuilder.Child(comparison, "ComponentB") };
		menu.Buttons = new MenuButton[3];
		for (int i = 0; i < 2; i++)
		{
			menu.Buttons[i] = Button(root, "Compare" + (char)('A' + i), i, 0.5f, 0.7f - i * 0.1f);
			ComparisonMenuButton compareButton = menu.Buttons[i].gameObject.AddComponent<ComparisonMenuButton>();
			compareButton.componentIndex = i;
			compareButton.headScript = compare;
		}
		menu.Buttons[2] = Button(root, "Website", 2, 0.5f, 0.5f);
		menu.Buttons[2].gameObject.AddComponent<URLButton>().url = "https://localhost/more";
		menu.abortButton = Button(root, "MoreBack", 3, 0.5f, 0.3f);
		menu.abortButton.gameObject.AddComponent<MenuBackButton>().moreGamesBtn = moreApps;
		return root;
	}

	/// <summary>
	/// The more-games button opens a page (blocking the menu) with a close and a store button.
	/// </summary>
	static GameObject MoreGames(SceneBuilder scene)
	{
		GameObject root = scene.Root("MoreGames");
		GameObject canvas = SceneBuilder.Child(root, "MoreGamesCanvas");
		GameObject open = UIButton(root, "MoreApps", 1700, 100);
		open.AddComponent<MoreAppsBtn>();
		MoreGamesButtons opener = open.AddComponent<MoreGamesButtons>();
		opener.canvas = canvas;
		opener._action = MoreGamesButtons.NewAction.Open;
		open.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(opener.Action);
		open.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(opener.Open);
		MoreGamesButtons closer = UIButton(canvas, "MoreGamesClose", 1700, 900).AddComponent<MoreGamesButtons>();
		closer.canvas = canvas;
		closer._action = MoreGamesButtons.NewAction.Close;
		closer.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(closer.Action);
		closer.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(closer.Close);
		MoreGamesButtons store = UIButton(canvas, "MoreGamesStore", 960, 540).AddComponent<MoreGamesButtons>();
		store._action = MoreGamesButtons.NewAction.URL;
		store.id = "123456";
		store.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(store.Action);
		return open;
	}

	static GameObject UIButton(GameObject parent, string name, float x, float y)
	{
		GameObject button = SceneBuilder.Child(parent, name, x, y);
		button.AddComponent<RectTransform>().sizeDelta = new Vector2(200, 80);
		button.AddComponent<UnityEngine.UI.Button>();
		return button;
	}

	/// <summary>
	/// The cascading menu setMenu() fills; its button prefab waits off screen.
	/// </summary>
	static void EasyMenu(SceneBuilder scene)
	{
		GameObject root = scene.Root("EasyMenu");
		EasyMenu_Menu menu = root.AddComponent<EasyMenu_Menu>();
		menu.menuOrigin = new Vector3(0.05f, 0.95f, 0);
		menu.buttonPrefab = SceneBuilder.Gui(root, "EasyMenuButton", 100, 0, 0, 0).gameObject;
		menu.buttonPrefab.AddComponent<EasyMenu_ScriptButton>().text = SceneBuilder.Text(menu.buttonPrefab, "Label", 0, 0);
		menu.levels = new EasyMenu_Menu.MenuLevel[3];
		for (int i = 0; i < menu.levels.Length; i++)
		{
			menu.levels[i] = new EasyMenu_Menu.MenuLevel();
			menu.levels[i].buttons = new EasyMenu_Menu.Button[0];
			menu.levels[i].buttonTextureNormal = new Texture2D(1, 1);
			menu.levels[i].buttonTextureHighlight = new Texture2D(1, 1);
			menu.levels[i].buttonTextureInactive = new Texture2D(1, 1);
		}
	}
}
