/// <summary>
/// Reaches the scene's LocaManagerEdit, which loads the speech of the active language.
/// </summary>
public static class LocalizationManager
{
	public static LocaManagerEdit locaManager;

	public static void UnblockAndLoadSpeechBundle()
	{
		locaManager.LoadSpeechBundle(LocalizationOptionsManager.GetAliasOfActiveContent("speech"));
	}
}
