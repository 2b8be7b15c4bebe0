using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 2D sounds on sources of their own, named looping atmos, the music and where the listener sits.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public enum Objects { Player, Camera }

	public AudioSource music;
	public AudioListener listener;
	private List<AudioSource> sounds = new List<AudioSource>();
	private Dictionary<string, AudioSource> atmos = new Dictionary<string, AudioSource>();
	private float musicFade = -1;
	private float musicFadeTime;
	private float musicVolume;

	void Awake()
	{
		Data.SoundM = this;
	}

	void Update()
	{
		foreach (AudioSource sound in sounds.ToArray())
		{
			if (!sound.isPlaying)
			{
				sounds.Remove(sound);
				Destroy(sound.gameObject);
			}
		}
		if (musicFade > 0)
		{
			musicFade -= Time.unscaledDeltaTime;
			music.volume = musicVolume * Mathf.Clamp01(musicFade / musicFadeTime);
			if (musicFade <= 0)
			{
				StopMusicNow();
			}
		}
	}

	AudioSource NewSource(string name, AudioClip clip, float volume)
	{
		GameObject obj = new GameObject(name);
		obj.transform.parent = transform;
		AudioSource source = obj.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volume;
		return source;
	}

	public void Start2DSound(AudioClip clip)
	{
		Start2DSound(clip, 1f);
	}

	public void Start2DSound(AudioClip clip, float volume)
	{
		AudioSource source = NewSource(clip.name, clip, volume);
		source.Play();
		sounds.Add(source);
	}

	/// <summary>
	/// A looping sound under a name; an atmo of the same name is replaced.
	/// </summary>
	public void Start2DAtmo(string name, AudioClip clip, float volume)
	{
		StopAtmo(name);
		AudioSource source = NewSource(name, clip, volume);
		source.loop = true;
		source.Play();
		atmos[name] = source;
	}

	public void StopAtmo(string name)
	{
		AudioSource source;
		if (atmos.TryGetValue(name, out source))
		{
			atmos.Remove(name);
			Destroy(source.gameObject);
		}
	}

	public void StopAllAtmos()
	{
		foreach (string name in new List<string>(atmos.Keys))
		{
			StopAtmo(name);
		}
	}

	/// <summary>
	/// Fades the music out over fade seconds; 0 stops it at once.
	/// </summary>
	public void StopMusic(float fade)
	{
		if (!music || !music.isPlaying)
		{
			return;
		}
		if (fade <= 0)
		{
			StopMusicNow();
			return;
		}
		musicVolume = music.volume;
		musicFadeTime = fade;
		musicFade = fade;
	}

	void StopMusicNow()
	{
		musicFade = -1;
		music.Stop();
		if (musicVolume > 0)
		{
			music.volume = musicVolume;
		}
	}

	public void ClearSounds()
	{
		foreach (AudioSource sound in sounds)
		{
			Destroy(sound.gameObject);
		}
		sounds.Clear();
		StopAllAtmos();
	}

	/// <summary>
	/// Moves the listener onto the player or back onto the active camera.
	/// </summary>
	public void ChangeListener(Objects target)
	{
		Transform parent = target == Objects.Player ? Data.Player.transform : CameraManager.ActiveCamSetting.transform;
		listener.transform.parent = parent;
		listener.transform.localPosition = Vector3.zero;
	}
}
