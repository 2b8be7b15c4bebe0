/// <summary>
/// Game settings: where the editor downloads the screenplay and loca from, and the scenes the
/// start-up chain loads.
/// </summary>
public class GameData
{
	public string screenplayPath = string.Empty;
	public string locaPath = string.Empty;
	public string mainMenuScene = "MainMenu";
	public string gameInitializeScene = "GameInitialize";
}
