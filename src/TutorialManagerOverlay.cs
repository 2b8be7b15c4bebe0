/*
 * Shows tutorial pages in an overlay, organised as books. entrysFull holds one TutorialEntry array
 * per book, and entrysIndecies holds the data row each book came from, so GetSaveData stores only
 * those rows and LoadFromSaveData rebuilds the books from them. InitTutorials parses '§'-joined
 * strings into entries, stores or replaces a book slot, and maps entry names to books.
 * OpenTutorial chooses a book and page through activeIndex and activeIndex02, word-wraps the text
 * to the swipe plane's width and shows an optional picture, while Scroll, SwitchBook and Close
 * move between pages and books or hide the overlay.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialManagerOverlay : MonoBehaviour {

	public TutorialEntry[] entrys;
    /// <summary>
    /// Only element 0 is used, and it maps an entry name to the index of its book in entrysFull.
    /// </summary>
    public  List<Dictionary<string,int>> entryDictionary = new List<Dictionary<string, int>>();
        public GameObject overlay;
	public GUITexture swipePlane;
	public GUIText text;
	/// <summary>
	/// Stays -1 until a book is opened, and OpenTutorial sets the book labels only while it is -1.
	/// </summary>
	public int activeIndex = -1; 
    public int activeIndex02 = 0;
	/// <summary>
	/// Update counts this down, and a Scroll call with time set to true is ignored while it is
	/// above zero, which spaces timed page turns by waitTime.
	/// </summary>
	public float timer = -1f;
	public float waitTime = .4f;
    public bool initialized = false;
    public GameObject[] labels;
    public GameObject picture;

    public List<TutorialEntry[]> entrysFull = new List<TutorialEntry[]>();

    public List<int> entrysIndecies = new List<int>();

	public string tutNames;
    /// <summary>
    /// The state Close returns to, recorded only when a tutorial opens from a state other than
    /// Tutorial.
    /// </summary>
    public Data.GameState lastGameState;
    public int tutIndex;
	public void Update () {
	//This script handels the delay in changing pages
		if(timer > 0f){
			timer -= Time.deltaTime;
		}
	}

    /// <summary>
    /// Shows only the chosen book's label and opens that book unless it is already active.
    /// </summary>
    public void SwitchBook(int current)
    {
        for (int i = 0; i < labels.Length; i++)
        {
            if (current == i) {  
                labels[i].SetActive(true);
            }
            else
            {
                labels[i].SetActive(false);
            }
        }
        if (current != activeIndex)
        {
            OpenTutorial(current);
        }
    }

    public void Awake()
    {
        // Makes this the instance that the script commands and LoadFromIndex call, and starts
        // hidden.
        Data.tutManagerOverlay = this;
        overlay.SetActive(false);
        swipePlane.GetComponent<GUI_ScaleAndPosition>().AdjustGUI();
    }

    public void InitTutorials(string[] newEntrys, int entryIndex)
    {
        InitTutorials(newEntrys, 0, entryIndex);
    }
    public void InitTutorials(string[] newEntrys, int index, int entryIndex)
    {

        int length = newEntrys.Length;
        activeIndex02 = 0;
        TutorialEntry[] tmpEntrys = new TutorialEntry[length];

        for (int i = 0; i < length; i++)
        {
            string[] newEntryElements = newEntrys[i].Split('§');
            TutorialEntry newEntry;
            // Only the exact string "true" marks an entry as on. Each string needs at least four
            // '§' fields, or the indexing fails.
            if (newEntryElements[3] == "true")
            {
                newEntry = new TutorialEntry(newEntryElements[0], newEntryElements[1], newEntryElements[2], true);
            }
            else
            {
                newEntry = new TutorialEntry(newEntryElements[0], newEntryElements[1], newEntryElements[2], false);

            }

            tmpEntrys[i] = newEntry;
        }

        InitTutorials(tmpEntrys, index, entryIndex);

    }

    public void InitTutorials(TutorialEntry[] newEntrys, int index, int entryIndex)
    {


        // A slot at or past the end of the list is appended instead, so index 5 with two books
        // stored ends up in slot 2.
        if (entrysFull == null || entrysFull.Count <= index)
        {
            entrysFull.Add(newEntrys);
            entrysIndecies.Add(entryIndex);
        }
        else
        {
            entrysFull[index] = newEntrys;
            if (entrysIndecies.Count != 0 || index < entrysIndecies.Count)
            {
                entrysIndecies[index] = entryIndex;
            }

        }
        print("Entrys: " + entrysIndecies.Count);

        // The name table maps each entry's name to the book that holds it.
        if (entryDictionary.Count == 0)
            entryDictionary.Add(new Dictionary<string, int>());
        // Later books overwrite names that are already mapped, and IndexOf finds the slot holding
        // this array by reference.
        foreach (TutorialEntry entry in newEntrys)
            entryDictionary[0][entry.name] = entrysFull.IndexOf(newEntrys);

        initialized = true;
    }

    public void OpenTutorial()
    {
        if (activeIndex == -1)
            OpenTutorial(0);
        else
            OpenTutorial(activeIndex);
    }

    public void OpenTutorial(string name)
    {
        print(name);
        
        OpenTutorial(entryDictionary[0][name]);
    }

    public void OpenTutorial(int index, int index02 = -1)
    {

        // Resets a page index that lies past the end of the active book.
        if (activeIndex != -1 && activeIndex02 > entrysFull[activeIndex].Length-1)
        {
            this.activeIndex02 = 0;
        }
        if(Data.overallGameState != Data.GameState.Tutorial)
        {
            this.lastGameState = Data.overallGameState;
        }

        // With no books stored there is nothing to show, so the overlay closes instead.
        if(entrysIndecies.Count <= 0)
        {
            Close();
        }
        else
        {
            // Moving to another book without a page number starts at page 0, and reopening the
            // same book keeps the current page.
            if(index != activeIndex && index02 == -1)
            {
                activeIndex02 = 0;
            }
            if (index02 != -1)
            {
                activeIndex02 = index02;
            }
            if (activeIndex == -1)
            {
                for (int i = 0; i < labels.Length; i++)
                {
                    if (index == i)
                    {  
                        labels[i].SetActive(true);
                    }
                    else
                    {
                        labels[i].SetActive(false);
                    }
                }
            }
            activeIndex = index;
            // '$$' in stored text marks a line break, and the replacement is written back into the
            // entry.
            entrysFull[activeIndex][activeIndex02].text = entrysFull[activeIndex][activeIndex02].text.Replace("$$", "\n");
            string[] words = entrysFull[activeIndex][activeIndex02].text.Split(' ');

            string lines = string.Empty;
            string lineBefore = string.Empty;
            string runningText = string.Empty;

            swipePlane.gameObject.SetActive(true);
            swipePlane.GetComponent<GUI_ScaleAndPosition>().AdjustGUI();


            text.GetComponent<ScaleGUIText>().Start();
            Rect dim = swipePlane.GetScreenRect();

            // Greedy word wrap: each word is appended and measured in the GUIText, and when the
            // line is wider than the swipe plane, the previous line is committed and the word
            // starts a new one. For example, if "A B C " overflows, the result is "A B \nC ".
            for (int i = 0; i < words.Length; i++)
            {
                lines += words[i] + " ";

                text.text = lines;

                if (text.GetScreenRect().width > dim.width)
                {
                    runningText += lineBefore + "\n";
                    lines = words[i] + " ";
                }
                lineBefore = lines;


            }
            runningText += lineBefore;
            // The final text is the title, a blank line, then the wrapped body.
            text.text = entrysFull[activeIndex][activeIndex02].title + "\n\n" + runningText;

            if (entrysFull[activeIndex][activeIndex02].name.Trim() != string.Empty)
            {
                // A non-blank name loads a picture from Resources under Images/Diary, and a blank
                // name hides the picture.
                picture.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("Images/Diary/" + entrysFull[activeIndex][activeIndex02].name);
                picture.SetActive(true);
            }
            else
            {
                picture.SetActive(false);
            }

            overlay.SetActive(true);
        }
    }

    public void Scroll(int scroll, bool time = false)
    {
        // Only timed calls are blocked while the timer runs, and buttons pass false. Turns stop at
        // the first and last page, but the timer restarts and the page is redrawn even when the
        // index stays the same.
        if (time && this.timer > 0f) ;
        else
        {
            timer = waitTime;
            if (scroll > 0 && activeIndex02 < entrysFull[activeIndex].Length-1)
                activeIndex02++;
            else if (scroll < 0 && activeIndex02 > 0)
                activeIndex02--;

            OpenTutorial(activeIndex);
        }
    }

    public void Close()
    {
        overlay.SetActive(false);
        ScriptInterpreter.interpreterWork = true;
        // Restores the state recorded when the tutorial opened, and lets the script interpreter
        // run again.
        Data.ChangeOverallGameState(lastGameState);
    }

    [System.Serializable]
    public class TutorialEntry
    {
        public string name;
        public string title;
        public string text;
        public bool active;
        public TutorialEntry()
        {
            active = false;
        }
        public TutorialEntry(string _name, string _title, string _text, bool _active)
        {
            this.name = _name;
            this.title = _title;
            this.text = _text;
            this.active = _active;
        }
    }

    /// <summary>
    /// Writes the books' data rows in slot order as a comma list, so rows 12 and 40 give "12,40".
    /// </summary>
    public string GetSaveData()
    {
        print(entrysIndecies.Count);
        string data = string.Empty;

        for (int i = 0; i < entrysIndecies.Count; i++)
        {
            data += entrysIndecies[i] + ",";
        }

        if(data.Length > 0)
        data = data.Substring(0, data.Length - 1);

        print("Get Save Data:" + data);
        return data;
    }

    /// <summary>
    /// Clears all books before rebuilding, and an empty string leaves none, so a later OpenTutorial
    /// closes the overlay.
    /// </summary>
    public void LoadFromSaveData(string data)
    {
        print("LoadFrom:" + data);
        string[] indices = data.Split(',');

        entrysIndecies = new List<int>();
        entrysFull.Clear();
        if (data == string.Empty)
        {
            return;
        }
        for (int i = 0; i < indices.Length; i++)
        {
            // Position i becomes the slot index, so each book returns to its saved slot.
            LoadFromIndex(int.Parse(indices[i]), i);

        }

    }

    /// <summary>
    /// Rebuilds a book from data row "row" into slot "entry", reading the tables the same way as the
    /// initTutorialManager command.
    /// </summary>
    private void LoadFromIndex(int row, int entry)
    {
        string[] paras = { "" + row , "" + entry};
        string[] datas = Data.aObj[int.Parse(paras[0]), 3].Split('#');
        string[] tutorials = new string[datas.Length];

        for (int i = 0; i < datas.Length; i++)
        {
            int index = int.Parse(datas[i]);
            string name = Data.aObj[index, 2];
            string title = Data.aObj[index, 6];
            string text = Data.aObj[index, 13];
            string on = Data.aObj[index, 3];

            int tryParse;
            if (int.TryParse(title, out tryParse))
                title = Data.aText[tryParse];

            if (int.TryParse(text, out tryParse))
                text = Data.aText[tryParse];

            tutorials[i] = name + "§" + title + "§" + text + "§" + on;
        }
        // paras always has two elements here, so the slot-taking overload is the one used.
        if (paras.Length > 1)
        {
            Data.tutManagerOverlay.InitTutorials(tutorials, int.Parse(paras[1]), row);
        }
        else
        {
            Data.tutManagerOverlay.InitTutorials(tutorials, row);

        }
    }
}
