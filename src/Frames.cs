/*
 * Caps the game at 60 frames per second, turning off vsync so the target applies, and sets it
 * again if it changes.
 */
using UnityEngine;

public class Frames : MonoBehaviour
{
    void Start()
    {
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
    }

    void Update()
    {
        if(Application.targetFrameRate != 60)
        {
            Application.targetFrameRate = 60;
        }
    }
}
