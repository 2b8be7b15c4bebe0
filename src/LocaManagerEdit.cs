using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// Loads the speech bundles of a language from its downloaded folder into the AssetBundleHandler,
/// then tells the listeners in the next frame.
/// </summary>
public class LocaManagerEdit : MonoBehaviour
{
	public delegate void AfterAssetBundleLoaded();

	public event AfterAssetBundleLoaded OnAssetBundleLoaded;

	public AssetBundleHandler handler;

	void Awake()
	{
		LocalizationManager.locaManager = this;
	}

	public void LoadSpeechBundle(string language)
	{
		StartCoroutine(Load(language));
	}

	IEnumerator Load(string language)
	{
		string folder = (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor ? Application.streamingAssetsPath : Application.persistentDataPath) + "/" + language;
		handler.Unload();
		if (Directory.Exists(folder))
		{
			foreach (string file in Directory.GetFiles(folder))
			{
				handler.bundles[Path.GetFileNameWithoutExtension(file)] = AssetBundle.LoadFromFile(file);
			}
		}
		yield return null;
		if (OnAssetBundleLoaded != null)
		{
			OnAssetBundleLoaded();
		}
	}
}
