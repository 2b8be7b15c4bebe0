/// <summary>
/// Handles the script commands initTutorialManager and openTutorial by splitting each command at
/// '(' and passing the remainder to a handler that drops the closing ')' and splits on commas. The
/// init command reads a Data.aObj row whose column 3 lists '#'-separated row numbers, builds one
/// '§'-joined entry string per row, and hands them to the overlay as a book. The open command shows
/// a page, stops the player walking, pauses the interpreter and enters the Tutorial state.
/// </summary>
public class SIFunctions_Tutorial : SIFunctions
{
    public override bool SetOrder(string para)
    {
        // Unknown command names return false. A known name with no '(' leaves only one part, so
        // parts[1] is out of range.
        string[] parts = para.Split('(');

        switch (parts[0])
        {
            case "initTutorialManager":
                InitTutorialManager(parts[1]);
                return true;

            case "openTutorial":
                OpenTutorial(parts[1]);
                return true;

            default:
                return false;
        }
    }

    static void InitTutorialManager(string para)
    {
        // For example, "12,1)" becomes "12,1", which splits into data row 12 and book slot 1.
        para = para.Substring(0, para.Length - 1);
        string[] paras = para.Split(',');
        string[] datas = Data.aObj[int.Parse(paras[0]), 3].Split('#');
        string[] tutorials = new string[datas.Length];

        for (int i = 0; i < datas.Length; i++)
        {
            int index = int.Parse(datas[i]);
            string name = Data.aObj[index,2];
            string title = Data.aObj[index, 6];
            string text = Data.aObj[index, 13];
            string on = Data.aObj[index, 3];

            int tryParse;
            // A numeric cell is an index into Data.aText, and any other value is used as literal
            // text.
            if(int.TryParse(title, out tryParse))
                title = Data.aText[tryParse];

            if (int.TryParse(text, out tryParse))
                text = Data.aText[tryParse];

            tutorials[i] = name + "§" + title + "§" + text + "§" + on; 
        }
        // With no second argument, the two-argument InitTutorials overload stores the book in slot
        // 0.
        if (paras.Length > 1)
        {
            Data.tutManagerOverlay.InitTutorials(tutorials, int.Parse(paras[1]), int.Parse(paras[0]));
        }
        else
        {
            Data.tutManagerOverlay.InitTutorials(tutorials, int.Parse(paras[0]));

        }

    }

    static void OpenTutorial(string para)
    {
        para = para.Substring(0, para.Length - 1);
        string[] paras = para.Split(',');
        int n;
        int n2;
        // Two numbers select a book and a page, one number selects a book, and anything else is
        // looked up as an entry name.
        if (paras.Length > 1 && int.TryParse(paras[0], out n) && int.TryParse(paras[1], out n2))
        {
            Data.tutManagerOverlay.OpenTutorial(n,n2);
        }
        else if (int.TryParse(paras[0], out n))
        {
            Data.tutManagerOverlay.OpenTutorial(n);
        }
        else
        {
            Data.tutManagerOverlay.OpenTutorial(paras[0]);
        }
        if (Data.Player)
        {
            Data.Player.GetComponent<CharacterBehavior>().StopWalk();
        }
        // The overlay's Close sets this back to true.
        ScriptInterpreter.interpreterWork = false;
        Data.ChangeGameState(Data.GameState.Tutorial);

    }
}
