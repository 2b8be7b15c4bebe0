using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The loaded speech bundles, one per speaker; a take is a clip in its speaker's bundle.
/// </summary>
public class AssetBundleHandler : MonoBehaviour
{
	public Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();

	public AudioClip GetTake(string speaker, string take)
	{
		return bundles[speaker].LoadAsset<AudioClip>(take);
	}

	public void Unload()
	{
		foreach (AssetBundle bundle in bundles.Values)
		{
			bundle.Unload(true);
		}
		bundles.Clear();
	}
}
