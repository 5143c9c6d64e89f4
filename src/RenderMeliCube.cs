/*
 * Dresses a platform cube in sprite copies laid over all six faces and drives its look during
 * MeliBanjo's dust stage. While flashing is set, the sprites blink between flashColor and
 * basicColor every half second with a sound. dustTime turns them selectedColor and spawns a moving
 * dust cloud, and forceStopFlash returns them to basicColor. MeliBanjo sets the prefab and colour
 * fields right after AddComponent, before Start runs.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class RenderMeliCube : MonoBehaviour
{
    //Private Things
    private float flashInterval = 0.5f;

    [Header("Flashing Stuff")]
    public bool flashing;
    public bool curFlash;
    public Color32 basicColor;
    public Color32 flashColor;
    public Color32 selectedColor;
    private float timerFlash;

    //Public Things
    [Header("Meli Stuff")]
    public GameObject MeliBasic;

    public int numMeliX = 20;
    public int numMeliY = 10;
    public int numMeliZ = 20;
    private float MeliSizeX = 0.45f;
    private float MeliSizeZ = 0.45f;

    [Header("Dust Clous")]
    public GameObject dust;
    public GameObject dustPrimitive;
    Vector3 globalScale;


    MeliBanjo mb;


    // Start is called before the first frame update
    void Start()
    {
        // Measured a tenth larger than the cube so the sprites sit just outside its faces.
        globalScale = gameObject.transform.localScale + new Vector3(0.1f, 0.1f, 0.1f);

        // Each pair of calls covers opposite faces: XZ the top and bottom, YX the two z faces, ZY
        // the two x faces.
        createMelisOnSideXZ(numMeliX, numMeliZ, new Vector3(90, 0, 0), 1);
        createMelisOnSideXZ(numMeliX, numMeliZ, new Vector3(90, 0, 0), -1);
        createMelisOnSideYX(numMeliY, numMeliX, new Vector3(0, 0, 0), 1);
        createMelisOnSideYX(numMeliY, numMeliX, new Vector3(0, 0, 0), -1);
        createMelisOnSideZY(numMeliY, numMeliZ, new Vector3(0, 90, 0), 1);
        createMelisOnSideZY(numMeliY, numMeliZ, new Vector3(0, 90, 0), -1);

        mb = GameObject.FindGameObjectWithTag("Meli").GetComponent<MeliBanjo>();
    }

    // Update is called once per frame
    void Update()
    {
        if (flashing) {
            flash();
        }
    }

    /// <summary>
    /// Fills a grid of (mx+1)(my+1)(mz+1) unparented sprites spanning the cube's volume.
    /// </summary>
    private void createMelis(int mx, int my, int mz, List<GameObject> ms) {
        for (int x = 0; x <= mx; x++) {
            for (int y = 0; y <= my; y++)
            {
                for (int z = 0; z <= mz; z++)
                {
                    
                    Vector3 melip;
                    melip.x = gameObject.transform.position.x - (globalScale.x / 2) + (globalScale.x / mx) * x;
                    melip.y = gameObject.transform.position.y - (globalScale.y / 2) + (globalScale.y / my) * y;
                    melip.z = gameObject.transform.position.z - (globalScale.z / 2) + (globalScale.z / mz) * z;

                    GameObject meli = Instantiate(MeliBasic, melip, Quaternion.identity);
                    meli.GetComponent<SpriteRenderer>().color = basicColor;
                }
            }
        }
    }

    /// <summary>
    /// Lays (mx+1) by (mz+1) sprites on the top face (posNeg 1) or the bottom face (-1), pulling
    /// the edge rows inward by MeliSizeX or MeliSizeZ. For an 8 by 13 cube the width is 8.1 with 20
    /// steps of 0.405, so the first and last columns land 3.6 either side of centre.
    /// </summary>
    private void createMelisOnSideXZ(int mx, int mz, Vector3 rotation, int posNeg) {

        posNeg = Mathf.Clamp(posNeg, -1, 1);

        for (int x = 0; x <= mx; x++)
        {
            for (int z = 0; z <= mz; z++)
            {
                Vector3 melip;
                melip.x = gameObject.transform.position.x - (globalScale.x / 2) + (globalScale.x / mx) * x;
                if (x == 0)
                {
                    melip.x += MeliSizeX;
                } else if (x == mx)
                {
                    melip.x -= MeliSizeX;
                }
                melip.y = gameObject.transform.position.y + (globalScale.y / 2) * posNeg;
                melip.z = gameObject.transform.position.z - (globalScale.z / 2) + (globalScale.z / mz) * z;

                if (z == 0)
                {
                    melip.z += MeliSizeZ;
                } else if (z == mz)
                {
                    melip.z -= MeliSizeZ;
                }

                
                GameObject meli = Instantiate(MeliBasic, gameObject.transform);
                meli.transform.position = melip;
                meli.transform.localEulerAngles = rotation;
                // The sprite is parented to the scaled cube, so the inverse scale roughly undoes
                // the parent's scale.
                meli.transform.localScale = new Vector2(1/globalScale.x, 1/globalScale.z);
                meli.GetComponent<SpriteRenderer>().color = basicColor;
            }
        }
    }
    private void createMelisOnSideYX(int my, int mx, Vector3 rotation, int posNeg)
    {
        // Shrinks the x and y spread by 0.5 and 0.8 and lowers the centre by 0.1 before spreading
        // sprites over the z faces.
        Vector3 adjustedScale = globalScale - new Vector3(0.5f, 0.8f, 0);
        Vector3 adjustedCenter = gameObject.transform.position - new Vector3(0, 0.1f, 0);

        posNeg = Mathf.Clamp(posNeg, -1, 1);

        for (int x = 0; x <= mx; x++)
        {
            for (int y = 0; y <= my; y++)
            {
                Vector3 melip;
                melip.x = adjustedCenter.x - (adjustedScale.x / 2) + (adjustedScale.x / mx) * x;
                melip.y = adjustedCenter.y - (adjustedScale.y / 2) + (adjustedScale.y / my) * y;
                melip.z = gameObject.transform.position.z + (globalScale.z / 2) * posNeg;


                GameObject meli = Instantiate(MeliBasic, gameObject.transform);
                meli.transform.position = melip;
                meli.transform.localEulerAngles = rotation;
                meli.transform.localScale = new Vector2(1 / globalScale.x, 1 / globalScale.y);
                meli.GetComponent<SpriteRenderer>().color = basicColor;
            }
        }
    }
    private void createMelisOnSideZY(int my, int mz, Vector3 rotation, int posNeg)
    {

        posNeg = Mathf.Clamp(posNeg, -1, 1);

        Vector3 adjustedScale = globalScale - new Vector3(0, 0.8f, 0);
        Vector3 adjustedCenter = gameObject.transform.position - new Vector3(0, 0.1f, 0);

        for (int y = 0; y <= my; y++)
        {
            for (int z = 0; z <= mz; z++)
            {
                Vector3 melip;

                melip.y = adjustedCenter.y - (adjustedScale.y / 2) + (adjustedScale.y / my) * y;

                melip.x = gameObject.transform.position.x + (globalScale.x / 2) * posNeg;
                melip.z = gameObject.transform.position.z - (globalScale.z / 2) + (globalScale.z / mz) * z;

                if (z == 0)
                {
                    melip.z += MeliSizeZ;
                }
                else if (z == mz)
                {
                    melip.z -= MeliSizeZ;
                }


                GameObject meli = Instantiate(MeliBasic, gameObject.transform);
                meli.transform.position = melip;
                meli.transform.localEulerAngles = rotation;
                meli.transform.localScale = new Vector2(1 / globalScale.z, 1 / globalScale.y);
                meli.GetComponent<SpriteRenderer>().color = basicColor;
            }
        }
    }

    /// <summary>
    /// Toggles every flashInterval seconds. The flash turn colours every child and plays the
    /// AudioSource that MeliBanjo.pickStorms added, so the cube needs one before flashing is set.
    /// </summary>
    void flash() {
        timerFlash += Time.deltaTime;
        if (timerFlash >= flashInterval)
        {
            curFlash = !curFlash;
            timerFlash = 0;
            if (curFlash)
            {

                for (int i = 0; i < gameObject.transform.childCount; i++)
                {
                    gameObject.transform.GetChild(i).GetComponent<SpriteRenderer>().color = flashColor;
                    GetComponent<AudioSource>().Play();
                }
            }
            else if (!curFlash)
            {
                for (int i = 0; i < gameObject.transform.childCount; i++)
                {
                    gameObject.transform.GetChild(i).GetComponent<SpriteRenderer>().color = basicColor;
                }
            }
        }
    }

    public void dustTime() {
        setNormals();
        createMeliCloud();
        
    }

    /// <summary>
    /// Clearing flashing here is part of what makes MeliBanjo.goStorm fire each cube only once.
    /// </summary>
    void setNormals() {

        flashing = false;
        curFlash = false;
        timerFlash = 0;
        

        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            gameObject.transform.GetChild(i).GetComponent<SpriteRenderer>().color = selectedColor;
        }
    }

    /// <summary>
    /// MeliBanjo calls this every frame during its hit stun. Besides resetting the colour, it
    /// zeroes the flash timer, so a later flash waits a full interval.
    /// </summary>
    public void forceStopFlash() {
        flashing = false;
        curFlash = false;
        timerFlash = 0;


        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            gameObject.transform.GetChild(i).GetComponent<SpriteRenderer>().color = basicColor;
        }
    }


    /// <summary>
    /// Spawns the cloud one unit above the top and one unit past the +z face. Its life is just
    /// under the time its MoveForward speed needs to cover the cube's z length: for length 13 and
    /// speed 13, that is 0.99999 seconds. Keeping the cloud in dust makes goStorm skip this cube.
    /// </summary>
    void createMeliCloud() {

        float safe = 0.99999f;


        Vector3 aroundMeli = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + transform.localScale.y / 2 + 1, gameObject.transform.position.z + transform.localScale.z / 2 + 1);

        GameObject newMeli = Instantiate(dustPrimitive, aroundMeli, Quaternion.identity);
        float speed = newMeli.GetComponent<MoveForward>().speed;
        newMeli.GetComponent<LifeTime>().life = (safe/speed) * gameObject.transform.localScale.z;

        dust = newMeli;
    }
}
