/*
 * Back button: removes its own highlight, tells the active menu system to abort input, and shows
 * moreGamesBtn again when one is assigned.
 */
using UnityEngine;

public class MenuBackButton : MenuButtonAction {
	public GameObject moreGamesBtn = null;
	void Start () {
		
	}
	
	void Update () {
		
	}
	
	public override void Action()
	{
		this.gameObject.GetComponent<MenuButton>().DeHighlight();
		Data.menuSystem.AbortInput();
		if(moreGamesBtn) moreGamesBtn.SetActive(true);
	}
	
	public override void InputLeft(){}
	public override void InputRight(){}
	public override void GotSelected(){}
	public override void GotDeselected(){}
	public override void UpdateState(){}
}
