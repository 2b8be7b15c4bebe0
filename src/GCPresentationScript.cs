/*
 * Registers itself as Data.skip on Start and offers three skip entry points. Each entry point
 * restores Time.timeScale to 1 and hands control to the script interpreter with a fixed action
 * number. Skip first clears sounds and the independent interpreter, and SkipClimb first zeroes the
 * player's climb animator integers.
 */
using UnityEngine;

public class GCPresentationScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Data.skip = this;
    }
	
	public void Skip()
    {
        print("This");
        Time.timeScale = 1;

        Data.SoundM.ClearSounds();
        Data.TM.Skip();

        ScriptInterpreter.ClearIndependentInterpreter();
        ScriptInterpreter.SetAction(151);
    }

    public void SkipClimb()
    {
        print("This");
        Time.timeScale = 1;

        Data.Player.GetComponent<CharacterBehavior>().animator.SetInteger("ClimbDirection", 0);
        Data.Player.GetComponent<CharacterBehavior>().animator.SetInteger("Climb", 0);

        ScriptInterpreter.SetAction(177);
    }

    public void SkipWall()
    {
        print("This");
        Time.timeScale = 1;

        ScriptInterpreter.SetAction(390);
    }
}
