/*
 * Releasing the mouse here resumes play: it reapplies the overall state, moves the in-game menu
 * aside and restores time scale 1.
 */
using UnityEngine;

public class InGame_Continue : MonoBehaviour {
	
	void Start () 
	{
	
	}
	
	
	void Update () 
	{
	}
	
	void OnMouseUp()
	{
		Data.ChangeOverallGameState(Data.overallGameState);
		Data.inGameMenu.transform.position= new Vector3(100,0,0);
		Time.timeScale=1;
		print ("This");
	}
}
