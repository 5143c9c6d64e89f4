/*
 * Picks talk sounds at random without repeating the last one, and returns the clip with this
 * object's volume.
 */
using System.Collections.Generic;
using UnityEngine;

public class NoiseData : MonoBehaviour
{
    public List<AudioClip> talkNoises;

    public struct noiseDat
    {
        public AudioClip clipNext;
        public float volume;
    }
    public float volume = 1;

    int selected;
    public noiseDat getNoise()
    {
        int a = selected;
        index(a);

        // With more than two entries, empty slots are skipped by picking again.
        while(talkNoises[selected] == null && talkNoises.Count > 2)
        {
            a = selected;
            index(a);
        }

        noiseDat dat = new noiseDat();
        dat.clipNext = talkNoises[selected];
        dat.volume = volume;
        return dat;
    }

    void index(int last)
    {
        // With one clip the index stays where it is; the list must not be empty.
        if (talkNoises.Count > 1)
        {
            while (selected == last)
            {
                selected = Random.Range(0, talkNoises.Count);
            }
        }
        else
        {
            selected = last;
        }

    }
}
