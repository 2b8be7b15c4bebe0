/*
 * At Awake, sizes this RectTransform to screen height by 1.6 times screen height, a 16:10 box; a
 * height of 1080 gives a width of 1728.
 */
using UnityEngine;

public class UI_16_10 : MonoBehaviour
{
    // Use this for initialization
    void Awake ()
    {
        RectTransform rt = GetComponent<RectTransform>();

        rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Screen.height);
        rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Screen.height * 1.6f);
    }
}
