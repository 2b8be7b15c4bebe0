/*
 * Drives a character's speech and gaze state. startSpeechAnimation starts SALSA lip-sync with the
 * given source's clip and marks the character as speaking, and stopSpeech ends it. SetLookAt and
 * ClearLookAt set the watch target and its flag. Start links the watch frustum back to this object
 * and configures SALSA's own AudioSource and its thresholds. getDB measures the loudness of an
 * AudioSource.
 */
using UnityEngine;

[AddComponentMenu("Normal/Character/Facial Behavior")]
public class FacialBehavior : MonoBehaviour
{
	public GameObject jawBone;
	public GameObject leftCornerBone;
	public GameObject rightCornerBone;
	
	private Vector3 jawBoneRotation;
	private Vector3 leftCornerBoneRotation;
	private Vector3 rightCornerBoneRotation;
	
	public bool ableToSpeak = true; 
	private bool speaking; 
	private AudioSource speechSource;
	public float speakSmoothFactor = 1;
	public int speakingDamp = 1;
	private int speakingDampCounter ;
	
	public float turnSpeed = 1;

	private Animator animator;
	
	//Eye Target Params
	public GameObject watchFrustum;
	public int blinkingLayer= 1;
	private float watchWeight;
	
	public bool watchObject;
	public GameObject watchedObject;
	
	public float maxRot;
	
	//SALSA
	public CrazyMinnow.SALSA.Salsa3D salsaScript;

	void Start ()
	{
		animator = GetComponent<Animator>();

		if(watchFrustum != null)
		{
			watchFrustum.GetComponent<NPCWatchFrustum>().mainObject = gameObject;
		}
		if(salsaScript != null)
		{ 
			salsaScript.gameObject.GetComponent<AudioSource>().mute = false;
			salsaScript.gameObject.GetComponent<AudioSource>().volume = 0.03f;
			// Each trigger is divided by 100 once per Start, so 40 becomes 0.4.
			salsaScript.sayLargeTrigger = salsaScript.sayLargeTrigger/100;
			salsaScript.sayMediumTrigger = salsaScript.sayMediumTrigger/100;
			salsaScript.saySmallTrigger = salsaScript.saySmallTrigger/100;

			salsaScript.blendSpeed = 25;

		}
	}
	void Update ()
	{
	}

	public void startSpeechAnimation(AudioSource _source)
	{
		// When speech is disabled, neither SALSA nor the speaking state changes.
		if(!ableToSpeak) return;
		
		if( salsaScript != null){
			salsaScript.GetBlendShapes();
			// SALSA plays the clip on its own AudioSource; _source is only stored, not played
			// here.
			salsaScript.SetAudioClip(_source.clip);
			salsaScript.Play();
			salsaScript.gameObject.GetComponent<AudioSource>().Play();
			print(this.gameObject.name + " spricht per SALSA");
		}
		
		speechSource = _source;
		speaking = true; 
	}
	
	public void stopSpeech()
	{
		print ("stopSpeech!");
		
		if( salsaScript != null){ 
			print(this.gameObject.name + " stoppt per SALSA");
			salsaScript.Stop();
		}
		
		speaking = false; 
	}
	
	
	public void SetLookAt(GameObject obj)
	{  
		watchedObject = obj;
		watchObject = true;
	}
	
	public void ClearLookAt()
	{
		// Only the flag is cleared; watchedObject stays assigned.
		watchObject = false;
	}
	
	private float getDB(AudioSource Source)
	{
		int _sampleWindow=1024; 
		float _refValue = 0.1f;
		float _threshold = 0.02f;
		
		float rmsValue;   
		float dbValue; 
		float fa;
		float[] data = new float[_sampleWindow];
		float[] spectrum = new float[_sampleWindow];
		
		// Reads the latest 1024 output samples of channel 0.
		Source.GetOutputData(data, 0); 
		int i; 
		float sumOfSquares = 0;
		for (i=0;i<_sampleWindow;i++)
		{
			sumOfSquares += data[i]*data[i];
		}
		
		// Root mean square, e.g. every sample at 0.05 gives 0.05; this value is what the method
		// returns.
		rmsValue = Mathf.Sqrt(sumOfSquares / _sampleWindow); 
		
		// Decibels relative to 0.1: an RMS of 0.01 gives -20, and silence gives log10(0), which is
		// negative infinity, clamped to -160.
		dbValue = 20 * Mathf.Log10(rmsValue / _refValue); 
		if (dbValue < -160) dbValue = -160; 
		
		Source.GetSpectrumData(spectrum,0,FFTWindow.BlackmanHarris);
		float maxV = 0;
		var maxN = 0;
		for (i=0;i<_sampleWindow ;i++){
			// Skips bins that do not beat both the current peak and the 0.02 threshold; if none
			// qualify, maxN stays 0.
			if(!(spectrum[i] > maxV)  || !(spectrum[i] > _threshold) )
				continue;
			
			maxV = spectrum[i];
			maxN = i; 
		}
		float freqN = maxN; 
		// The peak refinement needs both neighbouring bins, so it is skipped for the first and
		// last bin.
		if(maxN > 0 && maxN < _sampleWindow-1){
			float dL = spectrum[maxN-1]/spectrum[maxN];
			float dR = spectrum[maxN+1]/spectrum[maxN];
			
			freqN += 0.5f * (dR*dR - dL*dL);   
		}
		// Converts the bin to hertz over a 24000 Hz span, e.g. bin 10 gives 10 * 24000 / 1024 =
		// 234.375.
		fa = freqN * 24000 / _sampleWindow; 
		return rmsValue;
	}
}
