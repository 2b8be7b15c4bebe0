// Stand-in for Unity's UI package (not Unity itself): texts, and buttons that a click inside their
// RectTransform (screen pixels around the object's position) invokes.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }

		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray()) call();
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
		public Events.UnityEvent onClick = new Events.UnityEvent();

		void Update()
		{
			RectTransform rect = GetComponent<RectTransform>();
			if (!interactable || rect == null || !Input.GetMouseButtonUp(0)) return;
			Vector3 d = Input.mousePosition - transform.position;
			if (System.Math.Abs(d.x) <= rect.sizeDelta.x / 2 && System.Math.Abs(d.y) <= rect.sizeDelta.y / 2) onClick.Invoke();
		}
	}
}
