using UnityEngine;

/// <summary>
/// A cam handler that, once set to RotateFollow, turns towards the object it follows (the
/// player's head) and stays where it is.
/// </summary>
public class AdvancedObjectFollow : MonoBehaviour
{
	public enum State { Idle, RotateFollow }
	public enum Mode { CamHandler, Object }
	public enum FollowObjectMode { PlayerHead, Player }
	public enum RotateMode { Center, Free }

	public State state = State.Idle;
	public Mode mode;
	public FollowObjectMode followMode;
	public RotateMode rotateMode;
	public float rotationSpeed = 5f;
	private GameObject target;

	/// <summary>
	/// Finds the object to follow by followMode.
	/// </summary>
	public void Initialize()
	{
		target = null;
		if (Data.Player)
		{
			target = followMode == FollowObjectMode.PlayerHead ? Data.Player.GetComponent<CharacterSetup>().HeadBone : Data.Player;
		}
	}

	public void SetState(State newState)
	{
		state = newState;
		Initialize();
	}

	void LateUpdate()
	{
		if (state == State.RotateFollow && target)
		{
			Quaternion look = Quaternion.LookRotation(target.transform.position - transform.position);
			transform.rotation = rotateMode == RotateMode.Center ? look : Quaternion.Lerp(transform.rotation, look, Time.deltaTime * rotationSpeed);
		}
	}
}
