/*
 * Fades a full-screen GUITexture plane and an optional GUIText caption in and out, and registers
 * itself as Data.blend. startBlend tints the plane fully transparent, moves the object onto the
 * screen and switches Data to the Cutscene state. Update then raises alpha over fadingTime, holds
 * while displayTimer counts down, lowers alpha again, and finally parks the object at x = 100,
 * away from the viewport. When displayTimer is not positive, the plane stays up until blendIn or
 * EndBlendOnScreenLoad starts the fade-out. Show and Hide only act while no blend is running.
 */
using UnityEngine;

public class Blending : MonoBehaviour {

	public GameObject plane;
	public GameObject text;
	public GameObject dynamicPlane;
	public bool isActive;
	public bool fadeIn;
	public bool fadeOut;
	public float fadeTimer;
	public float fadingTime = 1;
	
	public float displayTimer;
	
	private Color32 color;
	private Data.GameState nextGameState;
	private Data.GameState lastGameState;
	public bool blockDisplayTimeForSceneLoad;
	
	// Use this for initialization
	void Start () {
		
		// The inset is 10 pixels larger than the screen each way and centred on the object's
		// position. For a 1920 by 1080 screen it is 1930 by 1090 and starts at (-965, -545).
		Rect rect = new Rect();
		rect.height = Screen.height + 10;
		rect.width = Screen.width + 10;
		rect.x = -(Screen.width + 10) / 2;
		rect.y = -(Screen.height + 10) / 2;
		plane.GetComponent<GUITexture>().pixelInset = rect;
		
		color = plane.GetComponent<GUITexture>().color;
		color.a = 0;
		plane.GetComponent<GUITexture>().color = color;
		gameObject.transform.position = new Vector3(100, 0, 0);
		
		Data.blend = this;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(isActive){
			if(fadeIn){
				
				fadeTimer -= Time.deltaTime;
				// When the fade-in ends, isActive stays set, so the following frames move on to
				// the hold phase.
				if(fadeTimer <= 0){
					fadeIn = false;
					color.a = 255;
					plane.GetComponent<GUITexture>().color = color;
				}else{
					
					// Alpha grows linearly as fadeTimer runs down: with fadingTime 1 and fadeTimer
					// 0.25 it is (byte)(255 * 0.75) = 191.
					color.a = (byte) (255f * (1f - fadeTimer / fadingTime));
					plane.GetComponent<GUITexture>().color = color;
				}
			}else if(fadeOut){
			
				fadeTimer -= Time.deltaTime;
				
				if(fadeTimer <= 0){
					
					print ("Blending ended");
					fadeOut = false;
					isActive = false;
					
					gameObject.transform.position = new Vector3(100, 0, 0);
					text.GetComponent<GUIText>().text = string.Empty;
					color.a = 0;
					
					// The overall state is restored only when the blend did not start from Click
					// and the game is still in Cutscene.
					if(lastGameState != Data.GameState.Click && Data.gameState == Data.GameState.Cutscene){
						ScriptInterpreter.WantsToChangeGameState(Data.overallGameState);
					}
				}else{
					
					// This mirrors the fade-in, so fadeTimer 0.25 of 1 gives (byte)(255 * 0.25) =
					// 63.
					color.a = (byte) (255f * (fadeTimer / fadingTime));
					plane.GetComponent<GUITexture>().color = color;
				}
			}else if(displayTimer > 0 && (!blockDisplayTimeForSceneLoad)){
				
				displayTimer -= Time.deltaTime;
				
				if(displayTimer <= 0){
					fadeOut = true;	
					fadeTimer = fadingTime;
				}
				
			}
		}
	}
	
	public void Hide(){
		
		if(!isActive){
			plane.GetComponent<GUITexture>().color = new Color32(0, 0, 0, 0);
			gameObject.transform.position = new Vector3(100, 0, 0);	
		}
	}
	
	public void Show(){
		
		if(!isActive){
			plane.GetComponent<GUITexture>().color = new Color32(0, 0, 0, 255);
	
			gameObject.transform.position = new Vector3(0, 0, 0);
			print ("BLEND2");
		}
	}
	
	public void startBlend(){
		// A time of -1 leaves displayTimer below zero, so Update never starts the fade-out on its
		// own.
		startBlend(-1.0f, string.Empty);
	}
	
	
	public void startBlend(float time){
		startBlend(time, string.Empty);
	}
	
	public void startBlend(float time, string displayText){
		
		startBlend(time, displayText, Color.black);
		
	}
	
	public void startBlend(float time, string displayText, Color col){
		color = new Color(col.r, col.g, col.b, 0);
		plane.GetComponent<GUITexture>().color = color;
		
		lastGameState = Data.gameState;
		// A blend that is already holding (displayTimer above zero) does not fade in again. Only
		// its colour, caption and hold time are replaced, and any fade-out is cancelled.
		if(displayTimer <= 0){
			
			isActive = true;
			
			fadeTimer = fadingTime;
			fadeIn = true;
			
			gameObject.transform.position = new Vector3(0, 0, 0);
			
			Data.ChangeGameState(Data.GameState.Cutscene);
		}
		
		fadeOut = false;
		text.GetComponent<GUIText>().text = displayText;
		displayTimer = time;
	}
	
	public void blendIn(){
		
		print ("blendIn");
		fadeOut = true;	
		
		fadeTimer = fadingTime;
		
		blockDisplayTimeForSceneLoad = false;
	}
	
	public void EndBlendOnScreenLoad(){
		print ("EndBlendOnScreenLoad");
		// Only an uncaptioned blend ends on scene load; a captioned one keeps its hold time.
		// fadeIn is cleared because Update checks it before fadeOut, so the fade-out would not run
		// while it is set.
		if(text.GetComponent<GUIText>().text == string.Empty){
			
			displayTimer = 0;
			blendIn();
			fadeIn = false;
			
			
		}
	}
}
