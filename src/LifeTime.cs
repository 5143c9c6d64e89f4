using UnityEngine;

/// <summary>
/// Disables the collider after life seconds and passes control to RespawnAfterTime. The two
/// components take turns.
/// </summary>
public class LifeTime : MonoBehaviour
{
    public float life = 1f;
    public float timer;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if(timer >= life)
        {
            GetComponent<Collider>().enabled = false;
            timer = 0;
            GetComponent<RespawnAfterTime>().enabled = true;
            enabled = false;
        }
    }
}
