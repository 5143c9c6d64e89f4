/*
 * Recolors every SpriteRenderer on this object and its descendants. color1 is the resting color
 * and can be edited as a Color32 or, with setColorWithNum, as r, g, b and a. nextColor starts a
 * blend toward a new color, ManualAnimation advances it per channel over transition seconds, and
 * the blend ends with color1 set to the target. colorManager only repaints when the shown color
 * changes.
 */
using UnityEngine;

public class ColorRig : MonoBehaviour
{
    public bool animated;

    [Header("Controls")]
    public bool gizmoColors;
    public bool setColorWithNum;

    [Header("Start Color")]
    public Color32 color1;
    Color32 currentColor;
    public int r, g, b, a;

    [Header("Current Color")]
    public Color32 smoothedColor;
    public float rc;
    public float gc;
    public float bc;
    public float ac;
    public float rcp;
    public float gcp;
    public float bcp;
    public float acp;

    [Header("Future Color")]
    public float transition;
    public bool setColor2WithNum2;
    public Color32 color2;
    public int r2, g2, b2, a2;
    // Start is called before the first frame update
    void Start()
    {
        // These editor switches are cleared on play, so the numeric fields only mirror color1 and
        // color2 unless they are turned on again.
        setColorWithNum = false;
        setColor2WithNum2 = false;
        gizmoColors = false;
    }

    // Update is called once per frame
    void Update()
    {
        useVarToColor();
        useVarToColor2();
        ManualAnimation();
        colorManager();
    }

    void colorManager()
    {
        // Only a changed color triggers the recursive repaint, so a steady color costs no tree
        // walk.
        if(!color1.Equals(currentColor) && animated == false)
        {
            setAllToColor(gameObject, color1);
            currentColor = color1;
        }

        if(!smoothedColor.Equals(currentColor) && animated == true)
        {
            setAllToColor(gameObject, smoothedColor);
            currentColor = smoothedColor;
        }
    }

    void useVarToColor()
    {
        if(setColorWithNum)
        {
            color1 = new Color32((byte)r, (byte)g, (byte)b, (byte)a);
        }
        else
        {
            r = color1.r;
            g = color1.g;
            b = color1.b;
            a = color1.a;
        }
    }
    void useVarToColor2()
    {
        if (setColor2WithNum2)
        {
            color2 = new Color32((byte)r2, (byte)g2, (byte)b2, (byte)a2);
        }
        else
        {
            r2 = color2.r;
            g2 = color2.g;
            b2 = color2.b;
            a2 = color2.a;
        }
    }

    /// <summary>
    /// Walks all descendants depth first; objects without a SpriteRenderer fall into the empty
    /// catch and are skipped.
    /// </summary>
    void setAllToColor(GameObject obj, Color32 col)
    {
        try
        {
            obj.GetComponent<SpriteRenderer>().color = col;
        }
        catch
        {
        }

        for (int i = 0; i < obj.transform.childCount; i++)
        {
            GameObject child = obj.transform.GetChild(i).gameObject;
            try
            {
                child.GetComponent<SpriteRenderer>().color = col;
            }
            catch
            {
            }

            if (child.transform.childCount != 0)
            {
                setAllToColor(child, col);
            }
        }
    }

    void OnDrawGizmos()
    {
        if (gizmoColors)
        {
            // Lets the colors preview in the editor when gizmoColors is on.
            Update();
        }
    }

    public void nextColor(Color32 next)
    {
        if(animated)
        {
            // Mid-blend, the current blended color becomes the new start, so the next blend
            // continues from where it is.
            color1 = smoothedColor;
            color2 = next;
        }
        else
        {
            color2 = next;
            animated = true;
        }
        rcp = 0;
        gcp = 0;
        bcp = 0;
        acp = 0;
    }

    void ManualAnimation()
    {
        if(animated)
        {
            // r, g, b and a still hold the start color here because useVarToColor copies them from
            // color1 earlier in Update.
            rcp = smooth(r, r2, transition, rcp);
            gcp = smooth(g, g2, transition, gcp);
            bcp = smooth(b, b2, transition, bcp);
            acp = smooth(a, a2, transition, acp);

            smoothedColor = new Color32(smooth(r, r2, rcp), smooth(g, g2, gcp), smooth(b, b2, bcp), smooth(a, a2, acp));
            if(rcp == 1 && gcp == 1 && bcp == 1 && acp == 1)
            {
                setColorWithNum = false;
                color1 = color2;
                animated = false;
            }
        }
    }

    /// <summary>
    /// Advances a channel's progress by deltaTime / time each frame; going from 0 to 255 over 2
    /// seconds at 60 fps adds about 0.0083 a frame. A channel that does not change has dif 0, so it
    /// reaches 1 at once.
    /// </summary>
    float smooth(int init, int final, float time, float percent)
    {
        int dif = final - init;
        float aT = Time.deltaTime * Mathf.Clamp(dif, -1, 1) * (1/time);
        
        if((aT > 0 && init + dif*percent < final) || (aT < 0 && init + dif * percent > final))
        {
            percent = Mathf.Min(percent + Mathf.Abs(aT), 1);
        }
        else
        {
            // Snaps to 1 when the channel reaches or passes its goal; with the cap above, progress
            // never goes past 1.
            percent = 1;
        }
        return percent;
    }

    byte smooth(int init, int final, float percent)
    {
        int dif = final - init;

        // Mixes the channel by progress and truncates; 0 to 255 at 0.5 gives 127.
        return (byte)(init + dif * percent);
    }
}
