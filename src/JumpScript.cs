/*
 * canJump is set while a non-trigger collider stays within JumpCollide's bounds; any trigger exit,
 * even a trigger's own, clears it.
 */
using UnityEngine;

public class JumpScript : MonoBehaviour
{
    public Collider JumpCollide;

    public PlayerController pl;
    // Start is called before the first frame update
    void Start()
    {
        pl = GetComponent<PlayerController>();
    }

    void OnTriggerStay(Collider h)
    {
        if (JumpCollide.bounds.Intersects(h.bounds) && !h.isTrigger)
        {
            pl.canJump = true;
        }
    }

    void OnTriggerExit(Collider h)
    {
        pl.canJump = false;
    }
}
