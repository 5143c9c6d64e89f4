/*
 * Holds flags that live across scene loads. loadPrefs applies items and timer to the Player-tagged
 * object and the main camera, and does nothing when no such object exists.
 */
using UnityEngine;

public static class GamePrefs
{
    public static bool items;
    public static bool timer;
    public static bool end;

    public static void loadPrefs()
    {
        if (GameObject.FindGameObjectWithTag("Player") != null)
        {
            if (items)
            {
                GameObject p = GameObject.FindGameObjectWithTag("Player");
                p.GetComponent<Glider>().glidingEnabled = true;
                p.GetComponent<BASS_KNUCKLE>().has = true;
            }

            if (timer)
            {
                Camera.main.GetComponent<Speedrun>().enabled = true;
            }
        }
    }
}
