/*
 * Drives the first rotating puzzle element. Update turns its parent about Y at 20 degrees per
 * second toward angleTarget, and on arrival saves the whole-number target in Data.aObj and
 * notifies the interpreter. Presses and sibling calls move the target in 90-degree steps, but only
 * while dir is -1 (idle). SetMode cycles three modes that decide whether presses alternate
 * direction and which sibling ignores chained steps.
 */
using UnityEngine;

public class PuzzleTestBtn01 : MonoBehaviour {

    public GameObject targetSwitch01;
    public GameObject targetSwitch02;
    public GameObject targetSwitch03;

    public GameObject targetBtn02;
    public GameObject targetBtn03;

    public float angle = 270;
    public float angleTarget = 270;

    int anz = 2;
    /// <summary>
    /// Rotation state: -1 means idle, 0 means increasing toward angleTarget, 1 means decreasing
    /// toward it.
    /// </summary>
    public int dir = -1;

    bool inAction;

    int pressCount;

    int mode;

    bool rot;

    public int objectIndex;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        //Angle setzen
        transform.parent.localEulerAngles = new Vector3(0, angle, 0);

        if (dir == 0)
        {
            if (angle < angleTarget)
            {
                angle += Time.deltaTime * 20;
            }

            else
            {
                dir = -1;

                // The target is stored as an integer string, which PuzzleTestBtn02.Initialize
                // later reads back with float.Parse.
                Data.aObj[objectIndex, 3] = ((int)angleTarget).ToString();
                ScriptInterpreter.SetAction(objectIndex, true);
            }
        }

        else if (dir == 1)
        {
            if (angle > angleTarget)
            {
                angle -= Time.deltaTime * 20;
            }

            else
            {
                dir = -1;

                Data.aObj[objectIndex, 3] = ((int)angleTarget).ToString();
                ScriptInterpreter.SetAction(objectIndex, true);
            }
        }
	}

    public void SetPush()
    {
        SetOnMouseDown();
    }

    void SetOnMouseDown()
    {
        print("SetOnMouseDown");

        if (dir == -1)
        {
            if (rot)
            {
                dir = 0;
                // Wrap rule: a step from 360 sets the target to 90 and the angle to 0, so the
                // element turns from 0 to 90 instead of from 360 to 450.
                angleTarget += 90;

                if (angleTarget > 360)
                {
                    angleTarget = 90;
                    angle = 0;
                }
            }

            else
            {
                if (mode == 0)
                {
                    // Without rot, presses alternate: even counts step +90 and odd counts step
                    // -90. For example, 270 goes to 360, then back to 270.
                    if (pressCount % anz == 0)
                    {
                        dir = 0;
                        angleTarget += 90;

                        if (angleTarget > 360)
                        {
                            angleTarget = 90;
                            angle = 0;
                        }
                    }

                    else
                    {
                        dir = 1;
                        angleTarget -= 90;
                    }

                    pressCount += 1;
                }
            }

            // Every accepted press also asks PuzzleTestBtn02 for a forward step, which it refuses
            // if it is busy or blocked.
            targetBtn02.GetComponent<PuzzleTestBtn02>().SetRotation();
        }
    }

    /// <summary>
    /// Returns all three switch markers to their rest positions, then moves out only the marker of
    /// the new mode, so exactly one marker is displaced.
    /// </summary>
    public void SetMode()
    {
        targetSwitch01.transform.localPosition = new Vector3(0.22f, 0.67f, -0.17f);
        targetSwitch02.transform.localPosition = new Vector3(-0.03f, 0.236f, -0.12f);
        targetSwitch03.transform.localPosition = new Vector3(0, 0.4f, -0.12f);

        mode += 1;

        if (mode > 2)
        {
            mode = 0;
        }

        // Mode 0 alternates direction and blocks neither sibling. Mode 1 blocks PuzzleTestBtn02
        // and mode 2 blocks PuzzleTestBtn03.
        if (mode == 0)
        {
            rot = false;
            targetBtn02.GetComponent<PuzzleTestBtn02>().SetBlock(false);
            targetBtn03.GetComponent<PuzzleTestBtn03>().SetBlock(false);

            targetSwitch01.transform.localPosition = new Vector3(0.59f, 0.11f, -0.17f);
        }

        else if (mode == 1)
        {
            rot = true;
            targetBtn02.GetComponent<PuzzleTestBtn02>().SetBlock(true);
            targetBtn03.GetComponent<PuzzleTestBtn03>().SetBlock(false);

            targetSwitch02.transform.localPosition = new Vector3(-0.21f, -0.24f, 0.06f);
        }

        else if (mode == 2)
        {
            rot = true;
            targetBtn02.GetComponent<PuzzleTestBtn02>().SetBlock(false);
            targetBtn03.GetComponent<PuzzleTestBtn03>().SetBlock(true);
            
            targetSwitch03.transform.localPosition = new Vector3(-0.62f, -0.1f, -0.12f);
        }
    }
    
    /// <summary>
    /// A forward step requested by a sibling. It also sets rot, so presses stop alternating until
    /// SetMode returns to mode 0.
    /// </summary>
    public void SetRotation()
    {
        if (dir == -1)
        {
            dir = 0;
            rot = true;
            angleTarget += 90;

            if (angleTarget > 360)
            {
                angleTarget = 90;
                angle = 0;
            }
        }
    }
}
