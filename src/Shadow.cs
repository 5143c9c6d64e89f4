/*
 * Places a shadow sprite on whatever lies below the airborne player by raycasting straight down
 * each frame, and reports through drawShadow whether something was found.
 */
using UnityEngine;

public class Shadow : MonoBehaviour
{
    public Ray ray;
    RaycastHit hit;
    public GameObject shadow;
    public Vector3 shadowOffset;
    public Vector3 rayOffset;
    PlayerController pl;
    public bool drawShadow;
    // Start is called before the first frame update
    void Start()
    {
        pl = GetComponent<PlayerController>();
    }

    // Update is called once per frame
    void Update()
    {
        ray = new Ray(transform.position + rayOffset, Vector3.down);
        shadow.GetComponent<SpriteRenderer>().enabled = false;
        checkRay();
    }

    void checkRay()
    {
        if (Physics.Raycast(ray, out hit))
        {
            if (hit.collider != null  && hit.collider.gameObject != gameObject && !pl.canJump && !hit.collider.isTrigger)
            {
                shadow.transform.position = hit.point + shadowOffset;
                shadow.GetComponent<SpriteRenderer>().enabled = true;
                drawShadow = true;
            }
            else if(hit.collider != null  && hit.collider.gameObject != gameObject && !pl.canJump && hit.collider.isTrigger)
            {
                // A trigger hit restarts the cast 0.1 below the hit point, so triggers are seen
                // through. drawShadow is cleared only when the ray hits nothing, so it keeps its
                // value while grounded.
                ray = new Ray(hit.point - new Vector3(0, 0.1f, 0), Vector3.down);
                checkRay();
            }
        }
        else
        {
            drawShadow = false;
        }
    }
}
