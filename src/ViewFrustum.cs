using UnityEngine;

public class ViewFrustum : MonoBehaviour {

    public GameObject Character;
    public string[] interestingTags; // Only interested in games objects with one of these Tags

    private GameObject nearestObj;

    public int containTestCounter;

    void Start ()
    {
    }

    void OnTriggerEnter(Collider collisionObject)
    {
        foreach (string t in interestingTags)
        {
            // The owning Character is skipped, and the break makes sure each object is added at
            // most once per entry.
            if (collisionObject.gameObject.tag == t && collisionObject.gameObject != Character)
            {
                // Notify ObjectSelection Script
                Data.objectSelectionScript.AddToSelection (collisionObject.gameObject);
                break;
            }
        }
    }

    /// <summary>
    /// Every leaving object is removed, tagged or not, so RemoveFromSelection also gets objects
    /// that were never added.
    /// </summary>
    void OnTriggerExit(Collider collisionObject)
    {
        // Notify ObjectSelection Script
        Data.objectSelectionScript.RemoveFromSelection(collisionObject.gameObject);	
    }

    public void HighlightObjects()
    {
    }


    /// <summary>
    /// Turning the collider off stops trigger enter and exit events, so the selection no longer
    /// changes while this is deactivated.
    /// </summary>
    public void Deactivate()
    {
        // Deactivate Mouse Interaction for this Object
        this.gameObject.GetComponent<Collider>().enabled = false;
    }

    public void Activate()
    {
        // Acitivate again
        this.gameObject.GetComponent<Collider>().enabled = true;
    }

}
