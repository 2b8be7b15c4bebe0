/*
 * Rotates go in world space while the left mouse button is held. In Free mode both mouse axes
 * rotate it. In OneDir mode, the first mouse movement after the press locks rotation to whichever
 * axis moved more, and the lock lasts until release.
 */
using UnityEngine;

public class ExploreInvObj : MonoBehaviour {

	public GameObject go;
	float alpha;

	public float horizontalSpeed = 2.0f;
	public float verticalSpeed = 2.0f;

	public modeNum mode;
	public enum modeNum{OneDir, Free}
	public int dir = 0;	
	public float dirSaverx;
	public float dirSavery;
	public bool clickSaver;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		float h = 0;
		float v = 0;
		if (Input.GetMouseButton (0)) {
			if (!clickSaver) {
				dirSaverx = Input.mousePosition.x;
				dirSavery = Input.mousePosition.y;
				clickSaver = true;
				// On the first pressed frame the cursor position is recorded, and dir 0 means no
				// axis is locked yet.
				dir = 0;
			} else {
				if (dir == 0) {
				if (Mathf.Abs (dirSaverx - Input.mousePosition.x) > 0 || Mathf.Abs (dirSavery - Input.mousePosition.y) > 0) {

					// dir 1 locks horizontal and dir 2 locks vertical, with ties going to
					// vertical. Example: dx 5 and dy 3 give dir 1.
					if (Mathf.Abs (dirSaverx - Input.mousePosition.x) > Mathf.Abs (dirSavery - Input.mousePosition.y)) {
						dir = 1;
					
					} else {
						dir = 2;
					
					}
				}
			}
			}
			if (mode == modeNum.Free) {
				// Horizontal mouse motion turns the object about world Y with the sign inverted.
				// Vertical motion turns it about world X.
				h = -horizontalSpeed * Time.deltaTime * Input.GetAxis("Mouse X");
				v =  verticalSpeed * Time.deltaTime * Input.GetAxis("Mouse Y");
			}else if (mode == modeNum.OneDir) {
				if (dir == 1) {
					h = -horizontalSpeed * Time.deltaTime * Input.GetAxis ("Mouse X");
				}else if (dir == 2) {
					v =  verticalSpeed * Time.deltaTime * Input.GetAxis("Mouse Y");
				}
			}
		// The rotation uses this frame's mouse delta, not the distance from the press point.
		go.transform.Rotate (v, h, 0, Space.World);
		} else {
			clickSaver = false;
			dir = 0;
		}
	}
}
