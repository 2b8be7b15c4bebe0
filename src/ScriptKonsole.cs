/*
 * In-game debug console. F12 toggles it while Data.enableKonsole is set: opening saves the overall
 * game state and switches to the Konsole state, and closing restores the saved state. OnGUI draws
 * the input field and an output label and keeps focus on the field. Execute turns a typed line
 * into a ScriptInterpreter action, a Data lookup shown in the label, a mouse setting, or a raw
 * script order, then clears the field.
 */
using UnityEngine;

public class ScriptKonsole : MonoBehaviour{	
	public bool isActive;
	public Data.GameState lastGameState;
	
	private string konsoleOutput;
	/// <summary>
	/// Starting empty keeps the emptiness test in Update and the length and prefix checks in
	/// Execute away from null.
	/// </summary>
	private string konsoleField = string.Empty;
	private void Start () {
		Data.konsole = this;
	}	
	// Update is called once per frame
	private void Update () {
		if (Data.enableKonsole){	
			if(Input.GetKeyUp(KeyCode.F12)){
				isActive = !isActive;
				
				if(isActive){
					// The overall state is saved rather than the current one, so closing returns
					// to the state the game was in as a whole.
					lastGameState = Data.overallGameState;
					Data.ChangeGameState(Data.GameState.Konsole);
				}else{
				
					Data.ChangeOverallGameState(lastGameState);
				}
			}
		}
		// Return can also be handled in OnGUI, which clears the field, so the key-up runs only a
		// line that is still there.
		if(isActive && Input.GetKeyUp(KeyCode.Return) && konsoleField != string.Empty){
			Execute();	
		}
	
	}
	
	public void OnGUI(){
		if(isActive){
			
			
			GUI.SetNextControlName ("Text1");
            konsoleField = GUI.TextField(new Rect(250, 5, 400, 25), konsoleField);
			
			
		
			GUI.SetNextControlName("Text2");
			
			GUI.Label(new Rect(200, 5, 50, 25), konsoleOutput);
			
						
			// With nothing focused, the field takes focus, so typing goes into it without a click.
			if(GUI.GetNameOfFocusedControl() == string.Empty)
            {
                 GUI.FocusControl ("Text1");
            }
			
			
			if(Event.current.type == EventType.KeyDown && Event.current.keyCode == KeyCode.Return){
				Execute();					
			}
			
			
			// F12 here closes the console once Data.enableKonsole has been turned off; while it is
			// on, Update toggles it on the key-up.
			if(!Data.enableKonsole && Event.current.type == EventType.KeyDown && Event.current.keyCode == KeyCode.F12){
				isActive = false;
				Data.ChangeOverallGameState(lastGameState);
			}
			
		}
	}
	
	/// <summary>
	/// Command prefixes are matched by exact case-sensitive start, and the length check requires at
	/// least one more character after the prefix, trailing spaces left out.
	/// </summary>
	public void Execute(){
		konsoleField = konsoleField.TrimEnd();
		int konsoleFieldLength = konsoleField.Length;
		
		// Checks run in this order and the first matching prefix wins. "interact 12" calls
		// SetAction(12), while "interact door" looks up the index of door in the current scene.
		if(konsoleFieldLength > 8 && konsoleField.Substring(0, 8) == "interact"){
			string[] args = konsoleField.Substring(8).Split(new char[1] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
			
			int number = -1;
			if(int.TryParse(args[0], out number)){
				ScriptInterpreter.SetAction(number);
			}else{
				ScriptInterpreter.SetAction( Data.SearchForObjectIndex(args[0], Data.currentSceneIndex));
			}
		}else if(konsoleFieldLength > 6 && konsoleField.Substring(0, 6) == "lookat"){
			// "lookat" works like interact but passes 11 as the second argument to SetAction.
			string[] args = konsoleField.Substring(6).Split(new char[1] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
					
			int number = -1;
			if(int.TryParse(args[0], out number)){
				ScriptInterpreter.SetAction(number, 11);
			}else{
				ScriptInterpreter.SetAction(Data.SearchForObjectIndex(args[0], Data.currentSceneIndex), 11);
			}
		}else if(konsoleFieldLength > 8 && konsoleField.Substring(0, 8) == "getIndex"){
			string[] args = konsoleField.Substring(8).Split(new char[1] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
					
			if(args.Length > 1){
				int number = -1;
				if(int.TryParse(args[1], out number)){
					konsoleOutput = Data.SearchForObjectIndex(args[0], int.Parse(args[1])).ToString();
				}else{
					print(Data.SearchForSceneIndex(args[1]));
					konsoleOutput = Data.SearchForObjectIndex(args[0], Data.SearchForSceneIndex(args[1])).ToString();
				}
			}else{
				konsoleOutput = Data.SearchForObjectIndex(args[0], Data.currentSceneIndex).ToString();
			}
		}
		
		// "addInv(…)" skips this branch and falls through as a raw script order.
		else if(konsoleFieldLength > 6 && konsoleField.Substring(0, 6) == "addInv" && konsoleField[6] != '('){
			// "addInv key 3" pushes addInv with the index found for key in scene 3, while "addInv
			// 5" pushes addInv(5) with the argument as typed.
			string[] args = konsoleField.Substring(6).Split(new char[1] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
			if(args.Length > 1){
				int number = -1;
				if(int.TryParse(args[1], out number)){
					int index = Data.SearchForObjectIndex(args[0], int.Parse(args[1]));
					ScriptInterpreter.PushOrder(0, 0, 0,"addInv("+index.ToString()+")", false);
				}else{
					int index = Data.SearchForObjectIndex(args[0], Data.SearchForSceneIndex(args[1]));
					ScriptInterpreter.PushOrder(0, 0, 0,"addInv("+index.ToString()+")", false);
				}
			}else{
				ScriptInterpreter.PushOrder(0, 0, 0,"addInv("+args[0]+")", false);
			}
		}
		
		else if(konsoleFieldLength > 5 && konsoleField.Substring(0, 5) == "mouse"){
			string[] args = konsoleField.Substring(5).Split(new char[1] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
					
			int number = -1;
			if(int.TryParse(args[0], out number)){
				// A non-numeric value leaves the sensitivity unchanged.
				Options.mouseSensitivity = number;
			}
		}else if(konsoleFieldLength > 8 && konsoleField.Substring(0, 8) == "waypoint"){
			string[] args = konsoleField.Substring(8).Split(new char[1] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
			// "waypoint 4" and "wp 4" both push setToWaypoint(4).
			ScriptInterpreter.PushOrder(0, 0, 0, "setToWaypoint("+args[0]+")", false);
		}else if(konsoleFieldLength > 2 && konsoleField.Substring(0, 2) == "wp"){
			string[] args = konsoleField.Substring(2).Split(new char[1] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
			ScriptInterpreter.PushOrder(0, 0, 0, "setToWaypoint("+args[0]+")", false);
		}else{
			// Any line without a known prefix is handed to the interpreter unchanged.
			ScriptInterpreter.PushOrder(0, 0, 0, konsoleField, false);
		}
		
		
		// Every branch ends here, so each run discards the typed line, whether it matched or not.
		konsoleField = string.Empty;	
		
	}
}
