using UnityEngine;

/// <summary>
/// Shows one of several components to compare; the comparison menu's buttons pick which.
/// </summary>
public class ComponentComparison : MonoBehaviour
{
	public GameObject[] components;
	public int selected;

	public void MenuInput(int index)
	{
		selected = index;
		for (int i = 0; i < components.Length; i++)
		{
			components[i].SetActive(i == index);
		}
	}
}
