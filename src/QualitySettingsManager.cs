using UnityEngine;

/// <summary>
/// Applies the Quality option to the engine's quality level.
/// </summary>
public static class QualitySettingsManager
{
	public static void Init()
	{
		QualitySettings.SetQualityLevel(Mathf.RoundToInt((Options.optionTable["Quality"] as Options.Option).Value));
	}
}
