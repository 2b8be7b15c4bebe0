using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The inventory: the screenplay rows of the items the player carries. Touch or PC decides how
/// items are dragged.
/// </summary>
public class DragDropInventory : MonoBehaviour
{
	public enum Behavior { Touch, PC }

	public Behavior behavior = Behavior.PC;
	public bool behaviorChangeable = true;
	public List<int> items = new List<int>();

	void Awake()
	{
		Data.Inventar = gameObject;
	}

	public void AddItem(int index)
	{
		if (!items.Contains(index))
		{
			items.Add(index);
		}
	}
}
