/*
 * Makes a rendered object rise at moveSpeed with random sideways jitter of up to moveRand per
 * axis, while its material fades out.
 */
using UnityEngine;

public class MoveUp : MonoBehaviour
{
    public float moveSpeed = 1f;
    public float fadeTime = 1f;
    float fadeTimer = 0;
    public float moveRand;

    Color color;
    Renderer rend;
    // Start is called before the first frame update
    void Start()
    {
        rend = GetComponent<Renderer>();
        color = rend.material.color;
    }

    // Update is called once per frame
    void Update()
    {
       
        fadeTimer += Time.deltaTime;
        // Alpha falls linearly from 1 to 0 over fadeTime; e.g. with fadeTime 1, alpha is 0.75
        // after 0.25 s, and the object is destroyed once alpha reaches 0.
        color.a = (fadeTime - fadeTimer) / fadeTime;
        
        rend.material.color = color;

        if(rend.material.color.a <= 0)
        {
            Destroy(this.gameObject);
        }

        transform.position += new Vector3(Time.deltaTime * Random.Range(-moveRand, moveRand), Time.deltaTime * moveSpeed, Time.deltaTime * Random.Range(-moveRand, moveRand));
    }

    
}
