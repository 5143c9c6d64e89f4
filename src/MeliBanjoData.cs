/*
 * Holds every setting and every piece of live fight state for MeliBanjo in one asset type;
 * MeliBanjo copies it at start and changes only the copy.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Banjo Data", menuName = "BanjoData")]
public class MeliBanjoData : ScriptableObject
{
    public Vector3 center;

    public float xChange = 15;
    public float yChange = 3;

    public Vector3 blockSize = new Vector3(8, 2, 13);

    public float minDis = 9;

    [HideInInspector]
    public List<RenderMeliCube> scriptList;
    public GameObject block1;
    public GameObject block2;
    public GameObject block3;

    /// <summary>
    /// Holds "", "block", "dust", "run" or "hurt". MeliBanjo picks the next stage only while it is
    /// empty.
    /// </summary>
    public string state;


    public int numRounds = 1;


    public bool built;

    public bool dust;

    public float runDis;

    [Header("Timers")]
    public float timer;
    public float blockTimer;
    public float dustDelay;
    public float dustEndLag;
    public float runDelay;

    [Header("Smooth Value Stuff")]
    public float init;
    /// <summary>
    /// Dash progress from 0 to 1; rapid fire treats 0 as no dash started.
    /// </summary>
    public float percent;
    public float goal;
    public float rate;
    public float current;

    [Header("Colors")]
    public Color32 drain;
    public Color32 restore;





    public Setup sp;
    public ColorRig cr;

    public GameObject Meli;
    public GameObject dustPrimitive;
    public GameObject player;

    public Color32 basicColor;
    public Color32 flashColor;
    public Color32 selectedColor;

    [Header("Rapid Fire")]
    public bool rapidfire;
    /// <summary>
    /// Rapid-fire round counters. Each step runs only in its turn, and all three return to 0 when
    /// rapid fire ends.
    /// </summary>
    public int buildRounds;
    public int dustRounds;
    public int runRounds;


    public float rapidTime;

    public float hitStun = 4;
    [Header("Hurting Stuff")]
    public float hurtTimer;
    public MeliHealth mh;
    public Color32 hitColor;
    public bool red;
    public float flashTime = 0.5f;
    public float hitTimer2;
    public string hurtAnim;
}
