/*
 * Moves a character with WASD relative to the camera's horizontal facing, at velocity units per
 * second, doubled while Left Shift is held. Start snaps it to the nearest NavMesh point within
 * startJumpDistance and sets checkNavMesh on success. Without that flag, a move is kept only if a
 * downward ray from the new position meets the walkplane's bounds. Position is written to the
 * transform directly.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class walkplaneMovement : MonoBehaviour {

    public GameObject walkplane;
    public Camera cam;
    public float startJumpDistance=10f;
    public float velocity = 10;
    public bool checkNavMesh;//ist der char direkt im NavMesh

    NavMeshAgent navMeshAgent;

    Vector3 forward;
    Vector3 right;

    // Use this for initialization
    void Start () {
        if (walkplane == null || cam == null || startJumpDistance == 0)
            Debug.LogException(new System.Exception("prüfe mal den Inspektor"));

        navMeshAgent = this.gameObject.GetComponent<NavMeshAgent>();
        //Kammera ausrichtung Check
        forward = cam.transform.TransformDirection(Vector3.forward);
        // Dropping y keeps movement level under a tilted camera. Right is forward turned clockwise
        // seen from above: forward (0,0,1) gives right (1,0,0).
        forward = new Vector3(forward.x, 0, forward.z).normalized;
        right = new Vector3(forward.z, 0, -forward.x).normalized;

        jumpOnNavMesh(startJumpDistance);
    }

    void jumpOnNavMesh (float distance)
    {
        NavMeshHit hit;
        // Area mask 1 limits the search to the first navigation area. Warp moves the agent
        // straight to the hit point without a path.
        if (NavMesh.SamplePosition(transform.position, out hit, distance, 1))
        {
            navMeshAgent.Warp(hit.position);
            checkNavMesh = true;
        }
    }

    // Update is called once per frame
    void Update () {
        // An infinite remaining distance is taken here as the agent being off the mesh, so it
        // retries a snap within 1 unit.
        if (navMeshAgent.remainingDistance == float.PositiveInfinity)
        {
            print(navMeshAgent.remainingDistance+" Jump");
            jumpOnNavMesh(1f);
        }

        float velo = velocity;
        Vector3 move = Vector3.zero;
        if (Input.GetKey(KeyCode.W))
            move += forward;

        if (Input.GetKey(KeyCode.A))
            move -= right;

        if (Input.GetKey(KeyCode.S))
            move -= forward;

        if (Input.GetKey(KeyCode.D))
            move += right;

        if (Input.GetKey(KeyCode.LeftShift))
            velo = velo * 2;

        move *= velo * Time.deltaTime;

        if (!checkNavMesh&&!CheckWalkplane(move))
        {
            print(move);
            move = Vector3.zero;
        }
        gameObject.transform.position += move;
    }

    //check ob das Char im Moment innerhalb der Geofläche bewegen soll
    private bool CheckWalkplane(Vector3 move)
    {
        float checkVal = 10000;
        Ray move_test = new Ray(gameObject.transform.position+move, -gameObject.transform.up);

        // IntersectRay tests the walkplane's axis-aligned bounding box, not its mesh surface, so
        // any position above that box passes.
        if (walkplane.GetComponent<MeshCollider>().GetComponent<Collider>().bounds.IntersectRay(move_test, out checkVal))
        {
            return true;
        }
        return false;
    }
}
