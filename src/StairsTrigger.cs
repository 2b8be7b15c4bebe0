/*
 * Sets onStairs on any entering object that has a CharacterBehavior and clears it when that object
 * leaves; other colliders are ignored.
 */
using UnityEngine;

[AddComponentMenu("Normal/Trigger/StairsTrigger")]
public class StairsTrigger : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
        
    }

    // Update is called once per frame
    void Update ()
    {
		
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.GetComponent<CharacterBehavior>())
        {
            // No count is kept, so leaving one of two overlapping stairs triggers clears the flag.
            other.gameObject.GetComponent<CharacterBehavior>().onStairs = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.GetComponent<CharacterBehavior>())
        {
            other.gameObject.GetComponent<CharacterBehavior>().onStairs = false;
        }
    }
}
