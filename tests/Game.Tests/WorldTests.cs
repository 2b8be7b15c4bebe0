/*
 * Builds small scenes by hand and checks how world components react to the player, to timed input
 * and to script orders. Most tests enter the village first, then place boxes whose names are
 * script rows, move the player into them and read results from column 3 of Data.aObj. Objects
 * whose fields must be set before their components start are created inactive, configured, then
 * activated. Time moves only through UnityHost.Frame and Run, so every assertion follows a frame
 * or a timed run.
 */
using System.Collections.Generic;
using CharacterBehaviorEnums;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class WorldTests : GameTest
{
	/// <summary>
	/// Adds a cube collider with the given edge length; it is solid unless a test sets isTrigger.
	/// </summary>
	static GameObject Box(string name, Vector3 position, float size = 1)
	{
		GameObject box = new GameObject(name);
		box.transform.position = position;
		box.AddComponent<BoxCollider>().size = new Vector3(size, size, size);
		return box;
	}

	static T Add<T>(GameObject target) where T : MonoBehaviour
	{
		return target.AddComponent<T>();
	}

	/// <summary>
	/// Builds the speaker inactive so speakerName, _override and the parts are in place before
	/// CharacterSetup starts on SetActive(true). Each bool becomes a part named c plus its index,
	/// with its own game object.
	/// </summary>
	static CharacterSetup Speaker(string name, bool overrides, params bool[] components)
	{
		GameObject speaker = new GameObject(name);
		speaker.SetActive(false);
		CharacterSetup setup = speaker.AddComponent<CharacterSetup>();
		setup.speakerName = name;
		setup._override = overrides;
		setup.components = new CharacterSetup.CharacterComponent[components.Length];
		for (int i = 0; i < components.Length; i++)
		{
			setup.components[i] = new CharacterSetup.CharacterComponent { name = "c" + i, isActive = components[i], component = new GameObject("part" + i) };
		}
		speaker.SetActive(true);
		return setup;
	}

	/// <summary>
	/// A mono clip at 1000 samples per second, filled with a square wave alternating between level
	/// and -level; Clip(2, 0.5f) holds 2000 samples of ±0.5.
	/// </summary>
	static AudioClip Clip(float seconds, float level)
	{
		AudioClip clip = AudioClip.Create("clip", (int)(seconds * 1000), 1, 1000, false);
		float[] samples = new float[clip.samples];
		for (int i = 0; i < samples.Length; i++)
		{
			samples[i] = i % 2 == 0 ? level : -level;
		}
		clip.SetData(samples, 0);
		return clip;
	}

	[Fact]
	public void CharacterSetupRegistersSpeakersAndKeepsItsComponents()
	{
		EnterVillage();
		// Speaker keys are lower case: GUIDE registers as guide, a later Guide without override
		// leaves it, and one with override replaces it. The player is registered as hero.
		CharacterSetup guide = Speaker("GUIDE", false, true, false, true);
		Speaker("Guide", false);
		UnityHost.Frame();
		Assert.Same(guide.gameObject, Data.speakerTable["guide"]);
		Assert.Same(Data.Player, Data.speakerTable["hero"]);
		CharacterSetup replacement = Speaker("guide", true);
		UnityHost.Frame();
		Assert.Same(replacement.gameObject, Data.speakerTable["guide"]);

		// Saved state joins each part's flag as 1 or 0 with plus signs, so three parts give 1+0+1.
		Assert.Equal("1+0+1", guide.GetComponentsToSave());
		Assert.Equal(new[] { true, false, true }, guide.GetComponentsToSaveBool());
		// Hide deactivates the parts and SetComponent sets a flag by name. The test expects part 2
		// active after setting c1 and inactive once c2 is set false.
		guide.Hide();
		Assert.False(guide.components[0].component.activeSelf);
		guide.SetComponent("c1", true);
		Assert.True(guide.ComponentValue("c1"));
		Assert.True(guide.components[2].component.activeSelf);
		guide.SetComponent("c2", false);
		Assert.False(guide.components[2].component.activeSelf);
		// LoadComponents overwrites the flags from the array, restoring 1+0+1 after part 0 was
		// cleared and leaving part 1 inactive.
		guide.components[0].isActive = false;
		guide.LoadComponents(new[] { true, false, true });
		Assert.Equal("1+0+1", guide.GetComponentsToSave());
		Assert.False(guide.components[1].component.activeSelf);
	}

	[Fact]
	public void InteractionHoldsTheScriptUntilItsMotionEnds()
	{
		EnterVillage();
		Animator animator = Data.Player.GetComponent<Animator>();
		CharacterBehavior_v2 player = Data.Player.GetComponent<CharacterBehavior_v2>();
		animator.Play("BasicMovement.Idle_Simple");
		// Row 7 holds two orders split by #: an interaction, then Set(3,1).
		Data.ChangeGameState(Data.GameState.Cutscene);

		Data.aObj[7, 13] = "playInteraction(0,2)#Set(3,1)";
		ScriptInterpreter.SetAction(7);
		// While Moving is 1, the interaction waits in Start with Interaction2 set to 2.
		animator.SetFloat("Moving", 1);
		UnityHost.Frame();
		Assert.Equal(interactState.Start, player.interactionState);
		Assert.Equal(2f, animator.GetFloat("Interaction2"));

		// Entering the Interact animation blocks the interpreter, so Set(3,1) has not run yet.
		// Once Moving drops to 0 the interpreter resumes and row 3 reads 1.
		animator.Play("BasicMovement.Interact");
		UnityHost.Frame();
		Assert.Equal(interactState.Interaction, player.interactionState);
		Assert.False(ScriptInterpreter.interpreterWorkAnimation);
		Assert.Equal("0", Data.aObj[3, 3]);

		animator.SetFloat("Moving", 0);
		UnityHost.Run(0.1f);
		Assert.True(ScriptInterpreter.interpreterWorkAnimation);
		Assert.Equal("1", Data.aObj[3, 3]);

		// Back in idle the interaction clears, movement is Idle and the state returns from
		// Cutscene to Normal.
		animator.Play("BasicMovement.Idle_Simple");
		UnityHost.Frame();
		Assert.Equal(interactState.Nothing, player.interactionState);
		Assert.Equal(Movements.Idle, player.State);
		Assert.Equal(Data.GameState.Normal, Data.gameState);
	}

	[Fact]
	public void GesturesPickByCodewordAndReturnToIdle()
	{
		GameObject npc = new GameObject("Npc");
		npc.SetActive(false);
		Animator animator = npc.AddComponent<Animator>();
		GesticBehavior gestic = npc.AddComponent<GesticBehavior>();
		gestic.mainValueName = "Gestic";
		gestic.value = 4;
		gestic.valueNameBack = "GesticBack";
		gestic.valueBack = 1;
		gestic.categoryValueName = "Category";
		gestic.selectionValueName = "Selection";
		// The first category has an empty codeword; talk holds three animations and the others
		// one.
		gestic.categorys = new[]
		{
			new GesticBehavior.Category { codeword = "", animatorValue = 0, animationAmount = 1 },
			new GesticBehavior.Category { codeword = "wave", animatorValue = 1, animationAmount = 1 },
			new GesticBehavior.Category { codeword = "talk", animatorValue = 2, animationAmount = 3 },
			new GesticBehavior.Category { codeword = "point", animatorValue = 7, animationAmount = 1 },
		};
		npc.SetActive(true);

		// talk sets Category 2, a random Selection from 0 to 2, and Gestic to value 4. Index 2
		// with wave's single animation yields Selection 0, and point sets Category 7, its
		// animatorValue.
		gestic.StartAni(-1, "talk");
		Assert.Equal(2f, animator.GetFloat("Category"));
		Assert.InRange(animator.GetFloat("Selection"), 0, 2);
		Assert.Equal(4, animator.GetInteger("Gestic"));
		gestic.StartAni(2, "wave");
		Assert.Equal(0f, animator.GetFloat("Selection"));
		gestic.StartAni(0, "point");
		Assert.Equal(7f, animator.GetFloat("Category"));

		// Reaching Idle resets Gestic and the active category to 0, and StopAni sets GesticBack to
		// valueBack 1.
		animator.CrossFade("Idle", 0.1f);
		UnityHost.Frame();
		Assert.Equal(0, animator.GetInteger("Gestic"));
		Assert.Equal(0, gestic.activeCategory);
		gestic.StopAni();
		Assert.Equal(1, animator.GetInteger("GesticBack"));
	}

	[Fact]
	public void SpeechDrivesTheLipSyncAndTheWatchFrustumClearsOnExit()
	{
		GameObject npc = new GameObject("Npc");
		npc.SetActive(false);
		npc.AddComponent<Animator>();
		FacialBehavior face = npc.AddComponent<FacialBehavior>();
		GameObject mouth = new GameObject("Mouth");
		mouth.AddComponent<AudioSource>();
		face.salsaScript = mouth.AddComponent<CrazyMinnow.SALSA.Salsa3D>();
		face.salsaScript.saySmallTrigger = 1;
		face.salsaScript.sayMediumTrigger = 2;
		face.salsaScript.sayLargeTrigger = 3;
		face.watchFrustum = Box("Frustum", new Vector3(0, 0, 2), 2);
		face.watchFrustum.GetComponent<BoxCollider>().isTrigger = true;
		face.watchFrustum.AddComponent<NPCWatchFrustum>();
		npc.SetActive(true);
		// On start the given say triggers are replaced, as the small one is expected at 0.01, and
		// the mouth source volume becomes 0.03.
		UnityHost.Frame();
		Assert.Equal(0.01f, face.salsaScript.saySmallTrigger, 4);
		Assert.Equal(0.03f, mouth.GetComponent<AudioSource>().volume, 4);

		AudioSource voice = npc.AddComponent<AudioSource>();
		// A 2 s clip at level 0.5 has the lip sync talking at say index 1 after 0.2 s, and
		// stopSpeech ends it.
		voice.clip = Clip(2, 0.5f);
		face.startSpeechAnimation(voice);
		UnityHost.Run(0.2f);
		Assert.True(face.salsaScript.isTalking);
		Assert.Equal(1, face.salsaScript.sayIndex);
		face.stopSpeech();
		Assert.False(face.salsaScript.isTalking);

		// A solid box inside the frustum trigger becomes the watched object, and moving it to x 10
		// clears watchObject.
		GameObject visitor = Box("Visitor", new Vector3(0, 0, 2));
		UnityHost.Frame();
		Assert.True(face.watchObject);
		Assert.Same(visitor, face.watchedObject);
		visitor.transform.position = new Vector3(10, 0, 0);
		UnityHost.Frame();
		Assert.False(face.watchObject);
	}

	static ClimbHandler StartClimbing(GameObject start)
	{
		// Pushes a climb order naming the start object and runs 0.05 s so the player's
		// ClimbHandler is set up.
		ScriptInterpreter.PushOrder(0, 0, 0, "climb(" + start.name + ")", false);
		UnityHost.Run(0.05f);
		return Data.Player.GetComponent<ClimbHandler>();
	}

	[Fact]
	public void ClimbingStepsJumpsAndFallsBackToTheNextDirection()
	{
		EnterVillage();
		// A is a trigger at the origin, B a solid box at x 10, and C one 60 units up. Starting on
		// A tags B CCBrace and lists it among the holds.
		GameObject a = Box("A", Vector3.zero);
		a.GetComponent<BoxCollider>().isTrigger = true;
		GameObject b = Box("B", new Vector3(10, 0, 0));
		GameObject c = Box("C", new Vector3(0, 60, 0));
		ClimbHandler climb = StartClimbing(a);
		Assert.Equal("CCBrace", b.tag);
		Assert.Contains(b, climb.ClimbComponents.ToArray());

		// Right reaches B within 1.1 s, putting the player at B's position with Climb 2.
		UnityHost.Press(KeyCode.RightArrow);
		UnityHost.Run(1.1f);
		Assert.Same(b, climb.activeObj);
		Assert.Equal(new Vector3(10, 0, 0), Data.Player.transform.position);
		Assert.Equal(2, Data.Player.GetComponent<Animator>().GetInteger("Climb"));

		// Down has no hold from B, so GiveInput falls back to the next angle, left, and returns to
		// A.
		List<InputManager.Angle> angles = new List<InputManager.Angle> { new InputManager.Angle(0, "down"), new InputManager.Angle(5, "left") };
		climb.GiveInput(angles);
		UnityHost.Frame();
		Assert.Same(a, climb.activeObj);

		UnityHost.Run(1.1f);
		// Up alone does not reach C, 60 units away. Space with Up held for one frame jumps there,
		// setting Jump and ClimbDirection 13.
		UnityHost.Press(KeyCode.UpArrow);
		Assert.Same(a, climb.activeObj);
		UnityHost.SetKey(KeyCode.Space, true);
		UnityHost.SetKey(KeyCode.UpArrow, true);
		UnityHost.Frame();
		UnityHost.SetKey(KeyCode.Space, false);
		UnityHost.SetKey(KeyCode.UpArrow, false);
		UnityHost.Frame();
		Assert.Same(c, climb.activeObj);
		Assert.True(Data.Player.GetComponent<Animator>().GetBool("Jump"));
		Assert.Equal(13, Data.Player.GetComponent<Animator>().GetInteger("ClimbDirection"));

		UnityHost.Run(1.1f);
		// GrabStone moves to B directly. AddQuaternion adds components, so two identities give w
		// 2.
		climb.GrabStone(b, true);
		UnityHost.Run(1.1f);
		Assert.Equal(new Vector3(10, 0, 0), Data.Player.transform.position);
		Assert.Equal(2f, climb.AddQuaternion(Quaternion.identity, Quaternion.identity).w);
	}

	[Fact]
	public void ClimbEndsUpwardsOrLetsGoAtADownPoint()
	{
		EnterVillage();
		// The object's name picks the row: reaching a CCBraceUp hold with Up ends climbing and
		// runs row 7.
		GameObject top = Box("7", Vector3.zero);
		top.tag = "CCBraceUp";
		ClimbHandler climb = StartClimbing(top);
		UnityHost.Press(KeyCode.UpArrow);
		UnityHost.Run(0.1f);
		Assert.False(climb.enabled);
		Assert.Equal("seen", Data.aObj[7, 3]);
		climb.Deactivate();

		// Starting on a CCBraceDown hold places the player there with collider height 1.
		// LeftControl lets go, restores height 2, disables climbing and its collider object, and
		// runs row 16.
		GameObject bottom = Box("16", new Vector3(0, -5, 0));
		bottom.tag = "CCBraceDown";
		StartClimbing(bottom);
		Assert.Equal(new Vector3(0, -5, 0), Data.Player.transform.position);
		Assert.Equal(1f, Data.Player.GetComponent<BoxCollider>().size.y);
		UnityHost.Press(KeyCode.LeftControl);
		UnityHost.Run(0.1f);
		Assert.Equal(2f, Data.Player.GetComponent<BoxCollider>().size.y);
		Assert.False(climb.enabled);
		Assert.False(climb.ClimpComponentCollider.activeSelf);
		Assert.Equal("done", Data.aObj[16, 3]);
	}

	[Fact]
	public void BalanceBeamLinksItsEndsAndPicksTheNearer()
	{
		GameObject beam = new GameObject("Beam");
		beam.SetActive(false);
		BalanceObj balance = beam.AddComponent<BalanceObj>();
		// End1 stays at the origin and End2 sits at x 10.
		balance.End1 = new GameObject("End1");
		balance.End1.AddComponent<BalanceTrigger>();
		balance.End2 = new GameObject("End2");
		balance.End2.AddComponent<BalanceTrigger>();
		balance.End2.transform.position = new Vector3(10, 0, 0);
		beam.SetActive(true);
		UnityHost.Frame();

		// On start each end's trigger links back to the beam. GetEnds lists End2 first for x 8,
		// nearer to it, and also for x 5, where both ends are 5 away.
		Assert.Same(beam, balance.End1.GetComponent<BalanceTrigger>().BalanceObj);
		Assert.Same(balance.End2, balance.GetEnds(new Vector3(8, 0, 0))[0]);
		Assert.Same(balance.End2, balance.GetEnds(new Vector3(5, 0, 0))[0]);
	}

	[Fact]
	public void TriggerRunsItsRowInItsStateAndIsUsedUpEitherWay()
	{
		EnterVillage();
		// Entering box 7 in Normal state runs row 7 and disables its collider. Box 12 entered
		// during a cutscene writes false to row 12, and item 12 does not reach the inventory.
		GameObject trigger = Box("7", new Vector3(20, 0, 0), 2);
		trigger.AddComponent<Trigger>();
		UnityHost.Frame();

		Data.Player.transform.position = new Vector3(20, 0, 0);
		UnityHost.Run(0.1f);
		Assert.Equal("seen", Data.aObj[7, 3]);
		Assert.False(trigger.GetComponent<Collider>().enabled);

		GameObject second = Box("12", new Vector3(-20, 0, 0), 2);
		second.AddComponent<Trigger>();
		Data.ChangeGameState(Data.GameState.Cutscene);
		Data.Player.transform.position = new Vector3(-20, 0, 0);
		UnityHost.Run(0.1f);
		Assert.Equal("false", Data.aObj[12, 3]);
		Assert.DoesNotContain(12, Data.Inventar.GetComponent<DragDropInventory>().items);
	}

	[Fact]
	public void SpecialTriggerWaitsForThePlayerAndRunsTheLeaveColumn()
	{
		EnterVillage();
		GameObject special = Box("11", new Vector3(20, 0, 0), 2);
		// With player set, the crate overlapping the trigger changes nothing. The player entering
		// gives open and leaving gives left, and disableAfterHit false keeps the trigger working
		// for the exit.
		special.AddComponent<SpecialTrigger>().player = true;
		special.GetComponent<SpecialTrigger>().disableAfterHit = false;
		Box("Crate", new Vector3(20, 0, 0));
		UnityHost.Run(0.1f);
		Assert.Equal("closed", Data.aObj[11, 3]);

		Data.Player.transform.position = new Vector3(20, 0, 0);
		UnityHost.Run(0.1f);
		Assert.Equal("open", Data.aObj[11, 3]);
		Data.Player.transform.position = Vector3.zero;
		UnityHost.Run(0.1f);
		Assert.Equal("left", Data.aObj[11, 3]);
	}

	[Fact]
	public void SelectionTriggerAndViewFrustumFeedTheObjectSelection()
	{
		EnterVillage();
		// The selection trigger adds its lamp while the player stands in Area, and the view
		// frustum, carried over the chest, adds it for its Interactable tag. Leaving both empties
		// ObjectCandidates.
		GameObject lamp = new GameObject("Lamp");
		GameObject area = Box("Area", new Vector3(20, 0, 0), 2);
		area.AddComponent<SelectionTrigger>().objectsToSelect = new[] { lamp };
		GameObject view = Box("View", new Vector3(0, 0, 3), 2);
		view.AddComponent<ViewFrustum>().interestingTags = new[] { "Interactable" };
		view.GetComponent<ViewFrustum>().Character = Data.Player;
		view.GetComponent<Collider>().isTrigger = true;
		GameObject chest = Box("Chest", new Vector3(20, 0, 3));
		chest.tag = "Interactable";
		UnityHost.Frame();

		Data.Player.transform.position = new Vector3(20, 0, 0);
		view.transform.position = new Vector3(20, 0, 3);
		UnityHost.Frame();
		Assert.Contains(lamp, Data.objectSelectionScript.ObjectCandidates);
		Assert.Contains(chest, Data.objectSelectionScript.ObjectCandidates);

		Data.Player.transform.position = Vector3.zero;
		view.transform.position = new Vector3(0, 0, 3);
		UnityHost.Frame();
		Assert.Empty(Data.objectSelectionScript.ObjectCandidates);
	}

	[Fact]
	public void SequenceTestAndStairsTriggers()
	{
		EnterVillage();
		// Stairs sets onStairs on entry and clears it on exit, the TestTrigger button plays
		// Int_PushButton, and sequence box 13 switches the state to Click and writes false to row
		// 13.
		Box("13", new Vector3(20, 0, 0), 2).AddComponent<SequenceTrigger>();
		Box("Button", new Vector3(-20, 0, 0), 2).AddComponent<TestTrigger>().GetComponent<Collider>().isTrigger = true;
		Box("Stairs", new Vector3(0, 0, 20), 2).AddComponent<StairsTrigger>().GetComponent<Collider>().isTrigger = true;
		UnityHost.Frame();

		Data.Player.transform.position = new Vector3(0, 0, 20);
		UnityHost.Frame();
		Assert.True(Data.Player.GetComponent<CharacterBehavior>().onStairs);
		Data.Player.transform.position = new Vector3(-20, 0, 0);
		UnityHost.Frame();
		Assert.False(Data.Player.GetComponent<CharacterBehavior>().onStairs);
		Assert.True(Data.Player.GetComponent<Animation>().IsPlaying("Int_PushButton"));

		Data.Player.transform.position = new Vector3(20, 0, 0);
		UnityHost.Frame();
		Assert.Equal(Data.GameState.Click, Data.gameState);
		Assert.Equal("false", Data.aObj[13, 3]);
	}

	/// <summary>
	/// Builds an active guard at (0, 1.5, -10) that heads by its own transform; (1 &lt;&lt; 9) | 1
	/// is a mask of layers 0 and 9 for its sight checks.
	/// </summary>
	static SearchingEnemy Enemy(bool planar)
	{
		GameObject guard = new GameObject("Guard");
		guard.SetActive(false);
		SearchingEnemy enemy = guard.AddComponent<SearchingEnemy>();
		enemy.headingObject = guard;
		enemy.planar = planar;
		enemy.isActive = true;
		enemy.collisionLayers = (1 << 9) | 1;
		enemy.foundResult = 7;
		guard.AddComponent<Animator>();
		guard.transform.position = new Vector3(0, 1.5f, -10);
		guard.SetActive(true);
		return enemy;
	}

	[Fact]
	public void EnemySpotsThePlayerInItsConeWithAClearView()
	{
		EnterVillage();
		// Planar search spots the player in the first frame: Spot is set and the enemy turns
		// inactive, and after 0.1 s row 3 reads 1.
		SearchingEnemy enemy = Enemy(true);
		UnityHost.Frame();
		Assert.True(enemy.GetComponent<Animator>().GetBool("Spot"));
		Assert.False(enemy.isActive);
		UnityHost.Run(0.1f);
		Assert.Equal("1", Data.aObj[3, 3]);
	}

	[Fact]
	public void EnemyDoesNotSeeThroughWallsOrBehindItself()
	{
		EnterVillage();
		SearchingEnemy enemy = Enemy(false);
		// A solid wall box at z -5 keeps the guard active. Turned 180 degrees with the wall gone,
		// it still stays active.
		Box("Wall", new Vector3(0, 1.5f, -5), 3);
		UnityHost.Frame();
		Assert.True(enemy.isActive);

		enemy.transform.eulerAngles = new Vector3(0, 180, 0);
		Object.DestroyImmediate(Find("Wall"));
		UnityHost.Frame();
		Assert.True(enemy.isActive);
	}

	[Fact]
	public void WalkplaneMovesAlongTheCameraWithinThePlane()
	{
		GameObject plane = new GameObject("Plane");
		// The plane's bounds span x and z from -5 to 5, and the camera yaw of 90 degrees makes W
		// walk along +x.
		plane.AddComponent<MeshCollider>().sharedMesh.bounds = new Bounds(Vector3.zero, new Vector3(10, 0.2f, 10));
		GameObject cam = new GameObject("Cam");
		cam.AddComponent<Camera>();
		cam.transform.eulerAngles = new Vector3(30, 90, 0);
		GameObject walker = new GameObject("Walker");
		walker.SetActive(false);
		walker.transform.position = new Vector3(0, 1, 0);
		walker.AddComponent<NavMeshAgent>();
		walkplaneMovement walk = walker.AddComponent<walkplaneMovement>();
		walk.walkplane = plane;
		walk.cam = cam.GetComponent<Camera>();
		walk.velocity = 6;
		walker.SetActive(true);
		UnityHost.Frame();

		// At velocity 6 for 0.5 s the walker covers 3. Holding Shift for another 0.5 s it ends
		// between 4.8 and 5, at the plane edge, with z unchanged.
		UnityHost.SetKey(KeyCode.W, true);
		UnityHost.Run(0.5f);
		Assert.Equal(3f, walker.transform.position.x, 1);
		UnityHost.SetKey(KeyCode.LeftShift, true);
		UnityHost.Run(0.5f);
		Assert.InRange(walker.transform.position.x, 4.8f, 5f);
		Assert.Equal(0f, walker.transform.position.z, 3);
	}

	[Fact]
	public void SoundsAtmosAndMusicPlayAndStop()
	{
		EnterVillage();
		SoundManager sound = Data.SoundM;
		// A 2D sound gets an object named after its clip and is removed once the clip ends. The
		// Wind atmo is still playing after five lengths of its 0.2 s clip, until StopAtmo removes
		// it on the next frame.
		sound.Start2DSound(Clip(0.5f, 0.1f));
		sound.Start2DAtmo("Wind", Clip(0.2f, 0.1f), 0.5f);
		Assert.True(Find("clip").GetComponent<AudioSource>().isPlaying);
		UnityHost.Run(1f);
		Assert.Null(Find("clip"));
		Assert.True(Find("Wind").GetComponent<AudioSource>().isPlaying);
		sound.StopAtmo("Wind");
		UnityHost.Frame();
		Assert.Null(Find("Wind"));

		sound.music.clip = Clip(10, 0.1f);
		sound.music.Play();
		// StopMusic(1) fades over 1 s: volume is near 0.5 halfway and playback has stopped after
		// 1.1 s. The listener stays parented to the player.
		sound.StopMusic(1);
		UnityHost.Run(0.5f);
		Assert.InRange(sound.music.volume, 0.4f, 0.6f);
		UnityHost.Run(0.6f);
		Assert.False(sound.music.isPlaying);
		Assert.Same(Data.Player.transform, sound.listener.transform.parent);
	}

	[Fact]
	public void CamelPlaysItsWalkingAtmoAndRandomSounds()
	{
		EnterVillage();
		GameObject camel = new GameObject("Camel");
		camel.SetActive(false);
		Animator animator = camel.AddComponent<Animator>();
		CamelSoundsRide ride = camel.AddComponent<CamelSoundsRide>();
		ride.walkingAtmo = Clip(1, 0.1f);
		ride.randomSounds = new[] { Clip(0.2f, 0.1f) };
		camel.SetActive(true);

		// With Speed 0.5 and the timer at 0, walking creates CamelWalk, plays a random sound and
		// resets the timer to between 0.5 and 2. Speed 0 removes CamelWalk.
		animator.SetFloat("Speed", 0.5f);
		ride.timer = 0;
		UnityHost.Run(0.1f);
		Assert.NotNull(Find("CamelWalk"));
		Assert.NotNull(Find("clip"));
		Assert.InRange(ride.timer, 0.5f, 2f);

		animator.SetFloat("Speed", 0);
		UnityHost.Run(0.1f);
		Assert.Null(Find("CamelWalk"));
	}

	[Fact]
	public void PresentationSkipsClearTheSceneAndRunTheirRows()
	{
		EnterVillage();
		GameObject presenter = new GameObject("Presenter");
		presenter.AddComponent<GCPresentationScript>();
		// A 391 by 16 screenplay, so 390 is the last row, replaces Data.aObj, with Set scripts in
		// column 13 of rows 151, 177 and 390.
		string[,] screenplay = new string[391, 16];
		foreach (int row in new[] { 151, 177, 390 })
		{
			screenplay[row, 13] = "Set(" + row + ",skipped)";
		}
		Data.aObj = screenplay;
		UnityHost.Frame();
		Data.SoundM.Start2DAtmo("Wind", Clip(5, 0.1f), 1);
		Data.TM.subtitle.text = "Hello";
		Time.timeScale = 0.5f;

		// Together the three skips restore time scale 1, remove the atmo, clear the subtitle,
		// reset Climb to 0 and run all three rows.
		Data.skip.Skip();
		Data.skip.SkipClimb();
		Data.skip.SkipWall();
		UnityHost.Run(0.1f);

		Assert.Equal(1, Time.timeScale);
		Assert.Null(Find("Wind"));
		Assert.Equal(string.Empty, Data.TM.subtitle.text);
		Assert.Equal(0, Data.Player.GetComponent<Animator>().GetInteger("Climb"));
		Assert.Equal("skipped", Data.aObj[151, 3]);
		Assert.Equal("skipped", Data.aObj[177, 3]);
		Assert.Equal("skipped", Data.aObj[390, 3]);
	}
}
