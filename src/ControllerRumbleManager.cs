/*
 * Registers itself as Data.rumbleManager on Start. A Rumble call with a positive time under
 * gamepad control arms a countdown, and Update calls StopRumble when it runs out. The two-argument
 * overload passes zero time, so it arms nothing.
 */
using UnityEngine;

public class ControllerRumbleManager : MonoBehaviour {

	private float timer = -1;

	void Start () {
		Data.rumbleManager = this;
	}

	void Update(){
		if(timer > 0){
			timer -= Time.deltaTime;
			if(timer<0){
				timer = -1;
				StopRumble();
			}
		}
	}
	
	public void Rumble(float leftStrength, float rightStrength) {
		Rumble (leftStrength, rightStrength, 0.0f);
	}

	public void Rumble(float leftStrength, float rightStrength, float time){
		if(Options.isGamepadControl() && time >0){
			timer = time;
		}
	}

	public void StopRumble(){
	}

	public void ControlsGotChanged(){
		if(!Options.isGamepadControl()){
			StopRumble();
		}else{
			// Switching to gamepad control gives a 0.4 s pulse at half strength.
			Rumble(0.5f, 0.5f,0.4f);
		}
	}
}
