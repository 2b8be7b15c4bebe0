/*
 * Third puzzle element. It turns forward at 20 degrees per second toward a target that SetRotation
 * raises by 90, and when the turn ends it saves the integer target in Data.aObj and notifies the
 * interpreter. SetRotation is ignored mid-turn or while SetBlock has set block.
 */
using UnityEngine;

public class PuzzleTestBtn03 : MonoBehaviour {

    public GameObject targetBtn02;

    public float angle = 90;
    public float angleTarget = 90;

    bool inAction;

    int timer;

    bool block;

    public int objectIndex;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (angle < angleTarget)
        {
            transform.parent.localEulerAngles = new Vector3(0, angle, 0);
            angle += Time.deltaTime * 20;

            inAction = true;
        }

        else
        {
            if (inAction)
            {
                inAction = false;

                Data.aObj[objectIndex, 3] = ((int)angleTarget).ToString();
                ScriptInterpreter.SetAction(objectIndex, true);
            }
        }
	}

    public void SetRotation()
    {
        if (!inAction && !block)
        {
            angleTarget += 90;

            // From 360 the target wraps to 90 and the angle resets to 0.
            if (angleTarget > 360)
            {
                angleTarget = 90;
                angle = 0;
            }
        }
    }

    public void SetBlock(bool para)
    {
        block = para;
    }
}
