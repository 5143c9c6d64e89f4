/*
 * Destroys this whole object once destroy is set.
 */
using UnityEngine;

public class SimpleDestroy : MonoBehaviour
{
    public bool destroy;
    void Update()
    {
        if(destroy)
        {
            Destroy(this.gameObject);
        }
    }
}
