using UnityEngine;

public class MenuOptionSelection : MenuButtonAction
{
    public GameObject[] options;
    public int selection;
    public bool displayMessage;
    private bool initialized;
    public bool openSpeechPkgWhenChanged;

    public Texture2D uncheckedTexture;
    public Texture2D checkedTexture;

    public bool setOnStart = true;

    public string[] alertHeaderTexts = new string[2] { "Switch language", "Sprache wechseln" };
    public string[] alertMessageTexts = new string[2] { "In order to load the interface with the new language,\n please restart the app.", "Um das Interface in der neuen Sprache zu laden,\n starten Sie die App bitte neu." };

    public static bool blocked = false;

    private void Start()
    {
        if (setOnStart)
            UpdateState();

        for (int i = 0; i < options.Length; i++)
        {
            SelectionComponent s = options[i].AddComponent<SelectionComponent>();
            s.menuButton = this;
            s.index = i;
        }
    }

    private void Update()
    {
    }

    public override void Action()
    {
    }

    public override void InputLeft()
    {
        // Cycles with wrap-around: with three entries, left from 0 goes to 2 and right from 2 goes
        // back to 0.
        if (selection == 0)
            Set(options.Length - 1);
        else
            Set(selection - 1);
    }

    public override void InputRight()
    {
        if (selection == options.Length - 1)
            Set(0);
        else
            Set(selection + 1);
    }

    public virtual void Set(int index)
    {
        if (blocked)
            return;

        bool newIndex = false;

        if (selection != index)
            newIndex = true;

        selection = index;

        foreach (GameObject obj in options)
        {
            obj.GetComponent<GUITexture>().texture = uncheckedTexture;
        }

        options[selection].GetComponent<GUITexture>().texture = checkedTexture;

        // The alert needs a real change of index after the first Set. initialized is raised only
        // after this check, so the first call, such as the one from Start, stays silent.
        if (displayMessage && newIndex && initialized)
        {
            ShowLanguageSwitchAlert();            
        }

        if (!initialized)
        {
            initialized = true;
        }

        (Options.optionTable[valueName] as Options.Option).Value = selection;

        Options.OptionsGotChanged();

        if (openSpeechPkgWhenChanged)
            LocalizationManager.UnblockAndLoadSpeechBundle();
    }
        
    private void ShowLanguageSwitchAlert()
    {
        if (!NativeFunctionsManager.activeNative)
            return;

        // The alert's language follows the Language option: a Value of 1 picks the second text
        // pair, any other value the first.
        if ((Options.optionTable["Language"] as Options.Option).Value == 1)
            NativeFunctionsManager.ShowAlert(alertHeaderTexts[1], alertMessageTexts[1]);
        else
            NativeFunctionsManager.ShowAlert(alertHeaderTexts[0], alertMessageTexts[0]);
    }

    public override void GotSelected()
    {
    }

    public override void GotDeselected()
    {
    }

    public override void UpdateState()
    {
        Options.Option opt = Options.optionTable[valueName] as Options.Option;

        if (opt.type == Options.OptionType.Value)
        {
            print("--------------------" + valueName + " = " + Mathf.RoundToInt(opt.Value).ToString());
            // Stored values are floats, so they are rounded to the nearest entry index, for
            // example 1.6 to 2.
            Set(Mathf.RoundToInt(opt.Value));
        }
    }
}
