using UnityEngine;

/// <summary>
/// An end of a balance beam; BalanceObj is the beam it belongs to.
/// </summary>
public class BalanceTrigger : MonoBehaviour
{
	public GameObject BalanceObj;
}
