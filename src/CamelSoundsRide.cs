/*
 * Plays ambient camel sounds. A countdown timer plays a random clip from randomSounds and then
 * re-arms itself with a random pause between minPause and maxPause. A looping walking atmosphere
 * starts or stops through the shared sound manager when the animator's Speed parameter crosses
 * 0.3, and the walking flag keeps each call from repeating every frame.
 */
using UnityEngine;

public class CamelSoundsRide : MonoBehaviour
{
    private Animator animator;
    public float minPause = 1.0f;
    public float maxPause = 2.0f;
    public float soundVolume = 1f;
    /// <summary>
    /// A value of -1 means the random-sound cycle is idle. Update only counts down once something
    /// sets a value of zero or more.
    /// </summary>
    public float timer = -1f;
    public AudioClip[] randomSounds;

    private bool walking;
    public AudioClip walkingAtmo;
    public float atmoVolume = 1f;

    // Use this for initialization
    void Start ()
    {
        animator = gameObject.GetComponent<Animator>();
    }
	
	// Update is called once per frame
	void Update () {
        if (timer > -1)
        {
            timer -= Time.deltaTime;

            if (timer <= 0)
            {
                timer = -1;
                PlayNewSound();
                timer = SetNewTimer(minPause, maxPause);
            }
        }

        if (!walking && animator.GetFloat("Speed") > 0.3)
        {
            walking = true;
            Data.SoundM.Start2DAtmo("CamelWalk", walkingAtmo, atmoVolume);
        }

        if (walking && animator.GetFloat("Speed") < 0.3)
        {
            walking = false;
            Data.SoundM.StopAtmo("CamelWalk");
        }
    }

    float SetNewTimer(float min, float max)
    {
        return Random.Range(min, max);
    }

    void PlayNewSound()
    {
        int rndmInt = Random.Range(0, randomSounds.Length);
        Data.SoundM.Start2DSound(randomSounds[rndmInt], soundVolume);
    }
}
