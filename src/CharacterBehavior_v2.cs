using CharacterBehaviorEnums;

/// <summary>
/// The player component with its movement and interaction states; it is a CharacterBehavior, so
/// lookups of either find it.
/// </summary>
public class CharacterBehavior_v2 : CharacterBehavior
{
	public Movements State = Movements.Idle;
	public interactState interactionState = interactState.Nothing;

	/// <summary>
	/// Stops walking and turning; the movement state is left to the caller.
	/// </summary>
	public void StopMovement()
	{
		StopWalk();
		animator.SetFloat("Direction", 0);
	}
}
