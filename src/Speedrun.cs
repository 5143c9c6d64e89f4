/*
 * Counts elapsed play time while counting is true and shows it as hours, minutes and seconds in a
 * red GUI label. Once counting stops, the label blinks between red and pale red.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Speedrun : MonoBehaviour
{
    public bool counting;
    public string display;

    public float time;

    public float posX;
    public float posY;

    public float sizeX;
    public float sizeY;

    public Font myFont;

    public bool lightRed;
    public int timerTime;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(timer());
        counting = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(counting)
        {
            time += Time.deltaTime;

            float t = time;
            // Example: 3725 seconds shows as 01:02:05.
            display = string.Format("{0:00}:{1:00}:{2:00}", (int)(t / 3600), (int)((t / 60) % 60), (int)(t % 60));
        }
    }

    IEnumerator timer()
    {
        yield return new WaitForSeconds(2);
    }

    IEnumerator timer2()
    {
        yield return new WaitForSeconds(0.5f);
    }

    void OnGUI()
    {
        GUIStyle ft = new GUIStyle();
        ft.font = myFont;

        // The font size is taken from the label width sizeX.
        ft.fontSize = (int)sizeX;

        if (counting)
        {
            ft.normal.textColor = new Color32(255, 0, 0, 255);
        }
        else
        {
            // timerTime counts OnGUI calls, and every 30th call flips lightRed. The check below
            // then picks the colour: full red when lightRed is true, pale red otherwise.
            timerTime++;

            if (timerTime == 30)
            {
                timerTime = 0;

                if (!lightRed)
                {
                    ft.normal.textColor = new Color32(255, 176, 176, 255);
                    lightRed = true;
                }
                else
                {
                    ft.normal.textColor = new Color32(255, 0, 0, 255);
                    lightRed = false;
                }
            }

            if (!lightRed)
            {
                ft.normal.textColor = new Color32(255, 176, 176, 255);
            }
            else
            {
                ft.normal.textColor = new Color32(255, 0, 0, 255);
            }

        }

        GUI.Label(new Rect(posX, posY, sizeX, sizeY), display, ft);
    }
}
