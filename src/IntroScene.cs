/*
 * Initializes Data, waits secondsToWait seconds of game time, and then loads the scene named
 * LoadOptionsScene.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Main/Special Scenes/Intro Scene")]
public class IntroScene : MonoBehaviour {
	
	public float 			secondsToWait;
	
	IEnumerator Start() 
	{
		Data.Initialize ();
		yield return StartCoroutine(MyWaitFunction(secondsToWait));
		LoadNextScene();
	}
	
	void Update () 
	{
	}
	
	void LoadNextScene()
	{
		Application.LoadLevel("LoadOptionsScene");
	}
	
	IEnumerator MyWaitFunction(float delay)
    {
        float timer = Time.time + delay;
        // Checks once per frame against Time.time, so the wait follows scaled game time.
        while(Time.time < timer)
        {
            yield return null;
        }
    }
}
