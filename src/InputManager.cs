using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reads the input each frame and hands it to what the game state says: in menus the active menu
/// system (or the older menu manager), in the game the in-game menu (Escape), the running mini
/// game, climbing, the tutorial book or the click action.
/// </summary>
public class InputManager : MonoBehaviour
{
	public class Angle
	{
		public float angle;
		public string name;

		public Angle(float angle, string name)
		{
			this.angle = angle;
			this.name = name;
		}
	}

	public MiniGame miniGame;
	private bool blockClick;

	void Awake()
	{
		Data.inputManager = this;
		Data.inputInterpreter = new InputInterpreter();
	}

	/// <summary>
	/// Swallows this frame's click, Return and Escape, which already did their work elsewhere.
	/// </summary>
	public void BlockClickOnce()
	{
		blockClick = true;
	}

	void Update()
	{
		// The registered manager may have gone with its scene: a live one takes over.
		if (!Data.inputManager)
		{
			Data.inputManager = this;
		}
		if (Data.gameState == Data.GameState.Konsole || Data.inputManager != this)
		{
			return;
		}
		InputInterpreter.Direction direction;
		bool hasDirection = Data.inputInterpreter.GetDirection(out direction);
		bool action = !blockClick && (Input.GetKeyDown(KeyCode.Return) || Input.GetMouseButtonUp(0));
		bool abort = !blockClick && Input.GetKeyDown(KeyCode.Escape);

		if (Data.gameState == Data.GameState.MainMenu && !(Data.menuSystem && Data.menuSystem.gameObject.activeInHierarchy))
		{
			if (Data.menuManager)
			{
				if (hasDirection)
				{
					Data.menuManager.DirectionInput(direction);
				}
				if (action)
				{
					Data.menuManager.ActionInput();
				}
			}
			return;
		}
		if (Data.gameState == Data.GameState.MainMenu)
		{
			if (MenuButton.blocked)
			{
				return;
			}
			if (hasDirection)
			{
				Data.menuSystem.InputDirection(direction);
			}
			else
			{
				Data.menuSystem.ResetDelay();
			}
			if (action)
			{
				Data.menuSystem.ActionInput();
			}
			if (abort)
			{
				Data.menuSystem.AbortInput();
			}
			return;
		}

		switch (Data.gameState)
		{
			case Data.GameState.Normal:
				if (CameraManager.MasterCam)
				{
					LookInput(CameraManager.MasterCam.GetComponent<A3MasterCam>());
				}
				if (abort && Data.inGameMenu)
				{
					OpenInGameMenu();
				}
				else if (miniGame && miniGame.isActiveAndEnabled)
				{
					miniGame.HorizontalInput(Input.GetAxis("Horizontal"));
					miniGame.VerticalInput(Input.GetAxis("Vertical"));
				}
				else if (Data.Player && Data.Player.GetComponent<ClimbHandler>() && Data.Player.GetComponent<ClimbHandler>().enabled)
				{
					ClimbInput(Data.Player.GetComponent<ClimbHandler>());
				}
				break;
			case Data.GameState.Tutorial:
				if (abort)
				{
					Data.tutManagerOverlay.Close();
				}
				else if (hasDirection && (direction == InputInterpreter.Direction.left || direction == InputInterpreter.Direction.right))
				{
					Data.tutManagerOverlay.Scroll(direction == InputInterpreter.Direction.left ? -1 : 1, true);
				}
				break;
			case Data.GameState.Click:
				if (Data.SequenceHolder)
				{
					Data.SequenceHolder.GetComponent<ClickActionSequenceHandler>().mainScript.GiveInput(ClickInput());
				}
				break;
		}
	}

	void LateUpdate()
	{
		blockClick = false;
	}

	void OpenInGameMenu()
	{
		Data.inGameMenu.SetActive(true);
		Data.inGameMenu.transform.position = Vector3.zero;
		Data.menuSystem = Data.inGameMenu.GetComponentInChildren<MenuSystemInterface>();
		Data.menuSystem.GotSwitchedTo(false);
		Data.ChangeGameState(Data.GameState.MainMenu);
		Time.timeScale = 0;
	}

	/// <summary>
	/// The mouse turns the master cam; without horizontal input it may turn by itself again.
	/// </summary>
	void LookInput(A3MasterCam masterCam)
	{
		float horizontal = Input.GetAxis("Mouse X");
		if (horizontal != 0)
		{
			masterCam.AdjustHorizontal(horizontal);
		}
		else
		{
			masterCam.NoHorizontal();
		}
		if (Input.GetAxis("Mouse Y") != 0)
		{
			masterCam.AdjustVertical(Input.GetAxis("Mouse Y"));
		}
	}

	/// <summary>
	/// Space asks for a jump, then the stick direction goes against each climb direction, best
	/// match first; LeftControl lets go.
	/// </summary>
	void ClimbInput(ClimbHandler climbHandler)
	{
		if (Input.GetKeyDown(KeyCode.Space))
		{
			climbHandler.Jump();
		}
		Vector3 stick = new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"), 0);
		if (stick.sqrMagnitude > 0.01f)
		{
			string[] names = { "right", "rightUp", "up", "leftUp", "left", "leftDown", "down", "rightDown" };
			List<Angle> angles = new List<Angle>();
			for (int i = 0; i < names.Length; i++)
			{
				float radians = i * 45 * Mathf.Deg2Rad;
				angles.Add(new Angle(Vector3.Angle(stick, new Vector3(Mathf.Cos(radians), Mathf.Sin(radians), 0)), names[i]));
			}
			angles.Sort((a, b) => a.angle.CompareTo(b.angle));
			climbHandler.GiveInput(angles);
		}
		if (Input.GetKeyDown(KeyCode.LeftControl))
		{
			climbHandler.InputLetGo();
		}
	}

	/// <summary>
	/// The click action's keys this frame: a direction, Return for button one, Space for button
	/// two; -1 for none. Clicks on its prompts the click action takes itself.
	/// </summary>
	int ClickInput()
	{
		if (Input.GetKeyDown(KeyCode.Return)) return (int)ClickAction.Inputs.ButtonOne;
		if (Input.GetKeyDown(KeyCode.Space)) return (int)ClickAction.Inputs.ButtonTwo;
		if (Input.GetKeyDown(KeyCode.LeftArrow)) return (int)ClickAction.Inputs.Left;
		if (Input.GetKeyDown(KeyCode.RightArrow)) return (int)ClickAction.Inputs.Right;
		if (Input.GetKeyDown(KeyCode.UpArrow)) return (int)ClickAction.Inputs.Up;
		if (Input.GetKeyDown(KeyCode.DownArrow)) return (int)ClickAction.Inputs.Down;
		return -1;
	}
}
