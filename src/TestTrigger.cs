/*
 * A test trigger on layer 11 that plays the player's Int_PushButton animation on any enter and
 * logs enter and exit. Once resetReal is set, LateUpdate zeroes the animator's Interaction integer
 * every frame; resetReal becomes true one frame after reset does.
 */
using UnityEngine;

[AddComponentMenu("Normal/Trigger/TestTrigger")]
public class TestTrigger : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
        gameObject.layer = 11;
    }

    // Update is called once per frame
    void Update ()
    {
		
	}

    void OnTriggerEnter()
    {
        Data.Player.GetComponent<Animation>().Play("Int_PushButton");
        print("Enter");
    }

    void OnTriggerExit()
    {
        print("Exit");
    }

    bool reset;
    bool resetReal;
    void LateUpdate()
    {
        if (resetReal)
        {
            Data.Player.GetComponent<CharacterBehavior>().animator.SetInteger("Interaction", 0);
        }

        if (reset)
        {
            resetReal = true;
        }
    }
}
