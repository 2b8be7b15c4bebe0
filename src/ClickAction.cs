using UnityEngine;

/// <summary>
/// One click event at a time: the prompt of the asked input shows (at its position, with an extra
/// display) until the player gives that input, a wrong one, or the time runs out. The result goes
/// to column 3 of the event's row ("true" or "false"), then the sequence moves on; after the last
/// event the game state returns and the sequence's result row runs.
/// </summary>
public class ClickAction : MonoBehaviour
{
	public enum Inputs { Left, Right, Up, Down, ButtonOne, ButtonTwo }

	public ClickActionButton[] prompts;
	public ClickActionSequenceHandler sequence;
	public bool active;

	private Inputs expected;
	private int resultRow;
	private GameObject display;
	private float timeLimit = -1;
	private float timer;
	private bool waitFullTime;
	private bool succeeded;
	private int tapsNeeded = 1;
	private int taps;

	public void StartTimeAction(float time, int row, bool wait)
	{
		timeLimit = time;
		waitFullTime = wait;
	}

	public void StartTimeAction(float time, int row, bool wait, float x, float y)
	{
		StartTimeAction(time, row, wait);
	}

	public void StartTappingTimeAction(float time, int row, int tapCount)
	{
		timeLimit = time;
		waitFullTime = true;
		tapsNeeded = tapCount;
	}

	public void StartTappingTimeAction(float time, int row, int tapCount, float x, float y)
	{
		StartTappingTimeAction(time, row, tapCount);
	}

	public void StartActionOnce(Inputs input, int row, int additionalDisplay)
	{
		tapsNeeded = 1;
		Begin(input, row, additionalDisplay);
	}

	public void StartActionOnce(Inputs input, Vector3 position, int row, int additionalDisplay)
	{
		StartActionOnce(input, row, additionalDisplay);
		Prompt(input).transform.position = new Vector3(position.x, position.y, Prompt(input).transform.position.z);
	}

	public void StartTapping(Inputs input, int row, int additionalDisplay)
	{
		Begin(input, row, additionalDisplay);
	}

	public void StartTapping(Inputs input, Vector3 position, int row, int additionalDisplay)
	{
		StartTapping(input, row, additionalDisplay);
		Prompt(input).transform.position = new Vector3(position.x, position.y, Prompt(input).transform.position.z);
	}

	GameObject Prompt(Inputs input)
	{
		foreach (ClickActionButton prompt in prompts)
		{
			if (prompt.action == input)
			{
				return prompt.gameObject;
			}
		}
		return null;
	}

	void Begin(Inputs input, int row, int additionalDisplay)
	{
		expected = input;
		resultRow = row;
		taps = 0;
		succeeded = false;
		timer = timeLimit;
		active = true;
		Prompt(input).SetActive(true);
		display = additionalDisplay >= 0 ? sequence.additionalDisplays[additionalDisplay] : null;
		if (display)
		{
			display.SetActive(true);
		}
	}

	/// <summary>
	/// The player's input as an Inputs value; -1 is none.
	/// </summary>
	public void GiveInput(int input)
	{
		if (!active || input < 0 || succeeded)
		{
			return;
		}
		if (input != (int)expected)
		{
			Resolve(false);
			return;
		}
		taps++;
		if (taps >= tapsNeeded)
		{
			succeeded = true;
			if (!waitFullTime || timeLimit < 0)
			{
				Resolve(true);
			}
		}
	}

	void Update()
	{
		if (!active)
		{
			return;
		}
		if (Input.GetMouseButtonDown(0))
		{
			foreach (ClickActionButton prompt in prompts)
			{
				if (prompt.gameObject.activeSelf && prompt.GetComponent<GUITexture>().HitTest(Input.mousePosition))
				{
					GiveInput((int)prompt.action);
					break;
				}
			}
		}
		if (active && timeLimit >= 0)
		{
			timer -= Time.deltaTime;
			if (timer <= 0)
			{
				Resolve(succeeded);
			}
		}
	}

	void Resolve(bool success)
	{
		active = false;
		timeLimit = -1;
		waitFullTime = false;
		Prompt(expected).SetActive(false);
		if (display)
		{
			display.SetActive(false);
		}
		Data.aObj[resultRow, 3] = success ? "true" : "false";
		if (sequence.EventsLeft)
		{
			sequence.ReportNextClickEventToMain();
		}
		else
		{
			sequence.EndAllEvents();
			Data.ChangeGameState(Data.overallGameState);
			ScriptInterpreter.SetAction(sequence.sequenceResult);
		}
	}
}
