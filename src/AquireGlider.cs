using UnityEngine;

/// <summary>
/// Pickup that unlocks gliding on the tagged Player and then removes itself.
/// </summary>
public class AquireGlider : MonoBehaviour
{
    Glider glider;
    // Start is called before the first frame update
    void Start()
    {
        glider = GameObject.FindWithTag("Player").GetComponent<Glider>(); 
    }

    void OnTriggerEnter(Collider h)
    {
        // Any collider entering the trigger counts, not only the player.
        glider.glidingEnabled = true;
        Destroy(gameObject);
    }
}
