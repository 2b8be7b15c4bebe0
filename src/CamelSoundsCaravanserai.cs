using UnityEngine;

/// <summary>
/// Holds no state and does no work at start or per frame.
/// </summary>
public class CamelSoundsCaravanserai : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
