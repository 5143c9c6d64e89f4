/*
 * Sorts this sprite by its z distance from the main camera.
 */
using UnityEngine;

public class Sort : MonoBehaviour
{
    public bool useComplex = true;
    
    float distanceToBack = 10;
    public float addZ;

    GameObject player;
    public float floatBefore;

    void Start()
    {
        player = GameObject.Find("Player");
    }

    // Update is called once per frame
    void Update()
    {
        float absDP;
        // The square root of the square is the absolute z gap.
        absDP = Mathf.Sqrt(Mathf.Pow((Camera.main.transform.position.z - transform.position.z),2));

        // At a gap of exactly 10 the layer is left as it was.
        if(absDP < distanceToBack)
        {
            GetComponent<SpriteRenderer>().sortingLayerName = "Rigs";
        }
        if (absDP > distanceToBack)
        {
            GetComponent<SpriteRenderer>().sortingLayerName = "back";
        }
        if (useComplex)
        {
            // Nearer sprites get higher orders and draw on top; a gap of 4 with addZ 0.5 gives
            // -4500.
            GetComponent<SpriteRenderer>().sortingOrder = Mathf.RoundToInt((absDP + addZ) * -1000);
        }
        else
        {
            floatBefore = ((absDP * -100) + (addZ * 100));

            GetComponent<SpriteRenderer>().sortingOrder = (int)floatBefore;
        }
    }
}
