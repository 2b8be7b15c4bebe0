using UnityEngine;

/// <summary>
/// Script orders beyond the interpreter's own: each instance registers itself, and SetOrder
/// returns true for an order it handled.
/// </summary>
public abstract class SIFunctions : MonoBehaviour
{
	void Awake()
	{
		ScriptInterpreter.functions.Add(this);
	}

	public abstract bool SetOrder(string para);
}
