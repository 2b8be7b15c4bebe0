/*
 * Menu button whose Action shows or hides a canvas or opens a store page for id. Open and Close
 * set the static MenuButton.blocked flag, which stops menu action input.
 */
using UnityEngine;

public class MoreGamesButtons : MonoBehaviour {

	public enum NewAction {Open, Close, URL};

	public string id;
	public GameObject canvas;
	public NewAction _action;

	// Use this for initialization
	void Start () {
		if(canvas) {
			canvas.SetActive(false);
		}
	}

	public void Action() {
		switch(_action) {
		case NewAction.Open:
			canvas.SetActive(true);
			break;
		case NewAction.Close:
			canvas.SetActive(false);
			break;
		case NewAction.URL:
			print("BAM");
			Application.OpenURL("itms-apps://itunes.apple.com/app/id"+id); 
			break;
		}
	}

	public void Open() {
		MenuButton.blocked = true;
	}

	public void Close() {
		MenuButton.blocked = false;
	}
}
