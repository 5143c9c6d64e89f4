/*
 * Moves the player each frame from axis input, from a decaying push in addForce and from a timed
 * jump force in jumpForce, all summed into the Rigidbody velocity. Other components steer it
 * through shared fields: Directions says which of +x, -x, +z and -z are open, canJump marks the
 * player grounded, and state switches movement. "diag" freezes the player, while "punching" and
 * "floating" leave velocity to the component that set them.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public string state;
    public bool stopped;
    public Rigidbody rgd;
    public float speed = 4;
    public float jump = 5;

    public float maxJumps;
    public float minJumps;
    public float jumpMultiplier;

    public bool canJump;
    bool isJumping;
    float jumpCounter;

    public string X_Axis = "Horizontal";
    public string Y_Axis = "Vertical";
    public List<string> Buttons;

    /// <summary>
    /// Index 0 to 3 allow movement toward +x, -x, +z and -z; false blocks that side.
    /// </summary>
    public List<bool> Directions;

    public bool jumpFrame;

    public float currentXSpeed;
    public float currentYSpeed;

    public Vector3 addForce;
    public float decaySpeed;
    public Vector3 jumpForce;

    public AudioSource aud;
    public AudioClip jumpClip;
    // Start is called before the first frame update
    void Start()
    {
        rgd = GetComponent<Rigidbody>();

        aud = gameObject.AddComponent<AudioSource>();
        aud.playOnAwake = false;
        aud.clip = jumpClip;
    }

    // Update is called once per frame
    void Update()
    {
        useState();
        Jumping();

        if(!stopped && state != "floating" && state != "diag")
        {
            rgd.isKinematic = false;
            Vector3 playerSpeed = InputToSpeed();

            if(jumpForce.y != 0) //stops you from gaining too much speed while jumping
            {
                // While a jump force is active, its y replaces the current vertical velocity
                // instead of adding to it.
                playerSpeed.y = 0;
            }
            
            // Push and jump force are filtered so neither drives the body into a blocked side;
            // addForce then decays for the next frame.
            rgd.velocity = playerSpeed + DoubleCheckVelocity(addForce) + DoubleCheckVelocity(jumpForce);

            addForce = DecayAddForce(addForce, decaySpeed);
        }
        else if(state == "diag")
        {
            rgd.velocity = new Vector3(0, 0, 0);
        }
    }

    Vector3 DoubleCheckVelocity(Vector3 check)
    {
        Vector3 returns = check;
        if ((returns.x > 0 && !Directions[0]) || (returns.x < 0 && !Directions[1]))
        {
            returns.x = 0;
        }

        if ((returns.z > 0 && !Directions[2]) || (returns.z < 0 && !Directions[3]))
        {
            returns.z = 0;
        }

        return returns;
    }

    void useState()
    {
        // "punching" sets stopped so Update skips its velocity write; "floating" is excluded there
        // directly.
        if(state == "diag")
        {
            stopped = true;
            addForce = new Vector3();
        } 
        else if (state == "punching")
        {
            stopped = true;
        }
        else if (state == "floating")
        {
            stopped = false;
        }
        else
        {
            stopped = false;
        }
    }

    void Jumping()
    {
        float glideThing = 0.3f;

        if (Input.GetButtonDown(Buttons[0]) && canJump && state != "diag")
        {
            jumpFrame = true;

            isJumping = true;
            jumpForce = new Vector3(0, jump, 0);
            //start
            aud.Play();
        }
        else
        {
            jumpFrame = false;
        }

        // Holding the button keeps the jump force for up to maxJumps seconds, and a release ends
        // the jump only after minJumps seconds. With minJumps 0.1 and maxJumps 0.4, jumps last
        // about 0.1 to 0.4 seconds.
        if (isJumping && jumpCounter < maxJumps && Input.GetButton(Buttons[0]))
        {
            jumpCounter += Time.deltaTime;
            jumpForce.y = jump;
            //keep going

        }
        else if(jumpCounter > maxJumps && isJumping)
        {
            isJumping = false;
            jumpCounter = 0;
            jumpForce = new Vector3();
            // Ending a jump swaps the jump force for a small upward push of 0.3, which addForce
            // then decays.
            addForce.y = glideThing;
            rgd.velocity = new Vector3(rgd.velocity.x, glideThing, rgd.velocity.z);
            //stop
        }
        else if(!Input.GetButton(Buttons[0]) && jumpCounter > minJumps && isJumping)
        {
            isJumping = false;
            jumpCounter = 0;
            jumpForce = new Vector3();
            addForce.y = glideThing;
            rgd.velocity = (new Vector3(rgd.velocity.x, glideThing, rgd.velocity.z));

            //stop
        } 
        else if(isJumping)
        {
            jumpCounter += Time.deltaTime;
        }
        
    }

    /// <summary>
    /// Each axis moves toward zero by deltaTime times decaySpeed, twice as fast on x or z while
    /// that axis has input, and snaps to zero within 0.1. Example: x 3, decaySpeed 2 and a 0.02 s
    /// frame give 2.96, or 2.92 with x input held.
    /// </summary>
    Vector3 DecayAddForce(Vector3 addForce, float decaySpeed)
    {

        float changeX = Time.deltaTime * decaySpeed;
        float changeZ = Time.deltaTime * decaySpeed;

        if(XInput() != 0)
        {
            changeX *= 2;
        }

        if(YInput() != 0)
        {
            changeZ *= 2;
        }

        if(Mathf.Abs(addForce.x) > 0.1f)
        {
            addForce.x -= (addForce.x / Mathf.Abs(addForce.x)) * changeX;
        }
        else
        {
            addForce.x = 0;
        }

        if (Mathf.Abs(addForce.y) > 0.1f)
        {
            addForce.y -= (addForce.y / Mathf.Abs(addForce.y)) * (Time.deltaTime * decaySpeed);
        }
        else
        {
            addForce.y = 0;
        }

        if (Mathf.Abs(addForce.z) > 0.1f)
        {
            addForce.z -= (addForce.z / Mathf.Abs(addForce.z)) * changeZ;
        }
        else
        {
            addForce.z = 0;
        }

        return addForce;
    }

    Vector3 InputToSpeed()
    {
        if (XInput() != 0)
        {
            currentXSpeed = XInput() * speed;
        }
        else
        {
            currentXSpeed = 0;
        }

        if (YInput() != 0)
        {
            currentYSpeed = YInput() * speed;
        }
        else
        {
            currentYSpeed = 0;
        }

        // Vertical velocity passes through unchanged, so gravity keeps acting.
        return new Vector3(currentXSpeed, rgd.velocity.y, currentYSpeed);
    }

    float YInput()
    {
        if (Directions[2] && Input.GetAxis(Y_Axis) > 0)
        {
            return Input.GetAxis(Y_Axis);
        }
        else if (Directions[3] && Input.GetAxis(Y_Axis) < 0)
        {
            return Input.GetAxis(Y_Axis);
        }
        else
        {
            return 0;
        }
    }

    float XInput()
    {
        // The raw axis value is returned only when that side is open; input toward a blocked side
        // reads as zero.
        if (Directions[0] && Input.GetAxis(X_Axis) > 0)
        {
            return Input.GetAxis(X_Axis);
        }
        else if (Directions[1] && Input.GetAxis(X_Axis) < 0)
        {
            return Input.GetAxis(X_Axis);
        }
        else
        {
            return 0;
        }
    }
}
