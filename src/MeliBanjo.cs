/*
 * Runs a boss fight as a per-frame state machine kept in a runtime copy of a MeliBanjoData asset.
 * The boss fades its colour and builds three RenderMeliCube platforms, then makes two of them
 * flash and release dust clouds. Once the player comes near, it dashes forward along z. After a
 * dash it switches to rapid fire, repeating build, dust and dash for numRounds rounds before it
 * returns to the normal cycle. MeliHealth can interrupt any stage by writing "hurt" into the
 * shared state string.
 */
using System.Collections.Generic;
using UnityEngine;

public class MeliBanjo : MonoBehaviour
{
    /// <summary>
    /// Nothing writes to this at run time, because Start works on a copy. OnDrawGizmos reads minDis
    /// from it because the copy exists only in play mode.
    /// </summary>
    public MeliBanjoData basicDat;
    public MeliBanjoData d;
    public AudioSource soundBeLike;
    public AudioClip built;
    public AudioClip dustFlash;
    public AudioClip dustGo;
    public AudioClip readyToRun;
    public AudioClip running;
    public AudioClip hurtImpact;
    public AudioClip hurtFlash;

    public void Start()
    {
        d = Instantiate(basicDat);

        d.sp = GetComponent<Setup>();
        d.cr = GetComponent<ColorRig>();

        RecalculateCenter();
        RecalculateRunDistance();
        // Three null slots let buildPlatforms assign by index, and let handleHurting's slot-0
        // check work before any platform exists.
        d.scriptList = new List<RenderMeliCube>() { null, null, null };

        d.mh = GetComponent<MeliHealth>();
        d.player = GameObject.FindGameObjectWithTag("Player");
    }

    private void Update()
    {
        checkNull();
        if (d.state != "hurt")
        {
            d.timer += Time.deltaTime;
        }
        else
        {
            handleHurting();
        }

        // Rapid fire skips the normal cycle and the distance check. The build and dust steps reset
        // timer, so each is followed by a wait of rapidTime; the dash step does not, so it
        // advances every frame.
        if (!d.rapidfire)
        {

            findNextState();
            runCurrentState();
            checkRun();
        }
        else
        {
            if (d.timer > d.rapidTime) {
                runRapid();
            }

        }

    }

    void checkNull()
    {
        if (d.cr == null)
        {
            if (GetComponent<ColorRig>() == null)
            {
                d.cr = gameObject.AddComponent<ColorRig>();
            }
            else
            {
                d.cr = GetComponent<ColorRig>();
            }
        }

        if (d.mh == null)
        {
            if (GetComponent<MeliHealth>() == null)
            {
                d.mh = gameObject.AddComponent<MeliHealth>();
            }
            else
            {
                d.mh = GetComponent<MeliHealth>();
            }
        }

        if (d.player == null)
        {
            d.player = GameObject.FindGameObjectWithTag("Player");
        }
    }

    /// <summary>
    /// Picks a state only when none is set: platforms first, then dust. Once both flags are true
    /// the state stays empty until checkRun starts a dash.
    /// </summary>
    void findNextState()
    {
        if (d.state == "")
        {
            if (!d.built)
            {
                d.state = "block";
            }
            else if (!d.dust)
            {
                d.state = "dust";
            }
        }
    }

    void runCurrentState()
    {
        //If Built and Dusting are NOT true, do...
        if (d.state == "block")
        {
            blocks();
        }

        //If Built is true, but Dust is not, do...
        else if (d.state == "dust")
        {
            dusting();
        }
        else if (d.state == "run")
        {
            run();
        }
    }

    /// <summary>
    /// Runs every frame while the state is "hurt" and stops all platform flashing. After hitStun
    /// seconds it fades back to restore and sets built and dust, so the next checkRun can dash
    /// without rebuilding.
    /// </summary>
    void handleHurting()
    {
        d.hurtTimer += Time.deltaTime;
        d.hitTimer2 += Time.deltaTime;
        playHurt();

        if (d.scriptList[0] != null)
        {
            foreach (RenderMeliCube rmc in d.scriptList)
            {
                rmc.forceStopFlash();
            }
        }

        if (d.hurtTimer > d.hitStun)
        {
            d.state = "";
            d.hurtTimer = 0;

            d.cr.nextColor(d.restore);
            d.cr.transition = 0.1f;

            d.built = true;
            d.dust = true;
        }


    }

    void playHurt()
    {
        // Alternates every flashTime seconds between hitColor and white, playing hurtFlash on the
        // white turns; with the default 0.5 s each fade lasts 0.3 s.
        if (d.hitTimer2 >= d.flashTime)
        {
            if (d.red)
            {
                d.cr.nextColor(d.hitColor);


                d.cr.transition = d.flashTime - 0.2f;
            }
            else
            {
                d.cr.nextColor(new Color32(255, 255, 255, 255));


                d.cr.transition = d.flashTime - 0.2f;

                soundBeLike.clip = hurtFlash;
                soundBeLike.Play();
            }

            d.red = !d.red;
            d.hitTimer2 = 0;
        }
    }

    /// <summary>
    /// Puts the platform centre 4 units below the object and one unit past half a block length
    /// behind it on z. With the default blockSize.z of 13, the offset is (0, -4, -7.5).
    /// </summary>
    void RecalculateCenter()
    {

        Vector3 relativeChange = new Vector3(0, -4, (d.blockSize.z / -2) - 1);

        d.center = gameObject.transform.position + relativeChange;

    }

    void RecalculateRunDistance()
    {
        d.runDis = (d.blockSize.z) + 10;
    }

    void blocks()
    {

        if (d.timer < d.blockTimer)
        {
            if (!d.cr.color2.Equals(d.drain))
            {
                d.cr.nextColor(d.drain);
                d.cr.transition = d.blockTimer;
            }

        }
        else
        {
            soundBeLike.clip = built;
            soundBeLike.Play();
            buildPlatforms();
            d.state = "";
            d.timer = 0;
            d.built = true;
        }
    }

    /// <summary>
    /// Spawns a black cube at center plus the offset and gives it a RenderMeliCube carrying the
    /// prefabs and colours. The MeliBlock tag lets Groundhog find and destroy every platform.
    /// </summary>
    GameObject Block(Vector3 centerChange, Vector3 size)
    {
        // CreatePrimitive already puts the cube in the scene, so it is placed rather than copied.
        GameObject block = GameObject.CreatePrimitive(PrimitiveType.Cube);
        block.transform.position = d.center + centerChange;
        block.transform.localScale = size;
        block.GetComponent<MeshRenderer>().material.color = new Color32(0, 0, 0, 255);

        RenderMeliCube newScript = block.AddComponent<RenderMeliCube>();
        newScript.MeliBasic = d.Meli;
        newScript.dustPrimitive = d.dustPrimitive;

        block.tag = "MeliBlock";

        newScript.basicColor = d.basicColor;
        newScript.flashColor = d.flashColor;
        newScript.selectedColor = d.selectedColor;

        return block;

    }

    void buildPlatforms()
    {
        d.block1 = Block(Vector3.zero, d.blockSize);

        // With int bounds, Random.Range excludes the upper bound, giving -1, 0 or 1. With defaults
        // xChange 15 and yChange 3, block2 sits at x+15 and at y-3, y or y+3.
        Vector3 blockChange = new Vector3(d.xChange * 1.0f, d.yChange * Random.Range(-1, 2), 0);
        d.block2 = Block(blockChange, d.blockSize);

        Vector3 blockChange2 = new Vector3(d.xChange * -1.0f, d.yChange * Random.Range(-1, 2), 0);
        d.block3 = Block(blockChange2, d.blockSize);

        d.scriptList[0] = d.block1.GetComponent<RenderMeliCube>();
        d.scriptList[1] = d.block2.GetComponent<RenderMeliCube>();
        d.scriptList[2] = d.block3.GetComponent<RenderMeliCube>();

    }



    void dusting()
    {
        // Until dustDelay the platforms are picked and flash. Between dustDelay and dustDelay plus
        // dustEndLag, clouds are released and the colour returns. After that, dust is marked done
        // and readyToRun plays.
        if (d.timer < d.dustDelay + d.dustEndLag)
        {
            if (d.timer < d.dustDelay)
            {
                pickStorms();
            }
            else if (d.timer > d.dustDelay)
            {


                if (soundBeLike.isPlaying && !soundBeLike.clip.Equals(dustGo))
                {
                    soundBeLike.Stop();
                }

                goStorm();
                playReadyToRun();

            }
        }
        else
        {
            d.dust = true;
            d.state = "";
            d.timer = 0;

            soundBeLike.Stop();

            soundBeLike.clip = readyToRun;
            soundBeLike.Play();

        }
    }

    void pickStorms()
    {

        // Picks only when no platform is flashing, so it acts once per dust stage even though
        // dusting calls it every frame. The redraw loop keeps the two indices distinct.
        if (!d.scriptList[0].flashing && !d.scriptList[1].flashing && !d.scriptList[2].flashing)
        {
            int r1 = Random.Range(0, 3);
            int r2 = Random.Range(0, 3);

            while (r2 == r1)
            {
                r2 = Random.Range(0, 3);
            }

            d.scriptList[r1].flashing = true;
            d.scriptList[r2].flashing = true;


            AudioSource source1 = d.scriptList[r1].gameObject.AddComponent<AudioSource>();
            AudioSource source2 = d.scriptList[r2].gameObject.AddComponent<AudioSource>();


            source1.clip = dustFlash;
            source2.clip = dustFlash;
        }

    }

    void goStorm()
    {
        bool played = false;
        // A cube fires only if it is flashing and has no cloud yet, and dustTime clears flashing
        // and sets dust, so each chosen cube fires once. An exception from any slot is caught so
        // the other slots are still visited.
        foreach (RenderMeliCube rcm in d.scriptList)
        {
            try
            {
                if (rcm.dust == null)
                {
                    if (rcm.flashing)
                    {
                        rcm.dustTime();
                        played = true;
                    }
                }
            }
            catch
            {

            }

        }

        if (played)
        {
            soundBeLike.clip = dustGo;
            soundBeLike.Play();
        }
    }

    void playReadyToRun()
    {
        if (!d.cr.color2.Equals(d.restore))
        {
            d.cr.nextColor(d.restore);
            d.cr.transition = d.dustDelay;
        }

    }

    float checkDis()
    {
        float dif = Mathf.Pow(d.player.transform.position.z - transform.position.z, 2);
        return Mathf.Sqrt(dif);
    }

    void checkRun()
    {
        if (d.built && d.dust)
        {
            if (checkDis() < d.minDis)
            {
                d.state = "run";
                d.built = false;
                d.dust = false;
                d.init = transform.position.z;
                d.goal = transform.position.z + d.runDis;
            }
        }
    }

    void run()
    {


        if (!soundBeLike.clip.Equals(running))
        {
            soundBeLike.Stop();
            soundBeLike.clip = running;
            soundBeLike.Play();
        }


        Vector3 changedChange = new Vector3(transform.position.x, transform.position.y, SmoothValue());

        transform.position = changedChange;


        // SmoothValue sets percent to exactly 1 only after the target is reached. This block then
        // ends the dash, moves the platform centre and dash length to the new spot, and hands over
        // to rapid fire.
        if (d.percent == 1)
        {
            d.state = "";
            d.percent = 0;
            RecalculateCenter();
            RecalculateRunDistance();

            d.rapidfire = true;

        }

    }

    /// <summary>
    /// Returns init plus (goal - init) times percent. Percent rises by rate per second while the
    /// point is short of goal and snaps to 1 once it is reached. Example: init 0, goal 23, rate 1
    /// and 0.5 s frames give 11.5, then 23, then percent set to 1. A zero distance sets percent to
    /// 1 at once.
    /// </summary>
    float SmoothValue()
    {
        float sample = (d.goal - d.init);

        float compareDir = d.rate * Mathf.Clamp(sample, -1, 1);

        if ((compareDir > 0) && d.init + (sample * d.percent) < d.goal)
        {
            d.percent += d.rate * Time.deltaTime;
        }
        else if ((compareDir < 0) && d.init + (sample * d.percent) > d.goal)
        {
            d.percent += d.rate * Time.deltaTime;
        }
        else
        {
            d.percent = 1;
        }

        return d.init + (sample * d.percent);
    }

    void runRapid()
    {
        // Rounds advance in lockstep: build when all three counters are equal, dust when only
        // build is ahead, dash when dash trails both. With numRounds 1 the counters go 000, 100,
        // 110, 111; then no branch matches, so the last one resets them and leaves rapid fire.
        if (d.buildRounds == d.dustRounds && d.buildRounds == d.runRounds && d.buildRounds < d.numRounds)
        {
            buildPlatforms();
            d.timer = 0;
            d.buildRounds += 1;
        }
        else if (d.buildRounds > d.dustRounds && d.dustRounds == d.runRounds && d.dustRounds < d.numRounds)
        {
            pickStorms();
            goStorm();
            d.timer = 0;
            d.dustRounds += 1;
        }
        else if (d.runRounds < d.buildRounds && d.runRounds < d.dustRounds && d.runRounds < d.numRounds)
        {
            // A percent of 0 means no rapid dash is in progress. Setting it to 0.01 marks one as
            // started, so init and goal are fixed only on its first frame.
            if (d.percent == 0)
            {
                d.percent = 0.01f;
                d.init = transform.position.z;
                d.goal = transform.position.z + d.runDis;
            }

            if (d.percent != 0)
            {
                Vector3 changed = new Vector3(transform.position.x, transform.position.y, SmoothValue());

                transform.position = changed;
            }

            if (d.percent == 1)
            {
                d.percent = 0;
                d.runRounds += 1;
                RecalculateCenter();
                RecalculateRunDistance();
            }
        }
        else
        {
            d.rapidfire = false;

            d.timer = 0;

            d.buildRounds = 0;
            d.dustRounds = 0;
            d.runRounds = 0;
        }
    }



    void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(transform.position, basicDat.minDis);
    }
}
