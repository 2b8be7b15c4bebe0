using UnityEngine;
using S_IO = System.IO;

public class ClickActionButton : MonoBehaviour {

	/// <summary>
	/// Which prompt input this button stands for.
	/// </summary>
	public ClickAction.Inputs action;

}
