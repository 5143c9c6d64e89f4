using UnityEngine;

using TMPro;

public class GloweyShitScript : MonoBehaviour
{
    public float colorMin = 400;
    Light l;
    SpriteRenderer spr;
    public Color32 nColor;
    // Start is called before the first frame update
    void Start()
    {
        spr = GetComponent<SpriteRenderer>();
        // Random.Range with int bounds excludes 255, so each channel is 0 to 254.
        nColor = new Color32((byte)Random.Range(0, 255), (byte)Random.Range(0, 255), (byte)Random.Range(0, 255), 255 );

        // Colors are redrawn until at least one channel reaches min. Capping min at 254 keeps the
        // loop able to end; with the default colorMin of 400, a channel must land exactly on 254.
        float min = Mathf.Min(colorMin, 254f);
        while (nColor.r < min && nColor.g < min && nColor.b < min)
        {
            nColor = new Color32((byte)Random.Range(0, 255), (byte)Random.Range(0, 255), (byte)Random.Range(0, 255), 255);
        }
    }

    // Update is called once per frame
    void Update()
    {
        spr.color = nColor;
    }
}
