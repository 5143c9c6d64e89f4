/*
 * Fragments this object into piece-sized copies once go is set; Fragment then destroys it.
 */
using UnityEngine;

public class GizmoDestruct : MonoBehaviour
{
    public bool go = false;
    public GameObject piece;
    public Vector3 size;

    void Update()
    {
        if (go)
        {
            DestructionScript.Fragment(gameObject, piece, size);
        }
    }
}
