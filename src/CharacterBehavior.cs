using UnityEngine;

/// <summary>
/// The player's movement state on its Animator: walking speed, stairs, climbing down and the
/// collider height that climbing shrinks.
/// </summary>
public class CharacterBehavior : MonoBehaviour
{
	public Animator animator;
	public bool onStairs;
	private float colliderHeight;

	void Awake()
	{
		animator = GetComponent<Animator>();
		if (GetComponent<BoxCollider>())
		{
			colliderHeight = GetComponent<BoxCollider>().size.y;
		}
	}

	public void StopWalk()
	{
		animator.SetFloat("Speed", 0);
	}

	/// <summary>
	/// Leaves the climb; withAnimation lets the animator climb down first.
	/// </summary>
	public void StopClimbDown(bool withAnimation)
	{
		animator.SetInteger("Climb", 0);
		animator.SetInteger("ClimbDirection", withAnimation ? (int)ClimbHandler.ClimbDirection.Down : 0);
		GetComponent<ClimbHandler>().Deactivate();
	}

	public void ResumeColliderHeight()
	{
		BoxCollider box = GetComponent<BoxCollider>();
		if (box)
		{
			box.size = new Vector3(box.size.x, colliderHeight, box.size.z);
		}
	}
}
