/*
 * Starts language content downloads through DownloadManager and records each finished language in
 * PlayerPrefs. A language's flag becomes 1 only when DownloadManager raises its success event.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadAssets : MonoBehaviour
{
    public UnityEngine.UI.Text text;
    AudioSource src;

    public string url = string.Empty;
    public string folder = "ios";

    public DownloadManager dlm;

    public string[] files;

    public GameObject MAINMENU;

    public string languageToLoad;

    public void Start()
    {
        Data.loadAssets = this;
    }

    public void CheckBundles()
    {
        Data.bundlesLoaded = new Dictionary<string, bool>();

        // A flag counts only when stored as 1; a missing key (default -1) and the 0 written at
        // download start both read as false.
        Data.bundlesLoaded.Add("ge", (PlayerPrefs.GetInt("ge", -1) == 1));
        Data.bundlesLoaded.Add("en", (PlayerPrefs.GetInt("en", -1) == 1));
        // Read before being written, so it is false on the first call and true once an earlier
        // call has stored it.
        Data.firstStart = (PlayerPrefs.GetInt("first", -1) == 1);

        if (Data.firstStart == false)
        {
            PlayerPrefs.SetInt("first", 1);
        }
    }

    public void Download(string language)
    {
        string savePath = string.Empty;

        switch(Application.platform)
        {
            case RuntimePlatform.WindowsEditor:
            case RuntimePlatform.OSXEditor:
                savePath = Application.streamingAssetsPath;
                break;
            default:
                savePath = Application.persistentDataPath;
                break;
        }
        

        // Removes earlier handlers, so on success only this language's flag is set.
        dlm.ClearEvent();

        if (language == "ge")
        {
            dlm.downloadLanguage = "ge";
            dlm.OnDownloadSuccessful += GermanLoaded; //download event subscriben
            // With folder "ios" and language "ge", each file comes from url + "ios/ge/" + its
            // name; any language other than "ge" takes the English branch.
            dlm.Download(url + folder + "/" + language, files, savePath + "/" + language);
        }
        else
        {
            dlm.downloadLanguage = "en";
            dlm.OnDownloadSuccessful += EnglishLoaded;
            dlm.Download(url + folder + "/" + language, files, savePath + "/" + language);
        }
    }

    public void GermanLoaded()
    {
        PlayerPrefs.SetInt("ge", 1);
    }

    public void EnglishLoaded()
    {
        PlayerPrefs.SetInt("en", 1);
    }

    public void AlertBeforeDownload(bool alreadyLoaded, string language)
    {
        // alreadyLoaded is not read; AlertResponse downloads the stored language on answer "0".
        languageToLoad = language;
    }

    public void AlertResponse(string id)
    {
        if(id == "0")
        {
            Download(languageToLoad);
        }
    }
}
