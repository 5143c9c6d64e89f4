/*
 * Editor helper run from OnDrawGizmos. resetList collects the Quote components once, and ticking
 * set copies newOffset into each collected Quote's shift, then clears the flag.
 */
using UnityEngine;

public class SetAllQuotes : MonoBehaviour
{
    public bool resetList = true;
    [Header(
        "Get Quotes"
    )]
    public Quote[] Quotes;

    [Header(
        "Set Velocity"
    )]
    public Vector3 newOffset;
    public bool set;

    void OnDrawGizmos()
    {
        if (resetList)
        {
            Quotes = GetComponents<Quote>();
            resetList = false;
        }
        if (set)
        {
            foreach (Quote a in Quotes)
            {
                a.shift = newOffset;
            }
            set = false;
        }
    }
}
