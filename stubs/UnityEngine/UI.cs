// Stand-in for Unity's UI package (not Unity itself): the text and button members the scripts set.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
	}
}
