/*
 * Replaces what the source is playing with the handler's clip for speaker and take plus ".wav".
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayButton : MonoBehaviour {

    public AssetBundleHandler handler;
    public AudioSource src;

    public string speaker, take;

    public void Play()
    {
        src.Stop();
        src.clip = handler.GetTake(speaker, take + ".wav");
        src.Play();
    }
}
