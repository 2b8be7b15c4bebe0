using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds a scene's objects the way a scene file would hold them: roots stay inactive while their
/// fields are set, then wake together.
/// </summary>
public sealed class SceneBuilder
{
	readonly List<GameObject> roots = new List<GameObject>();

	public GameObject Root(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		roots.Add(go);
		return go;
	}

	public static GameObject Child(GameObject parent, string name, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// A GUITexture centred at (x, y) of the screen, width by height pixels (its scale adds no size);
	/// a higher z lies on top.
	/// </summary>
	public static GUITexture Gui(GameObject parent, string name, float x, float y, float width, float height, float z = 0)
	{
		GUITexture texture = Child(parent, name, x, y, z).AddComponent<GUITexture>();
		texture.transform.localScale = Vector3.zero;
		texture.pixelInset = new Rect(-width / 2, -height / 2, width, height);
		texture.texture = new Texture2D((int)width, (int)height);
		return texture;
	}

	public static GUIText Text(GameObject parent, string name, float x, float y, string text = "")
	{
		GUIText guiText = Child(parent, name, x, y).AddComponent<GUIText>();
		guiText.text = text;
		return guiText;
	}

	public void Activate()
	{
		foreach (GameObject root in roots)
		{
			root.SetActive(true);
		}
	}
}
