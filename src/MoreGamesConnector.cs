using UnityEngine;

/// <summary>
/// Connects the more-games page of a game; it is shown in the language GetLanguage gives.
/// </summary>
public abstract class MoreGamesConnector : MonoBehaviour
{
	public abstract string GetLanguage();
}
