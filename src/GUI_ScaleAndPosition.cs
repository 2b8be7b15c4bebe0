using UnityEngine;

/// <summary>
/// Sizes and places the GUITexture by fractions of the screen: x, y from the lower left, width
/// and height.
/// </summary>
public class GUI_ScaleAndPosition : MonoBehaviour
{
	public Rect screenFraction = new Rect(0, 0, 1, 1);

	public virtual void AdjustGUI()
	{
		GetComponent<GUITexture>().pixelInset = new Rect(screenFraction.x * Screen.width, screenFraction.y * Screen.height, screenFraction.width * Screen.width, screenFraction.height * Screen.height);
	}
}
