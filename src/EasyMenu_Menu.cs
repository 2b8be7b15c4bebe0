/*
 * Builds a cascading GUI menu in which each level is a column of buttons instantiated from a
 * prefab. Level-switch buttons open the next column to the right. Building a level first destroys
 * that level and every level above it, so opening a submenu replaces any deeper columns. Awake
 * stores this component in EasyMenu.instance, which the script functions use to rebuild the root
 * level. Sizes and textures for each level come from the serialized levels array, whose length
 * sets how many levels can exist.
 */
using UnityEngine;

public class EasyMenu_Menu : MonoBehaviour {
    
    public Vector3 menuOrigin;

    public int activeLayer;

    public int textLayer;

    public MenuLevel[] levels;

    public GameObject buttonPrefab;

    public void Awake()
    {
        EasyMenu.instance = this;
    }

    public void InitializeMenu(InitializeButton[] buttons)
    {
        InitializeMenu(buttons, 0);
    }

	public void InitializeMenu(InitializeButton[] buttons, int level) {

        // ClearLevel reads buttons.Length for every level from here upward. Each level's buttons
        // array must therefore be non-null before this call.
        ClearLevelUpwards(level);

        levels[level].buttons = new Button[buttons.Length];

        float startX = 0;
        if(level > 0) {
            for(int i = 0; i < level; i++) {
                // Columns sit side by side, with a gap of a few pixels expressed as a screen
                // fraction. Example: for level 2 with widths of 0.3 on a 1920-wide screen, startX
                // = 0.3 + 1/1920 + 0.3 + 2/1920.
                startX += levels[i].widthPercent + 1f / Screen.width * (i + 1);
            }
        }
        for (int i = 0; i < buttons.Length; i++)
        {
            Button button = new Button();

            button.buttonObj = Instantiate(buttonPrefab);
            // Button i sits (i + 1) rows below menuOrigin plus a 1-pixel gap per row. With a
            // height of 0.1 at 1080 px, button 0 lands at y = -0.1 - 1/1080.
            button.buttonObj.transform.position = menuOrigin + new Vector3(startX, -(levels[level].heightPercent * (i + 1 )) , 0) + new Vector3(0, -(1f / Screen.height) * (i + 1), 0);
            button.buttonObj.layer = activeLayer;

			button.text = buttons[i].text;

            if (buttons [i].isLevelSwitchButton) {
                GUIText buttonText = button.buttonObj.GetComponent<EasyMenu_Button> ().text;
                // The label reference is saved before the base component is removed.
                // DestroyImmediate removes it at once, so only the subclass is left on the object
                // to take that reference.
                DestroyImmediate (button.buttonObj.GetComponent<EasyMenu_Button> ());

                button.buttonScript = button.buttonObj.AddComponent<EasyMenu_NextLevelButton> ();
                button.buttonScript.text = buttonText;
                (button.buttonScript as EasyMenu_NextLevelButton).buttons = buttons [i].furtherButtons;


				// The ">" arrow is a child text object. The subclass's SetSpecial positions it
				// later, during SetSize.
				GameObject arrow = new GameObject ();
				arrow.layer = activeLayer;
				GUIText arrowText = arrow.AddComponent<GUIText> ();
				arrowText.text = ">";
				arrowText.gameObject.layer = textLayer;
				arrowText.transform.parent = button.buttonObj.transform;

                (button.buttonScript as EasyMenu_NextLevelButton).arrowText = arrowText;

            } else {
				button.buttonScript = button.buttonObj.GetComponent<EasyMenu_Button>();

			}

            button.buttonScript.normalTexture = levels[level].buttonTextureNormal;
            button.buttonScript.highlightTexture = levels[level].buttonTextureHighlight;
            button.buttonScript.inactiveTexture = levels[level].buttonTextureInactive;

            button.buttonScript.text.gameObject.layer = activeLayer;
            button.buttonScript.text.text = buttons[i].text;
            button.buttonScript.text.gameObject.layer = textLayer;
			
            // arrowText must already be assigned at this point, because SetSize calls SetSpecial
            // and the next-level version dereferences it.
            button.buttonScript.SetState(EasyMenu_Button.State.normal);
            button.buttonScript.SetSize(levels[level].widthPercent, levels[level].heightPercent);

            button.buttonScript.parameter = buttons[i].parameter;
			
            button.buttonScript.menuScript = this;
            button.buttonScript.ownLevel = level;
            button.buttonScript.ownIndex = i;

            levels[level].buttons[i] = button;
        }
        // ClearLevel sets this flag back to true.
        levels[level].clear = false;
    }

    public void ClearLevelUpwards(int level)
    {
        print("Clear Upwards Level "+level);
        for (int i = level; i < levels.Length; i++)
        {
            ClearLevel(i);
        }
    }

    public void ClearLevel(int level)
    {
        print("Clear Level " + level);
        print("Buttons in Level " + level + " : " + levels[level].buttons.Length);
        // The buttons array keeps its references after the objects are destroyed. It is replaced
        // only when InitializeMenu rebuilds the level.
        for (int i = 0; i < levels[level].buttons.Length; i++)
        {
            DestroyImmediate(levels[level].buttons[i].buttonObj);
            print("Cleared");
        }
        levels[level].clear = true;
    }

    /// <summary>
    /// The button at index stays normal and every other button on the level turns inactive. For
    /// example, index 1 of 3 greys out buttons 0 and 2.
    /// </summary>
    public void DeactivateOnLevel(int level, int index)
    {
        for (int i = 0; i < levels[level].buttons.Length; i++)
        {
            if (i == index)
            {
                levels[level].buttons[i].buttonScript.SetState(EasyMenu_Button.State.normal);
            }
            else
            {
                levels[level].buttons[i].buttonScript.SetState(EasyMenu_Button.State.inactive);
            }
        }
    }

    public void ActivateLevel(int level)
    {
        for (int i = 0; i < levels[level].buttons.Length; i++)
        {
            levels[level].buttons[i].buttonScript.SetState(EasyMenu_Button.State.normal);
        }
    }

    /// <summary>
    /// Per-level layout. The width and height are fractions of the screen, and the three textures
    /// are passed to each button on the level.
    /// </summary>
    [System.Serializable]
    public class MenuLevel
    {
        public float widthPercent = 0.3f;
        public float heightPercent = 0.1f;
        public bool clear = true;

        public Texture2D buttonTextureNormal;
        public Texture2D buttonTextureHighlight;
        public Texture2D buttonTextureInactive;

        public Font buttonFont;

        public Button[] buttons;
    }

    /// <summary>
    /// A definition used to build one button. furtherButtons is used only when isLevelSwitchButton
    /// is set.
    /// </summary>
    [System.Serializable]
    public class InitializeButton
    {
        public string text;
        public bool isLevelSwitchButton;
        public InitializeButton[] furtherButtons;
        public string parameter;

        /// <summary>
        /// Buttons created in code start as plain, non-switching buttons with placeholder text.
        /// </summary>
        public InitializeButton()
        {
            text = "NO TEXT";
            isLevelSwitchButton = false;
        }
    }

    /// <summary>
    /// A runtime record that pairs a spawned button object with its component and its label.
    /// </summary>
    [System.Serializable]
    public class Button
    {
        public string text;
        public EasyMenu_Button buttonScript;
        public GameObject buttonObj;
    }
}
