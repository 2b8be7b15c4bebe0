/*
 * Scrolls the _Illum texture horizontally on every part whose material has that property, and any
 * key press toggles the effect. While active, the offset advances half a unit per second and wraps
 * past 1. While inactive, scale and offset are set to zero every frame.
 */
using UnityEngine;

public class TextureMovement : MonoBehaviour
{
    float offset;
    public GameObject[] parts;
    public bool isActive = true;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (isActive)
        {
            // A full scroll cycle takes 2 seconds.
            offset += Time.deltaTime / 2;
            if (offset > 1)
            {
                // Subtracting keeps the overshoot, so 1.02 becomes 0.02 rather than 0.
                offset = offset - 1;
            }
            foreach (GameObject part in parts)
            {
                // Renderer.material gives each part its own material instance, so the shared asset
                // is not changed.
                if (part.GetComponent<Renderer>().material.HasProperty("_Illum"))
                {
                    part.GetComponent<Renderer>().material.SetTextureScale("_Illum", new Vector3(1, 1));
                    part.GetComponent<Renderer>().material.SetTextureOffset("_Illum", new Vector3(offset, 0));
                }
            }
        }
        else
        {
            foreach (GameObject part in parts)
            {
                if (part.GetComponent<Renderer>().material.HasProperty("_Illum"))
                {
                    // A zero scale makes every pixel read the same texture coordinate, which stops
                    // the visible pattern.
                    part.GetComponent<Renderer>().material.SetTextureScale("_Illum", new Vector3(0, 0));
                    part.GetComponent<Renderer>().material.SetTextureOffset("_Illum", new Vector3(0, 0));
                }
            }
        }

        if (Input.anyKeyDown)
        {
            isActive = !isActive;
        }
    }
}
