/// <summary>
/// The localized contents and the alias of the language each one uses, from the Language option.
/// </summary>
public static class LocalizationOptionsManager
{
	public static string[] contents = { "text", "speech" };

	public static string GetAliasOfActiveContent(string content)
	{
		if ((Options.optionTable["Language"] as Options.Option).Value == 1f)
		{
			return "en";
		}
		return "ge";
	}
}
