/*
 * Plays through the village's click prompts, blends, cutscenes, tutorial books, ring puzzle, ferry
 * slide game and item inspector. Most tests start a script sequence or call a component directly,
 * feed keys and clicks through UnityHost, advance time, and then read Data.aObj cells, where
 * column 3 receives results, together with Data.gameState. Components built in code are created on
 * inactive objects, filled in and only then activated, so their start-up runs with every field
 * already set.
 */
using UnityEngine;
using Xunit;

public class GamesTests : GameTest
{
	[Fact]
	public void ClickSequenceTakesTheInputsAndRunsItsResult()
	{
		EnterVillage();

		ScriptInterpreter.StartSequence("13,false");
		Assert.Equal(Data.GameState.Click, Data.gameState);
		// Clicking the right prompt records "true" in row 13, and the follow-up button appears.
		Click("PromptRight");
		Assert.Equal("true", Data.aObj[13, 3]);
		Assert.NotNull(Find("PromptButtonOne"));

		// Return confirms; the state goes back to Normal and the result action writes "done" into
		// row 16.
		UnityHost.Press(KeyCode.Return);
		UnityHost.Run(0.1f);
		Assert.Equal("true", Data.aObj[13, 3]);
		Assert.Equal(Data.GameState.Normal, Data.gameState);
		Assert.Equal("done", Data.aObj[16, 3]);
	}

	[Fact]
	public void ClickEventFailsByWrongInputOrTimeout()
	{
		EnterVillage();

		ScriptInterpreter.StartSequence("13,false");
		// A wrong key records "false"; the cell is then reset to "0" so that the timeout's own
		// write of "false" after 2.1 s can be seen.
		UnityHost.Press(KeyCode.LeftArrow);
		Assert.Equal("false", Data.aObj[13, 3]);
		Data.aObj[13, 3] = "0";
		UnityHost.Run(2.1f);
		Assert.Equal("false", Data.aObj[13, 3]);
		Assert.Null(Find("PromptButtonOne"));
		Assert.Equal(Data.GameState.Normal, Data.gameState);
	}

	[Fact]
	public void PromptAtItsPositionTakesAClickThenTappingCounts()
	{
		EnterVillage();

		ScriptInterpreter.StartSequence("23,false");
		GameObject prompt = Find("PromptLeft");
		// The prompt is expected at its configured x of 0.3.
		Assert.Equal(0.3f, prompt.transform.position.x);
		Assert.NotNull(Find("Display"));
		Click(prompt);
		Assert.Equal("true", Data.aObj[23, 3]);

		// Three taps do not end the tapping round early; it ends on its own after 4 s and still
		// counts as a success.
		for (int i = 0; i < 3; i++)
		{
			UnityHost.Press(KeyCode.Space);
		}
		Assert.Equal(Data.GameState.Click, Data.gameState);
		UnityHost.Run(4f);
		Assert.Equal("true", Data.aObj[23, 3]);
		Assert.Equal(Data.GameState.Normal, Data.gameState);

		// Row 23's script is replaced by two startClickEvent entries joined by '#' plus a final
		// 16; after Return, the second event's button is shown while the display stays up.
		Data.aObj[23, 13] = "startClickEvent(time,2,23,one,0)#startClickEvent(tapping,4,1,23,two,0)#16";
		ScriptInterpreter.StartSequence("23,false");
		Assert.NotNull(Find("Display"));
		UnityHost.Press(KeyCode.Return);
		Assert.NotNull(Find("PromptButtonTwo"));
		Assert.NotNull(Find("Display"));
	}

	[Fact]
	public void BlendFadesInShowsItsCaptionAndHandsTheStateBack()
	{
		EnterVillage();
		GUITexture plane = Find("Blend").GetComponent<Blending>().plane.GetComponent<GUITexture>();

		Data.blend.startBlend(1, "Am Abend");
		Assert.Equal(Data.GameState.Cutscene, Data.gameState);
		UnityHost.Run(0.5f);
		// Halfway through a 1 s fade, the plane alpha should be around half of 255; the cast to
		// Color32 turns the float alpha into a 0–255 byte.
		Assert.InRange(((Color32)plane.color).a, 100, 150);
		UnityHost.Run(0.6f);
		Assert.Equal("Am Abend", Find("BlendText").GetComponent<GUIText>().text);
		UnityHost.Run(2f);
		Assert.Equal(string.Empty, Find("BlendText").GetComponent<GUIText>().text);
		Assert.Equal(Data.GameState.Normal, Data.gameState);

		// Show and Hide set the alpha at once, to 255 and to 0.
		Data.blend.Show();
		Assert.Equal(255, ((Color32)plane.color).a);
		Data.blend.Hide();
		Assert.Equal(0, ((Color32)plane.color).a);
	}

	[Fact]
	public void SceneLoadEndsACaptionFreeBlend()
	{
		EnterVillage();

		Data.blend.startBlend();
		UnityHost.Run(1.1f);
		// The scene-load order is pushed while the blend is still up; the load must end the blend
		// and return the state to Normal.
		ScriptInterpreter.PushOrder(0, 0, 0, "LoadScene(9)", false);
		UnityHost.Run(1.2f);

		Assert.False(Data.blend.isActive);
		Assert.Equal(Data.GameState.Normal, Data.gameState);
	}

	[Fact]
	public void CutsceneFiresItsStampsInTimeAndEndsOnThePlayerCam()
	{
		EnterVillage();
		GameObject cutsceneCam = new GameObject("CutsceneCam");
		cutsceneCam.AddComponent<Camera>().enabled = false;
		cutsceneCam.AddComponent<Animation>().AddClip(new AnimationClip { length = 3 }, "Pan");
		GameObject dancer = new GameObject("Dancer");
		dancer.AddComponent<Animation>().AddClip(new AnimationClip { length = 3 }, "Dance");
		GameObject holder = new GameObject("Cutscene");
		// Kept inactive while its fields are filled, so CutsceneManager starts with cutscenes and
		// timerShow already set.
		holder.SetActive(false);
		CutsceneManager cutscene = holder.AddComponent<CutsceneManager>();
		cutscene.timerShow = holder.AddComponent<GUIText>();
		// The stamps are listed out of time order; SortTimeStamps is expected to put them at 0.5,
		// 1, 1.5 and 2.
		cutscene.cutscenes = new[]
		{
			new CutsceneManager.Cutscene
			{
				cameras = new[] { cutsceneCam },
				animations = new[] { new CutsceneManager.MyAnimation { animatedObject = dancer, animation = "Dance" } },
				timeStamps = new[]
				{
					new CutsceneManager.TimeStamp { timeStamp = 2, kind = CutsceneManager.KindOfStamp.End },
					new CutsceneManager.TimeStamp { timeStamp = 0.5f, kind = CutsceneManager.KindOfStamp.Camera, extraInformation = "Pan" },
					new CutsceneManager.TimeStamp { timeStamp = 1, kind = CutsceneManager.KindOfStamp.Animation },
					new CutsceneManager.TimeStamp { timeStamp = 1.5f, kind = CutsceneManager.KindOfStamp.Text },
				},
			},
		};
		holder.SetActive(true);
		UnityHost.Frame();
		cutscene.SortTimeStamps();
		// The overall state is Cutscene and DoorCam is active before the start, so the test can
		// see the end restore Normal and the dynamic camera.
		Data.ChangeOverallGameState(Data.GameState.Cutscene);
		CameraManager.SwitchCam("DoorCam", false, 0);

		cutscene.StartCutscene("7");
		// By 0.6 s the "Pan" camera stamp has enabled the cutscene camera and started its clip; by
		// 1.1 s the dancer plays; by 1.6 s row 7 reads "seen"; by 2.1 s the end stamp has run.
		UnityHost.Run(0.6f);
		Assert.True(cutsceneCam.GetComponent<Camera>().enabled);
		Assert.True(cutsceneCam.GetComponent<Animation>().IsPlaying("Pan"));
		UnityHost.Run(0.5f);
		Assert.True(dancer.GetComponent<Animation>().IsPlaying("Dance"));
		UnityHost.Run(0.5f);
		Assert.Equal("seen", Data.aObj[7, 3]);
		UnityHost.Run(0.5f);
		Assert.False(cutscene.isActive);
		Assert.False(cutsceneCam.GetComponent<Camera>().enabled);
		Assert.Equal(Data.GameState.Normal, Data.overallGameState);
		Assert.Equal(CameraManager.CamState.Dynamic, CameraManager.state);
	}

	[Fact]
	public void OldCutscenePausesTheScriptUntilItsClipsEnd()
	{
		EnterVillage();
		GameObject actor = new GameObject("Actor");
		actor.AddComponent<Animation>().AddClip(new AnimationClip { length = 1 }, "Bow");
		GameObject holder = new GameObject("OldCutscene");
		holder.SetActive(false);
		CutsceneManager_old cutscenes = holder.AddComponent<CutsceneManager_old>();
		// The one-second Bow clip on the actor sets how long this cutscene lasts.
		cutscenes.Cutscenes = new[] { new CutsceneManager_old.CutScene { name = "Bow", InvolvedObjects = new[] { actor } } };
		holder.SetActive(true);
		UnityHost.Frame();

		cutscenes.startCutscene("Bow");
		// An action started during the cutscene has to wait: row 7 is still "0" at 0.5 s and reads
		// "seen" only after the clip ends and the state returns to Normal.
		ScriptInterpreter.SetAction(7);
		UnityHost.Run(0.5f);
		Assert.Equal(Data.GameState.Cutscene, Data.gameState);
		Assert.Equal("0", Data.aObj[7, 3]);
		UnityHost.Run(0.6f);
		Assert.Equal(Data.GameState.Normal, Data.gameState);
		UnityHost.Run(0.1f);
		Assert.Equal("seen", Data.aObj[7, 3]);
	}

	[Fact]
	public void TutorialBookOpensWrapsScrollsAndCloses()
	{
		EnterVillage();
		// Opening the book stops the interpreter until Escape closes the book.
		ScriptInterpreter.PushOrder(0, 0, 0, "initTutorialManager(10)", true);
		ScriptInterpreter.PushOrder(0, 0, 0, "openTutorial(page1)", true);
		UnityHost.Run(0.1f);

		Assert.Equal(Data.GameState.Tutorial, Data.gameState);
		Assert.False(ScriptInterpreter.interpreterWork);
		string text = Find("TutorialText").GetComponent<GUIText>().text;
		Assert.StartsWith("Erste Seite\n\nWillkommen im Dorf.", text);
		// The page text must have exactly four lines.
		Assert.Equal(4, text.Split('\n').Length);
		Assert.Equal(64, Find("TutorialPicture").GetComponent<GUITexture>().texture.width);

		Click("TutorialRight");
		Assert.StartsWith("Zweite Seite", Find("TutorialText").GetComponent<GUIText>().text);
		Assert.Null(Find("TutorialPicture"));
		Click("TutorialRight");
		// The second click is expected to leave the index at 1.
		Assert.Equal(1, Data.tutManagerOverlay.activeIndex02);
		// A left arrow pressed right after the click is ignored; after 0.5 s the next one turns
		// the page back to index 0.
		UnityHost.Press(KeyCode.LeftArrow);
		Assert.Equal(1, Data.tutManagerOverlay.activeIndex02);
		UnityHost.Run(0.5f);
		UnityHost.Press(KeyCode.LeftArrow);
		Assert.Equal(0, Data.tutManagerOverlay.activeIndex02);

		UnityHost.Press(KeyCode.Escape);
		Assert.Null(Find("TutorialOverlay"));
		Assert.True(ScriptInterpreter.interpreterWork);
		Assert.Equal(Data.GameState.Normal, Data.gameState);
	}

	[Fact]
	public void SecondBookOpensByItsLabelAndBooksAreSaved()
	{
		EnterVillage();
		ScriptInterpreter.PushOrder(0, 0, 0, "initTutorialManager(10)", true);
		ScriptInterpreter.PushOrder(0, 0, 0, "initTutorialManager(10,1)", true);
		ScriptInterpreter.PushOrder(0, 0, 0, "openTutorial(0,1)", true);
		UnityHost.Run(0.1f);
		Assert.StartsWith("Zweite Seite", Find("TutorialText").GetComponent<GUIText>().text);

		Click("TutorialBook1");
		Assert.Equal(1, Data.tutManagerOverlay.activeIndex);
		Assert.True(Find("BookLabel1").activeSelf);
		Assert.Null(Find("BookLabel0"));
		// One entry per book, joined by a comma; loading that same string gives it back unchanged.
		Assert.Equal("10,10", Data.tutManagerOverlay.GetSaveData());
		Data.tutManagerOverlay.LoadFromSaveData("10,10");
		Assert.Equal("10,10", Data.tutManagerOverlay.GetSaveData());
	}

	/// <summary>
	/// Places a part under a ring parent turned by angle about y; the part starts inactive so the
	/// test can link its targets before the part starts.
	/// </summary>
	static T Part<T>(string name, float angle) where T : MonoBehaviour
	{
		GameObject ring = new GameObject(name + "Ring");
		ring.transform.localEulerAngles = new Vector3(0, angle, 0);
		GameObject part = new GameObject(name);
		part.transform.parent = ring.transform;
		part.SetActive(false);
		return part.AddComponent<T>();
	}

	[Fact]
	public void RingPuzzleTurnsItsPartsSavesTheAnglesAndBlocks()
	{
		EnterVillage();
		PuzzleTestBtn01 one = Part<PuzzleTestBtn01>("One", 270);
		PuzzleTestBtn02 two = Part<PuzzleTestBtn02>("Two", 0);
		PuzzleTestBtn03 three = Part<PuzzleTestBtn03>("Three", 0);
		one.targetBtn02 = two.gameObject;
		one.targetBtn03 = three.gameObject;
		one.targetSwitch01 = new GameObject("Switch1");
		one.targetSwitch02 = new GameObject("Switch2");
		one.targetSwitch03 = new GameObject("Switch3");
		two.targetBtn01 = one.gameObject;
		two.targetBtn03 = three.gameObject;
		// Rows 1–3 hold the saved angles of the three rings, as strings.
		Data.aObj[1, 3] = "270";
		Data.aObj[2, 3] = "90";
		Data.aObj[3, 3] = "180";
		foreach (MonoBehaviour part in new MonoBehaviour[] { one, two, three })
		{
			part.gameObject.SetActive(true);
		}
		// Initialize reads those rows: the third part's angle becomes 180 and the second ring is
		// turned to 90.
		two.Initialize(1, 2, 3);
		Assert.Equal(180f, three.angle);
		Assert.Equal(90f, two.transform.parent.localEulerAngles.y, 2);

		// Pushing the first part turns the first and second rings by 90 each: row 1 goes from 270
		// to 360 and row 2 from 90 to 180.
		one.SetPush();
		UnityHost.Run(5f);
		Assert.Equal("360", Data.aObj[1, 3]);
		Assert.Equal("180", Data.aObj[2, 3]);

		one.SetRotation();
		// After reaching 360 the angle reads 0, and the next target is 90.
		Assert.Equal(90f, one.angleTarget);
		Assert.Equal(0f, one.angle);
		UnityHost.Run(5f);

		// After SetMode, the second part's two rotation methods target 180 and 270 respectively.
		one.SetMode();
		two.SetRotation();
		Assert.Equal(180f, two.angleTarget);
		two.SetRotation03();
		Assert.Equal(270f, two.angleTarget);
	}

	[Fact]
	public void RingPuzzleSwitchesModeOnlyNearItsMarks()
	{
		EnterVillage();
		PuzzleTestBtn01 one = Part<PuzzleTestBtn01>("One", 45);
		PuzzleTestBtnA modeSwitch = Part<PuzzleTestBtnA>("A", 0);
		modeSwitch.targetBtn01 = one.gameObject;
		one.targetBtn02 = Part<PuzzleTestBtn02>("Two", 0).gameObject;
		one.targetBtn03 = Part<PuzzleTestBtn03>("Three", 0).gameObject;
		one.targetSwitch01 = new GameObject("Switch1");
		one.targetSwitch02 = new GameObject("Switch2");
		one.targetSwitch03 = new GameObject("Switch3");

		// At a ring yaw of 45 the mode switch has no effect; at 92, near a mark, it moves the
		// second switch to x = -0.21.
		modeSwitch.SetPush();
		Assert.Equal(0f, one.targetSwitch02.transform.localPosition.x);

		one.transform.parent.localEulerAngles = new Vector3(0, 92, 0);
		modeSwitch.SetPush();
		Assert.Equal(-0.21f, one.targetSwitch02.transform.localPosition.x, 3);
	}

	[Fact]
	public void ConsoleSetsThePlayerToAWaypointAndTheSlideGameMovesTheFerryToTheTarget()
	{
		EnterVillage();
		SlideGameMain game = Find("Ferry").GetComponent<SlideGameMain>();
		GameObject ferry = game.gameObject;

		// F12 opens the console; "wp" moves the player to the named waypoint and "interact" starts
		// the ferry game.
		UnityHost.Press(KeyCode.F12);
		TypeLine("wp Start");
		UnityHost.Run(0.1f);
		Assert.Equal(Find("Start").transform.position, Data.Player.transform.position);
		TypeLine("interact FerryStart");
		UnityHost.Press(KeyCode.F12);
		UnityHost.Run(0.1f);
		// Only the directions allowed from the start position show arrows.
		Assert.True(game.arrowForward.activeSelf);
		Assert.True(game.arrowLeft.activeSelf);
		Assert.False(game.arrowRight.activeSelf);

		// A single down-arrow press carries the ferry to (50, 0, 9) within 1.5 s and marks row 24
		// as won.
		UnityHost.Press(KeyCode.DownArrow);
		UnityHost.Run(1.5f);
		Assert.Equal(new Vector3(50, 0, 9), ferry.transform.position);
		Assert.Equal("won", Data.aObj[24, 3]);

		// Save and then Load must restore the position after the ferry has been moved to the
		// origin.
		game.Save();
		ferry.transform.position = Vector3.zero;
		game.Load();
		Assert.Equal(new Vector3(50, 0, 9), ferry.transform.position);
	}

	[Fact]
	public void DraggingTurnsTheInspectedObjectAboutTheFirstAxisMoved()
	{
		GameObject item = new GameObject("Item");
		GameObject viewer = new GameObject("Viewer");
		ExploreInvObj explore = viewer.AddComponent<ExploreInvObj>();
		explore.go = item;
		explore.horizontalSpeed = 60;
		explore.verticalSpeed = 60;
		// The button is held down at (500, 500); the first move is 20 pixels across, the next adds
		// 20 across and 30 up.
		UnityHost.SetMouse(500, 500);
		UnityHost.SetMouseButton(0, true);
		UnityHost.Frame();

		UnityHost.SetMouse(520, 500);
		UnityHost.Frame();
		UnityHost.SetMouse(540, 530);
		UnityHost.Frame();

		// The first move fixes dir at 1, so the later vertical drag leaves x at 0 and only y
		// turns.
		Assert.Equal(1, explore.dir);
		Assert.Equal(0f, item.transform.eulerAngles.x, 3);
		Assert.NotEqual(0f, item.transform.eulerAngles.y);
	}
}
