using UnityEngine;

/// <summary>
/// Shows the spoken lines as subtitles (when subtitlesOn) with their speech.
/// </summary>
public class TextManager : MonoBehaviour
{
	public bool subtitlesOn = true;
	public GUIText subtitle;
	public AudioSource speech;

	void Awake()
	{
		Data.TM = this;
	}

	/// <summary>
	/// Ends the current line: the speech stops and the subtitle goes.
	/// </summary>
	public void Skip()
	{
		speech.Stop();
		subtitle.text = string.Empty;
	}
}
