using UnityEngine;

public class endIt : MonoBehaviour
{
    public GameObject diag;
    Animator anim;

    public GameObject player;
    BASS_KNUCKLE bk;
    public GameObject Meli;
    Animator meliAnim;

    Setup mb;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        bk = player.GetComponent<BASS_KNUCKLE>();
        mb = Meli.GetComponent<Setup>();
    }

    // Update is called once per frame
    void Update()
    {
        // The dialogue object being destroyed triggers the fight; this then repeats every frame
        // afterward.
        if (diag == null)
        {
            Meli.SetActive(true);
            Destroy(anim);
            bk.has = true;
            mb.enabled = true;
        }
    }
}
