/*
 * Drives the village scene through the camera system and checks the resulting rig, handler and
 * camera-setting state. Each test enters the village, then calls CameraManager directly or pushes
 * script orders through ScriptInterpreter, and advances time with UnityHost so fades, follow
 * damping and zoom can settle. CameraManager holds the shared state that the assertions read: the
 * active handler name, the camObj table of handlers, the active camera setting and the cam state.
 * The rig component on MasterCam is read again on every access, so each assertion sees the rig
 * that is currently attached.
 */
using System;
using UnityEngine;
using Xunit;

public class CameraTests : GameTest
{
	/// <summary>
	/// Looked up on each access instead of cached, so it always reflects the component on whatever
	/// object CameraManager.MasterCam currently is.
	/// </summary>
	static A3MasterCam Rig
	{
		get { return CameraManager.MasterCam.GetComponent<A3MasterCam>(); }
	}

	[Fact]
	public void ReturnInASceneEnteredDirectlySpawnsPlayerAndRig()
	{
		EnterVillage();

		Assert.Equal("Hero", Data.Player.name);
		Assert.True(Rig.isActive);
		Assert.Same(Data.Player, Rig.player);
		Assert.Same(Rig.cam, CameraManager.ActiveCamSetting);
		Assert.Same(Rig.adjuster, CameraManager.camObj["normal"]);
		Assert.True(CameraManager.camObj.ContainsKey("_temp_"));
		Assert.True(CameraManager.camObj.ContainsKey("DoorCam"));
		Assert.Same(Find("Village").GetComponent<InputManager>(), Data.inputManager);
		Assert.Equal(Data.GameState.Normal, Data.overallGameState);
		Assert.Null(Find("NormalCam"));

		// Return is pressed while a rig already exists; finding the same MasterCam object
		// afterwards shows that the key neither replaces nor duplicates the rig.
		GameObject rig = CameraManager.MasterCam;
		UnityHost.Press(KeyCode.Return);
		Assert.Same(rig, CameraManager.MasterCam);
		Assert.True(Rig.cam != null);
	}

	[Fact]
	public void SwitchCamAtOnceZeroesThePoseAndPlaysTheHandlersAnimation()
	{
		EnterVillage();

		// With no fade and zero time the switch is expected to snap: the setting is reparented
		// under the handler at a zero local offset, and the handler's own Animation plays the
		// named clip.
		CameraManager.SwitchCam("DoorCam", false, 0, "DoorPan");

		Assert.Equal(CameraManager.CamState.Explicit, CameraManager.state);
		Assert.Equal("DoorCam", CameraManager.activeCam);
		Assert.Same(Find("DoorCam").transform, CameraManager.ActiveCamSetting.transform.parent);
		Assert.Equal(Vector3.zero, CameraManager.ActiveCamSetting.transform.localPosition);
		Assert.True(Find("DoorCam").GetComponent<Animation>().IsPlaying("DoorPan"));
	}

	[Fact]
	public void SwitchCamWithFadeEasesToTheHandlerAndStopFadeHolds()
	{
		EnterVillage();
		Vector3 start = CameraManager.ActiveCamSetting.transform.position;

		// Going through the script order string checks that the parser passes on the fade flag and
		// the time; after one frame the camera should have moved only a little, between 0.01 and
		// 0.3 units.
		ScriptInterpreter.PushOrder(0, 0, 0, "SwitchCam(DoorCam,true,1)", false);
		UnityHost.Frame();
		Assert.InRange((start - CameraManager.ActiveCamSetting.transform.position).magnitude, 0.01f, 0.3f);
		UnityHost.Run(0.5f);
		// Halfway through the one-second fade, the remaining offset must be above 0.1 and below
		// 60% of the start distance, so it is clearly moving but has not yet arrived.
		float half = CameraManager.ActiveCamSetting.transform.localPosition.magnitude;
		Assert.InRange(half, 0.1f, (start - Find("DoorCam").transform.position).magnitude * 0.6f);

		// StopFade freezes the ease: 0.6 s later the offset is unchanged to three decimals, so
		// nothing keeps advancing it.
		CameraManager.camUpdate.StopFade();
		UnityHost.Run(0.6f);
		Assert.Equal(half, CameraManager.ActiveCamSetting.transform.localPosition.magnitude, 3);

		ScriptInterpreter.PushOrder(0, 0, 0, "SwitchCam(player)", false);
		UnityHost.Frame();
		Assert.Equal(CameraManager.CamState.Dynamic, CameraManager.state);
		Assert.Same(Rig.adjuster.transform, CameraManager.ActiveCamSetting.transform.parent);
	}

	[Fact]
	public void FixModeKeepsTheActiveCamAndFreeModeHoldsOnThePlayer()
	{
		EnterVillage();
		CameraManager.SwitchCam("DoorCam", false, 0);
		// Pinning DoorCam as the fixed cam turns the next switch to "normal" into a no-op.
		CameraManager.SwitchFixCam(Find("DoorCam"));

		CameraManager.SwitchCam("normal", false, 0);
		Assert.Equal("DoorCam", CameraManager.activeCam);
		Assert.Same(Find("DoorCam").transform, CameraManager.ActiveCamSetting.transform.parent);

		// Toggling the mode stores 1 under OptionCamSystem and leaves the fixed handler for
		// "normal".
		CameraManager.SwitchCamMode();
		Assert.Equal(CameraManager.DynamicMode.Free, CameraManager.dynamicMode);
		Assert.Equal(1f, PlayerPrefs.GetFloat("OptionCamSystem"));
		Assert.Equal("normal", CameraManager.activeCam);

		// HoldCam takes over the "_temp_" handler; one frame later that handler must face the
		// player's head bone to within 1 degree.
		CameraManager.HoldCam();
		UnityHost.Frame();
		GameObject temp = CameraManager.camObj["_temp_"] as GameObject;
		Assert.Equal("_temp_", CameraManager.activeCam);
		Vector3 toHead = (Data.Player.GetComponent<CharacterSetup>().HeadBone.transform.position - temp.transform.position).normalized;
		Assert.True(Vector3.Angle(temp.transform.forward, toHead) < 1f);

		CameraManager.SwitchToActiveCam();
		Assert.Same(temp.transform, CameraManager.ActiveCamSetting.transform.parent);
	}

	[Fact]
	public void CamSettingsSwitchStoreAndGo()
	{
		EnterVillage();
		GameObject closeUp = new GameObject("CloseUp");
		closeUp.AddComponent<Camera>();
		// The tag is set before FindCams so that the new camera is collected as a setting, and the
		// collection is expected to deactivate it.
		closeUp.tag = "CamSetting";
		CameraManager.FindCams();
		Assert.False(closeUp.activeSelf);
		GameObject normal = CameraManager.ActiveCamSetting;

		// The current setting is stored first so that GetLastCamSetting can bring it back later.
		CameraManager.StoreCamSetting();
		CameraManager.SwitchCamSetting("CloseUp");
		Assert.Equal("MainCamera", closeUp.tag);
		Assert.Equal("CamSetting", normal.tag);
		Assert.Same(closeUp, CameraManager.ActiveCamSetting);
		Assert.Same(closeUp, Rig.cam);
		Assert.False(normal.GetComponent<Camera>().enabled);

		CameraManager.GetLastCamSetting();
		Assert.Same(normal, CameraManager.ActiveCamSetting);
		CameraManager.SwitchCamSetting("CloseUp");
		CameraManager.DestroyCamSettingSwitchToNormal();
		// Checked with == because Unity's overloaded equality reports a destroyed object as null
		// while the C# reference itself is not null.
		Assert.True(closeUp == null);
		Assert.Same(normal, CameraManager.ActiveCamSetting);
		Assert.True(normal.GetComponent<Camera>().enabled);

		GameObject wide = new GameObject("Wide");
		wide.AddComponent<Camera>();
		wide.tag = "CamSetting";
		// FindCams runs again while Wide is active, to check that a rescan does not stop a later
		// switch back to "normal".
		CameraManager.FindCams();
		CameraManager.SwitchCamSetting("Wide");
		CameraManager.FindCams();
		CameraManager.SwitchCamSetting("normal");
		Assert.Equal("MainCamera", normal.tag);
		Assert.Same(normal, Rig.cam);
	}

	[Fact]
	public void DuplicateHandlerNamesStopFindCams()
	{
		EnterVillage();
		// A second object named DoorCam and tagged as a handler collides with the existing name,
		// and FindCams is expected to throw ArgumentException, as a duplicate dictionary key
		// would.
		new GameObject("DoorCam").tag = "CamHandler";

		Assert.Throws<ArgumentException>(() => CameraManager.FindCams());
	}

	[Fact]
	public void RigStartsCentredAndTurnsWithinItsClamps()
	{
		EnterVillage();

		// A local z of -5 matches the standard preferred distance of 5 that the next test checks
		// at its end.
		Assert.Equal(-5f, Rig.scroller.transform.localPosition.z, 3);
		Rig.AdjustHorizontal(2f);
		// Euler angles read back in the 0–360 range, so 358.5 is a turn of -1.5 degrees.
		Assert.Equal(358.5f, Rig.rotationObject.transform.localEulerAngles.y, 2);
		// A pitch input of -100 is held at the vertical maximum of 60 degrees.
		Rig.AdjustVertical(-100);
		Assert.Equal(60f, Rig.rotationObject.transform.localEulerAngles.x, 2);
		// 370 wraps to 10, which lies inside [-60, 60]; -370 wraps to -10 inside the wider range.
		Assert.Equal(10f, Rig.AngleClamp(370, -60, 60));
		Assert.Equal(-10f, Rig.AngleClamp(-370, -360, 360));

		Rig.automaticRotation = true;
		Rig.NoHorizontal();
		Assert.True(Rig.automaticRotationOn);
		// A horizontal mouse move of 10 pixels between two frames is enough to switch automatic
		// rotation off again.
		UnityHost.SetMouse(100, 100);
		UnityHost.Frame();
		UnityHost.SetMouse(110, 100);
		UnityHost.Frame();
		Assert.False(Rig.automaticRotationOn);
	}

	[Fact]
	public void RigFollowsThePlayerSeesBlockersAndResets()
	{
		EnterVillage();
		Data.Player.transform.position = new Vector3(4, 0, 0);
		Data.Player.transform.eulerAngles = new Vector3(0, 90, 0);
		UnityHost.Run(1f);
		Assert.Equal(4f, CameraManager.MasterCam.transform.position.x, 1);
		Assert.Equal(1.7f, Rig.locationAdjustment.transform.position.y, 1);
		Rig.moveDamping = 0.2f;
		Data.Player.GetComponent<CharacterSetup>().HeadBone.transform.localPosition = new Vector3(0, 2.7f, 0);
		UnityHost.Run(1f);
		Assert.Equal(2.7f, Rig.locationAdjustment.transform.position.y, 1);

		// With nothing between camera and pivot, no blocker is reported; the 3 by 3 wall placed
		// halfway between them must then be reported.
		Assert.False(Rig.TestLOS(1));
		GameObject wall = new GameObject("Wall");
		wall.AddComponent<BoxCollider>().size = new Vector3(3, 3, 0.2f);
		wall.transform.position = (Rig.cam.transform.position + Rig.rotationObject.transform.position) / 2;
		Assert.True(Rig.TestLOS(1));

		Rig.AdjustVertical(40);
		Rig.SetBehindPlayer();
		Assert.Equal(90f, Rig.rotationObject.transform.eulerAngles.y, 2);
		Rig.AdjustVertical(0);
		// 330 is the 0–360 reading of a pitch of -30 degrees.
		Assert.Equal(330f, Rig.rotationObject.transform.localEulerAngles.x, 1);
		// Only the arguments 8, 2 and 30 are checked; SetStandardMasterCam then restores a
		// distance of 5 and a maximum angle of 60.
		CameraManager.SetupMasterCam(8, 2, -1, -1, 30, -1);
		Assert.Equal(8f, Rig.preferredDistance);
		Assert.Equal(2f, CameraManager.MasterCam.GetComponent<A3MCScroll>().LimitInner);
		Assert.Equal(30f, Rig.vertical.maximumAngle);
		CameraManager.SetStandardMasterCam();
		Assert.Equal(5f, Rig.preferredDistance);
		Assert.Equal(60f, Rig.vertical.maximumAngle);
	}

	[Fact]
	public void ZoomKeysMoveTheCameraToTheObjectAndBack()
	{
		EnterVillage();
		GameObject zoomCamera = Find("ZoomCamera");

		// Just over 3 s after pressing Z, the zoom camera sits at (0, 0, 8); pressing X brings it
		// back to the origin in the same time.
		UnityHost.Press(KeyCode.Z);
		UnityHost.Run(3.1f);
		Assert.Equal(new Vector3(0, 0, 8), zoomCamera.transform.position);

		UnityHost.Press(KeyCode.X);
		UnityHost.Run(3.1f);
		Assert.Equal(Vector3.zero, zoomCamera.transform.position);
	}
}
