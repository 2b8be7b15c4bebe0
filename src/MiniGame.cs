using UnityEngine;

/// <summary>
/// A mini game the InputManager drives while it runs; mouseModus is the cursor mode it wants.
/// </summary>
public abstract class MiniGame : MonoBehaviour
{
	public int mouseModus;

	public abstract void Start();
	public abstract void Update();
	public abstract void StartGame();
	public abstract void ActionInput(bool down);
	public abstract void Action2Input();
	public abstract void AbortInput();
	public abstract void AbortInput(bool switchGameState);
	public abstract void CloseHard(bool switchGameState);
	public abstract void PointInput(Vector3 point, bool down);
	public abstract void HorizontalInput(float horizontal);
	public abstract void VerticalInput(float vertical);
	public abstract void Horizontal2Input(float horizontal);
	public abstract void Vertical2Input(float vertical);
	public abstract void OptionsGotChanged();
}
