/*
 * Polls each frame until Options reports it is set and loaded, then loads the game initialize
 * scene asynchronously, once. With languageSensitive on, a suffix chosen by the Language option is
 * appended to the scene name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class LoadOptionsScene : MonoBehaviour {
	
	public bool				languageSensitive;
	public string			germanSuffix;
	public string			englishSuffix;
	
	private bool waitingForOptions = true;
	
	void Start () 
	{
		
	}
	
	void Update () 
	{
		if(waitingForOptions)
		{
			if(Options.setAndLoaded)
			{
				waitingForOptions = false;
				LoadNextScene();
			}
		}
	}
	
	void LoadNextScene()
	{
		if(languageSensitive)
		{
			// A Language value of 1 picks englishSuffix, and any other value picks germanSuffix.
			if((Options.optionTable["Language"] as Options.Option).Value == 1f)
			{
				SceneManager.LoadSceneAsync(Data.gameData.gameInitializeScene+englishSuffix);
			}
			else
			{
				SceneManager.LoadSceneAsync(Data.gameData.gameInitializeScene+germanSuffix);
			}
		}
		else
		{
			SceneManager.LoadSceneAsync(Data.gameData.gameInitializeScene);
		}
	}
}
