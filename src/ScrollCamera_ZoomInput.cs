/*
 * Maps three configurable keys to zoom calls on the camera's ScrollCamera: zoom to a named object,
 * zoom to a fixed screen point, or zoom back.
 */
using UnityEngine;

public class ScrollCamera_ZoomInput : MonoBehaviour
{
    public Camera cam;
    public ScrollCamera scrollScript;

    public KeyCode start;
    public KeyCode start2;
    public KeyCode start3;

	// Use this for initialization
	void Start ()
	{
	    // Replaces any scrollScript set in the inspector with the component found on cam, so cam
	    // must be assigned.
	    scrollScript = cam.GetComponent<ScrollCamera>();
	}
	
	// Update is called once per frame
	void Update () {
	    if (Input.GetKeyDown(start))
	    {
	        scrollScript.GetZoomPoint("testobject", 3, ForceDist: 2);
        }

        if (Input.GetKeyDown(start3))
        {
            scrollScript.GetZoomPoint(new Vector2(1000, 500), 2, ForceDist: 4);
        }

        if (Input.GetKeyDown(start2))
	    {
	        scrollScript.ZoomBack();
	    }
    }
}
