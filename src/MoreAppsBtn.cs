using UnityEngine;

/// <summary>
/// The more-apps button of the main menu.
/// </summary>
public class MoreAppsBtn : MonoBehaviour
{
	public void MySetActive(bool active)
	{
		gameObject.SetActive(active);
	}
}
