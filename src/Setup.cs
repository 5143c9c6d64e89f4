using UnityEngine;

/// <summary>
/// Hides the boss at start and shows the live version once the banjo object turns active.
/// </summary>
public class Setup : MonoBehaviour
{
    public GameObject banjo;
    public GameObject MelisBanjo;
    public Vector3 start = new Vector3(5.676f, 1.379f, -1.6784670f);

    MeliBanjo mb;

    // Start is called before the first frame update
    void Start()
    {
        transform.localPosition = start;

        mb = GetComponent<MeliBanjo>();
        // Disabling the object in Start also halts this Update until endIt turns it back on.
        mb.enabled = false;
        gameObject.SetActive(false);
        enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (banjo.activeSelf)
        {
            banjo.SetActive(false);
            MelisBanjo.SetActive(true);
            mb.enabled = true;
        }
    }
}
