using UnityEngine;

/// <summary>
/// A climb point with its own grip points for the left and the right hand.
/// </summary>
public class ClimbObject : MonoBehaviour
{
	public GameObject left;
	public GameObject right;
}
