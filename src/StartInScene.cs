using UnityEngine;

public class StartInScene : MonoBehaviour {
	
	public GameObject 	playableCharacterPrefab;
	public GameObject	masterCamPrefab;
	
	void Start () 
	{
		Data.MGS.BlockSelection();
	}
	
	void Update () 
	{
		// Pressing Return spawns the player if none exists, builds the camera rig and hands
		// control over, once: this script then turns itself off.
		if(Input.GetKeyUp(KeyCode.Return))
		{
			Camera tempCam = Camera.main;
			
			if(Data.Player == null)
			{
				GameObject player = Instantiate(playableCharacterPrefab);
				Data.Player = player;
				Data.Player.name = playableCharacterPrefab.name;
				Data.Player.GetComponent<CharacterSetup>().SetStateOfPlayableCharacter(true);
				Data.SoundM.ChangeListener(SoundManager.Objects.Player);
			}
			
			CameraManager.MasterCam = Instantiate(masterCamPrefab);
			CameraUpdate myCU = gameObject.AddComponent<CameraUpdate>();
			myCU.Initialize();
			CameraManager.SetMasterCam();
			CameraManager.InitializeNormalSetting(CameraManager.MasterCam.GetComponent<A3MasterCam>().cam);
			CameraManager.FindCams();
			
			Data.ChangeOverallGameState(Data.GameState.Normal);
			
			gameObject.AddComponent<InputManager>();
			Data.sync = true;
			
			// The scene's starting camera is captured first and removed only after the new master
			// camera is set up.
			Destroy(tempCam.gameObject);
			enabled = false;
		}
	}
}
