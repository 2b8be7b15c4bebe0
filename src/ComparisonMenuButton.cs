/*
 * This menu button's action passes its fixed componentIndex to the comparison script's MenuInput,
 * and every other menu callback is empty.
 */
using UnityEngine;

public class ComparisonMenuButton : MenuButtonAction {
	
	public int componentIndex;
	public ComponentComparison headScript;
	
	void Start () {
	
	}
	

	void Update () {
		
	}

	public override void Action()
	{
		headScript.MenuInput(componentIndex);
	}

	public override void InputLeft(){}
	public override void InputRight(){}
	public override void GotSelected(){}
	public override void GotDeselected(){}
	public override void UpdateState(){}
}
