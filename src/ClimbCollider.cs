/*
 * Trigger volume that keeps the ClimbHandler on characterObject told which objects are inside it,
 * adding them on enter and removing them on exit.
 */
using UnityEngine;

[AddComponentMenu("Normal/Character/Climb Collider")]
public class ClimbCollider : MonoBehaviour
{
	public GameObject characterObject;
	
	private ClimbHandler climbHandler;
	
	void Start ()
	{
		climbHandler = characterObject.GetComponent<ClimbHandler>();
	}

	void Update () 
	{
		
	}

	void OnTriggerEnter(Collider coll)
	{
		climbHandler.ClimbComponents.Add(coll.gameObject);

		// Only untagged objects are retagged, and the tag stays after they leave.
		if(coll.gameObject.tag == "Untagged") coll.gameObject.tag = "CCBrace";
	}

	void OnTriggerExit(Collider coll)
	{
		climbHandler.ClimbComponents.Remove(coll.gameObject);
	}
}
