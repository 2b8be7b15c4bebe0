/*
 * On mouse release, or from MenuManager's ActionInput, moves showPages to the origin and hidePages
 * to x 1001. A page listed in both arrays ends up hidden.
 */
using UnityEngine;

public class MainMenuSwitch : MonoBehaviour {
	
	public GameObject[] hidePages;
	public GameObject[] showPages;
	
	void Start () 
	{
		
	}
	
	void Update () 
	{
		
	}
	
	public void OnMouseUp()
	{
		foreach(GameObject obj in showPages)
		{
			obj.transform.position = new Vector3(0,0,0);
		}
		foreach(GameObject obj in hidePages)
		{
			obj.transform.position= new Vector3(1001,0,0);
		}
	}
}
