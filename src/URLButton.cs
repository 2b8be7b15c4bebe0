using UnityEngine;

public class URLButton : MenuButtonAction {

	public string url;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Only Action does anything. The other callbacks are empty, so selection and left/right input
	/// have no effect.
	/// </summary>
	public override void Action ()
	{
		Application.OpenURL(url); 
	}
	
	public override void InputLeft()
	{

	}
	
	public override void InputRight()
	{

	}
	
	public override void GotSelected()
	{

	}
	
	public override void GotDeselected()
	{
		
	}

	public override void UpdateState ()
	{
		
	}
}
