/*
 * A button that asks the first and third puzzle elements for a forward 90-degree step, but only
 * while PuzzleTestBtn02's parent yaw is within 10 degrees of 90 or 270. Each element refuses the
 * step if it is busy, and the third also refuses if it is blocked.
 */
using UnityEngine;

public class PuzzleTestBtnB : MonoBehaviour {

    public GameObject targetBtn01;
    public GameObject targetBtn02;
    public GameObject targetBtn03;

    float angle;
    float angleTarget;

    bool inAction;

    int objectIndex;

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
        if ((targetBtn02.transform.parent.localEulerAngles.y > 260 && targetBtn02.transform.parent.localEulerAngles.y < 280) || (targetBtn02.transform.parent.localEulerAngles.y > 80 && targetBtn02.transform.parent.localEulerAngles.y < 100))
        {
            targetBtn01.GetComponent<PuzzleTestBtn01>().SetRotation();
            targetBtn03.GetComponent<PuzzleTestBtn03>().SetRotation();
        }
    }
}
