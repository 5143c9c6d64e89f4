using UnityEngine;

public class RespawnAfterTime : MonoBehaviour
{
    public float respawnTime;
    public float timer;
    Vector3 start;
    // Start is called before the first frame update
    void Start()
    {
        // The start position is recorded before the first disable; a respawn puts the object back
        // there.
        start = transform.position;
        this.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if (timer >= respawnTime)
        {
            GetComponent<Collider>().enabled = true;
            transform.position = start;
            timer = 0;
            GetComponent<LifeTime>().enabled = true;
            enabled = false;
        }
    }
}
