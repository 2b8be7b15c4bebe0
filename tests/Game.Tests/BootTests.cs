using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void StartReachesTheMainMenu()
	{
		Boot();

		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		Assert.Equal(Data.GameState.MainMenu, Data.overallGameState);
		Assert.Equal("Neues Spiel", Data.aText[0]);
		Assert.Equal(4, Data.currentSceneIndex);
		Assert.True(Data.gameInitialized);
	}

	[Fact]
	public void MainMenuPointerFollowsTheMouse()
	{
		Boot();

		Hover("Quit");

		Assert.Equal(1, Data.menuSystem.selectionPointer);
		Assert.Same(Find("Quit").GetComponent<MenuButton>().highlight, Find("Quit").GetComponent<GUITexture>().texture);
		Assert.Same(Find("5").GetComponent<MenuButton>().normal, Find("5").GetComponent<GUITexture>().texture);
	}
}
