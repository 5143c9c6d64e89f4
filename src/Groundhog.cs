using UnityEngine;

/// <summary>
/// When the player dies while the fight is running, clears the platforms and puts the boss back to
/// its start state.
/// </summary>
public class Groundhog : MonoBehaviour
{
    Death death;
    MeliBanjo mb;
    MeliBanjoData datBanjo;
    MeliHealth mh;

    int initialHealth;

    // Start is called before the first frame update
    void Start()
    {
        mb = GetComponent<MeliBanjo>();
        mh = GetComponent<MeliHealth>();
        death = GameObject.FindGameObjectWithTag("Player").GetComponent<Death>();

        // Stored once in Start, so later HP changes made elsewhere are not picked up as the reset
        // value.
        initialHealth = mh.HP;
        
    }

    // Update is called once per frame
    void Update()
    {
        if (mb != null)
        {
            if (mb.enabled)
            {

                // This runs every frame while death.ded stays true, so the reset repeats until the
                // player respawns.
                if (death.ded)
                {
                    DestroyMeliBlocks();
                    ResetBanjoVariables();
                    resetPosition();
                }

            }
        }
    }

    void resetPosition() {
        transform.localPosition = new Vector3(5.622f, 1.249f, 36.846f);
    }

    void DestroyMeliBlocks() {
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("MeliBlock"))
        {
            try
            {
                Destroy(g);
            }
            catch
            {

            }
        }
    }

    /// <summary>
    /// Starting MeliBanjo again gives it a fresh copy of basicDat in place of the old one, which is
    /// destroyed; the copy drops all timers and round counters, with its references, platform
    /// slots, centre and dash distance set up as at the fight's start.
    /// </summary>
    void ResetBanjoVariables() {
        Destroy(mb.d);
        mb.Start();
        mh.HP = initialHealth;
    }
}
