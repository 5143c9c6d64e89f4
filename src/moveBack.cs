using UnityEngine;

public class moveBack : MonoBehaviour
{
    public Vector3 push;
    Rigidbody rgd;
    // Start is called before the first frame update
    void Start()
    {
        rgd = GetComponent<Rigidbody>();
        // A single push when spawned, then the component removes itself.
        rgd.AddForce(push, ForceMode.Impulse);
        Destroy(this);
    }
}
