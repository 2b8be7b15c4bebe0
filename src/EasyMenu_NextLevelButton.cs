/*
 * A menu button that opens a submenu. On click it builds the next level from its stored
 * definitions, then greys out its siblings while keeping itself normal. SetSpecial places the ">"
 * arrow near the button's right edge.
 */
using UnityEngine;
using System;

public class EasyMenu_NextLevelButton : EasyMenu_Button {

    public GUIText arrowText;

    public EasyMenu_Menu.InitializeButton[] buttons;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public override void SetSpecial(float widthPercent, float heightPercent)
    {
        // The arrow is inset 3% of the screen width from the right edge, mirroring the label's
        // left inset, and centered vertically.
        arrowText.pixelOffset = new Vector2(widthPercent * Screen.width - (0.03f) * Screen.width, (heightPercent * Screen.height) / 2);
        arrowText.transform.position = new Vector3(0, 0, 1f);
        arrowText.alignment = text.alignment;
        arrowText.anchor = text.anchor;
    }

    public override void Action()
    {
        // InitializeMenu clears this level and every deeper one before building the new column.
        menuScript.InitializeMenu(buttons, ownLevel + 1);

        menuScript.DeactivateOnLevel(ownLevel, ownIndex);
    }
}
