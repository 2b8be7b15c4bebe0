using UnityEngine;

/// <summary>
/// Holds the scene's interface objects as children; the panel opens on hover or stays locked.
/// </summary>
public class InterfaceManager : MonoBehaviour
{
	public enum PanelBehavior { Hover, AlwaysLocked }

	public PanelBehavior panelBehavior = PanelBehavior.Hover;

	void Awake()
	{
		Data.interfaceManager = this;
	}

	public void DeleteOnSceneSwitch()
	{
		foreach (Transform child in transform)
		{
			Destroy(child.gameObject);
		}
	}
}
