using UnityEngine;

/// <summary>
/// Debug analyser; FPSCounter shows the frames per second while it is active.
/// </summary>
public class GameAnalyser : MonoBehaviour
{
	public GameObject FPSCounter;

	void Update()
	{
		if (FPSCounter.activeSelf && Time.unscaledDeltaTime > 0)
		{
			FPSCounter.GetComponent<GUIText>().text = Mathf.RoundToInt(1f / Time.unscaledDeltaTime) + " FPS";
		}
	}
}
