/*
 * Destroys this object after the named clip has played on layer 0 for one full clip length;
 * switching to another clip resets the count.
 */
using UnityEngine;

public class DestroyOnAnim : MonoBehaviour
{
    Animator anim;
    [Header("name of animation to destroy after")]
    public string nameAnim;
    private float timer;
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    void Update()
    {
        // Expects at least one clip playing on layer 0.
        AnimatorClipInfo[] clips = anim.GetCurrentAnimatorClipInfo(0); 

        if (clips[0].clip.name == nameAnim)
        {
            timer += Time.deltaTime;
            if (timer >= clips[0].clip.length)
            {
                Destroy(gameObject);
                return;
            }
        }
        else
        {
            timer = 0;
        }
    }

}
