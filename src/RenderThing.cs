/*
 * Shows the renderer only while a downward raycast from the object first hits a collider tagged
 * tagCheck. A miss, or a hit on any other collider, hides it. Start runs the check once so the
 * first frame is already right, and Update repeats it every frame.
 */
using UnityEngine;

public class RenderThing : MonoBehaviour
{
    public string tagCheck = "";
    public Renderer rend;
    // Start is called before the first frame update
    void Start()
    {
        // An empty tagCheck falls back to "DustSpace".
        if (tagCheck == "")
        {
            tagCheck = "DustSpace";
        }

        rend = GetComponent<Renderer>();

        RaycastHit hit;
        if (Physics.Raycast(new Ray(transform.position, Vector3.down), out hit))
        {
            if (hit.collider.gameObject.CompareTag(tagCheck))
            {
                rend.enabled = true;
            }
            else
            {
                rend.enabled = false;
            }
        }
        else
        {
            rend.enabled = false;
        }

    }

    // Update is called once per frame
    void Update()
    {
        RaycastHit hit;
        if (Physics.Raycast(new Ray(transform.position, Vector3.down), out hit))
        {
            if (hit.collider.gameObject.CompareTag(tagCheck))
            {
                rend.enabled = true;
            }
            else
            {
                rend.enabled = false;
            }
        }
        else
        {
            rend.enabled = false;
        }
    }
}
