/*
 * A trigger on cursor layer 11. When any collider enters, it can disable its own collider and
 * report that to the interpreter, and it can disable or destroy the entering object. It then
 * always starts the interpreter sequence named after this GameObject.
 */
using UnityEngine;

[AddComponentMenu("Normal/Trigger/SequenceTrigger")]
public class SequenceTrigger : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
        //für Cursor
        gameObject.layer = 11;
        //Dem collider trigger zuweisen
        GetComponent<Collider>().isTrigger = true;
    }

    // Update is called once per frame
    void Update ()
    {
		
	}

    public bool destroyObjAfterHit;
    public bool disableColliderAfterHit;

    /// <summary>
    /// On by default, so the trigger fires once unless something re-enables its collider.
    /// </summary>
    public bool disableAfterHit = true;

    void OnTriggerEnter(Collider coll)
    {
        print("TriggerEnter " + gameObject.name + " - " + coll.name + " - " + coll.gameObject.transform.position);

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

            ScriptInterpreter.StartSequence(gameObject.name + ",false");
    }

    void OnTriggerExit(Collider coll)
    {
    }
}
