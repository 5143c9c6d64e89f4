/*
 * Keeps the end text hidden until GamePrefs.end is set, then fades it in over 1.6 seconds; the G
 * key starts a one-second fade.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class RenderEndStuff : MonoBehaviour
{
    public TextMeshProUGUI text;

    void Start()
    {
        text.color = new Color(0, 0, 0, 0);
    }

    void Update()
    {
        // Alpha is 0 to 1 here: a fade starts each frame until the text is full, and then it stays.
        if (GamePrefs.end == true && text.color.a < 1)
        {
            StartCoroutine(FadeTextToFullAlpha(1.6f, text));
        }

        if(Input.GetKeyDown(KeyCode.G))
        {
            StartCoroutine(FadeTextToFullAlpha(1, text));
        }
    }

    /// <summary>
    /// Restarts alpha at 0 and adds deltaTime / t each frame; with t 1.6 at 60 fps that is about
    /// 0.0104 a frame, or about 96 frames. The last step writes an alpha of 255, which ends the
    /// loop.
    /// </summary>
    public IEnumerator FadeTextToFullAlpha(float t, TextMeshProUGUI i)
    {
        i.color = new Color(i.color.r, i.color.g, i.color.b, 0);
        while (i.color.a < 1.0f)
        {
            if(i.color.a + (Time.deltaTime / t) < 1.0f)
            {
                i.color = new Color(i.color.r, i.color.g, i.color.b, i.color.a + (Time.deltaTime / t));
            }
            else
            {
                i.color = new Color(i.color.r, i.color.g, i.color.b, 255);
            }
            yield return null;
        }
    }
}
