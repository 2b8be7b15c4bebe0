using UnityEngine;

/// <summary>
/// Click target on the overlay; each instance runs its configured action on the shared overlay
/// script.
/// </summary>
public class TutorialManagerButton : MonoBehaviour {

	 
	// Reference for the Collider Actions Action is the Widget or operating function
	public enum Action{
		ScrollLeft,
		ScrollRight,
		Close,
		Open,
		SwitchBook
	}
	
	//Action is the Widget or operating function
	public Action action;
	
	public TutorialManagerOverlay script;
    public int book;

	void OnMouseUp () {
		switch(action){
			
		case Action.Close:
			script.Close ();
			break;
            case Action.SwitchBook:
			script.SwitchBook(book);
            break;
		// Button scrolls pass time=false, so the page-change delay never blocks them.
		case Action.ScrollLeft:
			script.Scroll(-1,false);
			break;
		case Action.ScrollRight:
			script.Scroll(1,false);
			break;		
		}
	}

}
