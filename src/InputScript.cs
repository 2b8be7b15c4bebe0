using UnityEngine;

public class InputScript : MonoBehaviour {

    public EasyMenu_Menu menu;
    public EasyMenu_Menu.InitializeButton[] buttons;

	// Use this for initialization
	void Start () {
        // Builds level 0 from the buttons set in the inspector.
        menu.InitializeMenu(buttons);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
