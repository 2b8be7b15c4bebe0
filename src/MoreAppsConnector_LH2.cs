/*
 * Reports the alias of the active text content as the language.
 */
using UnityEngine;

public class MoreAppsConnector_LH2 : MoreGamesConnector {

	public override string GetLanguage () 
	{
		return LocalizationOptionsManager.GetAliasOfActiveContent("text");
	}


}
