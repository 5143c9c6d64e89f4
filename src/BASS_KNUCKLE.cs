/*
 * Runs a punch-then-float ability. A key press starts a dash in the last held direction, and the
 * dash slows as its timer drains; holding the key after the dash lifts the player slowly with
 * sideways drift until float time runs out, the key is released or the player lands. Update tries
 * activation first, then updateStuff runs state checks, timers, animation and movement in a fixed
 * order. The ability drives PlayerController through its state string and sets the player's
 * Rigidbody velocity directly, and ending it starts the coolDown timer.
 */
using UnityEngine;

public class BASS_KNUCKLE : MonoBehaviour
{
    public float coolDown = 1f;
    PlayerController pl;
    Animator anim;
    [HideInInspector]
    public bool hitMeli;
    [Header("Stats")]
    public float pSpeed = 1f;
    public float fSpeed = 0.5f;
    public float floatingSpeed = 0.3f;
    public float punchDur = 0.5f;
    public float floatDur = 2f;
    public bool has;
    public bool activated;
    public bool can;
    public bool hitGround;

    [Header("Cooldown Stuff")]
    public float timer;

    [Header("Key To Press")]
    [Header("if blank will default to E")]
    string key;


    [Header("Timer for punching")]
    public float punchTimer;
    [Header("Timer for floating")]
    public float floatTimer;

    [Header("state bools")]
    public bool punching;
    public bool floating;

    [Header("Last Axis Input")]
    public Vector3 lastInput;

    [Header("Animation Set Bools")]
    public bool setPunch;
    public bool setFloat;


    // Start is called before the first frame update
    void Start()
    {
        pl = GetComponent<PlayerController>();
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        tryActivate();

        updateStuff();
    }

    void tryActivate()
    {
        if (ableTo())
        {
            if (checkKeyDown())
            {
                activate();
            }
        }
    }

    bool ableTo()
    {
        // Activation needs the ability owned, the cooldown finished, the can flag set, ground
        // touched since the last use, and the controller not in "diag".
        if (has && timer <= 0 && can && !activated && hitGround && pl.state != "diag")
        {
            return true;
        }

        return false;
    }

    void activate()
    {
        // Clears the player's pending push before the dash takes over movement.
        pl.addForce = new Vector3();

        activated = true;
        // Resetting both flags lets updateAnim start the punch, and later the float, once for this
        // activation.
        setPunch = false;
        setFloat = false;
        startTimers();
    }

    void startTimers()
    {
        punchTimer = punchDur;
        floatTimer = floatDur;
    }

    void updateStuff()
    {
        // Order matters here: punching and floating are settled before the timers drain, and
        // checkStop runs last so a move that has just ended is closed in the same frame.
        recordLastInputs();

        checkPunching();
        checkFloating();
        checkGrounded();
        checkCan();
        updateTimers();
        updateAnim();
        updatePos();
        checkStop();
    }

    void updateTimers()
    {
        // Only one timer drains per frame: the punch timer first, the float timer only while
        // floating, and the cooldown only while inactive.
        if (activated)
        {
            if (punching)
            {
                punchTimer -= Time.deltaTime;
            }
            else
            {
                if (floating)
                {
                    floatTimer -= Time.deltaTime;

                }
            }

        }
        else if (timer > 0)
        {
            timer -= Time.deltaTime;
        }

    }

    void checkGrounded()
    {
        // hitGround latches on the first grounded frame; while active, leaving the ground clears
        // it, and touching ground after the punch ends the ability, which cuts a float short.
        if (!hitGround)
        {
            if (pl.canJump)
            {
                hitGround = true;
            }
        }
        else
        {
            if (activated)
            {
                if (!pl.canJump)
                {
                    hitGround = false;
                }
                else
                {
                    if (!punching)
                    {
                        stop();
                    }
                }
            }
        }
    }

    void stop()
    {
        activated = false;
        timer = coolDown;
        if (pl.state != "diag")
        {
            pl.state = "none";
        }
    }

    /// <summary>
    /// Ends everything at once without starting the cooldown, marks both animations as played so
    /// updateAnim starts neither, and passes the push to PlayerController through addForce.
    /// </summary>
    public void forceStop(Vector3 push)
    {
        activated = false;
        punching = false;
        floating = false;
        setFloat = true;
        setPunch = true;
        pl.state = "none";
        punchTimer = 0;
        floatTimer = 0;
        pl.addForce = push;
    }

    void checkCan()
    {
        // can turns true only when the ability is idle, cooled down, grounded and owned, and is
        // cleared while it is active.
        if (!can && !activated)
        {
            if (timer <= 0 && hitGround && has)
            {
                can = true;
            }
        }
        else if (activated)
        {
            can = false;
        }
    }

    void checkFloating()
    {
        // The last branch can set floating during the punch, but the timer, movement and animation
        // code all give punching priority.
        if (checkKey() && activated && !punching && floatTimer > 0)
        {
            floating = true;
        }
        else if (floatTimer <= 0)
        {
            floating = false;
        }
        else
        {
            if (floatTimer > 0 && checkKey() && activated)
            {
                floating = true;
            }
            else if (!checkKey())
            {
                floating = false;
            }
        }

    }

    void checkPunching()
    {
        if (punchTimer > 0 && activated)
        {
            punching = true;

        }
        else
        {
            if (punchTimer <= 0 || !activated || hitMeli)
            {
                punching = false;
                punchTimer = 0;
            }
        }

    }

    /// <summary>
    /// If looking up key by name throws, the catch falls back to Left Shift; checkKey follows the
    /// same rule for a held key.
    /// </summary>
    bool checkKeyDown()
    {
        try
        {
            if (Input.GetKeyDown(key))
            {
                return true;
            }

            return false;
        }
        catch
        {
            if (Input.GetKeyDown(KeyCode.LeftShift))
            {
                return true;
            }

            return false;
        }
    }

    bool checkKey()
    {
        try
        {
            if (Input.GetKey(key))
            {
                return true;
            }

            return false;
        }
        catch
        {
            if (Input.GetKey(KeyCode.LeftShift))
            {
                return true;
            }

            return false;
        }
    }

    void checkStop()
    {
        // Ends the ability once the punch is over and the key is not held to float, or once
        // floating has stopped.
        if (activated && !punching && !floating && punchTimer <= 0)
        {
            stop();
        }
    }

    void updatePos()
    {
        if (punching && activated && pl.state != "diag")
        {
            pl.state = "punching";
            punchMove();
        }
        else if (activated && floating)
        {
            pl.state = "floating";
            floatMove();
        }
    }

    void recordLastInputs()
    {
        // Only nonzero input is stored, so the dash keeps its last direction after the stick is
        // released; positive input on both axes records (1, 0, 1).
        if (MoveX() != 0 || MoveZ() != 0)
        {
            lastInput.x = MoveX();
            lastInput.z = MoveZ();
        }
    }

    float MoveX()
    {
        // Input toward a side that Directions marks blocked counts as zero.
        if (pl.Directions[0] && Input.GetAxis(pl.X_Axis) > 0)
        {
            return 1;
        }
        else if (pl.Directions[1] && Input.GetAxis(pl.X_Axis) < 0)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }

    float MoveZ()
    {
        if (pl.Directions[2] && Input.GetAxis(pl.Y_Axis) > 0)
        {
            return 1;
        }
        else if (pl.Directions[3] && Input.GetAxis(pl.Y_Axis) < 0)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }


    void updateAnim()
    {
        if (activated)
        {
            anim.SetBool("usingKnuckle", true);
            // setPunch plays the punch clip once per activation; Floating is set once, after the
            // punch has started and then ended.
            if (punching && !setPunch)
            {
                anim.Play("punching");
                setPunch = true;
            }
            else if (!punching && setPunch && !setFloat && floating)
            {

                anim.SetBool("Floating", true);
                setFloat = true;
            }

        }
        else
        {
            anim.SetBool("usingKnuckle", false);
            anim.SetBool("Floating", false);

        }


    }

    Vector3 checkDirections(Vector3 i)
    {
        // Directions index 0 and 1 guard +x and -x, and index 2 and 3 guard +z and -z.
        if (!pl.Directions[1] && i.x < 0)
        {
            i.x = 0;
        }
        else if (!pl.Directions[0] && i.x > 0)
        {
            i.x = 0;
        }

        if (!pl.Directions[2] && i.z > 0)
        {
            i.z = 0;
        }
        else if (!pl.Directions[3] && i.z < 0)
        {
            i.z = 0;
        }

        return i;
    }

    void punchMove()
    {
        if (activated)
        {
            lastInput = checkDirections(lastInput);
            // Speed scales with the punch time left, so the dash slows linearly; with pSpeed 1 and
            // punchDur 0.5, direction (1, 0, 0) starts at 0.5 on x and is 0.25 halfway through.
            pl.rgd.velocity = lastInput * pSpeed * punchTimer;

        }

    }

    void floatMove()
    {
        if (activated)
        {
            lastInput = checkDirections(lastInput);
            // Rises at the constant floatingSpeed; with the defaults and direction (1, 0, -1) the
            // velocity is (0.5, 0.3, -0.5).
            pl.rgd.velocity = new Vector3(lastInput.x * fSpeed, floatingSpeed, lastInput.z * fSpeed);
        }
    }
}
