using UnityEngine;

public class Animations : MonoBehaviour
{
    Animator anim;
    Rigidbody rgd;
    PlayerController pl;

    public float speedSmoothing;
    // basically the max speed
    public float animMulti; // make this a higher number to have the animation not last for so long

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        rgd = GetComponent<Rigidbody>();
        pl = GetComponent<PlayerController>();
    }

    // Update is called once per frame
    void Update()
    {
        anim.SetFloat("PlayerSpeed", Speed());

        anim.SetFloat("AnimationSpeed", AnimationSpeed());

        anim.SetBool("inAir", inAir());

        anim.SetBool("jumpFrame", pl.jumpFrame);
    }

    float Speed()
    {
        // Running speed is the larger horizontal axis, not the vector length, so diagonals are no
        // faster.
        if (Mathf.Abs(rgd.velocity.x) > Mathf.Abs(rgd.velocity.z)) //returns whichever is faster
        {
            return Mathf.Abs(rgd.velocity.x);
        }
        else
        {
            return Mathf.Abs(rgd.velocity.z);
        }
    }

    float AnimationSpeed()
    {
        // Above 0.8 the clip speed scales with movement; below that it holds at speedSmoothing so
        // idle and slow steps keep a steady rate.
        if(Speed() > 0.8)
        {
            return (Speed() * animMulti);
        }
        else
        {
            return speedSmoothing;
        }
    }

    bool inAir()
    {
        if(!pl.canJump)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    float YSpeed()
    {
        return Mathf.Abs(rgd.velocity.y);
    }
}
