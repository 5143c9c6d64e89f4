using UnityEngine;

public class AnimationDirection : MonoBehaviour
{
    public GameObject Rig;
    public Rigidbody rgd;
    // Start is called before the first frame update
    void Start()
    {
        rgd = GetComponent<Rigidbody>();
        // Assumes the rig is the second child of the player.
        Rig = transform.GetChild(1).gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        checkDir();
    }

    void checkDir()
    {
        // Only the press frame flips the rig; holding the key or other inputs leave it facing as
        // it is.
        if (Input.GetKeyDown(KeyCode.A))
        {
            Rig.transform.localEulerAngles = new Vector3(0, 180, 0);
        }
        else if (Input.GetKeyDown(KeyCode.D))
        {
            Rig.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
    }
}
