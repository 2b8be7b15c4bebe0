/*
 * Keeps a static, name-keyed registry of camera handlers (camObj) and camera settings
 * (camSettings), and decides which setting sits under which handler. Setup runs in order:
 * InitializeNormalSetting registers the "normal" setting and rebuilds camObj, then FindCams (after
 * the handlers have initialized) adds tagged handlers and settings. The state and dynamicMode
 * fields pick the handler: currentFixCam in dynamic Fix mode, the "normal" entry otherwise in
 * dynamic mode, or a named handler in explicit mode. A switch reparents ActiveCamSetting under
 * that handler and then either starts a fade through camUpdate or snaps the setting to local zero.
 * SwitchCamSetting swaps which setting object is the enabled, MainCamera-tagged camera.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Global/CameraManager")]
public class CameraManager : MonoBehaviour
{
    /// <summary>
    /// Explicit is set whenever a handler is chosen by name or object other than "normal"; Dynamic
    /// only by SwitchCam("normal").
    /// </summary>
    public enum CamState { Dynamic, Explicit }
    public enum DynamicMode { Free, Fix }

    public static Hashtable camObj = new Hashtable(); //contains a reference to all scene camHandlers (incl. MasterCam) -- named by the class AdvancedObjectFollow
    public static Hashtable camSettings = new Hashtable(); //contains all loaded camSettings (params for camera) --named by the class CamSetting
	/// <summary>
	/// Key into camObj for the handler used outside dynamic Fix mode; both SwitchCam overloads
	/// write it.
	/// </summary>
	public static string activeCam;
	/// <summary>
	/// Key into camSettings that ActiveCamSetting resolves through, so it must name a registered
	/// entry before any switch reparents the setting.
	/// </summary>
	public static string activeCamSetting;
	/// <summary>
	/// An empty string means "no previous setting" for OldCamSetting;
	/// DestroyCamSettingSwitchToNormal resets it to empty.
	/// </summary>
	public static string oldCamSetting;
    public static CamState state = CamState.Dynamic;

    public static DynamicMode dynamicMode = DynamicMode.Fix;

    /// <summary>
    /// Only SetMasterCam() sets this, and only in Fix mode; nothing here sets it back to false.
    /// </summary>
    public static bool normalCamMode;

    //fix
        public static string currentFixCamName = string.Empty;
        public static GameObject currentFixCam;     //fix camhandler
    
    //explicit                                         
        public static GameObject currentExplicitCam;    //current camhandler being explicitly looked at
        public static string nextExplicitCam = string.Empty;    //explicit camhandler that player has the option to look at ("button")
        public static GameObject tempCamHandler;    //camhandler used to store current camhandler when camHandler is switched manually from script (temporary handler)
        /// <summary>
        /// Snapshot written by StoreCamSetting and restored by GetLastCamSetting.
        /// </summary>
        private static string lastCamSetting = string.Empty;

    //static GUI camera
	public static GameObject Gui3DCam; //gui camera for 3D models
	public static GameObject Gui2DCam; //gui camera for normal 2D stuff
	
	//dynamic cam related
	public static GameObject CameraReal;
	public static GameObject renderCam;
    public static GameObject MasterCam;

    public static CameraUpdate camUpdate; //update script for fading

    /// <summary>
    /// Returns null when the key is absent or the stored value is not a GameObject.
    /// </summary>
    public static GameObject ActiveCamSetting 
    {
        get 
        {
            return camSettings[activeCamSetting] as GameObject;
        }
    }
    public static GameObject OldCamSetting
    {
        get
        {
            if (oldCamSetting != string.Empty)
            {
                return camSettings[oldCamSetting] as GameObject;
            }
            else
            {
                return null;
            }
        }
    }
    /// <summary>
    /// In dynamic Fix mode this returns currentFixCam, which may still be null; otherwise it
    /// returns the camObj entry for activeCam.
    /// </summary>
    public static GameObject ActiveCamhandler
    {
        get
        {
            if (state == CamState.Dynamic && dynamicMode == DynamicMode.Fix)
            {
            
                return currentFixCam;
            
            }
            else
            {
                return camObj[activeCam] as GameObject;
            }
        }
    }


    ///SWITCHING CAM SYSTEMS (explicit, dialogue, normal) ///

    //no animation
    public static void SwitchCam(GameObject cam, bool fade, float time)
    {
        SwitchCam(cam, fade, time, string.Empty);
    }

    /// <summary>
    /// Registers the object under its own name, replacing any entry with that name, so a handler
    /// created at runtime becomes reachable through activeCam.
    /// </summary>
    public static void SwitchCam(GameObject cam, bool fade, float time, string ani)
    {
        state = CamState.Explicit;
        currentExplicitCam = cam;

        if (camObj.ContainsKey(cam.name))
        {
            camObj[cam.name] = cam;
        }
        else
        {
            camObj.Add(cam.name, cam);
        }

        activeCam = cam.name;
        // Setting transform.parent keeps the world pose, so the setting stays where it was until
        // the fade moves it or the else branch zeroes its local pose onto the handler.
        ActiveCamSetting.transform.parent = cam.transform;

        if (fade)
        {
            camUpdate.StartFade(time);
        }
        else
		{
            if (camUpdate)
            {
                camUpdate.StopFade();
            }
			ActiveCamSetting.transform.localPosition = new Vector3(0,0,0);
			ActiveCamSetting.transform.localEulerAngles = new Vector3(0,0,0);
		}
    }

    //with animation
    public static void SwitchCam(string camName, bool fade, float time)
    {
        SwitchCam(camName, fade, time, string.Empty);
    }

    /// <summary>
    /// Example: "normal" sets Dynamic; in Fix mode with currentFixCam set the fix cam becomes the
    /// parent and activeCam is left unchanged. Any other name sets Explicit, where "play" plays the
    /// default clip and another non-empty string plays the clip with that name.
    /// </summary>
    public static void SwitchCam(string camName, bool fade, float time, string ani)
    {
        // This starting value is overwritten in both branches below.
        GameObject cam = camObj["normal"] as GameObject;

        print("Name: " + camName);

        if (camName == "normal")
        {
            state = CamState.Dynamic;
        }
        else 
        {
            state = CamState.Explicit;
            currentExplicitCam = camObj[camName] as GameObject;

            if (ani == "play")
            {
                currentExplicitCam.GetComponent<Animation>().Play();
            }
            else if (ani != string.Empty)
            {
                currentExplicitCam.GetComponent<Animation>().Play(ani);
            }
        }

        // This mirrors the ActiveCamhandler rule. If Fix mode has no fix cam yet, it falls back to
        // the "normal" entry.
        if (state == CamState.Dynamic && dynamicMode == DynamicMode.Fix && currentFixCam != null)
        {
            cam = currentFixCam;
        }
        else
        {
            activeCam = camName;
            cam = camObj[camName] as GameObject;
        }

        ActiveCamSetting.transform.parent = cam.transform;

        if (fade)
        {
            camUpdate.StartFade(time);
        }
        else
        {
            if (camUpdate)
            {
                camUpdate.StopFade();
            }
            ActiveCamSetting.transform.localPosition = new Vector3(0, 0, 0);
            ActiveCamSetting.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
    }


    /// <summary>
    /// Acts only in dynamic Free mode with a master cam, which is also the only case where "_temp_"
    /// exists. It copies the current handler pose onto the temp holder and switches to it
    /// explicitly, so the view stops following the normal handler.
    /// </summary>
    public static void HoldCam()
    {
        if (MasterCam != null)
        {
            if (state == CamState.Dynamic)
            {
                if (dynamicMode == DynamicMode.Free)
                {
                    (camObj["_temp_"] as GameObject).transform.position = ActiveCamhandler.transform.position;
                    (camObj["_temp_"] as GameObject).transform.rotation = ActiveCamhandler.transform.rotation;
                    (camObj["_temp_"] as GameObject).GetComponent<AdvancedObjectFollow>().SetState(AdvancedObjectFollow.State.RotateFollow);
                    SwitchCam("_temp_", false, 0);
                }
            }

        }
    }

    //switches back to last camHandler (useful for "mash dialogue" crap - certain dialogue mode)
    public static void SwitchToActiveCam()
    {
        // Re-applies the current system without a fade.
        if (state == CamState.Dynamic)
        {
            SwitchCam("normal", false, 0);
        }
        else
        {
            SwitchCam(currentExplicitCam, false, 0);
        }
    }

    //switch back to fix cam, if wanted
    public static void SwitchToSavedFixCam()
    {
        // nextExplicitCam must be a camObj key, because the string overload looks it up by name.
        SwitchCam(nextExplicitCam, false, 0);
    }


    ///MISC///
    public static void SetMasterCam()
    {
        // Activates the master cam on Data.Player, then marks normal mode only when Fix mode is
        // active.
        SetMasterCam(true);

        if (dynamicMode == DynamicMode.Fix)
        {
            normalCamMode = true;
        }
    }

    public static void SetMasterCam(bool active)
    {
        if (MasterCam != null)
        {
            if (!active)
            {
                MasterCam.GetComponent<A3MasterCam>().player = null;
                MasterCam.GetComponent<A3MasterCam>().isActive = false;
            }
            else
            {
                MasterCam.GetComponent<A3MasterCam>().player = Data.Player;
                MasterCam.GetComponent<A3MasterCam>().isActive = true;
            }
        }
    }


    //adds a dummy fix cam handler
    public static void SwitchFixCam()
    {
        // Hashtable.Add throws on a duplicate key, so a second call fails unless camObj was
        // cleared in between by FindCams or InitializeNormalSetting.
        GameObject cam = new GameObject();
        cam.name = "DummyFixCam";
        camObj.Add("_dummyFixCam_", cam);
    }
	
    /// <summary>
    /// In dynamic mode this re-runs the "normal" switch, which picks the new fix cam when
    /// dynamicMode is Fix.
    /// </summary>
    public static void SwitchFixCam(GameObject cam)
    {
        currentFixCam = cam;

        if (state == CamState.Dynamic)
        { 
            SwitchCam("normal", false, 0);
        }
    }

    public static void SetStandardMasterCam()
    {
        if (MasterCam != null)
        {
            MasterCam.GetComponent<A3MasterCam>().SetStandardMasterCam();
        }
    }
	
	public static void SetupMasterCam (int distance)
	{
		if (MasterCam != null)
		{
			MasterCam.GetComponent<A3MasterCam>().preferredDistance = distance;
		}
	}
	
	/// <summary>
	/// -1 in any argument leaves that value unchanged. For example, (5, -1, -1, -1, 30, -1) sets
	/// only the distance and the downward angle.
	/// </summary>
	public static void SetupMasterCam(float distance, int innerLimit, float mouseSensitivityX, float mouseSensitivityY, float angleDown, float angleUp)
	{
		if (MasterCam != null)
		{
            if (distance != -1)
            {
                MasterCam.GetComponent<A3MasterCam>().SetPreferredDistance(distance);
            }
            if (innerLimit != -1)
            {
                MasterCam.GetComponent<A3MasterCam>().SetInnerLimit(innerLimit);
            }
            if (mouseSensitivityX != -1)
            {
                MasterCam.GetComponent<A3MasterCam>().SetSensitivityX(mouseSensitivityX);
            }
            if (mouseSensitivityY != -1)
            {
                MasterCam.GetComponent<A3MasterCam>().SetSensitivityY(mouseSensitivityY);
            }
            if (angleDown != -1)
            {
                MasterCam.GetComponent<A3MasterCam>().SetVerticalAngleDown(angleDown);
            }
            if (angleUp != -1)
            {
                MasterCam.GetComponent<A3MasterCam>().SetVerticalAngleUp(angleUp);
            }
		}
	}


    //initializes Hashtable camObj (containing all used camHandlers) - must be called in second frame; after Awake or Start are both called, because they need to initialize the camHandler themselvesx
    //this method can be called again when you want to reset Hashtable camObj.
    public static void FindCams()
    {
        // The old temp holder is destroyed before camObj is cleared because
        // InitializeTempCamHolder creates and registers a new one.
        if (MasterCam != null)
        {
            DestroyImmediate(camObj["_temp_"] as GameObject);
        }
        camObj.Clear();

        if (MasterCam != null)
        {
            // Here "normal" maps to the master cam's adjuster, whereas InitializeNormalSetting
            // maps it to scroller.
            camObj.Add("normal", MasterCam.GetComponent<A3MasterCam>().adjuster);
        }
        else
        {
            camObj.Add("normal", tempCamHandler);
        }

        InitializeTempCamHolder();

        // Each tagged handler has its Camera disabled and is moved to layer 8. Two handlers with
        // the same name make Add throw.
        GameObject[] camHandlers = GameObject.FindGameObjectsWithTag("CamHandler");

        foreach (GameObject cam in camHandlers)
        {
            camObj.Add(cam.name, cam);
            if (cam.GetComponent<Camera>())
            {
                cam.GetComponent<Camera>().enabled = false;
            }
            cam.layer = 8;
        }

        //Start camSetting the proper way
        GameObject camSetting = camSettings["normal"] as GameObject;
        // The "normal" setting is read before Clear so it survives the rebuild.
        camSettings.Clear();
        camSettings.Add("normal", camSetting); //always add the normal one

        // FindGameObjectsWithTag returns only active objects, so settings already deactivated are
        // not found again. After SwitchCamSetting, the active setting is tagged MainCamera rather
        // than CamSetting.
        GameObject[] camSettingAlt = GameObject.FindGameObjectsWithTag("CamSetting");

        // A tagged setting replaces an entry with the same name and is then deactivated until
        // SwitchCamSetting activates it.
        foreach (GameObject cam in camSettingAlt)
        {
            if (camSettings.ContainsKey(cam.name))
            {
                camSettings.Remove(cam.name);
            }
            camSettings.Add(cam.name, cam);
            cam.SetActive(false);
        }

        // The name is resolved against the rebuilt camObj, so it has to match a tagged handler's
        // name.
        if (currentFixCamName != string.Empty)
        {
            currentFixCam = camObj[currentFixCamName] as GameObject;
            currentFixCamName = string.Empty;

            if (state == CamState.Dynamic && dynamicMode == DynamicMode.Fix)
            {
                SwitchFixCam(currentFixCam);
            }
        }
    }


    //there must be a normal cam, which is the initial camSetting used for all camHandlers (default observer cam); camObj has to be set up before calling this; 
    public static void InitializeNormalSetting(GameObject cam)
    {
        // Resets both tables, so this call has to come before FindCams, which keeps only this
        // "normal" setting.
        camSettings.Clear();
        camSettings.Add("normal", cam); //always add the normal one

        if (MasterCam != null)
        {
            DestroyImmediate(camObj["_temp_"] as GameObject);
        }
        camObj.Clear();

        if (MasterCam != null)
        {
            camObj.Add("normal", MasterCam.GetComponent<A3MasterCam>().scroller);
        }
        else
        {
            camObj.Add("normal", tempCamHandler);
        }

        InitializeTempCamHolder();

        print("ACTIVECAMSETTING = NORMAL");
        activeCamSetting = "normal";

        // The setting is not reparented here; the first SwitchCam or SwitchCamSetting does that.
        ActiveCamSetting.GetComponent<Camera>().enabled = true;
    }

    public static void PrintAllCamSettings()
    {
        foreach (GameObject camSetting in camSettings.Values)
        {
            print(camSetting.name);
        }
    }

    public static void PrintAllCamSettingsKeys()
    {
        foreach (string camSettingKey in camSettings.Keys)
        {
            print(camSettingKey);
        }
    }

    public static void SwitchCamSetting(string name)
    {
        // Also runs for the current name when ActiveCamSetting resolves to null, which is what
        // happens on the first call. Reads of ActiveCamSetting before the assignment of
        // activeCamSetting below refer to the outgoing setting.
        if (name != activeCamSetting || ActiveCamSetting == null)
        {
            print("SwitchCamsetting: " + name);
            GameObject camSetting = camSettings[name] as GameObject;
            camSetting.GetComponent<Camera>().enabled = true;

            //initialize new camsetting
            if (ActiveCamSetting != null)
            {
                // Copying the outgoing pose and culling mask makes the new camera start exactly
                // where and what the old one showed.
                camSetting.transform.position = ActiveCamSetting.transform.position;
                camSetting.transform.rotation = ActiveCamSetting.transform.rotation;
            }
            Gui3DCam.transform.parent = camSetting.transform;
            if (ActiveCamSetting != null)
            {
                camSetting.GetComponent<Camera>().cullingMask = ActiveCamSetting.GetComponent<Camera>().cullingMask;
            }
            camSetting.SetActive(true);

            // Recorded before activeCamSetting changes. The old object stays active with only its
            // Camera disabled until ReInitializeOldCamSetting deactivates it.
            oldCamSetting = activeCamSetting;

            //turn the camera off manually
            if (ActiveCamSetting != null)
            {
                ActiveCamSetting.GetComponent<Camera>().enabled = false;

                ActiveCamSetting.tag = "CamSetting";
            }
            activeCamSetting = name;

            print("ACTIVECAMSETTING = " + name);

            // Example: with a master cam in Fix mode and a fix cam set, the setting goes under the
            // fix cam. In Free mode, or with no fix cam, the master cam takes it through SetCam.
            // Without either, it goes under the temp handler.
            if (MasterCam != null && (dynamicMode == DynamicMode.Free || currentFixCam == null))
            {
                MasterCam.GetComponent<A3MasterCam>().SetCam(ActiveCamSetting);
            }
            else if (currentFixCam != null)
            {
                ActiveCamSetting.transform.parent = currentFixCam.transform;
            }
            else
            {
                ActiveCamSetting.transform.parent = tempCamHandler.transform;
            }


            // An explicit handler overrides whichever parent was chosen above.
            if (currentExplicitCam != null)
            {
                ActiveCamSetting.transform.parent = currentExplicitCam.transform;
            }

            // The MainCamera tag makes Unity's Camera.main resolve to this setting.
            camSetting.tag = "MainCamera";

            Data.imageEffectManager.CheckCamera(camSetting);
        }
    }
    
    //deactivates old cam setting and parents it to the temp handler (just use this if you are the only one working on the camsetting!)
    public static void ReInitializeOldCamSetting()
    {
        // Skipped when the old and active keys are equal, so the live setting is never
        // deactivated.
        if(oldCamSetting != activeCamSetting && OldCamSetting != null)
        {
            OldCamSetting.SetActive(false);
            OldCamSetting.transform.parent = tempCamHandler.transform;
        }
    }


    //camsetting storing
    public static void StoreCamSetting()
    {
        lastCamSetting = activeCamSetting;
    }

    //switch back to last cam setting
    public static void GetLastCamSetting()
    {
        SwitchCamSetting(lastCamSetting);
    }


    //destroys active cam setting, switches back to normal
    public static void DestroyCamSettingSwitchToNormal()
    {
        // The reference is kept before the switch because ActiveCamSetting then points at
        // "normal". Clearing oldCamSetting stops OldCamSetting from resolving the removed key.
        if (activeCamSetting != "normal")
        {
            GameObject cam = ActiveCamSetting;
            oldCamSetting = activeCamSetting;
            SwitchCamSetting("normal");
            camSettings.Remove(oldCamSetting);
            oldCamSetting = string.Empty;
            DestroyImmediate(cam);
        }
        oldCamSetting = string.Empty;
    }

    //sets all cam settings inactive, but activates cam 
    public static void ResetCamSettings()
    {
        // Every setting object ends up active with its Camera disabled, except the active one,
        // which is re-enabled afterwards.
        foreach (GameObject cam in camSettings.Values)
        {
            cam.GetComponent<Camera>().enabled = false;
            cam.SetActive(true);
        }
        ActiveCamSetting.GetComponent<Camera>().enabled = true;
    }


    //destroys all unused cam settings
    public static void DestroyUnusedCamSettings()
    {
        // The keys are copied first because removing entries from a Hashtable while enumerating
        // its Keys makes the enumerator throw.
        ArrayList keys = new ArrayList();

        foreach (string key in camSettings.Keys)
        {
            keys.Add(key);
        }

        foreach (string key in keys)
        {
            if (key != "normal" && key != activeCamSetting)
            {
                // Destroy is deferred to the end of the frame, unlike the DestroyImmediate calls
                // elsewhere.
                Destroy(camSettings[key] as GameObject);
                camSettings.Remove(key);
            }
        }


        ActiveCamSetting.GetComponent<Camera>().enabled = true;
    }


    //takes over the current camhandler so the cam sticks there while the current cam doesn't move anymore (just for "explicit dialogue" is where the camhandler is switched from a script (temporary handler))
    public static void StoreCamHandler()
    {
        // Forces Free mode, moves the temp handler to the current setting's position and parents
        // both the normal and the active setting to it. The GameObject overload of SwitchCam then
        // registers it under its own name as the explicit handler.
        dynamicMode = DynamicMode.Free;

        if (ActiveCamSetting)
        {
            tempCamHandler.transform.position = ActiveCamSetting.transform.position;
        }

        ((GameObject)camSettings["normal"]).transform.parent = tempCamHandler.transform;

        if (ActiveCamSetting)
        {
            ActiveCamSetting.transform.parent = tempCamHandler.transform;
        }

        SwitchCam(tempCamHandler, false, 0);
    }


    //toggles the camera between fixed and free mode
    public static void SwitchCamMode()
    {
        // The "CamSystem" option stores 0 for Fix and 1 for Free; OptionsGotChanged reads the same
        // mapping back. The option is saved before the dynamic view is re-applied.
        if (dynamicMode == DynamicMode.Fix)
        {
            dynamicMode = DynamicMode.Free;
            (Options.optionTable["CamSystem"] as Options.Option).Value = 1f;
        }
        else
        {
            dynamicMode = DynamicMode.Fix;
            (Options.optionTable["CamSystem"] as Options.Option).Value = 0f;
        }

        Options.SaveOptions(true);

        if (state == CamState.Dynamic)
        {
            SwitchCam("normal", false, 0);
        }
    }

    /// <summary>
    /// This is the same as the toggle, but the target mode is given directly.
    /// </summary>
    public static void SwitchCamMode(bool free)
    {
        if (free)
        {
            dynamicMode = DynamicMode.Free;
            (Options.optionTable["CamSystem"] as Options.Option).Value = 1f;
        }
        else
        {
            dynamicMode = DynamicMode.Fix;
            (Options.optionTable["CamSystem"] as Options.Option).Value = 0f;
        }

        Options.SaveOptions(true);

        if (state == CamState.Dynamic)
        {
            SwitchCam("normal", false, 0);
        }
    }
	
	/// <summary>
	/// Example: at 1920x1080 the PNG is 960x540. The active setting camera renders once into a
	/// temporary RenderTexture with its GUILayer disabled, and its target is then reset.
	/// </summary>
	public static void TakeScreenShot(string pathForScreenshot) 
	{
	    RenderTexture renderTexture = new RenderTexture(Screen.width / 2, Screen.height / 2, 24);
        Camera camera = ActiveCamSetting.GetComponent<Camera>();
    	
    	if(camera.gameObject.GetComponent<GUILayer>())
        {
        	camera.gameObject.GetComponent<GUILayer>().enabled = false;
        }
    
    	Rect oldRect = camera.rect;
    	
        camera.targetTexture = renderTexture; 
        camera.Render();
        
        Texture2D image = new Texture2D(Screen.width / 2, Screen.height / 2, TextureFormat.RGB24,false);

        // ReadPixels copies from RenderTexture.active, so the render texture is made active only
        // for the read and released after it.
        RenderTexture.active = renderTexture;
        image.ReadPixels(new Rect(0, 0, Screen.width / 2, Screen.height / 2), 0, 0);
        camera.targetTexture = null;
        RenderTexture.active = null;

        if(camera.gameObject.GetComponent<GUILayer>())
        {
        	camera.gameObject.GetComponent<GUILayer>().enabled = true;
        }

        Destroy(renderTexture);

        byte[] bytes = image.EncodeToPNG();
        Destroy(image);
		
		print("Image Saved To " + pathForScreenshot);

        // Overwrites any existing file at the path.
        System.IO.File.WriteAllBytes(pathForScreenshot, bytes);	
	}


    public static void OptionsGotChanged()
    {
        // Any value other than exactly 0 selects Free mode.
        if ((Options.optionTable["CamSystem"] as Options.Option).Value == 0f)
        {
            dynamicMode = DynamicMode.Fix;
        }
        else
        {
            dynamicMode = DynamicMode.Free;
        }

        Data.imageEffectManager.CheckCamera(ActiveCamSetting);

        if (MasterCam != null)
        {
            MasterCam.GetComponent<A3MasterCam>().OptionsGotChanged();
        }
    }

    //initialize temp cam holder
    static void InitializeTempCamHolder()
    {
        // The holder exists only with a master cam. It follows the player head, rotates around its
        // centre and is registered as "_temp_", which HoldCam relies on.
        if (MasterCam != null)
        {
            GameObject temp = new GameObject();
            AdvancedObjectFollow af = temp.AddComponent<AdvancedObjectFollow>();
            temp.name = "TempCamHolder"; 
            af.mode = AdvancedObjectFollow.Mode.CamHandler;
            af.followMode = AdvancedObjectFollow.FollowObjectMode.PlayerHead;
            af.rotateMode = AdvancedObjectFollow.RotateMode.Center;
            af.Initialize();
            camObj.Add("_temp_", temp);
        }
    }
}
