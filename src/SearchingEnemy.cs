/*
 * Checks each frame, while isActive, whether the player can be seen from headingObject: within
 * distance, inside a view cone, and with the first raycast hit among collisionLayers on layer 9.
 * Planar mode tests a horizontal angle and then an elevation angle separately; otherwise one cone
 * of notPlanarAngle around forward is used. On a sighting it raises the animator's Spot flag,
 * deactivates itself and reports foundResult to ScriptInterpreter.SetAction, so it fires once
 * until isActive is set again.
 */
using UnityEngine;

public class SearchingEnemy : MonoBehaviour
{
    public GameObject headingObject;                                            // ObjectForFrustum
    public bool isActive;                                                       // Aktiv?
    public LayerMask collisionLayers;                                           // First Layer RaycastTarget

    public float yAngle = 45;
    public float xzAngle = 25;

    public float distance = 100000;
    
    private Vector3 playerDirectionY;
    private Vector3 playerDirectionXZ;

    private float playerAngleY;
    private float playerAngleXZ;

    private float currentDistance;

    public bool found;

    public bool planar;
    public float notPlanarAngle = 30;

    public int foundResult;

    public Animator animator;

    private void Start()
    {
        // The Animator is optional; without one only the search and the SetAction call run.
        if(this.gameObject.GetComponent<Animator>()) {
            animator = this.gameObject.GetComponent<Animator>();
        }
    }

    void Update ()
    {
        // Spot stays true for a single frame: the Update after a sighting clears found and the
        // flag before anything else.
        if(found) {
            found = false;
            if(animator) {
                animator.SetBool("Spot", false);
            }
        }

        if (isActive)
        {
            found = false;
           
            // Full 3D distance, reused below as the horizontal leg of the elevation test.
            currentDistance = Vector3.Distance(headingObject.transform.position, Data.Player.transform.position);

            if(currentDistance < distance) {
                 if (planar == true)
                {
                    // Player position at the head's height, so only the horizontal offset enters
                    // the angle.
                    playerDirectionXZ = new Vector3(Data.Player.transform.position.x, headingObject.transform.position.y, Data.Player.transform.position.z) - headingObject.transform.position;

                    playerDirectionXZ.Normalize();

                    playerAngleXZ = Vector3.Angle(playerDirectionXZ, headingObject.transform.forward);

                    //Sehwinkel
                    if (playerAngleXZ < xzAngle)
                    {
                        // Builds (currentDistance, player y + 0.5 - head y, 0); its angle to the x
                        // axis is the elevation. Example: distance 10 and height gap 10 give 45°,
                        // which fails the default yAngle of 45 because the test is strict.
                        playerDirectionY = new Vector3(currentDistance, Data.Player.transform.position.y + 0.5f, 0) - new Vector3(0, headingObject.transform.position.y, 0);

                        playerDirectionY.Normalize();

                        playerAngleY = Vector3.Angle(playerDirectionY, new Vector3(1, 0, 0));

                        if (playerAngleY < yAngle)
                        {
                            // Aims at the head bone rather than the player's origin.
                            Vector3 dir = (Data.Player.GetComponent<CharacterSetup>().HeadBone.transform.position - headingObject.transform.position);

                            Ray ray = new Ray(headingObject.transform.position, dir);
                            RaycastHit rayH;

                            // Only the first hit on collisionLayers counts, so anything on those
                            // layers in front of the player blocks the sighting.
                            if (Physics.Raycast(ray, out rayH, distance, collisionLayers.value))
                            {
                                if (rayH.collider.gameObject.layer == 9)
                                {
                                    found = true;
                                }
                            }
                        }
                    }
                }

                else
                {
                    // One cone around forward replaces the two separate angle tests.
                    Vector3 dir = (Data.Player.GetComponent<CharacterSetup>().HeadBone.transform.position - headingObject.transform.position);
                    float viewAngle = Vector3.Angle(headingObject.transform.forward, dir);
                    
                    if(viewAngle < notPlanarAngle) {
                        Ray ray = new Ray(headingObject.transform.position, dir);
                        RaycastHit rayH;

                        if (Physics.Raycast(ray, out rayH, distance, collisionLayers.value))
                        {
                            if (rayH.collider.gameObject.layer == 9)
                            {
                                found = true;
                            }
                            else {
                                print(this.gameObject.name + "  - Sieht ihn nicht wegen: " + rayH.collider.name);
                            }
                        }
                        else
                        {
                            // Nothing within distance on collisionLayers was hit; the head
                            // position is printed.
                            print(Data.Player.GetComponent<CharacterSetup>().HeadBone.transform.position);
                        }
                    }
                    
                }
            }
        }

        if(found)
        {
            if(animator) {
                animator.SetBool("Spot", true);
            }
            isActive = false;
            ScriptInterpreter.SetAction(foundResult, true);
        }
	}
}
