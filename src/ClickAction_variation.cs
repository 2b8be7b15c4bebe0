using UnityEngine;
using S_IO = System.IO;

/// <summary>
/// Empty component with no fields or behaviour of its own.
/// </summary>
public class ClickAction_variation : MonoBehaviour {

}
