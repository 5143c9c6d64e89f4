using UnityEngine;

public class PlayerBasedSort : MonoBehaviour
{
    SpriteRenderer spr;
    GameObject player;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        spr = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // Layer 1 when below the player or behind on z, otherwise layer 5. The values are
        // sortingLayerIDs, not indices.
        if(transform.position.y < player.transform.position.y||
            transform.position.z > player.transform.position.z)
        {
            spr.sortingLayerID = 1;
        }
        else
        {
            spr.sortingLayerID = 5;
        }
    }
}
