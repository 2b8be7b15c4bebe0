/*
 * Older cutscene player. startCutscene plays the clip named after the cutscene on each involved
 * object, pauses ScriptInterpreter and sets the Cutscene state. Update ends the cutscene after the
 * configured time when forceTimeOut is set, and otherwise once no involved object is still playing
 * that clip.
 */
using UnityEngine;
using System;
using System.Collections;

[AddComponentMenu("Main/Modules/Cutscene Manager")]
public class CutsceneManager_old : MonoBehaviour {

	[Serializable]
	public class CutScene {
		public string name;
		public GameObject[] InvolvedObjects;
		public bool forceTimeOut;
		public float time;
	};
	
	private bool byTime;
	public bool cutsceneActive;
	public float timer;
	
	private string activeCSName;
	private CutScene activeCS;
	public CutScene[] Cutscenes;
	
	private Hashtable names;
	
	// Use this for initialization
	void Start () {
		names = new Hashtable();
		int count = 0;
		
		foreach (CutScene cs in Cutscenes) 
		{
			// Duplicate cutscene names make Hashtable.Add throw.
			names.Add(cs.name, count);
			count++;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(cutsceneActive)
		{	
			if(byTime)
			{
				timer -= Time.deltaTime;
			
				if(timer <= 0)
				{
					EndCutscene();
				}
			}else
			{
				bool playing = false;
			
				foreach(GameObject involvedObject in activeCS.InvolvedObjects)
				{
	
					// The check goes by clip name, so every involved object needs a clip named
					// like the cutscene.
					if(involvedObject.GetComponent<Animation>().IsPlaying(activeCSName))
					{
						playing = true;
						break;
					}	
				} 
			
				if(!playing)
				{
					EndCutscene();
				}
		
			}
		}
	}
	
	public void startCutscene(string sceneName)
	{
		// An unknown name gives a null lookup, which throws when it is unboxed to int.
		activeCS = Cutscenes[(int)names[sceneName]];
		activeCSName = sceneName;
		foreach(GameObject involvedObject in activeCS.InvolvedObjects)
		{
			involvedObject.GetComponent<Animation>().Play(sceneName);
		}
		
		if(activeCS.forceTimeOut)
		{
			byTime = true;
			timer = activeCS.time;
			cutsceneActive = true;
		}else
		{
			byTime = false;
			cutsceneActive = true;
		}
		
		// Script work stays paused until EndCutscene turns it back on.
		ScriptInterpreter.interpreterWork = false;
		
		Data.ChangeGameState(Data.GameState.Cutscene);
	}
	
	
	public void EndCutscene()
	{
		cutsceneActive = false;
		
		Data.ChangeGameState(Data.GameState.Normal);
		ScriptInterpreter.interpreterWork = true;
	}
}
