/*
 * A trigger volume that adds its listed objects to the shared selection script's candidates on
 * enter. On exit it removes them and then refreshes which objects are in view.
 */
using UnityEngine;

[AddComponentMenu("Normal/Trigger/SelectionTrigger")]
public class SelectionTrigger : MonoBehaviour
{
    public GameObject[] objectsToSelect;

    public bool inside;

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

    void OnTriggerEnter(Collider coll)
    {
        inside = true;

        for (int i=0; i<objectsToSelect.Length;i++)
        {
            Data.objectSelectionScript.ObjectCandidates.Add(objectsToSelect[i]);
        }
    }

    void OnTriggerExit(Collider coll)
    {
        inside = false;

        for (int i = 0; i < objectsToSelect.Length; i++)
        {
            Data.objectSelectionScript.RemoveFromSelection(objectsToSelect[i]);
        }

        // The refresh runs after removal, so it works from the reduced candidate set.
        Data.objectSelectionScript.UpdateObjectsInView();
    }
}
