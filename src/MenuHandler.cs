/*
 * Keeps the selected menu slot in a static pos shared across the scene, moves it with wrap-around,
 * and marks and activates the button whose ButtonScript type matches it.
 */
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public static class MenuHandler
{
    public static int pos;


    public static void Click()
    {
        List<GameObject> buttons = new List<GameObject>(GameObject.FindGameObjectsWithTag("Button"));

        foreach(GameObject i in buttons)
        {
            // This local pos holds the button's type and is compared with the static selection.
            // Type 0 starts the game; types 1 and 2 flip the clicked flag and copy it into
            // GamePrefs.items or GamePrefs.timer.
            int pos = i.GetComponent<ButtonScript>().type;
            if(pos == MenuHandler.pos)
            {
                if (pos == 0)
                {
                    StartGame();
                }
                else if (pos == 1)
                {
                    i.GetComponent<ButtonScript>().clicked = !i.GetComponent<ButtonScript>().clicked;
                    GamePrefs.items = i.GetComponent<ButtonScript>().clicked;
                }
                else if (pos == 2)
                {
                    i.GetComponent<ButtonScript>().clicked = !i.GetComponent<ButtonScript>().clicked;
                    GamePrefs.timer = i.GetComponent<ButtonScript>().clicked;
                }
            }
        }
    }

    public static void LeftMove()
    {
        MenuHandler.pos -= 1;
        PosStuff();
        Refresh();
    }

    public static void RightMove()
    {
        MenuHandler.pos += 1;
        PosStuff();
        Refresh();
    }

    static void PosStuff()
    {
        // Wraps the selection over slots 0 to 2: moving right from 2 gives 0, and moving left from
        // 0 gives 2.
        if(MenuHandler.pos > 2)
        {
            MenuHandler.pos = 0;
        }
        else if(MenuHandler.pos < 0)
        {
            MenuHandler.pos = 2;
        }
    }

    public static void Refresh()
    {
        List<GameObject> buttons = new List<GameObject>(GameObject.FindGameObjectsWithTag("Button"));

        foreach(GameObject i in buttons)
        {
            if(i.GetComponent<ButtonScript>().type == MenuHandler.pos)
            {
                i.GetComponent<ButtonScript>().hover = true;
            }
            else
            {
                i.GetComponent<ButtonScript>().hover = false;
            }
        }
    }


    public static void StartGame()
    {
        // Unpauses audio before loading the scene named "The World".
        AudioListener.pause = false;
        SceneManager.LoadScene("The World");
    }
}
