/*
 * Adapts the slide puzzle to the MiniGame input interface. StartGame sets SlideGameMain's mode to
 * -1, which links the game at the end of its next frame, and registers this object so the game can
 * call Win. Horizontal and vertical input beyond 0.5 in either direction picks a move, but only
 * while the game is idle and not moving.
 */
using UnityEngine;

public class SlideGameInterface : MiniGame {

	// Game script
	public SlideGameMain game;
    public bool isActive;

    public override void Start() {
	}
    
    public override void Update() {
	}

	public override void StartGame () {
		// Before activating, StartGame calls DeblockSelection with all three flags false and hands
		// its mouse mode to Data.mouse.
		Data.objectSelectionScript.DeblockSelection(false, false, false);
		isActive = true;
		Data.mouse.mouseModus = mouseModus;
		game.SetMode (-1);
        game.gameInterface = this;
	}

	public void Win() {
        // The GameObject's name must parse as an integer, because it is passed on as the action
        // number.
        ScriptInterpreter.SetAction(int.Parse(name), 13);
	}
	public override void ActionInput (bool down)
	{
	}

	public override void Action2Input ()
	{
	}

	public override void AbortInput ()
	{
	}

	public override void AbortInput (bool switchGameState)
	{
	}

	public override void CloseHard (bool switchGameState)
	{
	}

	public override void PointInput (Vector3 point, bool down)
	{
	}

	public override void HorizontalInput (float horizontal)
	{
        if (game.mode == 0 && game.moving == false) {
			// Positive horizontal input selects mode 3, which scans left. Negative horizontal
			// input selects mode 4, which scans right. Values between -0.5 and 0.5 do nothing.
			if (horizontal > 0.5f) {
                game.mode = 3;
            } else if (horizontal < -0.5f) {
                game.mode = 4;
            }
        }
    }

    public override void VerticalInput (float vertical)
	{
		if(game.mode == 0 && game.moving == false) {
            if (vertical > 0.5f) {
                // Positive vertical input selects mode 2, which scans back. Negative vertical
                // input selects mode 1, which scans forward.
                game.mode = 2;
            } else if (vertical < -0.5f) {
                game.mode = 1;
            }
        }
    }

	public override void Horizontal2Input (float horizontal)
	{
	}

	public override void Vertical2Input (float vertical)
	{
	}

	public override void OptionsGotChanged ()
	{
	}
}
