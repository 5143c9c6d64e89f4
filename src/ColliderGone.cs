/*
 * Removes this object's collider one second after it starts.
 */
using UnityEngine;

public class ColliderGone : MonoBehaviour
{
    Collider c;
    float timer = 1;
    void Start()
    {
        c = GetComponent<Collider>();
    }

    void Update()
    {
        timer -= Time.deltaTime;
        if(timer <= 0)
        {
            Destroy(c);
        }
    }
}
