/*
 * Counts the hits the boss takes. A touch from the player while BASS_KNUCKLE is activated puts
 * MeliBanjo into "hurt", costs one HP and knocks the player back. The hit taken at zero HP ends
 * the game.
 */
using UnityEngine;

public class MeliHealth : MonoBehaviour
{
    public int HP = 10;

    public Vector3 hitBack;
    MeliBanjo mb;
    PlayerController pl;

    bool leave;
    // Start is called before the first frame update
    void Start()
    {
        mb = GetComponent<MeliBanjo>();
        pl = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
    }

    // Update is called once per frame
    void Update()
    {
        checkLeave();
    }

    void checkLeave() {
        ColorRig ftwc = Camera.main.transform.GetChild(0).gameObject.GetComponent<ColorRig>();

        // leave becomes true once all four ColorRig channel values reach 1.
        if (ftwc.rcp == 1 && ftwc.bcp == 1 && ftwc.gcp == 1 && ftwc.acp == 1)
        {
            leave = true;
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.CompareTag("Player"))
        {
            // HP above zero means an ordinary hit, while HP equal to zero makes this hit final.
            // The "hurt" check ignores repeat contacts during the stun.
            if (HP > 0)
            {
                if (collision.collider.GetComponent<BASS_KNUCKLE>().activated)
                {
                    if (mb.d.state != "hurt")
                    {
                        mb.d.state = "hurt";
                        mb.soundBeLike.clip = mb.hurtImpact;
                        mb.soundBeLike.Play();
                        HP -= 1;
                        pl.gameObject.GetComponent<BASS_KNUCKLE>().forceStop(hitBack);
                    }


                }
            }else if (HP == 0)
            {
                if (collision.collider.CompareTag("Player"))
                {
                    if (collision.collider.GetComponent<BASS_KNUCKLE>().activated)
                    {
                        if (mb.d.state != "hurt")
                        {
                            mb.d.state = "hurt";
                            pl.gameObject.GetComponent<BASS_KNUCKLE>().forceStop(hitBack);
                            runFadeWhite();
                        }
                    }
                }
            }

        }
    }

    /// <summary>
    /// Raises hitStun, then destroys MeliBanjo and stops the speedrun count. It also sets the end
    /// flag, pauses all audio and enables the animated ColorRig on the camera's first child.
    /// </summary>
    void runFadeWhite() {
        mb.d.hitStun = 100000;

        Destroy(mb);

        Camera.main.gameObject.GetComponent<Speedrun>().counting = false;

        GamePrefs.end = true;

        AudioListener.pause = true;

        GameObject falseEnd = Camera.main.transform.GetChild(0).gameObject;

        falseEnd.SetActive(true);
        ColorRig fake = falseEnd.GetComponent<ColorRig>();
        fake.enabled = true;
        fake.animated = true;
        


    }

}
