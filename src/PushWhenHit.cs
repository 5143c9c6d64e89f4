/*
 * Pushes a player once when it enters this trigger. The entering object needs a Rigidbody and a
 * PlayerController. It gets force, or forceGlide while its Glider reports gliding, written into
 * addForce. Its BASS_KNUCKLE hitGround flag is set.
 */
using UnityEngine;

public class PushWhenHit : MonoBehaviour
{
    public Vector3 force = new Vector3(0,2,35);
    public Vector3 forceGlide = new Vector3(0, 2, 35);
    public float maxY = 3;
    // Start is called before the first frame update
    void Start()
    {
        
    }


    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.GetComponent<Rigidbody>() != null)
        {
            GameObject player = col.gameObject;
            if(player.GetComponent<PlayerController>() != null)
            {
                Vector3 actualForce;
                actualForce = force;
                if (player.GetComponent<Glider>().gliding)
                {
                    actualForce = forceGlide;
                }
                player.GetComponent<PlayerController>().addForce = actualForce;
                player.GetComponent<BASS_KNUCKLE>().hitGround = true;
                // Disabling this trigger's collider makes the push happen only once.
                GetComponent<Collider>().enabled = false;

            }
            

        }
    }
}
