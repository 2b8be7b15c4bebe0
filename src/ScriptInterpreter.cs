using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs the screenplay's orders ("name(args)"), one a frame while interpreterWork and
/// interpreterWorkAnimation hold. An order goes to the built-in handlers, else to every registered
/// SIFunctions until one takes it.
/// </summary>
public static class ScriptInterpreter
{
	public static bool interpreterWork = true;
	public static bool interpreterWorkAnimation = true;
	public static bool cutsceneIsFromText;
	public static bool cutsceneIsFromAnimation;
	public static List<SIFunctions> functions = new List<SIFunctions>();
	public static IndependentSInterpreter activeInterpreter;

	static List<string> orders = new List<string>();
	static List<IndependentSInterpreter> independentInterpreters = new List<IndependentSInterpreter>();
	static float timer = -1;
	static int timerAction;

	public static void Init()
	{
		orders.Clear();
		independentInterpreters.Clear();
		interpreterWork = true;
		interpreterWorkAnimation = true;
		cutsceneIsFromText = false;
		cutsceneIsFromAnimation = false;
		timer = -1;
	}

	public static void SetAction(int index)
	{
		SetAction(index, 13, false);
	}

	public static void SetAction(int index, bool independent)
	{
		SetAction(index, 13, independent);
	}

	public static void SetAction(int index, int column)
	{
		SetAction(index, column, false);
	}

	/// <summary>
	/// Queues the '#'-separated orders of aObj[index, column]; independent ones get an interpreter of
	/// their own.
	/// </summary>
	public static void SetAction(int index, int column, bool independent)
	{
		List<string> action = new List<string>();
		foreach (string order in Data.aObj[index, column].Split('#'))
		{
			if (order.Trim() != string.Empty)
			{
				action.Add(order.Trim());
			}
		}
		if (independent)
		{
			IndependentSInterpreter interpreter = new IndependentSInterpreter();
			action.ForEach(interpreter.orders.Enqueue);
			independentInterpreters.Add(interpreter);
		}
		else
		{
			orders.AddRange(action);
		}
	}

	/// <summary>
	/// One order: ahead of the queue, or after what is queued when enqueue is set.
	/// </summary>
	public static void PushOrder(int objectIndex, int column, int line, string order, bool enqueue)
	{
		if (enqueue)
		{
			orders.Add(order);
		}
		else
		{
			orders.Insert(0, order);
		}
	}

	/// <summary>
	/// Runs the next order of the main queue and of each independent interpreter.
	/// </summary>
	public static void Update()
	{
		if (timer > 0)
		{
			timer -= Time.deltaTime;
			if (timer <= 0)
			{
				timer = -1;
				SetAction(timerAction);
			}
		}
		if (interpreterWork && interpreterWorkAnimation && orders.Count > 0)
		{
			string order = orders[0];
			orders.RemoveAt(0);
			activeInterpreter = null;
			Execute(order);
		}
		foreach (IndependentSInterpreter interpreter in independentInterpreters.ToArray())
		{
			if (interpreter.interpreterWork && interpreter.orders.Count > 0)
			{
				activeInterpreter = interpreter;
				Execute(interpreter.orders.Dequeue());
			}
			if (interpreter.interpreterWork && interpreter.orders.Count == 0)
			{
				independentInterpreters.Remove(interpreter);
			}
		}
		activeInterpreter = null;
	}

	static void Execute(string order)
	{
		string[] parts = order.Split(new char[] { '(' }, 2);
		string para = parts.Length > 1 ? parts[1] : ")";
		switch (parts[0])
		{
			case "Set": Set(para); return;
			case "StartSequence": StartSequence(para); return;
			case "SwitchCam": SwitchCam(para); return;
			case "SwitchPlayer": SwitchPlayer(para); return;
			case "BackToMenu": BackToMenu(); return;
			case "LoadScene": EnterScene(para); return;
			case "startMiniGame": StartMiniGame(Arguments(para)[0]); return;
			case "StartTimer": StartTimer(para); return;
			case "StopTimer": StopTimer(); return;
			case "StopAllAtmos": StopAllAtmos(); return;
			case "ClearOrders": ClearOrders(); return;
			case "displayDialog": Data.dialogManager.DisplayDialog(); return;
			case "endDialog": Data.dialogManager.EndDialog(); return;
			case "addInv": Data.Inventar.GetComponent<DragDropInventory>().AddItem(int.Parse(Arguments(para)[0])); return;
			case "setToWaypoint": SetToWaypoint(Arguments(para)[0]); return;
			case "playInteraction": PlayInteraction(Arguments(para)); return;
			case "climb": Climb(GameObject.Find(Arguments(para)[0])); return;
		}
		functions.RemoveAll(f => f == null);
		foreach (SIFunctions function in functions.ToArray())
		{
			if (function.SetOrder(order))
			{
				return;
			}
		}
		Debug.Log("ScriptInterpreter: unknown order \"" + order + "\"");
		Data.AddLog("Unknown order: " + order);
	}

	static string[] Arguments(string para)
	{
		return para.TrimEnd(')').Split(',');
	}

	/// <summary>
	/// "i,value)": column 3 of row i becomes value.
	/// </summary>
	public static void Set(string para)
	{
		string[] args = Arguments(para);
		Data.aObj[int.Parse(args[0]), 3] = args[1];
	}

	/// <summary>
	/// "i,...": the click events of row i's action go to the sequence handler; the last entry of the
	/// action is the row run with the result.
	/// </summary>
	public static void StartSequence(string para)
	{
		int index = int.Parse(Arguments(para)[0]);
		List<string> events = new List<string>(Data.aObj[index, 13].Split('#'));
		string result = events[events.Count - 1];
		events.RemoveAt(events.Count - 1);
		Data.SequenceHolder.GetComponent<ClickActionSequenceHandler>().SetSequence(events.ToArray(), result);
	}

	/// <summary>
	/// "name[,fade,time])": "player" is the normal (gameplay) cam.
	/// </summary>
	public static void SwitchCam(string para)
	{
		string[] args = Arguments(para);
		string name = args[0] == "player" ? "normal" : args[0];
		bool fade = args.Length > 2 && bool.Parse(args[1]);
		CameraManager.SwitchCam(name, fade, fade ? float.Parse(args[2]) : 0);
	}

	/// <summary>
	/// "n)": the currentPlayer variable becomes n.
	/// </summary>
	public static void SwitchPlayer(string para)
	{
		Data.aObj[Data.MGS.currentPlayerScreenplay, 3] = Arguments(para)[0];
	}

	public static void BackToMenu()
	{
		ClearOrders();
		independentInterpreters.Clear();
		StopTimer();
		Time.timeScale = 1;
		Data.ChangeOverallGameState(Data.GameState.MainMenu);
		Data.LoadScene(Data.menuSceneIndex, string.Empty, false);
	}

	/// <summary>
	/// "i)": the game scene of row i is entered in Normal state, with an autosave.
	/// </summary>
	public static void EnterScene(string para)
	{
		ClearOrders();
		Data.ChangeOverallGameState(Data.GameState.Normal);
		Data.LoadScene(Arguments(para)[0], string.Empty, true);
	}

	/// <summary>
	/// "name)": the mini game on the object of that name starts and gets the input.
	/// </summary>
	static void StartMiniGame(string name)
	{
		MiniGame miniGame = GameObject.Find(name).GetComponent<MiniGame>();
		Data.inputManager.miniGame = miniGame;
		miniGame.StartGame();
	}

	/// <summary>
	/// "seconds,i)": row i's action runs when the time is up, unless StopTimer comes first.
	/// </summary>
	public static void StartTimer(string para)
	{
		string[] args = Arguments(para);
		timer = float.Parse(args[0], System.Globalization.CultureInfo.InvariantCulture);
		timerAction = int.Parse(args[1]);
	}

	public static void StopTimer()
	{
		timer = -1;
	}

	public static void StopAllAtmos()
	{
		if (Data.SoundM)
		{
			Data.SoundM.StopAllAtmos();
		}
	}

	public static void WantsToChangeGameState(Data.GameState newState)
	{
		Data.ChangeGameState(newState);
	}

	public static void ClearOrders()
	{
		orders.Clear();
	}

	public static void ClearIndependentInterpreter()
	{
		independentInterpreters.Clear();
	}

	static void SetToWaypoint(string name)
	{
		GameObject waypoint = GameObject.Find(name);
		Data.Player.transform.position = waypoint.transform.position;
		Data.Player.transform.rotation = waypoint.transform.rotation;
	}

	/// <summary>
	/// "type,number)": the player plays that interaction, and the script that gave the order waits
	/// until its motion ends.
	/// </summary>
	static void PlayInteraction(string[] args)
	{
		InteractionBehavior interaction = Data.Player.GetComponent<InteractionBehavior>();
		int type = int.Parse(args[0]);
		float number = float.Parse(args[1], System.Globalization.CultureInfo.InvariantCulture);
		if (activeInterpreter == null)
		{
			interpreterWorkAnimation = false;
			interaction.PlayInteraction(type, number, true);
		}
		else
		{
			activeInterpreter.interpreterWork = false;
			interaction.PlayInteraction(type, number, true, activeInterpreter);
		}
	}

	/// <summary>
	/// "name)": the player hangs at that climb point at once, in the grip its tag names (brace
	/// unless CCHang or CCHangApe), with the collider shortened until StopClimbDown ends the climb.
	/// </summary>
	static void Climb(GameObject point)
	{
		ClimbHandler climb = Data.Player.GetComponent<ClimbHandler>();
		climb.GrabStone(point, false);
		climb.ClimpComponentCollider.SetActive(true);
		climb.enabled = true;
		int grip = point.tag == "CCHangApe" ? 3 : point.tag.StartsWith("CCHang") ? 1 : 2;
		Animator animator = Data.Player.GetComponent<Animator>();
		animator.SetInteger("Climb", grip);
		animator.Play(new[] { "", "BasicMovement.HangIdle", "BasicMovement.ClimbBraceIdle", "BasicMovement.ApeHangIdle" }[grip]);
		BoxCollider box = Data.Player.GetComponent<BoxCollider>();
		box.size = new Vector3(box.size.x, box.size.y / 2, box.size.z);
	}
}
