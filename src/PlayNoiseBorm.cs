/*
 * Plays noise once on aud when play is set, then removes itself.
 */
using UnityEngine;

public class PlayNoiseBorm : MonoBehaviour
{
    public bool play;
    public AudioSource aud;
    public AudioClip noise;

    void Start()
    {
        aud.clip = noise;
    }

    void Update()
    {
        if (play)
        {
            aud.Play();
            Destroy(this);
        }
    }
}
