using UnityEngine;

/// <summary>
/// Button of the older menu: a click runs the action of the screenplay row its name gives.
/// </summary>
public class GUI_ScriptButton : MonoBehaviour
{
	public void OnMouseUp()
	{
		ScriptInterpreter.SetAction(int.Parse(gameObject.name));
	}
}
