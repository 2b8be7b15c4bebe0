/*
 * Central puzzle element that only turns forward, at 20 degrees per second toward a target raised
 * in 90-degree steps, and reports the whole-number target to Data.aObj and the interpreter when a
 * turn ends. Initialize must run first: it sets objectIndex, which is otherwise 0, and loads all
 * three elements' saved angles. A press also chains a forward step to both siblings.
 */
using UnityEngine;

public class PuzzleTestBtn02 : MonoBehaviour {

    public GameObject targetBtn01;
    public GameObject targetBtn03;

    public float angle;
    public float angleTarget;

    /// <summary>
    /// True while a turn is under way. Its change back to false triggers the single save and
    /// notify.
    /// </summary>
    bool inAction;

    int timer;

    bool block;

    int objectIndex;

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

    public void SetPush()
    {
        SetOnMouseDown();
    }

    /// <summary>
    /// A, B and C are the Data.aObj rows of the first element, this element and the third element.
    /// Each saved value in column 3 becomes both the current angle and the target angle, so no turn
    /// starts, and the parent yaw is set at once.
    /// </summary>
    public void Initialize(int A, int B, int C)
    {
        targetBtn01.GetComponent<PuzzleTestBtn01>().objectIndex = A;

        float savedAngle = float.Parse(Data.aObj[A, 3]);

        targetBtn01.GetComponent<PuzzleTestBtn01>().angle = savedAngle;
        targetBtn01.GetComponent<PuzzleTestBtn01>().angleTarget = savedAngle;

        targetBtn01.transform.parent.localEulerAngles = new Vector3(0, savedAngle, 0);

        objectIndex = B;

        savedAngle = float.Parse(Data.aObj[B, 3]);

        angle = savedAngle;
        angleTarget = savedAngle;

        transform.parent.localEulerAngles = new Vector3(0, savedAngle, 0);

        targetBtn03.GetComponent<PuzzleTestBtn03>().objectIndex = C;
        
        savedAngle = float.Parse(Data.aObj[C, 3]);

        targetBtn03.GetComponent<PuzzleTestBtn03>().angle = savedAngle;
        targetBtn03.GetComponent<PuzzleTestBtn03>().angleTarget = savedAngle;

        targetBtn03.transform.parent.localEulerAngles = new Vector3(0, savedAngle, 0);
    }

    void SetOnMouseDown()
    {
        if (!inAction)
        {
            angleTarget += 90;

            if (angleTarget > 360)
            {
                angleTarget = 90;
                angle = 0;
            }
        }

        // These chained calls run even if this element was busy and did not step.
        targetBtn01.GetComponent<PuzzleTestBtn01>().SetRotation();
        targetBtn03.GetComponent<PuzzleTestBtn03>().SetRotation();
    }

    public void SetRotation()
    {
        if (!inAction && !block)
        {
            angleTarget += 90;

            if (angleTarget > 360)
            {
                angleTarget = 90;
                angle = 0;
            }
        }
    }

    /// <summary>
    /// Works like SetRotation but ignores the block flag.
    /// </summary>
    public void SetRotation03()
    {
        if (!inAction)
        {
            angleTarget += 90;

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
