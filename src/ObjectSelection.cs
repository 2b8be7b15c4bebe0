using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Objects the player can interact with: candidates come from triggers and view frustums; while
/// blocked nothing can be selected.
/// </summary>
public class ObjectSelection : MonoBehaviour
{
	public GameObject interactDisplayObj;
	public List<GameObject> ObjectCandidates = new List<GameObject>();
	public bool blocked;

	void Awake()
	{
		Data.objectSelectionScript = this;
	}

	public void AddToSelection(GameObject obj)
	{
		if (!ObjectCandidates.Contains(obj))
		{
			ObjectCandidates.Add(obj);
		}
	}

	public void RemoveFromSelection(GameObject obj)
	{
		ObjectCandidates.Remove(obj);
	}

	/// <summary>
	/// Drops candidates that were destroyed or left the scene.
	/// </summary>
	public void UpdateObjectsInView()
	{
		ObjectCandidates.RemoveAll(obj => obj == null || !obj.activeInHierarchy);
	}

	/// <summary>
	/// Lets selection work again; the flags say what stays hidden: the interact display, the
	/// candidates found so far, the mouse cursor.
	/// </summary>
	public void DeblockSelection(bool hideDisplay, bool clearCandidates, bool hideCursor)
	{
		blocked = false;
		if (interactDisplayObj)
		{
			interactDisplayObj.SetActive(!hideDisplay);
		}
		if (clearCandidates)
		{
			ObjectCandidates.Clear();
		}
		if (Data.mouse)
		{
			Data.mouse.gameObject.SetActive(!hideCursor);
		}
	}
}
