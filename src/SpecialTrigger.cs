/*
 * A trigger on layer 16 whose GameObject name is parsed as an interpreter action id. It reacts
 * only to Data.Player when player is set, and otherwise only to triggerObject. On enter it may
 * disable itself and disable or destroy the entering object, then runs the action. On exit it runs
 * the same action with 11 as the extra argument.
 */
using UnityEngine;

[AddComponentMenu("Normal/Trigger/SpecialTrigger")]
public class SpecialTrigger : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
        //für Cursor - Layer 16 für speziell Trigger - Dieser Sollte nicht auf dem Player sein
        gameObject.layer = 16;
        //Dem collider trigger zuweisen
        GetComponent<Collider>().isTrigger = true;
    }

    // Update is called once per frame
    void Update ()
    {
		
	}

    public bool destroyObjAfterHit;
    public bool disableColliderAfterHit;

    public GameObject triggerObject;

    /// <summary>
    /// Selects the filter: true compares the entering object against Data.Player, false against
    /// triggerObject.
    /// </summary>
    public bool player;

    public bool disableAfterHit = true;

    void OnTriggerEnter(Collider coll)
    {
        if (player)
        {
            if (coll.gameObject == Data.Player)
            {
                if (disableAfterHit)
                {
                    // Disabling this collider is what makes the trigger fire only once;
                    // disableAfterHit defaults to true.
                    GetComponent<Collider>().enabled = false;
                    ScriptInterpreter.Set(gameObject.name + ",false)");
                }

                if (disableColliderAfterHit)
                {
                    coll.gameObject.GetComponent<Collider>().enabled = false;
                }

                if (destroyObjAfterHit)
                {
                    Destroy(coll.gameObject);
                }

                // int.Parse throws on a non-numeric name, so the GameObject must be named like
                // "151".
                ScriptInterpreter.SetAction(int.Parse(gameObject.name));
            }
        }

        else
        {
            if (coll.gameObject == triggerObject)
            {
                if (disableAfterHit)
                {
                    GetComponent<Collider>().enabled = false;
                    ScriptInterpreter.Set(gameObject.name + ",false)");
                }

                if (disableColliderAfterHit)
                {
                    coll.gameObject.GetComponent<Collider>().enabled = false;
                }

                if (destroyObjAfterHit)
                {
                    Destroy(coll.gameObject);
                }

                ScriptInterpreter.SetAction(int.Parse(gameObject.name));
            }
        }
    }

    void OnTriggerExit(Collider coll)
    {
        if (player)
        {
            if (coll.gameObject == Data.Player)
            {
                // Exit has no one-shot handling and fires again each time the matching object
                // leaves.
                ScriptInterpreter.SetAction(int.Parse(gameObject.name), 11);
            }
        }

        else
        {       
            if (coll.gameObject == triggerObject)
            {
                ScriptInterpreter.SetAction(int.Parse(gameObject.name), 11);
            }
        }
    }
}
