using UnityEngine;

/// <summary>
/// The tooltip of the interact display; at Mouse it follows the pointer.
/// </summary>
public class InteractDisplayTooltip : MonoBehaviour
{
	public enum TooltipPosition { Object, Mouse }

	public TooltipPosition tooltipPosition = TooltipPosition.Object;

	void Update()
	{
		if (tooltipPosition == TooltipPosition.Mouse)
		{
			transform.position = new Vector3(Input.mousePosition.x / Screen.width, Input.mousePosition.y / Screen.height, transform.position.z);
		}
	}
}
