/*
 * At Start, registers itself with the BalanceTrigger on both ends. Given the player's position, it
 * orders the ends by distance and picks the matching camera handler.
 */
using UnityEngine;

public class BalanceObj : MonoBehaviour {

	public GameObject End1;
	public GameObject End2;
	public GameObject camHandlerFromEnd1;
	public GameObject camHandlerFromEnd2;
	public bool camFade = true;
	// Use this for initialization
	void Start () {
		End1.GetComponent<BalanceTrigger>().BalanceObj = this.gameObject;

		End2.GetComponent<BalanceTrigger>().BalanceObj = this.gameObject;
	}

	// Update is called once per frame
	void Update () {
		
	}

	public GameObject[] GetEnds(Vector3 playerPosition)
	{
		float dstToEnd1 = Vector3.Distance(playerPosition,End1.transform.position);
		float dstToEnd2 = Vector3.Distance(playerPosition,End2.transform.position);
		
		// Returns the nearer end, the farther end, then the nearer end's camera handler. On a tie,
		// End2 counts as nearer.
		if(dstToEnd1 < dstToEnd2)
		{
			return new GameObject[]{End1,End2,camHandlerFromEnd1};
		}
		
		return new GameObject[]{End2,End1,camHandlerFromEnd2};
	}
}
