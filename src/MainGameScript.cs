using UnityEngine;

/// <summary>
/// The main game script: lives through every scene, knows the screenplay rows of the global scene
/// and variables, and runs the script interpreter each frame.
/// </summary>
public class MainGameScript : MonoBehaviour
{
	public int globalScene;
	public int currentPlayerScreenplay;
	public int globalPlayerSwitchObject;
	public int currentSceneScreenplay;

	void Awake()
	{
		Data.MGS = this;
		DontDestroyOnLoad(gameObject);
	}

	void Update()
	{
		ScriptInterpreter.Update();
	}

	public void BlockSelection()
	{
		Data.objectSelectionScript.blocked = true;
	}
}
