/*
 * A button that advances PuzzleTestBtn01's mode, but only while that element's parent yaw is
 * within 10 degrees of 0 or 90.
 */
using UnityEngine;

public class PuzzleTestBtnA : MonoBehaviour {

    public GameObject targetBtn01;
    public GameObject targetBtn02;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void SetPush()
    {
        SetOnMouseDown();
    }

    void SetOnMouseDown()
    {
        // localEulerAngles reports yaw in the range 0 to 360, so "near 0" appears as above 350 or
        // below 10.
        if (targetBtn01.transform.parent.localEulerAngles.y > 350 || targetBtn01.transform.parent.localEulerAngles.y < 10 || (targetBtn01.transform.parent.localEulerAngles.y > 80 && targetBtn01.transform.parent.localEulerAngles.y < 100))
        {
            targetBtn01.GetComponent<PuzzleTestBtn01>().SetMode();
        }
    }
}
