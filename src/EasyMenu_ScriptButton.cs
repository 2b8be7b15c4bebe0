/*
 * A menu button that parses its parameter as an integer and passes it to
 * ScriptInterpreter.SetAction.
 */
using UnityEngine;

public class EasyMenu_ScriptButton : EasyMenu_Button {

	public override void Action ()
	{
		base.Action ();
		ScriptInterpreter.SetAction (int.Parse(parameter), 13);
    }
}
