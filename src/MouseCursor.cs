using UnityEngine;

/// <summary>
/// The game's mouse cursor; mouseModus is the cursor mode a mini game asks for.
/// </summary>
public class MouseCursor : MonoBehaviour
{
	public int mouseModus;

	void Awake()
	{
		Data.mouse = this;
	}

	void Update()
	{
		transform.position = new Vector3(Input.mousePosition.x / Screen.width, Input.mousePosition.y / Screen.height, transform.position.z);
	}
}
