using UnityEngine;

/// <summary>
/// Requester over a menu: SetButton shows it and binds button 0 (confirm) or 1 (cancel); a click
/// on a button, Return (confirm) or Escape (cancel) runs the bound action. While it shows, the
/// menu beneath gets no input.
/// </summary>
public class EventMenuMain : MonoBehaviour
{
	public delegate void ButtonAction();

	public GameObject[] buttons = new GameObject[2];
	private ButtonAction[] actions = new ButtonAction[2];
	private int shownInFrame;

	public void SetButton(int index, ButtonAction action)
	{
		actions[index] = action;
		if (!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
			shownInFrame = Time.frameCount;
			MenuButton.blocked = true;
			if (Data.menuSystem)
			{
				Data.menuSystem.DeactivateButtons();
			}
		}
	}

	/// <summary>
	/// Hides the requester; giveInputBack lets the menu beneath react to the pointer again.
	/// </summary>
	public void Reset(bool giveInputBack)
	{
		actions = new ButtonAction[2];
		gameObject.SetActive(false);
		MenuButton.blocked = false;
		if (giveInputBack && Data.menuSystem)
		{
			Data.menuSystem.ActivateButtons();
		}
	}

	void Update()
	{
		if (Time.frameCount == shownInFrame)
		{
			return;
		}
		for (int i = 0; i < buttons.Length; i++)
		{
			if (Input.GetMouseButtonUp(0) && buttons[i].GetComponent<GUIElement>().HitTest(Input.mousePosition))
			{
				Press(i);
				return;
			}
		}
		if (Input.GetKeyDown(KeyCode.Return))
		{
			Press(0);
		}
		else if (Input.GetKeyDown(KeyCode.Escape))
		{
			Press(1);
		}
	}

	void Press(int index)
	{
		if (Data.inputManager)
		{
			Data.inputManager.BlockClickOnce();
		}
		if (actions[index] != null)
		{
			actions[index]();
		}
	}
}
