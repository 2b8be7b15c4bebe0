/*
 * Plays gesture animations through Animator parameters whose names are set in the inspector.
 * StartAni chooses a category by index or codeword and an animation within it. It writes both as
 * floats, sets the main integer to value and zeroes the back integer. Update then resets the main
 * integer and the category to 0 once layer 0 is in a transition. StopAni sets the back integer to
 * valueBack and clears the main one. While isActive is false, category changes and starts are
 * ignored.
 */
using UnityEngine;

public class GesticBehavior : MonoBehaviour
{
	public string mainValueName;
	public int value;
	
	public string valueNameBack;
	public int valueBack;
	
	public string categoryValueName;
	public string selectionValueName;
	
	public int activeCategory;
	
	[System.Serializable]
	public class Category
	{
		public string codeword;
		
		public int animatorValue;
		
		public int animationAmount;
	}
	
	public Category[] categorys;
	
	[HideInInspector]
	public Animator animator;
	
	public bool isActive = true;
	
	[HideInInspector]
	public bool returnToIdle;
	
	void Awake ()
	{
		animator = gameObject.GetComponent<Animator>();
	}
	
	void Update ()
	{
		// Waiting for a transition on layer 0 lets the animator leave its current state before the
		// main parameter is cleared.
		if(returnToIdle && animator.IsInTransition(0))
		{
			animator.SetInteger(mainValueName, 0);
			
			activeCategory = 0;
		}
	}
	
	/// <summary>
	/// Returns the index in categorys of the first matching codeword, or 0 when none matches.
	/// </summary>
	public int GetIndexOfCodeword(string word)
	{
		for(int i=0; i<categorys.Length; i++)
		{
			if(categorys[i].codeword == word)
			{
				return i;
			}
		}
		return 0;
	}
	
	public void SetCategoryManuell(string codeWord)
	{
		SetCategoryManuell(GetIndexOfCodeword(codeWord));
	}
	public void SetCategoryManuell(int category)
	{
		if(!isActive) return;
		activeCategory = category;
	}
	
	public void StartAni(int selection, string codeWord)
	{ 
		StartAni(selection, GetIndexOfCodeword(codeWord));
	}
	
	public void StartAni(int selection, int category = 0)
	{  
		if(!isActive) return;
		
		// Category 0 means keeping the current category, so index 0 cannot be chosen through this
		// argument.
		if(category != 0)
		{
			activeCategory = category;
		}
		
		// With animationAmount 3 and selection -1, the integer Random.Range picks 0, 1 or 2; an
		// amount of 1 forces 0 whatever is passed.
		if(categorys[activeCategory].animationAmount == 1)
			selection = 0;
		else if( selection == -1)
			selection = Random.Range(0,categorys[activeCategory].animationAmount);
		
		animator.SetFloat(selectionValueName, selection);
		
		animator.SetFloat(categoryValueName, categorys[activeCategory].animatorValue);
		
		animator.SetInteger(mainValueName, value);
		animator.SetInteger(valueNameBack, 0);
		
		returnToIdle = true;
	}
	
	public void StopAni()
	{
		animator.SetInteger(valueNameBack, valueBack);
		animator.SetInteger(mainValueName, 0);
	}
}
