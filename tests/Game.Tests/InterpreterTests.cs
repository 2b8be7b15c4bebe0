/*
 * Checks how ScriptInterpreter runs actions, pushed orders and the debug console, and how it
 * builds the cascading menu from script. Each test boots to the main menu, starts actions by
 * number and reads the results from Data.aObj after a frame or a short run.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class InterpreterTests : GameTest
{
	[Fact]
	public void ActionRunsItsOrdersInTurnAndWaitsWhileStopped()
	{
		Boot();

		// After one frame row 7 reads "seen" while row 3 is still "0"; the order that sets row 3
		// runs only once interpreterWork is true again.
		ScriptInterpreter.SetAction(7);
		UnityHost.Frame();
		Assert.Equal("seen", Data.aObj[7, 3]);
		Assert.Equal("0", Data.aObj[3, 3]);

		ScriptInterpreter.interpreterWork = false;
		UnityHost.Run(0.5f);
		Assert.Equal("0", Data.aObj[3, 3]);

		ScriptInterpreter.interpreterWork = true;
		UnityHost.Frame();
		Assert.Equal("1", Data.aObj[3, 3]);
	}

	[Fact]
	public void PushedOrdersGoAheadOrAfterAndUnknownOnesAreLogged()
	{
		Boot();

		ScriptInterpreter.SetAction(7);
		// The order pushed with false runs in the first frame, ahead of the action's own orders,
		// so row 7 is still "0"; the order pushed with true runs after them, so row 7 ends as
		// "last".
		ScriptInterpreter.PushOrder(0, 0, 0, "dance()", false);
		ScriptInterpreter.PushOrder(0, 0, 0, "Set(7,last)", true);
		UnityHost.Frame();
		Assert.Contains("ScriptInterpreter: unknown order \"dance()\"", log);
		Assert.Equal("0", Data.aObj[7, 3]);

		UnityHost.Run(0.1f);
		Assert.Equal("1", Data.aObj[3, 3]);
		Assert.Equal("last", Data.aObj[7, 3]);
	}

	[Fact]
	public void IndependentActionRunsWhileTheScriptWaits()
	{
		Boot();
		ScriptInterpreter.interpreterWork = false;

		// Started with true as its third argument, the action runs even while interpreterWork is
		// false.
		ScriptInterpreter.SetAction(7, 13, true);
		UnityHost.Run(0.1f);

		Assert.Equal("1", Data.aObj[3, 3]);
	}

	[Fact]
	public void ConsoleRunsCommands()
	{
		Boot();

		UnityHost.Press(KeyCode.F12);
		Assert.Equal(Data.GameState.Konsole, Data.gameState);

		TypeLine("interact Credits");
		UnityHost.Run(0.1f);
		Assert.Equal("seen", Data.aObj[7, 3]);

		TypeLine("getIndex Chest Village");
		// The console output field is private, so it is read by reflection; Chest in Village has
		// index 12, which addInv then puts into the inventory.
		Assert.Equal("12", typeof(ScriptKonsole).GetField("konsoleOutput", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Data.konsole));

		TypeLine("addInv Chest Village");
		UnityHost.Run(0.1f);
		Assert.Contains(12, Data.Inventar.GetComponent<DragDropInventory>().items);

		// Focus is cleared from any GUI control before F12 closes the console; with no scene
		// entered, the state falls back to MainMenu.
		GUI.FocusControl(string.Empty);
		UnityHost.Press(KeyCode.F12);
		Assert.False(Data.konsole.isActive);
		Assert.Equal(Data.GameState.MainMenu, Data.gameState);
	}

	[Fact]
	public void SetMenuBuildsTheCascadingMenu()
	{
		Boot();

		Choose("19");
		UnityHost.Run(0.1f);
		EasyMenu_Menu menu = EasyMenu.instance;
		Assert.Equal(2, menu.levels[0].buttons.Length);
		Assert.Equal("Neues Spiel", menu.levels[0].buttons[0].buttonScript.text.text);

		// The second top-level button is a next-level button that opens a second level, and that
		// level's button runs action 7.
		Click(menu.levels[0].buttons[1].buttonObj);
		Assert.IsType<EasyMenu_NextLevelButton>(menu.levels[0].buttons[1].buttonScript);
		Assert.Equal("Abspann", menu.levels[1].buttons[0].buttonScript.text.text);

		Click(menu.levels[1].buttons[0].buttonObj);
		UnityHost.Run(0.1f);
		Assert.Equal("seen", Data.aObj[7, 3]);
	}
}
