/*
 * Builds the game objects and components of each loaded scene in code, chosen by the scene name
 * passed to Build. Build makes one SceneBuilder, hands it to the helper for that name and then
 * calls Activate on it. The helpers make root objects through scene.Root and hang children under
 * them through SceneBuilder.Child, Gui and Text. They wire components together by assigning
 * fields, so every object has to exist before it is handed to another component. The small helpers
 * Button, Requester, UIButton, Selection and SaveMenu serve the in-game menus and the main menu
 * alike. The class keeps no state, so each call to Build starts from a new builder.
 */
using UnityEngine;

/// <summary>
/// The objects of each scene the game loads (the scene files are not part of the project).
/// </summary>
public static class Scenes
{
	public static void Build(string name)
	{
		// A new builder on every call, so nothing from an earlier scene's build is reused.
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
			// This is the only name matched by prefix, so every scene name that begins with
			// GameInitialize gets the same global setup.
			GameInitialize(scene);
		}
		else if (name == "MainMenu")
		{
			MainMenu(scene);
		}
		else if (name == "Village")
		{
			Village(scene);
		}
		// Every call reaches this line, including a name that no branch matches; in that case
		// nothing was added through the builder.
		scene.Activate();
	}

	/// <summary>
	/// The global objects live on under "Global" (the main game script keeps them through every
	/// scene); the scene's own camera and the initializer go with the next scene.
	/// </summary>
	static void GameInitialize(SceneBuilder scene)
	{
		// Two objects in this scene carry the MainCamera tag: this root camera and NormalCam under
		// Global.
		GameObject realCam = scene.Root("Main Camera");
		realCam.tag = "MainCamera";
		realCam.AddComponent<Camera>();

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
		// AddComponent returns the new ObjectSelection, so the next line finds that same component
		// through GetComponent and puts the tooltip on its display object.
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
		// The speech AudioSource sits on the TextManager's own object, while the subtitle text is
		// a child of it.
		textManager.speech = text.AddComponent<AudioSource>();

		GameObject sequenceHolder = SceneBuilder.Child(global, "SequenceHolder");
		ClickActionSequenceHandler sequence = sequenceHolder.AddComponent<ClickActionSequenceHandler>();
		// ClickAction and its handler point at each other: mainScript is set on the handler and
		// sequence is set back on the ClickAction, and both live on SequenceHolder.
		sequence.mainScript = sequenceHolder.AddComponent<ClickAction>();
		sequence.mainScript.sequence = sequence;
		sequence.additionalDisplays = new GameObject[] { SceneBuilder.Gui(sequenceHolder, "Display", 0.5f, 0.8f, 200, 50).gameObject };
		// The extra display is made first and then hidden, so it starts inactive.
		sequence.additionalDisplays[0].SetActive(false);
		sequence.mainScript.prompts = new ClickActionButton[6];
		// There are six prompts, one for each ClickAction.Inputs value from 0 to 5. Each name
		// comes from the enum's ToString, so a value the enum doesn't define falls back to its
		// number: if Inputs had only five members, the last prompt would be named "Prompt5".
		for (int i = 0; i < 6; i++)
		{
			GUITexture prompt = SceneBuilder.Gui(sequenceHolder, "Prompt" + (ClickAction.Inputs)i, 0.5f, 0.5f, 100, 100);
			sequence.mainScript.prompts[i] = prompt.gameObject.AddComponent<ClickActionButton>();
			sequence.mainScript.prompts[i].action = (ClickAction.Inputs)i;
			prompt.gameObject.SetActive(false);
		}

		GameObject inGameMenu = SceneBuilder.Child(global, "InGameMenu");
		MenuSystem inGameMenuSystem = inGameMenu.AddComponent<MenuSystem>();
		// At first the array holds only the two action buttons, at indices 0 and 1, so the lines
		// below can reach them by position. Each element adds its MenuActionButton and then goes
		// back through GetComponent to the MenuButton that Button made on the same object.
		inGameMenuSystem.Buttons = new MenuButton[]
		{
			Button(inGameMenu, "Continue", 0, 0.5f, 0.6f).gameObject.AddComponent<MenuActionButton>().GetComponent<MenuButton>(),
			Button(inGameMenu, "BackToMainMenu", 1, 0.5f, 0.4f).gameObject.AddComponent<MenuActionButton>().GetComponent<MenuButton>(),
		};
		inGameMenuSystem.Buttons[0].GetComponent<MenuActionButton>().action = MenuActionButton.ActionType.BackToGame;
		inGameMenuSystem.Buttons[1].GetComponent<MenuActionButton>().action = MenuActionButton.ActionType.BackToMainMenu;
		// Only BackToMainMenu gets a requester, and that requester is built hidden under the
		// in-game menu.
		inGameMenuSystem.Buttons[1].GetComponent<MenuActionButton>().requester = Requester(inGameMenu, "Requester");
		// Save gets index 2 but sits on screen at y 0.5, between Continue at 0.6 and
		// BackToMainMenu at 0.4.
		MenuSwitchButton toSave = Button(inGameMenu, "Save", 2, 0.5f, 0.5f).gameObject.AddComponent<MenuSwitchButton>();
		toSave.infoForNextMenu = true;
		// The save menu is built under Global rather than under InGameMenu, and it receives the
		// in-game menu as the menu to go back to.
		toSave.MenuToSwitch = SaveMenu(global, "SaveMenu", inGameMenuSystem);
		// The array is replaced by a new three-element one that keeps the first two entries, so
		// the order is Continue, BackToMainMenu, Save, matching indices 0, 1 and 2.
		inGameMenuSystem.Buttons = new MenuButton[] { inGameMenuSystem.Buttons[0], inGameMenuSystem.Buttons[1], toSave.GetComponent<MenuButton>() };
		Tutorial(global);
		GameObject cursor = SceneBuilder.Gui(global, "Cursor", 0, 0, 32, 32, 9).gameObject;
		cursor.layer = 2;
		cursor.AddComponent<MouseCursor>();
		GameObject blend = SceneBuilder.Child(global, "Blend");
		Blending blending = blend.AddComponent<Blending>();
		blending.plane = SceneBuilder.Gui(blend, "BlendPlane", 0.5f, 0.5f, 0, 0, 5).gameObject;
		blending.text = SceneBuilder.Text(blend, "BlendText", 0.5f, 0.5f).gameObject;
		// These two buttons hang under InGameMenu but are not in its Buttons array; each one
		// carries its own component instead.
		SceneBuilder.Gui(inGameMenu, "InGameContinue", 0.2f, 0.2f, 200, 50).gameObject.AddComponent<InGame_Continue>();
		SceneBuilder.Gui(inGameMenu, "InGameBackToMenu", 0.8f, 0.2f, 200, 50).gameObject.AddComponent<InGame_BackToMenu>();

		GameObject speech = SceneBuilder.Child(global, "Speech");
		// LocaManagerEdit gets as its handler the AssetBundleHandler on the same Speech object.
		speech.AddComponent<LocaManagerEdit>().handler = speech.AddComponent<AssetBundleHandler>();

		GameObject dialog = SceneBuilder.Child(global, "Dialog");
		MenuSystem dialogMenu = SceneBuilder.Child(dialog, "DialogMenu").AddComponent<MenuSystem>();
		// The dialog menu starts inactive, and DialogManager reaches it only through dialogMenu.
		dialogMenu.isActiveOnStart = false;
		dialogMenu.Buttons = new MenuButton[] { Button(dialogMenu.gameObject, "21", 0, 0.5f, 0.3f), Button(dialogMenu.gameObject, "22", 1, 0.5f, 0.2f) };
		foreach (MenuButton choice in dialogMenu.Buttons)
		{
			MenuDialogButton dialogButton = choice.gameObject.AddComponent<MenuDialogButton>();
			dialogButton.externSelectionDisplay = SceneBuilder.Gui(choice.gameObject, "Selected", 0, 0, 310, 70).gameObject;
			// The action is picked by index: choice 0 ("21") gets DialogButton and choice 1 ("22")
			// gets DialogEndButton. Any further button would also get DialogEndButton.
			dialogButton.action = choice.index == 0 ? MenuDialogButton.ActionType.DialogButton : MenuDialogButton.ActionType.DialogEndButton;
		}
		dialog.AddComponent<DialogManager>().dialogMenu = dialogMenu;

		SceneBuilder.Child(global, "Konsole").AddComponent<ScriptKonsole>();
		GameObject functions = SceneBuilder.Child(global, "ScriptFunctions");
		functions.AddComponent<SIFunctions_EasyMenu>();
		functions.AddComponent<SIFunctions_Tutorial>();

		GameObject analyser = SceneBuilder.Child(global, "GameAnalyser");
		analyser.AddComponent<GameAnalyser>().FPSCounter = SceneBuilder.Text(analyser, "FPSCounter", 0.95f, 0.95f).gameObject;

		// The initializer is its own root, outside Global. It is made last because it takes
		// handles to the objects built above.
		GameInitialize initialize = scene.Root("GameInitialize").AddComponent<GameInitialize>();
		initialize.specialLanguageScene = string.Empty;
		initialize.SequenceHolderObj = sequenceHolder;
		initialize.InGameMenu = inGameMenu;
		// GameOverText and AutoSaveDisplay hang under Global, yet only the initializer is given
		// them.
		initialize.GameOverText = SceneBuilder.Text(global, "GameOverText", 0.5f, 0.5f, "Game Over").gameObject;
		initialize.AutoSaveDisplay = SceneBuilder.Gui(global, "AutoSaveDisplay", 0.9f, 0.1f, 64, 64).gameObject;
		initialize.NormalCam = normalCam;
		initialize.Cam3DGUI = gui3D;
		initialize.Cam2DGUI = gui2D;
		initialize.GameAnalyser = analyser;
		// DebugText is the only object here that is hung under the initializer's own object.
		initialize.DebugText = SceneBuilder.Text(initialize.gameObject, "DebugText", 0.05f, 0.95f);
		// Thirteen names looked up by position: the entries at 4, 6 and 8 to 11 are empty, and
		// index 12 is Menu.
		initialize.objectTypeNames = new string[] { "Scene", "Button", "Variable", "Result", "", "Object", "", "Sequence", "", "", "", "", "Menu" };
		initialize.konsole = true;
	}

	/// <summary>
	/// A hidden requester with its confirm and cancel buttons.
	/// </summary>
	static EventMenuMain Requester(GameObject parent, string name)
	{
		GameObject requester = SceneBuilder.Child(parent, name);
		EventMenuMain eventMenu = requester.AddComponent<EventMenuMain>();
		// buttons[0] is the Yes button at x 0.4 and buttons[1] is the No button at x 0.6, both
		// named after the requester.
		eventMenu.buttons = new GameObject[] { SceneBuilder.Gui(requester, name + "Yes", 0.4f, 0.5f, 150, 50, 1).gameObject, SceneBuilder.Gui(requester, name + "No", 0.6f, 0.5f, 150, 50, 1).gameObject };
		// The requester is deactivated after its buttons are made, so the buttons start hidden
		// along with it.
		requester.SetActive(false);
		return eventMenu;
	}

	/// <summary>
	/// The first game scene: Return spawns the player and the camera rig (StartInScene).
	/// </summary>
	static void Village(SceneBuilder scene)
	{
		// The prefab holder is made with new GameObject instead of through the builder, and it is
		// deactivated at once, so Hero and MasterCam under it start inactive in the hierarchy.
		GameObject prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		StartInScene start = scene.Root("Village").AddComponent<StartInScene>();
		start.playableCharacterPrefab = Hero(prefabs);
		start.masterCamPrefab = MasterCamRig(prefabs);
		GameObject doorCam = scene.Root("DoorCam");
		doorCam.tag = "CamHandler";
		doorCam.transform.position = new Vector3(5, 2, -5);
		// DoorCam gets a DoorPan clip that is 2 seconds long.
		doorCam.AddComponent<Animation>().AddClip(new AnimationClip { length = 2 }, "DoorPan");

		GameObject zoomCamera = scene.Root("ZoomCamera");
		// The camera is added disabled, and the same component is handed to ScrollCamera_ZoomInput
		// through GetComponent.
		zoomCamera.AddComponent<Camera>().enabled = false;
		zoomCamera.AddComponent<ScrollCamera>();
		ScrollCamera_ZoomInput zoom = zoomCamera.AddComponent<ScrollCamera_ZoomInput>();
		zoom.cam = zoomCamera.GetComponent<Camera>();
		zoom.start = KeyCode.Z;
		zoom.start2 = KeyCode.X;
		zoom.start3 = KeyCode.C;
		scene.Root("testobject").transform.position = new Vector3(0, 0, 10);
		scene.Root("Start").transform.position = new Vector3(3, 0, 3);
		GameObject climbStart = scene.Root("ClimbStart");
		climbStart.tag = "CCBraceDown";
		// AddComponent returns the collider, and its transform is the object's own, so this places
		// ClimbStart itself at (-30, 0, 0), 10 units below ClimbTop.
		climbStart.AddComponent<BoxCollider>().transform.position = new Vector3(-30, 0, 0);
		scene.Root("ClimbTop").AddComponent<BoxCollider>().transform.position = new Vector3(-30, 10, 0);
		SlideGame(scene);
	}

	/// <summary>
	/// The slide game of row 24 (started by row 25, FerryStart): the ferry slides from the rock
	/// towards the target.
	/// </summary>
	static void SlideGame(SceneBuilder scene)
	{
		SlideGameMain game = scene.Root("Ferry").AddComponent<SlideGameMain>();
		game.player = SceneBuilder.Child(game.gameObject, "Passenger");
		game.arrowForward = SceneBuilder.Child(game.gameObject, "ArrowForward");
		game.arrowBack = SceneBuilder.Child(game.gameObject, "ArrowBack");
		game.arrowLeft = SceneBuilder.Child(game.gameObject, "ArrowLeft");
		game.arrowRight = SceneBuilder.Child(game.gameObject, "ArrowRight");
		game.transform.position = new Vector3(50, 0, 0);
		// The object named "24" carries the interface, which points back to the game on Ferry.
		scene.Root("24").AddComponent<SlideGameInterface>().game = game;
		BoxCollider target = scene.Root("Target").AddComponent<BoxCollider>();
		// Target sits 10 units past the ferry in z, at (50, 0, 10), with a 3 by 3 by 1 box. Rock
		// lies 5 units off in -x, at (45, 0, 0).
		target.transform.position = new Vector3(50, 0, 10);
		target.size = new Vector3(3, 3, 1);
		scene.Root("Rock").AddComponent<BoxCollider>().transform.position = new Vector3(45, 0, 0);
	}

	static GameObject Hero(GameObject prefabs)
	{
		GameObject hero = SceneBuilder.Child(prefabs, "Hero");
		hero.AddComponent<Animator>();
		hero.AddComponent<CharacterBehavior_v2>();
		// AddComponent returns the collider so its center can be set, and GetComponent finds the
		// same collider for the size. A 1 by 2 by 1 box centred at y 1 spans y 0 to 2.
		hero.AddComponent<BoxCollider>().center = new Vector3(0, 1, 0);
		hero.GetComponent<BoxCollider>().size = new Vector3(1, 2, 1);
		hero.layer = 9;
		CharacterSetup setup = hero.AddComponent<CharacterSetup>();
		setup.speakerName = "Hero";
		setup.components = new CharacterSetup.CharacterComponent[0];
		setup.HeadBone = SceneBuilder.Child(hero, "Head", 0, 1.7f, 0);
		// This needs the CharacterBehavior_v2 added above; if this line ran first, GetComponent
		// would find nothing.
		hero.AddComponent<InteractionBehavior>().cBehav = hero.GetComponent<CharacterBehavior_v2>();
		hero.AddComponent<Animation>().AddClip(new AnimationClip { length = 1 }, "Int_PushButton");
		ClimbHandler climb = hero.AddComponent<ClimbHandler>();
		// The climb handler starts disabled with no jump sounds, and its reach object is also
		// deactivated once it is set up.
		climb.enabled = false;
		climb.jumpSounds = new AudioClip[0];
		climb.ClimpComponentCollider = SceneBuilder.Child(hero, "ClimbReach", 0, 1, 0);
		// The reach object carries a 200-unit trigger box placed one unit above the hero's origin,
		// and it points back to the hero through characterObject.
		climb.ClimpComponentCollider.AddComponent<BoxCollider>().size = new Vector3(200, 200, 200);
		climb.ClimpComponentCollider.GetComponent<BoxCollider>().isTrigger = true;
		climb.ClimpComponentCollider.AddComponent<ClimbCollider>().characterObject = hero;
		climb.ClimpComponentCollider.SetActive(false);
		return hero;
	}

	/// <summary>
	/// The orbit rig: pivot, rotation, strafer, scroller, adjuster and the camera.
	/// </summary>
	static GameObject MasterCamRig(GameObject prefabs)
	{
		GameObject rig = SceneBuilder.Child(prefabs, "MasterCam");
		A3MasterCam masterCam = rig.AddComponent<A3MasterCam>();
		rig.AddComponent<A3MCScroll>();
		masterCam.locationAdjustment = SceneBuilder.Child(rig, "LocationAdjustment");
		// lookAt is the very same object as locationAdjustment. Each object after it is made as a
		// child of the one before, which ends in the camera.
		masterCam.lookAt = masterCam.locationAdjustment;
		masterCam.rotationObject = SceneBuilder.Child(masterCam.locationAdjustment, "Rotation");
		masterCam.straferObject = SceneBuilder.Child(masterCam.rotationObject, "Strafer");
		masterCam.scroller = SceneBuilder.Child(masterCam.straferObject, "Scroller");
		masterCam.adjuster = SceneBuilder.Child(masterCam.scroller, "Adjuster");
		masterCam.cam = SceneBuilder.Child(masterCam.adjuster, "RigCamera");
		masterCam.cam.AddComponent<Camera>();
		// The rig camera is also tagged MainCamera, like the cameras made in GameInitialize.
		masterCam.cam.tag = "MainCamera";
		masterCam.collisionLayerMask = 1;
		return rig;
	}

	/// <summary>
	/// The slot menu for saving (in game) or loading (main menu): six slots and the autosave
	/// entry, laid out by screen fractions, with the picture and date of the selected slot.
	/// </summary>
	static GameObject SaveMenu(GameObject parent, string name, MenuSystem abortMenu)
	{
		GameObject root = SceneBuilder.Child(parent, name);
		SaveMenuScript menu = root.AddComponent<SaveMenuScript>();
		menu.isActiveOnStart = false;
		menu.abortMenu = abortMenu;
		// There is one button per save slot plus one more; the last index, slotCount, is the
		// autosave entry.
		menu.Buttons = new MenuButton[SaveGameManager.slotCount + 1];
		EventMenuMain requester = Requester(root, name + "Requester");
		for (int i = 0; i < menu.Buttons.Length; i++)
		{
			GameObject slot = SceneBuilder.Gui(root, name + "Slot" + i, 0, 0, 0, 0).gameObject;
			// Each row sits 0.1 lower than the one before, starting at 0.85: slot 0 is at 0.85 and
			// slot 3 at 0.55. Every row is 0.3 wide and 0.07 high.
			slot.AddComponent<GUI_SaP_ObjRelative>().screenFraction = new Rect(0.1f, 0.85f - i * 0.1f, 0.3f, 0.07f);
			MenuButton button = slot.AddComponent<MenuButton>();
			button.index = i;
			// normal and highlight share a single 1 by 1 texture.
			button.normal = button.highlight = new Texture2D(1, 1);
			MenuSaveLoadButton action = slot.AddComponent<MenuSaveLoadButton>();
			// Every slot, the autosave one included, starts with AutoLoad, and all of them share
			// one requester for saving and loading.
			action.action = MenuSaveLoadButton.ActionType.AutoLoad;
			action.saveRequester = requester;
			action.loadRequester = requester;
			menu.Buttons[i] = button;
		}
		menu.autoSaveButton = menu.Buttons[SaveGameManager.slotCount].gameObject;
		menu.buttonTextPrefab = SceneBuilder.Text(root, name + "SlotText", 0, 0);
		menu.buttonTextPrefab.gameObject.AddComponent<GUI_SaP_Text>();
		// The autosave entry reuses the slots' text prefab and adds a header of its own.
		menu.autoSaveButtonTextPrefab = menu.buttonTextPrefab;
		menu.autoSaveButtonTextHeaderPrefab = SceneBuilder.Text(root, name + "AutoSaveHeader", 0.1f, 0.3f, "Autosave");
		menu.autoSaveButtonTextHeaderPrefab.gameObject.AddComponent<GUI_SaP_Text>();
		// The title shows the menu's name, for example "SaveMenu" in game or "LoadMenu" from the
		// main menu.
		menu.title = SceneBuilder.Text(root, name + "Title", 0.5f, 0.95f, name);
		menu.subtitle = SceneBuilder.Text(root, name + "Date", 0.7f, 0.3f);
		menu.subtitle.gameObject.AddComponent<GUI_SaP_Text>();
		menu.picture = SceneBuilder.Gui(root, name + "Picture", 0.7f, 0.6f, 480, 270).gameObject;
		// Back gets index slotCount + 1, one past the autosave entry, but it is kept in
		// abortButton rather than in Buttons.
		menu.abortButton = Button(root, name + "Back", SaveGameManager.slotCount + 1, 0.7f, 0.1f);
		menu.abortButton.gameObject.AddComponent<MenuBackButton>();
		return root;
	}

	/// <summary>
	/// The tutorial book overlay: a page plane with its text and picture, a label per book, and
	/// buttons to turn pages, switch books and close.
	/// </summary>
	static void Tutorial(GameObject global)
	{
		GameObject root = SceneBuilder.Child(global, "Tutorial");
		TutorialManagerOverlay tutorial = root.AddComponent<TutorialManagerOverlay>();
		tutorial.overlay = SceneBuilder.Child(root, "TutorialOverlay");
		tutorial.swipePlane = SceneBuilder.Gui(tutorial.overlay, "SwipePlane", 0, 0, 0, 0);
		tutorial.swipePlane.gameObject.AddComponent<GUI_ScaleAndPosition>().screenFraction = new Rect(0.2f, 0.2f, 0.3f, 0.6f);
		tutorial.text = SceneBuilder.Text(tutorial.overlay, "TutorialText", 0.22f, 0.78f);
		tutorial.text.gameObject.AddComponent<ScaleGUIText>();
		tutorial.picture = SceneBuilder.Gui(tutorial.overlay, "TutorialPicture", 0.65f, 0.5f, 200, 200, 1).gameObject;
		tutorial.labels = new GameObject[] { SceneBuilder.Gui(tutorial.overlay, "BookLabel0", 0.25f, 0.85f, 100, 40, 1).gameObject, SceneBuilder.Gui(tutorial.overlay, "BookLabel1", 0.35f, 0.85f, 100, 40, 1).gameObject };
		// Positions in this array are cast to TutorialManagerButton.Action values. The empty entry
		// skips value 3, so TutorialBook1 still gets value 4.
		string[] buttons = { "TutorialLeft", "TutorialRight", "TutorialClose", "", "TutorialBook1" };
		for (int i = 0; i < buttons.Length; i++)
		{
			if (buttons[i] == string.Empty)
			{
				continue;
			}
			// x grows by 0.1 for each position, gaps included: TutorialLeft is at 0.3,
			// TutorialClose at 0.5 and TutorialBook1 at 0.7.
			TutorialManagerButton button = SceneBuilder.Gui(tutorial.overlay, buttons[i], 0.3f + i * 0.1f, 0.15f, 80, 40, 1).gameObject.AddComponent<TutorialManagerButton>();
			button.action = (TutorialManagerButton.Action)i;
			button.script = tutorial;
			// Every button is given book 1, the book button included.
			button.book = 1;
		}
	}

	static MenuButton Button(GameObject parent, string name, int index, float x, float y)
	{
		// Every menu button is 300 by 60 with fresh normal and highlight textures of the same
		// size. The index is what the code here uses to tell buttons apart, for example the dialog
		// choices.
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
		// Indices follow the order of creation, not the screen: Quit (3) at y 0.3 is below Options
		// (4) at y 0.4, and Load (5) is lowest at 0.2.
		MenuButton newGame = Button(root, "5", 0, 0.5f, 0.7f);
		newGame.gameObject.AddComponent<MenuActionButton>().action = MenuActionButton.ActionType.ScriptButton;
		MenuButton extras = Button(root, "19", 1, 0.5f, 0.6f);
		extras.gameObject.AddComponent<MenuActionButton>().action = MenuActionButton.ActionType.ScriptButton;
		// Only the new-game button also deactivates the main menu.
		newGame.GetComponent<MenuActionButton>().deactivateMainmenu = true;
		MenuButton more = Button(root, "More", 2, 0.5f, 0.5f);
		MenuButton quit = Button(root, "Quit", 3, 0.5f, 0.3f);
		quit.gameObject.AddComponent<MenuActionButton>().action = MenuActionButton.ActionType.EndGame;
		MenuButton options = Button(root, "Options", 4, 0.5f, 0.4f);
		menu.Buttons = new MenuButton[] { newGame, extras, more, quit, options };
		// MoreGames is built first because both the More switch and the More submenu's back button
		// take the opener it returns.
		GameObject moreApps = MoreGames(scene);
		MenuSwitchButton toMore = more.gameObject.AddComponent<MenuSwitchButton>();
		toMore.MenuToSwitch = MoreMenu(scene, menu, moreApps);
		toMore.moreGamesBtn = moreApps;
		options.gameObject.AddComponent<MenuSwitchButton>().MenuToSwitch = OptionsMenu(scene, menu);
		// Downloads receives the main menu root, which it stores in LoadAssets.MAINMENU.
		Downloads(scene, root);
		MenuButton load = Button(root, "Load", 5, 0.5f, 0.2f);
		// The load menu hangs under its own LoadMenuRoot and returns to the main menu. It uses the
		// same SaveMenu layout as the in-game save menu.
		load.gameObject.AddComponent<MenuSwitchButton>().MenuToSwitch = SaveMenu(scene.Root("LoadMenuRoot"), "LoadMenu", menu);
		// The array is rebuilt after Load exists, so Load is included at index 5.
		menu.Buttons = new MenuButton[] { newGame, extras, more, quit, options, load };
		EasyMenu(scene);
	}

	/// <summary>
	/// The language download: a button asks, the alert's OK (response "0") starts it; an overlay
	/// shows the file and the progress with a cancel button. The version shows in a corner.
	/// </summary>
	static void Downloads(SceneBuilder scene, GameObject mainMenu)
	{
		GameObject root = scene.Root("Downloads");
		DownloadManager download = root.AddComponent<DownloadManager>();
		download.blackPlane = SceneBuilder.Child(root, "DownloadPlane");
		download.header = SceneBuilder.Child(download.blackPlane, "DownloadHeader");
		download.text = SceneBuilder.Child(download.blackPlane, "DownloadProgress").AddComponent<UnityEngine.UI.Text>();
		download.text02 = SceneBuilder.Child(download.blackPlane, "DownloadFile").AddComponent<UnityEngine.UI.Text>();
		download.cancelButton = UIButton(download.blackPlane, "DownloadCancel", 960, 200);
		// A click on cancel goes straight to DownloadManager.CancelDownload.
		download.cancelButton.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(download.CancelDownload);
		download.cancelButtonText = download.cancelButton.AddComponent<UnityEngine.UI.Text>();
		// Both arrays hold four entries in the same order, so one index picks the matching text in
		// either language.
		download.germanTexts = new[] { "Download abgebrochen", "Download erfolgreich", "Keine Internetverbindung", "Abbrechen" };
		download.englishTexts = new[] { "Download cancelled", "Download successful", "No internet connection", "Cancel" };
		LoadAssets assets = root.AddComponent<LoadAssets>();
		assets.dlm = download;
		assets.url = "http://localhost:8080/";
		assets.files = new[] { "hero.bundle" };
		assets.MAINMENU = mainMenu;
		// The lambdas capture assets, so clicks reach this particular LoadAssets instance.
		UIButton(root, "DownloadEnglish", 200, 100).GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => assets.AlertBeforeDownload(false, "en"));
		UIButton(root, "AlertOk", 200, 200).GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => assets.AlertResponse("0"));
		SceneBuilder.Text(root, "Version", 0.9f, 0.05f).gameObject.AddComponent<VersionNumber>();
	}

	/// <summary>
	/// The options: a Sensitivity slider, a Subtitles checkbox, Language, control and camera
	/// selections, and a back button (also Escape).
	/// </summary>
	static GameObject OptionsMenu(SceneBuilder scene, MenuSystem mainMenu)
	{
		GameObject root = scene.Root("OptionsMenu");
		MenuOptionsSystem menu = root.AddComponent<MenuOptionsSystem>();
		menu.isActiveOnStart = false;
		menu.abortMenu = mainMenu;
		menu.furtherDelay = 10;

		MenuButton sensitivity = Button(root, "Sensitivity", 0, 0.15f, 0.8f);
		MenuOptionBar bar = sensitivity.gameObject.AddComponent<MenuOptionBar>();
		bar.valueName = "Sensitivity";
		bar.start = SceneBuilder.Child(root, "BarStart", 0.3f, 0.8f);
		bar.end = SceneBuilder.Child(root, "BarEnd", 0.7f, 0.8f);
		// The bar width is 40% of the screen width at the time of building, the same span as
		// BarStart 0.3 to BarEnd 0.7. At 1920 pixels wide that gives 768.
		bar.bar = SceneBuilder.Gui(root, "Bar", 0.5f, 0.8f, 0.4f * Screen.width, 40).gameObject;
		// The knob starts at x 0.3, where BarStart is.
		bar.knob = SceneBuilder.Gui(root, "Knob", 0.3f, 0.8f, 20, 40).gameObject;
		bar.knob.layer = 2;
		bar.emptyButton = SceneBuilder.Gui(root, "BarEmpty", 0.25f, 0.8f, 40, 40).gameObject;

		MenuButton subtitles = Button(root, "Subtitles", 1, 0.15f, 0.65f);
		MenuOptionCheckbox checkbox = subtitles.gameObject.AddComponent<MenuOptionCheckbox>();
		checkbox.valueName = "Subtitles";
		checkbox.checkBox = SceneBuilder.Gui(root, "SubtitlesBox", 0.3f, 0.65f, 40, 40).gameObject;
		checkbox.checkedTexture = new Texture2D(40, 40);
		checkbox.uncheckedTexture = new Texture2D(40, 40);

		// Indices 0 to 4 run from top to bottom on screen: Sensitivity at 0.8, Subtitles at 0.65,
		// Language at 0.5, Control at 0.35 and CamSystem at 0.2.
		MenuButton[] buttons = { sensitivity, subtitles, Selection(root, "Language", 2, 0.5f, "German", "English"), Selection(root, "Control", 3, 0.35f, "Mouse", "Touch", "Gamepad"), Selection(root, "CamSystem", 4, 0.2f, "Fix", "Free") };
		// Only the Language selection has displayMessage set.
		buttons[2].GetComponent<MenuOptionSelection>().displayMessage = true;
		menu.Buttons = buttons;
		// Back gets index 5, after the five options, and is kept in abortButton rather than in
		// Buttons.
		menu.abortButton = Button(root, "OptionsBack", 5, 0.15f, 0.05f);
		menu.abortButton.gameObject.AddComponent<MenuBackButton>();
		return root;
	}

	static MenuButton Selection(GameObject root, string option, int index, float y, params string[] entries)
	{
		MenuButton button = Button(root, option, index, 0.15f, y);
		MenuOptionSelection selection = button.gameObject.AddComponent<MenuOptionSelection>();
		selection.valueName = option;
		selection.checkedTexture = new Texture2D(40, 40);
		selection.uncheckedTexture = new Texture2D(40, 40);
		selection.options = new GameObject[entries.Length];
		for (int i = 0; i < entries.Length; i++)
		{
			// The entries step right by 0.15 from x 0.35 on the button's row. For Control that
			// gives Mouse at 0.35, Touch at 0.5 and Gamepad at 0.65.
			selection.options[i] = SceneBuilder.Gui(root, entries[i], 0.35f + i * 0.15f, y, 100, 40).gameObject;
		}
		return button;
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
		// The array has room for three: the two comparison buttons and the website button. The
		// back button stays out of it.
		menu.Buttons = new MenuButton[3];
		for (int i = 0; i < 2; i++)
		{
			// The names come out as CompareA at y 0.7 and CompareB at y 0.6.
			menu.Buttons[i] = Button(root, "Compare" + (char)('A' + i), i, 0.5f, 0.7f - i * 0.1f);
			ComparisonMenuButton compareButton = menu.Buttons[i].gameObject.AddComponent<ComparisonMenuButton>();
			// componentIndex i matches compare.components[i], so CompareA is paired with
			// ComponentA.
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
		// The opener is a child of the root, outside the canvas, while the close and store buttons
		// are inside the canvas.
		GameObject open = UIButton(root, "MoreApps", 1700, 100);
		open.AddComponent<MoreAppsBtn>();
		MoreGamesButtons opener = open.AddComponent<MoreGamesButtons>();
		opener.canvas = canvas;
		opener._action = MoreGamesButtons.NewAction.Open;
		// Action and Open are both registered on the same click.
		open.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(opener.Action);
		open.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(opener.Open);
		MoreGamesButtons closer = UIButton(canvas, "MoreGamesClose", 1700, 900).AddComponent<MoreGamesButtons>();
		closer.canvas = canvas;
		closer._action = MoreGamesButtons.NewAction.Close;
		closer.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(closer.Action);
		closer.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(closer.Close);
		// The store button gets no canvas, only the URL action and its id.
		MoreGamesButtons store = UIButton(canvas, "MoreGamesStore", 960, 540).AddComponent<MoreGamesButtons>();
		store._action = MoreGamesButtons.NewAction.URL;
		store.id = "123456";
		store.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(store.Action);
		// The opener is returned rather than the root; MainMenu passes it on as moreGamesBtn.
		return open;
	}

	static GameObject UIButton(GameObject parent, string name, float x, float y)
	{
		GameObject button = SceneBuilder.Child(parent, name, x, y);
		// x and y go to SceneBuilder.Child, and each button is given a 200 by 80 RectTransform
		// before its Button is added.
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
		// The button prefab gets a child Text as its label.
		menu.buttonPrefab.AddComponent<EasyMenu_ScriptButton>().text = SceneBuilder.Text(menu.buttonPrefab, "Label", 0, 0);
		// There are three levels, and each starts with no buttons and its own 1 by 1 normal,
		// highlight and inactive textures.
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
