using UnityEngine;

/// <summary>
/// Scales the GUIText's font to the screen height and, with a reference object, places the text
/// beside it: offset in fractions of the reference's size from its left and vertical middle.
/// </summary>
public class GUI_SaP_Text : MonoBehaviour
{
	public GUI_SaP_ObjRelative referenceObject;
	public float fontFraction = 0.03f;
	public Vector2 offset = new Vector2(0.05f, 0);

	public void Adjust()
	{
		GUIText text = GetComponent<GUIText>();
		text.fontSize = Mathf.RoundToInt(fontFraction * Screen.height);
		if (referenceObject)
		{
			Rect rect = referenceObject.GetComponent<GUITexture>().GetScreenRect();
			transform.position = new Vector3(0, 0, transform.position.z);
			text.anchor = TextAnchor.MiddleLeft;
			text.pixelOffset = new Vector2(rect.x + offset.x * rect.width, rect.y + rect.height / 2 + offset.y * rect.height);
		}
	}
}
