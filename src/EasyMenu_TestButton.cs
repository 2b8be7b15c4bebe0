using UnityEngine;
using System;

public class EasyMenu_TestButton : EasyMenu_Button {

    public GUIText bam;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public override void Action()
    {
        // Closes every deeper level and makes this level's buttons normal again.
        print("ButtonAusgabe: " + parameter);
        menuScript.ClearLevelUpwards(ownLevel + 1);
        menuScript.ActivateLevel(ownLevel);
    }
}
