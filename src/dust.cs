/*
 * Spawns particle copies at random points near the object and plays storm audio while the player
 * is in range and this object's collider is enabled. dustMulti particles spawn per frame. The two
 * clips loaded from Resources alternate each time playback ends, and gizmos draw the point1 to
 * point2 line.
 */
using UnityEngine;

public class dust : MonoBehaviour
{
    public bool dusting;
    public Vector3 point1;
    public Vector3 point2;
    public int dustMulti;

    public GameObject particle;
    public GameObject player;
    public PlayerController pl;

    public AudioSource Dust;
    public AudioClip[] clips;

    public dust d;

    public int selectClip;
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        pl = player.GetComponent<PlayerController>();
        d = GetComponent<dust>();
        if(GetComponent<AudioSource>() != null)
            Dust = GetComponent<AudioSource>();
        else
        {
            Dust = gameObject.AddComponent<AudioSource>();
            Dust.playOnAwake = false;
        }
        // Two clips are loaded by path, so cycleAudio only ever alternates between these two.
        clips = new AudioClip[2];
        clips[0] = Resources.Load("Final Sounds/Dust Storm 2") as AudioClip;
        clips[1] = Resources.Load("Final Sounds/Dust Storm 3") as AudioClip;

        

    }

    void Update()
    {

        // The player is in range when not stopped and up to 5 units past this object in z, or when
        // not past it and within 50 in z and x and 20 in y.
        if((GetComponent<Collider>().enabled && !pl.stopped && player.transform.position.z >= transform.position.z && Mathf.Abs(player.transform.position.z - transform.position.z) < 5f) || 
            (player.transform.position.z <= transform.position.z && 
            Mathf.Abs(player.transform.position.z - transform.position.z) < 50f &&
            Mathf.Abs(player.transform.position.x - transform.position.x) < 50f &&
            Mathf.Abs(player.transform.position.y - transform.position.y) < 20f && GetComponent<Collider>().enabled))
        {
            dusting = true;
            for(int i = 0; i < dustMulti; i++)
            {
                createDustOnLine();
            }
        }
        else
        {
            dusting = false;
        }

        if(dusting)
        {
            cycleAudio();
        }

    }

    void createDustOnLine()
    {
        // Each axis is drawn separately between the two points' values, so the spawn area is the
        // box with point1 and point2 as corners, not only the gizmo line.
        float randx = transform.position.x + Random.Range(Mathf.Min(point1.x, point2.x), Mathf.Max(point1.x, point2.x));
        float randy = transform.position.y+ Random.Range(Mathf.Min(point1.y, point2.y), Mathf.Max(point1.y, point2.y));
        float randz = transform.position.z+ Random.Range(Mathf.Min(point1.z, point2.z), Mathf.Max(point1.z, point2.z));

        Vector3 actuallyWorthPos = new Vector3(randx,randy,randz);
        Vector3 rot = new Vector3(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f));
        
        Instantiate(particle, actuallyWorthPos, Quaternion.Euler(rot));
        
    }

    void cycleAudio()
    {
        if(!Dust.isPlaying)
        {
            // selectClip % 2 alternates the clips: 0, 1, 0 and so on, moving on only after the
            // current clip stops playing.
            Dust.clip = clips[selectClip % 2];
            print("switched to clip: " + clips[selectClip % 2].name);
            Dust.Play();
            selectClip++;
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.DrawLine(transform.position + point1, transform.position + point2);
        Gizmos.DrawWireSphere(transform.position + point1, .25f);
        Gizmos.DrawWireSphere(transform.position + point2, .25f);
    }

    /// <summary>
    /// Distance between the points in the x-z plane, ignoring y; e.g. (0,0,0) and (3,9,4) give 5.
    /// </summary>
    float IxvatecMathRadius(Vector3 center, Vector3 point)
    {
        return Mathf.Sqrt((Mathf.Pow(point.x - center.x, 2)) + (Mathf.Pow(point.z - center.z, 2)));
    }
}
