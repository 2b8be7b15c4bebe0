/*
 * Downloads a list of files one after another from a base URL into a folder, behind a full-screen
 * overlay that shows progress, localized status text and a cancel button. A caller either starts
 * Download01 directly or passes through a native connectivity check whose callback starts it.
 * Download01 runs each request through Download02 and writes the bytes. It ends by raising
 * OnDownloadSuccessful, or stops early once CancelDownload sets stopDownload. Each frame, Update
 * reads the shared activeDownload, downloadCount and downloadAmount to print the overall
 * percentage.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.IO;

public class DownloadManager : MonoBehaviour
{
    /// <summary>
    /// The request in flight. Download01 disposes it and sets it to null after each file, while
    /// Update reads it every frame that downloadActive is set.
    /// </summary>
    public WWW activeDownload;
    /// <summary>
    /// downloadCount is the number of files finished so far and downloadAmount the total; both feed
    /// the percentage in Update.
    /// </summary>
    public int downloadCount, downloadAmount;
    public float planeTime = 2f;
    public Text text, text02;
    public GameObject header;
    public bool downloadActive;
    public GameObject blackPlane, cancelButton;
    public bool newDownload;

    /// <summary>
    /// Set while a file is written, so Update does not treat that moment as the start of a fresh
    /// request.
    /// </summary>
    public bool writeBlock;

    private string url;
    private string[] filenames;
    private string savePath;

    /// <summary>
    /// PlayerPrefs key that Download01 resets to 0 at the start; LoadAssets sets it to "ge" or
    /// "en".
    /// </summary>
    public string downloadLanguage;

    /// <summary>
    /// Indexed by GetString: 0 canceled, 1 successful, 2 no connection, 3 cancel label, so both
    /// arrays need at least four entries.
    /// </summary>
    public string[] germanTexts;
    public string[] englishTexts;

    public Text cancelButtonText;

    //downloadEvent
    public delegate void DownloadSuccessfulResponse();
    public event DownloadSuccessfulResponse OnDownloadSuccessful;

    /// <summary>
    /// Set by CancelDownload02. Download01 checks it after each request and after the loop to skip
    /// the success path.
    /// </summary>
    public bool stopDownload;
    //language

    string canceled
    {
        get { return GetString(0); }
    }

    string successful
    {
        get { return GetString(1); }
    }

    string noInternet
    {
        get { return GetString(2); }
    }

    string cancelText
    {
        get { return GetString(3); }
    }

    /// <summary>
    /// Picks the English array only when the active text alias is exactly "en"; every other alias
    /// falls back to German.
    /// </summary>
    public string GetString(int id)
    {
        if(LocalizationOptionsManager.GetAliasOfActiveContent("text") == "en")
        {
            return englishTexts[id];
        }
        else
        {
            return germanTexts[id];
        }
    }

    void Awake()
    {
        // Starts the overlay at scale 0.2, the same scale the closing animations return it to.
        blackPlane.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        blackPlane.SetActive(false);
        header.SetActive(false);
        text.text = string.Empty;
        text.gameObject.SetActive(false);
        cancelButton.SetActive(false);
        text02.gameObject.SetActive(false);

        NativeFunctionsManager.ConnectToGameCenter();
    }

    void Update()
    {
        if (downloadActive == true)
        {
            // Holds the display until the new request reports itself unfinished, below 0.98
            // progress and outside a file write.
            if (newDownload == true)
            {
                if (activeDownload.isDone == false && activeDownload.progress < 0.98f && writeBlock == false)
                {
                    newDownload = false;
                }
            }
            else
            {
                // Finished files plus the current file's fraction, over the total: with 1 of 4
                // done and progress 0.5, (0.25 + 0.125) * 100 gives "37.5 %".
                text.text = ((((downloadCount * 1.0f) / (downloadAmount * 1.0f)) + ((activeDownload.progress) / (downloadAmount * 1.0f))) * 100f).ToString("F1") + " %";
            }
        }
    }

    //zum Herunterladen einer einzelnen Datei
    public void Download(string _url, string _filename, string _savePath)
    {
        // Skips the connectivity check and starts at once with a one-element list.
        StartCoroutine(Download01(_url, new string[] { _filename }, _savePath));
    }

    public void Download(string _url, string[] _filenames, string _savePath)
    {
        url = _url;
        filenames = _filenames;
        savePath = _savePath;

        // The download starts only from AfterConnectCheck, which reads the three fields stored
        // above.
        NativeFunctionsManager.CheckInternetConnectivity(AfterConnectCheck);
    }

    public IEnumerator BlackPlaneTo(float target)
    {
        float timer = 0f;
        Vector3 start = blackPlane.transform.localScale;

        while (timer < planeTime)
        {
            blackPlane.transform.localScale = Vector3.Lerp(start, new Vector3(target, target, target), timer / planeTime);
            timer += Time.deltaTime;
            yield return null;
        }

        // timer can exceed planeTime here, but Vector3.Lerp clamps t to 1, so the overlay ends
        // exactly at target.
        blackPlane.transform.localScale = Vector3.Lerp(start, new Vector3(target, target, target), timer / planeTime);
    }

    /// <summary>
    /// Shows the no-connection text for one second inside the overlay; only MenuButton is blocked
    /// here.
    /// </summary>
    public IEnumerator NoConnection()
    {
        MenuButton.blocked = true;

        Screen.sleepTimeout = SleepTimeout.SystemSetting;
        stopDownload = false;
        blackPlane.SetActive(true);
        yield return StartCoroutine(BlackPlaneTo(1f));
        text.text = noInternet;
        text.gameObject.SetActive(true);
        text02.gameObject.SetActive(true);
        header.SetActive(true);

        yield return new WaitForSeconds(1f);

        yield return StartCoroutine(BlackPlaneTo(0.2f));

        downloadActive = false;
        text02.gameObject.SetActive(false);
        blackPlane.SetActive(false);
        text.gameObject.SetActive(false);
        text02.gameObject.SetActive(false);
        header.SetActive(false);
        cancelButton.SetActive(false);

        MenuButton.blocked = false;
    }

    public IEnumerator Download01(string url, string[] filenames, string savePath)
    {
        MenuButton.blocked = true;
        MenuOptionSelection.blocked = true;

        // The language counts as not loaded until the success handler subscribed by LoadAssets
        // sets this key again.
        PlayerPrefs.SetInt(downloadLanguage, 0);

        // Keeps the device awake; the success and cancel paths restore the system setting.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        cancelButton.GetComponent<Button>().interactable = true;
        stopDownload = false;
        blackPlane.SetActive(true);

        yield return StartCoroutine(BlackPlaneTo(1f));

        text.gameObject.SetActive(true);
        text02.gameObject.SetActive(true);
        header.SetActive(true);

        cancelButtonText.text = cancelText;
        cancelButton.SetActive(true);
        downloadActive = true;
        downloadCount = 0;
        downloadAmount = filenames.Length;

        if (!Directory.Exists(savePath)) //Ordner erstellen
        {
            Directory.CreateDirectory(savePath);
        }

        foreach (string filename in filenames)
        {
            if (File.Exists(savePath + "/" + filename))
            {
                File.Delete(savePath + "/" + filename);
            }

            text02.text = filename;
            newDownload = true;

            // Waits until the request finishes or fails, after which activeDownload holds the
            // result.
            yield return StartCoroutine(Download02(url, filename));

            if (stopDownload == true)
            {
                break;
            }

            // A failed request (an error answer or a lost connection) cancels the whole download.
            if (activeDownload.error != null)
            {
                // CancelDownload sets stopDownload before its first yield, so the check after the
                // loop skips the success path.
                CancelDownload();
                break;
            }

            writeBlock = true;
            FileStream file = File.Create(savePath + "/" + filename);

            try
            {
                // Writes bytesDownloaded bytes of the response body.
                file.Write(activeDownload.bytes, 0, activeDownload.bytesDownloaded);
            }
            catch(System.Exception e)
            {
                Debug.Log(e.Message);
                CancelDownload();
                // The finally block still runs before the break leaves the loop.
                break;
            }
            
            finally
            {
                // Releases the request and the file and requests a collection after each file,
                // before the next request starts.
                activeDownload.Dispose();
                activeDownload = null;
                file.Close();
                file.Dispose();
                file = null;
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
                writeBlock = false;
            }

            // Counted only after a successful write.
            downloadCount += 1;
        }

        if (stopDownload == false) //wird in CancelDownload() abgebrochen
        {
            downloadActive = false;
            text.text = successful;
            text02.gameObject.SetActive(false);
            yield return new WaitForSeconds(2f);

            yield return StartCoroutine(BlackPlaneTo(0.2f));

            blackPlane.SetActive(false);
            text.gameObject.SetActive(false);
            text02.gameObject.SetActive(false);
            header.SetActive(false);
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            cancelButton.SetActive(false);

            MenuButton.blocked = false;
            MenuOptionSelection.blocked = false;

            // Raised after the overlay closes; then all subscribers are removed, so the next
            // download starts with none.
            OnDownloadSuccessful.Invoke(); //Event

            ClearEvent();
        }
    }

    public IEnumerator Download02(string url, string filename)
    {
        // The request is created before StartCoroutine returns, so Download01 can read
        // activeDownload once this yield completes.
        activeDownload = new WWW(url + "/" + filename);
        yield return activeDownload;
    }

    public void CancelDownload()
    {
        StartCoroutine(CancelDownload02());
    }

    public IEnumerator CancelDownload02()
    {
        // Disabling the button keeps it from being pressed again during the closing sequence.
        cancelButton.GetComponent<Button>().interactable = false;
        stopDownload = true;
        downloadActive = false;
       
        if (activeDownload != null)
        {
            activeDownload.Dispose();
        }
        text.text = canceled;
        text02.gameObject.SetActive(false);
        yield return new WaitForSeconds(2f);

        yield return StartCoroutine(BlackPlaneTo(0.2f));

        Screen.sleepTimeout = SleepTimeout.SystemSetting;
        blackPlane.SetActive(false);
        text.gameObject.SetActive(false);
        text02.gameObject.SetActive(false);
        header.SetActive(false);

        cancelButton.SetActive(false);

        // Unlike the success path, no event is raised here, and subscribers stay until the next
        // ClearEvent.
        MenuButton.blocked = false;
        MenuOptionSelection.blocked = false;
    }

    public void ClearEvent()
    {
        OnDownloadSuccessful = null;
    }

    void BetweenCheck(string answer)
    {
        // Any answer other than "1" cancels the running download and shows an alert.
        if (answer != "1")
        {
            CancelDownload();
            NativeFunctionsManager.ShowAlert("Download abgebrochen", "Während des Downloads wurde die Internetverbindung unterbrochen.");
        }
    }

    void AfterConnectCheck(string answer)
    {
        // "1" is the only answer that starts the download; any other answer only shows an alert.
        if(answer == "1")
        {
            StartCoroutine(Download01(url, filenames, savePath));
        }
        else
        {
            NativeFunctionsManager.ShowAlert("Keine Internetverbindung", "Bitte stellen Sie für den Download eine Internetverbindung via WiFi her.");
        }
    }
}
