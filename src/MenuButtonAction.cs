using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Abstract, so only subclasses can be added as components; each must implement all six menu
/// callbacks below.
/// </summary>
public abstract class MenuButtonAction : MonoBehaviour
{
    /// <summary>
    /// Public, so it is set per button in the Inspector.
    /// </summary>
    public string valueName;
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public abstract void Action();
    public abstract void InputRight();
    public abstract void InputLeft();
    public abstract void GotSelected();
    public abstract void GotDeselected();
    public abstract void UpdateState();
    
}
