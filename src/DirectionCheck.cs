using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Four side triggers that mark each direction as blocked while a solid, non-ramp collider overlaps
/// them.
/// </summary>
public class DirectionCheck : MonoBehaviour
{
    public PlayerController pl;

    public Collider dir1, dir2, dir3, dir4;

    public List<Collider> contacts1, contacts2, contacts3, contacts4; // contact list for each collider

    // Start is called before the first frame update
    void Start()
    {
        pl = GetComponent<PlayerController>();
    }

    // Update is called once per frame
    void Update()
    {
        pl.Directions[0] = CheckSide(dir1, contacts1);

        pl.Directions[1] = CheckSide(dir2, contacts2);

        pl.Directions[2] = CheckSide(dir3, contacts3);

        pl.Directions[3] = CheckSide(dir4, contacts4);
    }

    void OnTriggerEnter(Collider h)
    {
        // Triggers and ramp-tagged colliders never block, so ramps can be walked up.
        if (!h.isTrigger && h.gameObject.tag != "ramp")
        {
            AddContact(dir1, h, contacts1);
            AddContact(dir2, h, contacts2);
            AddContact(dir3, h, contacts3);
            AddContact(dir4, h, contacts4);
        }
    }

    void OnTriggerExit(Collider h)
    {
        if (!h.isTrigger && h.gameObject.tag != "ramp")
        {
            SubContact(dir1, contacts1);
            SubContact(dir2, contacts2);
            SubContact(dir3, contacts3);
            SubContact(dir4, contacts4);
        }
    }

    void AddContact(Collider side, Collider hit, List<Collider> contacts)
    {
        // Each entry lands only in the lists of sides it truly overlaps, with no duplicates.
        if (side.bounds.Intersects(hit.bounds) && contacts.IndexOf(hit) == -1)
        {
            contacts.Add(hit);
            //actually detects collision and the collider isn't already in the list then adds it
        }
    }

    void SubContact(Collider side, List<Collider> contacts)
    {
        // Iterates over a copy because entries are removed from the list while looping.
        foreach (Collider i in new List<Collider>(contacts))
        {
            if (!side.bounds.Intersects(i.bounds))
            {
                contacts.Remove(i);
                //goes through all the contacts to see if they're still colliding, will be done every erxit
            }
        }
    }

    /// <summary>
    /// Prunes contacts that no longer overlap, then returns true when the side is free, which is
    /// what Directions stores.
    /// </summary>
    bool CheckSide(Collider side, List<Collider> contacts)
    {
        foreach (Collider i in new List<Collider>(contacts))
        {
            if (!side.bounds.Intersects(i.bounds))
            {
                contacts.Remove(i);
                //goes through all the contacts to see if they're still colliding as a fail safe to make sure
            }
        }

        if (contacts.Count > 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
}
