/*
 * Attaches a ClickAction.Inputs value to a GameObject as a public field that each instance sets on
 * its own.
 */
using UnityEngine;

public class ClickActionButton : MonoBehaviour {

	public ClickAction.Inputs action;

}
