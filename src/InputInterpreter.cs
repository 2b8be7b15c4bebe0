using UnityEngine;

/// <summary>
/// Turns the arrow and WASD keys into a direction; after Reset the held keys count only once they
/// have been let go.
/// </summary>
public class InputInterpreter
{
	public enum Direction { left, right, up, down }

	bool waitForRelease;

	public void Reset()
	{
		waitForRelease = true;
	}

	public bool GetDirection(out Direction direction)
	{
		direction = Direction.up;
		bool held = true;
		if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A)) direction = Direction.left;
		else if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D)) direction = Direction.right;
		else if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W)) direction = Direction.up;
		else if (Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S)) direction = Direction.down;
		else held = false;
		if (!held)
		{
			waitForRelease = false;
		}
		return held && !waitForRelease;
	}
}
