using UnityEngine;

public class Glider : MonoBehaviour
{
    public float updraft; // upwards speed of glide
    public float glideResist; // lower is faster initial down
    public float glideMod; // float's way of spreading it's general works for now

    public bool gliding;
    public bool glidingEnabled;
    AudioSource sound;

    public GameObject glider; // the glider object cuz you aint got the texture idiot
    public SpriteRenderer gliderRend;
    PlayerController pl;
    Animator anim;
    BASS_KNUCKLE bk;
    void Start()
    {
        pl = GetComponent<PlayerController>();
        anim = GetComponent<Animator>();
        bk = GetComponent<BASS_KNUCKLE>();

        // Picks the AudioSource whose clip is named "Glider"; a source with no clip would throw
        // here.
        foreach (AudioSource source in GetComponents<AudioSource>())
        {
            if(source.clip.name == "Glider")
            {
                sound = source;
            }
        }

        gliderRend = glider.GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if(gliding)
        {
            gliderRend.enabled = true;
        } 
        else
        {
            gliderRend.enabled = false;
        }

        // Touching ground always ends a glide, before this frame's Space press is read.
        if(pl.canJump)
        {
            gliding = false;
        }

        if(!gliding && Input.GetKeyDown(KeyCode.Space) && !pl.canJump && glidingEnabled && !bk.activated)
        {
            gliding = true;

            playOpen();
        }
        else if(gliding && Input.GetKeyDown(KeyCode.Space) && !pl.canJump && glidingEnabled || bk.activated)
        {
            gliding = false;
        }

        if(!pl.canJump && gliding)
        {
            // Moves the vertical speed toward updraft a step each frame instead of setting it
            // outright.
            Vector3 velocity = pl.rgd.velocity;
            velocity.y = smoothTo(velocity.y, updraft, glideResist, glideMod);
            pl.rgd.velocity = velocity;
        }

        anim.SetBool("gliding", gliding);
    }

    /// <summary>
    /// Steps current toward next by dist/speed plus distanceMod, going down or up.
    /// Example: current -5, next -1, speed 4, mod 0.5 gives -5 + 1 + 0.5 = -3.5. With next at zero
    /// nothing changes; the step can pass the target.
    /// </summary>
    float smoothTo(float current, float next, float speed, float distanceMod)
    {
        if(next != 0)
        {
            float dist = Mathf.Abs(next - current);

            if(current > next)
            {
                current -= ((dist / speed) + distanceMod);
            }
            else if(current < next)
            {
                current += ((dist / speed) + distanceMod);
            }
        }


        return current;
    }

    void playOpen()
    {
        // Exceptions here, such as when no "Glider" clip was found, are swallowed so gliding still
        // starts without sound.
        try
        {
            sound.Play();

        }
        catch
        {

        }
    }
}
