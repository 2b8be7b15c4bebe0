/*
 * Releasing the mouse over this collider returns to the menu through ScriptInterpreter.
 */
using UnityEngine;

public class InGame_BackToMenu : MonoBehaviour {
	
	public string sceneName;
	
	void Start () 
	{
	
	}
	
	
	void Update () 
	{
	}
	
	void OnMouseUp()
	{
		ScriptInterpreter.BackToMenu();
	}
}
