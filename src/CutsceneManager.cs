/*
 * Plays timeline cutscenes built from cameras, animations, script tasks and time stamps, and
 * registers itself as Data.cutsceneManager. Once StartCutscene points at the first stamp, Update
 * adds frame time and fires every stamp whose time has passed, walking the array through pointer.
 * Because of that walk, stamps must be in time order, which SortTimeStamps provides. Stamps switch
 * the active camera, play an animation, push a task line to ScriptInterpreter, or end the
 * cutscene. Ending re-enables the CameraManager camera and sets the overall state to Normal.
 */
using System;
using UnityEngine;


[AddComponentMenu("Main/Modules/Cutscene Manager")]
public class CutsceneManager : MonoBehaviour
{	
	public GUIText timerShow;
	public float time;
	public bool isActive;
	public bool editMode;
	public int pointer;
	public int currentCutsceneIndex;
	public KindOfStamp currentEditedStamps;
	public GameObject activeCam;
	
	[Serializable]
	public enum KindOfStamp{
		Camera,
		Animation,
		Text,
		End
	};
	public TimeStamp nextTimeStamp;
	public Cutscene[] cutscenes;
	[Serializable]
	public class TimeStamp{
		public float timeStamp;
		public KindOfStamp kind;
		public int indexOfObject;
		public string extraInformation;
	};
	[Serializable]
	public class MyAnimation{
		public GameObject animatedObject;
		public string animation;
	};
	[Serializable]
	public class Cutscene{
		public string name;
		public GameObject[] cameras;
		public MyAnimation[] animations;
		public string[] tasks;
		public TimeStamp[] timeStamps;
	};
	
	// Use this for initialization
	void Start ()
	{
		Data.cutsceneManager = this;
		// The cutscene plays on Start only before the game is initialized; otherwise the timer
		// label is moved out of view.
		if(!Data.gameInitialized){
			SortTimeStamps();
			StartCutscene();
		}else{
			timerShow.transform.position = new Vector3(1000, 0, 0);
		}
	}
	
	
	// Update is called once per frame
	void Update ()
	{	
		if(isActive){
			time += Time.deltaTime;
			timerShow.text = time.ToString();
	
			while(CheckNextPointer());
		}
	}
	
	public bool CheckNextPointer(){
		
		// The test is strict, so a stamp at 0 fires on the first frame in which time has grown
		// past 0.
		if(nextTimeStamp.timeStamp < time){
			switch(nextTimeStamp.kind){
				case KindOfStamp.Camera:
				
					if(nextTimeStamp.extraInformation != string.Empty){
						cutscenes[currentCutsceneIndex].cameras[nextTimeStamp.indexOfObject].GetComponent<Animation>().Play(nextTimeStamp.extraInformation);
					}
				
					cutscenes[currentCutsceneIndex].cameras[nextTimeStamp.indexOfObject].GetComponent<Camera>().enabled = true;
					if(activeCam){
						activeCam.GetComponent<Camera>().enabled = false;	
					}
					// activeCam is remembered so that the next camera stamp and EndCutscene can
					// switch it off.
					activeCam = cutscenes[currentCutsceneIndex].cameras[nextTimeStamp.indexOfObject];
					break;
				case KindOfStamp.Animation:
					MyAnimation anim = cutscenes[currentCutsceneIndex].animations[nextTimeStamp.indexOfObject];
					// An empty name plays the object's default clip.
					if(anim.animation == string.Empty){
						anim.animatedObject.GetComponent<Animation>().Play();
					}else{
						anim.animatedObject.GetComponent<Animation>().Play(anim.animation);
					}
					break;
				case KindOfStamp.Text:
					ScriptInterpreter.PushOrder(0, 0, 0, cutscenes[currentCutsceneIndex].tasks[nextTimeStamp.indexOfObject], false);
					break;
				case KindOfStamp.End:
					EndCutscene();
					break;
			}
			
			// After the last stamp, whatever its kind, isActive is cleared and EndCutscene runs.
			// An End stamp earlier in the array ends the cutscene, but the stamps after it still
			// fire.
			if(pointer < cutscenes[currentCutsceneIndex].timeStamps.Length-1){
				pointer++;
				nextTimeStamp = cutscenes[currentCutsceneIndex].timeStamps[pointer];
			}else{
				isActive = false;
				EndCutscene();
				return false;
			}
			return true;
		}
		return false;
	}
	
	public void StartCutscene(){
		pointer = 0;
		isActive = true;
		nextTimeStamp = cutscenes[currentCutsceneIndex].timeStamps[pointer];
	}
	
	public void StartCutscene(string scriptObjectName){
		pointer = 0;
		isActive = true;
		nextTimeStamp = cutscenes[currentCutsceneIndex].timeStamps[pointer];
		// The tasks are replaced by column 13 of the Data.aObj row whose number is the given
		// string, split on '#'. A non-numeric string makes int.Parse throw.
		cutscenes[currentCutsceneIndex].tasks = Data.aObj[int.Parse(scriptObjectName), 13].Split("#"[0]);
	}
	
	public void SortTimeStamps(){
		// Array.Sort is not stable, so stamps with equal times may fire in either order.
		Array.Sort(cutscenes[currentCutsceneIndex].timeStamps, delegate(TimeStamp stamp1, TimeStamp stamp2) { return stamp1.timeStamp.CompareTo(stamp2.timeStamp); });
	}
	
	public int GetSmallestValue(){
		// Returns the index of the first stamp with the smallest time under 1000000, and 0 for an
		// empty array.
		int posI = 0;
		float val = 1000000;
		
		for(int i = 0; i < cutscenes[currentCutsceneIndex].timeStamps.Length; i++){
			if(cutscenes[currentCutsceneIndex].timeStamps[i].timeStamp < val){
				val = cutscenes[currentCutsceneIndex].timeStamps[i].timeStamp;
				posI = i;
			}
		}
		return posI;
	}
	
	public void EndCutscene(){
		CameraManager.ActiveCamSetting.GetComponent<Camera>().enabled = true;
		if(activeCam){
			activeCam.GetComponent<Camera>().enabled = false;	
		}
		ScriptInterpreter.SwitchCam("player)");
		Data.ChangeOverallGameState(Data.GameState.Normal);
		
	}
}
