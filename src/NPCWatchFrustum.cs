/*
 * Feeds trigger contacts to the FacialBehavior on mainObject, aiming its gaze at each entering
 * object, or at its head bone when it has a CharacterSetup.
 */
using UnityEngine;


public class NPCWatchFrustum : MonoBehaviour {

    [HideInInspector]
    public GameObject mainObject;
    [HideInInspector]
    public LayerMask ObjectsOfInterest;

    void Start ()
    {
    }

    void Update()
    {
     
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.GetComponent<CharacterSetup>())
        {
            mainObject.GetComponent<FacialBehavior>().SetLookAt(collider.gameObject.GetComponent<CharacterSetup>().HeadBone);
        }
        else
        {
            mainObject.GetComponent<FacialBehavior>().SetLookAt(collider.gameObject);
        }
    }

    /// <summary>
    /// Any exit clears the gaze, even while other objects remain inside.
    /// </summary>
    void OnTriggerExit()
    {
       mainObject.GetComponent<FacialBehavior>().ClearLookAt();
    }


}
