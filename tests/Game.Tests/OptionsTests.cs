/*
 * Exercises the options menu. It checks how stored PlayerPrefs values appear on opening, and how
 * keys, drags, clicks and Action calls change entries of Options.optionTable. It also checks that
 * changes reach the camera, the rumble and a camera rig built later. OpenOptions boots, chooses
 * Options and runs one frame so the menu is built before any assertion. The rumble timer is
 * private and is read by reflection.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class OptionsTests : GameTest
{
	/// <summary>
	/// The as cast yields null when the name is missing or maps to another type, so a misspelled
	/// name fails later with a null reference.
	/// </summary>
	static Options.Option Option(string name)
	{
		return Options.optionTable[name] as Options.Option;
	}

	static void OpenOptions()
	{
		Boot();
		Choose("Options");
		UnityHost.Frame();
	}

	static void Checked(string entry)
	{
		Assert.Same(Find("Language").GetComponent<MenuOptionSelection>().checkedTexture, Find(entry).GetComponent<GUITexture>().texture);
	}

	[Fact]
	public void EnteringShowsTheStoredOptions()
	{
		// Stored values must show on entry: sensitivity 0.5 as the knob at x 0.5, subtitles 1 as a
		// checked box, and language 1 as English checked. Opening must raise no alert.
		PlayerPrefs.SetFloat("OptionSensitivity", 0.5f);
		PlayerPrefs.SetInt("OptionSubtitles", 1);
		PlayerPrefs.SetFloat("OptionLanguage", 1);

		OpenOptions();

		Assert.Equal(0.5f, Find("Knob").transform.position.x, 3);
		Assert.Same(Find("Subtitles").GetComponent<MenuOptionCheckbox>().checkedTexture, Find("SubtitlesBox").GetComponent<GUITexture>().texture);
		Checked("English");
		Assert.DoesNotContain(log, line => line.StartsWith("Alert"));
	}

	[Fact]
	public void KeysMoveWithWrapStepTheSliderAndLeavingSaves()
	{
		OpenOptions();
		MenuSystemInterface menu = Data.menuSystem;

		// The first Down selects entry 0, the sensitivity slider. Each Right adds 0.05, so two
		// give 0.1, and three Lefts from 0.1 stop at 0 rather than going negative.
		UnityHost.Press(KeyCode.DownArrow);
		Assert.Equal(0, menu.selectionPointer);
		UnityHost.Press(KeyCode.RightArrow);
		UnityHost.Press(KeyCode.RightArrow);
		Assert.Equal(0.1f, Option("Sensitivity").Value, 3);
		UnityHost.Press(KeyCode.LeftArrow);
		UnityHost.Press(KeyCode.LeftArrow);
		UnityHost.Press(KeyCode.LeftArrow);
		Assert.Equal(0f, Option("Sensitivity").Value);

		// Up from 0 wraps to 5, the last of six entries, and Down from 5 wraps back to 0.
		UnityHost.Press(KeyCode.UpArrow);
		Assert.Equal(5, menu.selectionPointer);
		UnityHost.Press(KeyCode.DownArrow);
		Assert.Equal(0, menu.selectionPointer);

		// One more Right gives 0.05, and Escape writes it to OptionSensitivity and returns to the
		// main menu.
		UnityHost.Press(KeyCode.RightArrow);
		UnityHost.Press(KeyCode.Escape);
		Assert.Equal(0.05f, PlayerPrefs.GetFloat("OptionSensitivity"), 3);
		Assert.NotNull(Find("MainMenu"));

		// On a freshly opened menu, Right also selects entry 0.
		Choose("Options");
		menu = Data.menuSystem;
		UnityHost.Press(KeyCode.RightArrow);
		Assert.Equal(0, menu.selectionPointer);
		MenuButton language = Find("Language").GetComponent<MenuButton>();
		MenuButton control = Find("Control").GetComponent<MenuButton>();
		// With forceDirection and linked neighbours, Right and Left move between Language at 2 and
		// Control at 3 instead of changing either option, so both stay 0.
		language.forceDirection = control.forceDirection = true;
		language.rightDirection = control;
		control.leftDirection = language;
		menu.SetPointer(2);
		UnityHost.Press(KeyCode.RightArrow);
		Assert.Equal(3, menu.selectionPointer);
		Assert.Equal(0f, Option("Control").Value);
		UnityHost.Press(KeyCode.LeftArrow);
		Assert.Equal(2, menu.selectionPointer);
		Assert.Equal(0f, Option("Language").Value);
	}

	[Fact]
	public void DraggingTheBarSetsTheValueAndEmptySetsZero()
	{
		OpenOptions();

		// Pressing the mouse at 0.6 of the width and 0.8 of the height sets 0.75, and dragging to
		// 0.25 of the width sets 0.
		UnityHost.SetMouse(0.6f * Screen.width, 0.8f * Screen.height);
		UnityHost.SetMouseButton(0, true);
		UnityHost.Run(0.1f);
		Assert.Equal(0.75f, Option("Sensitivity").Value, 3);

		UnityHost.SetMouse(0.25f * Screen.width, 0.8f * Screen.height);
		UnityHost.Run(0.1f);
		Assert.Equal(0f, Option("Sensitivity").Value);
		UnityHost.SetMouseButton(0, false);

		Data.menuSystem.SetPointer(0);
		// Twenty-five steps of 0.05 from 0 would give 1.25, but the value stops at 1.
		for (int i = 0; i < 25; i++)
		{
			Data.menuSystem.ActionDirection(InputInterpreter.Direction.right);
		}
		Assert.Equal(1f, Option("Sensitivity").Value);
	}

	[Fact]
	public void CheckboxTogglesOnClickAndOnActionOnlyWhenSelected()
	{
		OpenOptions();

		// A click toggles subtitles on. Calling Action while the checkbox is not the selected
		// entry changes nothing. Selecting entry 1 with two Downs and pressing Return toggles it
		// off and shows the unchecked texture.
		Click("SubtitlesBox");
		Assert.True(Option("Subtitles").StateIfBool);

		Find("Subtitles").GetComponent<MenuOptionCheckbox>().Action();
		Assert.True(Option("Subtitles").StateIfBool);

		UnityHost.Press(KeyCode.DownArrow);
		UnityHost.Press(KeyCode.DownArrow);
		UnityHost.Press(KeyCode.Return);
		Assert.False(Option("Subtitles").StateIfBool);
		Assert.Same(Find("Subtitles").GetComponent<MenuOptionCheckbox>().uncheckedTexture, Find("SubtitlesBox").GetComponent<GUITexture>().texture);
	}

	[Fact]
	public void SelectionPicksByClickOrWrapsByKeysAndAlertsOnLanguageChange()
	{
		OpenOptions();

		// Clicking English sets language 1 and logs the restart alert. Three Downs then select
		// entry 2, Right wraps the value from 1 to 0, German, with the German alert, and with
		// MenuOptionSelection.blocked set clicks are ignored.
		Click("English");
		Assert.Equal(1f, Option("Language").Value);
		Checked("English");
		Assert.Contains("Alert: Switch language - In order to load the interface with the new language,\n please restart the app.", log);

		for (int i = 0; i < 3; i++)
		{
			UnityHost.Press(KeyCode.DownArrow);
		}
		UnityHost.Press(KeyCode.RightArrow);
		Assert.Equal(0f, Option("Language").Value);
		Checked("German");
		Assert.Contains(log, line => line.StartsWith("Alert: Sprache wechseln"));

		MenuOptionSelection.blocked = true;
		Click("English");
		Assert.Equal(0f, Option("Language").Value);
	}

	[Fact]
	public void ChangedOptionsReachCameraAndRumble()
	{
		OpenOptions();

		// Free sets CameraManager.dynamicMode at once. Gamepad turns on gamepad control and starts
		// a rumble whose timer reads about 0.4 and is -1 once 0.5 s have passed.
		Click("Free");
		Assert.Equal(CameraManager.DynamicMode.Free, CameraManager.dynamicMode);

		Click("Gamepad");
		Assert.True(Options.isGamepadControl());
		FieldInfo timer = typeof(ControllerRumbleManager).GetField("timer", BindingFlags.NonPublic | BindingFlags.Instance);
		Assert.Equal(0.4f, (float)timer.GetValue(Data.rumbleManager), 1);
		UnityHost.Run(0.5f);
		Assert.Equal(-1f, (float)timer.GetValue(Data.rumbleManager));
	}

	[Fact]
	public void OptionsSetInTheMainMenuReachTheRigBuiltLater()
	{
		OpenOptions();
		// The drag sets sensitivity 0.75 and Free sets the camera mode before any rig exists.
		// After starting with 5 and Return, the new rig's horizontal mouse sensitivity reads 12
		// and the mode is still Free.
		UnityHost.SetMouse(0.6f * Screen.width, 0.8f * Screen.height);
		UnityHost.SetMouseButton(0, true);
		UnityHost.Run(0.1f);
		UnityHost.SetMouseButton(0, false);
		Click("Free");
		UnityHost.Press(KeyCode.Escape);

		Choose("5");
		UnityHost.Run(0.2f);
		UnityHost.Press(KeyCode.Return);

		Assert.Equal(12f, CameraManager.MasterCam.GetComponent<A3MasterCam>().horizontal.mouseSensitivity, 3);
		Assert.Equal(CameraManager.DynamicMode.Free, CameraManager.dynamicMode);
	}
}
