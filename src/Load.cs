/*
 * Applies the stored GamePrefs when the scene starts.
 */
using UnityEngine;

public class Load : MonoBehaviour
{
    void Start()
    {
        GamePrefs.loadPrefs();
    }

    void Update()
    {
        
    }
}
