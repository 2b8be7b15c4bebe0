using UnityEngine;

/// <summary>
/// Sets the GUIText's font size to a fraction of the screen height.
/// </summary>
public class ScaleGUIText : MonoBehaviour
{
	public float fontFraction = 0.03f;

	public void Start()
	{
		GetComponent<GUIText>().fontSize = Mathf.RoundToInt(fontFraction * Screen.height);
	}
}
