using UnityEngine;

/// <summary>
/// Turns the image effects of each new camera setting on or off by the Quality option.
/// </summary>
public class ImageEffectManager : MonoBehaviour
{
	public string[] effects = new string[0];
	public int minimumQuality = 2;

	void Awake()
	{
		Data.imageEffectManager = this;
	}

	public void CheckCamera(GameObject cam)
	{
		bool on = (Options.optionTable["Quality"] as Options.Option).Value >= minimumQuality;
		foreach (string effect in effects)
		{
			Behaviour behaviour = cam.GetComponent(System.Type.GetType(effect)) as Behaviour;
			if (behaviour)
			{
				behaviour.enabled = on;
			}
		}
	}
}
