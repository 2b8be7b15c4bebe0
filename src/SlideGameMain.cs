/*
 * Slides this object along one of four directions until it stops distance short of whatever it
 * hits. mode is the command channel: 1 to 4 pick forward, back, left or right, 0 is idle, -1 links
 * the game and -2 unlinks it. While linked and at rest, Update scans all four directions and shows
 * only the arrows with room to move. Stopping against an object named Target calls Win on the
 * interface. Save and Load store the player's and this object's positions, plus the link flag, in
 * PlayerPrefs.
 */
using UnityEngine;

public class SlideGameMain : MonoBehaviour {

    public GameObject arrowForward, arrowBack, arrowLeft, arrowRight, player, panel, targetPanel;
    public LayerMask layerMask;

    public float distance = 1f;
    public float speed = 10f;
    public int mode = 0;
    public float playerOffset = 1.2f;
    /// <summary>
    /// hit is shared by the click raycast and Scan, and each raycast overwrites it.
    /// </summary>
    RaycastHit hit;
    Vector3 dir;
    Ray ray;

    /// <summary>
    /// retWin holds the object found by the scan that started the current move. It is checked for
    /// Target on arrival.
    /// </summary>
    GameObject ret, retWin;
    
    Vector3 target;
    Vector3 playerTarget;
    /// <summary>
    /// link 1 means the game is running. Only then are the arrows and the win check updated.
    /// </summary>
    int link = 0;
    /// <summary>
    /// moving is true from a move command until arrival, and SlideGameInterface ignores direction
    /// input during that time.
    /// </summary>
    public bool moving;

    public SlideGameInterface gameInterface;


    // Use this for initialization
    void Start()
    {
        // target starts at the current position, so nothing moves until a scan finds something.
        target = transform.position;
        player.SetActive(true);
        
    }

    // Update is called once per frame
    void Update()
    {
        // The win path below sets -2 and consumes it within the same frame. This early return
        // therefore triggers only when SetMode(-2) is called from outside.
        if(mode == -2) {
            return;
        }

        if (Input.GetMouseButtonDown(0)) {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // The collider's name selects the direction. A hit on any other name leaves mode
            // unchanged.
            if (Physics.Raycast(ray, out hit, 10000f, layerMask)) {
                if(hit.collider.gameObject.name == "ArrowForward") {
                    mode = 1;
                } else if(hit.collider.gameObject.name == "ArrowBack") {
                    mode = 2;
                } else if(hit.collider.gameObject.name == "ArrowLeft") {
                    mode = 3;
                } else if(hit.collider.gameObject.name == "ArrowRight") {
                    mode = 4;
                }
            }
        }
        if (mode == 1)
        {
            retWin = ret = Scan(transform.TransformDirection(Vector3.forward), arrowForward);
            if (ret != null)
            {
                // Example: a forward hit at z = 10 with distance 1 gives a target z of 9. If
                // nothing is hit, target stays where it was.
                target = new Vector3(ret.transform.position.x, gameObject.transform.position.y, ret.transform.position.z - distance);
            }
            mode = 0;
            moving = true;
        }
        else if (mode == 2)
        {
            retWin = ret = Scan(transform.TransformDirection(Vector3.back), arrowBack);
            if (ret != null)
            {
                target = new Vector3(ret.transform.position.x, gameObject.transform.position.y, ret.transform.position.z + distance);
            }
            mode = 0;
            moving = true;
        }
        else if (mode == 3)
        {
            retWin = ret = Scan(transform.TransformDirection(Vector3.left), arrowLeft);
            if (ret != null)
            {
                target = new Vector3(ret.transform.position.x + distance, gameObject.transform.position.y, ret.transform.position.z);
            }
            mode = 0;
            moving = true;
        }
        else if (mode == 4)
        {
            retWin = ret = Scan(transform.TransformDirection(Vector3.right), arrowRight);
            if (ret != null)
            {
                target = new Vector3(ret.transform.position.x - distance, gameObject.transform.position.y, ret.transform.position.z);
            }
            mode = 0;
            moving = true;
        }
        // Exact equality is reached because MoveTowards lands precisely on the target once it is
        // within one step.
        if (transform.position == target && link == 1)
        {
            // The return values are discarded. These calls only toggle each arrow's visibility.
            ret = Scan(transform.TransformDirection(Vector3.forward), arrowForward);
            ret = Scan(transform.TransformDirection(Vector3.back), arrowBack);
            ret = Scan(transform.TransformDirection(Vector3.left), arrowLeft);
            ret = Scan(transform.TransformDirection(Vector3.right), arrowRight);
            // A win is declared only when the object from the move's own scan is named Target.
            if (retWin != null && retWin.name == "Target")
            {
                retWin = null;
                mode = -2;
                print("win");
                moving = true;
                arrowForward.SetActive(false);
                arrowBack.SetActive(false);
                arrowLeft.SetActive(false);
                arrowRight.SetActive(false);
                gameInterface.Win();
            }
            moving = false;
        }
        else
        {
            // Arrows stay hidden while the object is moving or unlinked.
            arrowForward.SetActive(false);
            arrowBack.SetActive(false);
            arrowLeft.SetActive(false);
            arrowRight.SetActive(false);
        }
        // Movement covers speed units per second. At speed 10 and 60 fps, that is about 0.17 per
        // frame.
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        // -1 and -2 are consumed here at the end of the frame, which sets the link and returns the
        // game to idle.
        if (mode == -1) {
            link = 1;
            mode = 0;
        } else if (mode == -2) {
            link = 0;
            mode = 0;
        }
    }

    GameObject Scan(Vector3 dir, GameObject obj)
    {
        GameObject ret = null;
        // The scaling only lengthens the debug ray. The raycast uses its own limit of 200.
        dir = dir * 10;
        if (Physics.Raycast(transform.position, dir, out hit, 200))
        {
            // An arrow appears only if the hit is not named Border and there is more than distance
            // of room. For example, with distance 1, an obstacle at 0.8 hides the arrow and
            // returns null. A miss leaves the arrow as it was.
            if (hit.collider.gameObject.name != "Border" && hit.distance > distance)
            {
                obj.SetActive(true);
                ret = hit.collider.gameObject;
                Debug.DrawRay(transform.position, dir, Color.red);
            }
            else
            {
                obj.SetActive(false);
            }
        }
        return ret;
    }

    public void SetMode(int para) {
        mode = para;
    }

    public void Save() {
        // These keys are global to PlayerPrefs, so each Save overwrites the previous one.
        PlayerPrefs.SetFloat("PlayerPosX", player.transform.position.x);
        PlayerPrefs.SetFloat("PlayerPosY", player.transform.position.y);
        PlayerPrefs.SetFloat("PlayerPosZ", player.transform.position.z);
        PlayerPrefs.SetFloat("FerryPosX", transform.position.x);
        PlayerPrefs.SetFloat("FerryPosY", transform.position.y);
        PlayerPrefs.SetFloat("FerryPosZ", transform.position.z);
        PlayerPrefs.SetInt("Link", link);
    }

    public void Load() {
        if (PlayerPrefs.HasKey("PlayerPosX")) {
            float playerX = PlayerPrefs.GetFloat("PlayerPosX");
            float playerY = PlayerPrefs.GetFloat("PlayerPosY");
            float playerZ = PlayerPrefs.GetFloat("PlayerPosZ");
            player.transform.position = new Vector3(playerX, playerY, playerZ);

            float ferryX = PlayerPrefs.GetFloat("FerryPosX");
            float ferryY = PlayerPrefs.GetFloat("FerryPosY");
            float ferryZ = PlayerPrefs.GetFloat("FerryPosZ");
            transform.position = new Vector3(ferryX, ferryY, ferryZ);

            // Resetting target keeps Update from sliding the object back toward its old
            // destination.
            target = transform.position;
            playerTarget = new Vector3(transform.position.x, transform.position.y + playerOffset, transform.position.z);

            link = PlayerPrefs.GetInt("Link");
        }
    }
}
