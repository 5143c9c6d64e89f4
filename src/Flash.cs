/*
 * Shows w for flashTime seconds. flash() always works on the Flash on the main camera, activating
 * its w and starting its timer; that component's Update counts down and hides w when the time runs
 * out.
 */
using UnityEngine;

public class Flash : MonoBehaviour
{
    public bool canGo;
    public bool go;
    public float flashTime;

    public float timer;
    public bool temp;

    public GameObject w;

    void Update()
    {
        // Setting go starts a flash only while canGo, a running timer or temp is set.
        if(canGo || timer > 0 || temp)
        {
            if (go)
            {
                go = false;
                flash();
                temp = true;
            }
            if (w != null)
            {
                if (timer > 0)
                {
                    timer -= Time.deltaTime;
                    temp = true;
                }
                else if (timer <= 0)
                {
                    w.SetActive(false);
                    temp = false;
                }
            }
        }
    }

    public void flash()
    {
        Flash f = Camera.main.GetComponent<Flash>();
        f.w.SetActive(true);
        f.timer = f.flashTime;
    }
}
