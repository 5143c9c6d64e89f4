using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the example's scenes afresh, with the game's options cleared, and runs frames.</summary>
public static class Game
{
    public static void Load(int scene)
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        Engine.Frame();
        GamePrefs.items = false;
        GamePrefs.timer = false;
        GamePrefs.end = false;
        MenuHandler.pos = 0;
        AudioListener.pause = false;
        SceneManager.LoadScene(scene);
    }

    public static void Run(int frames, params KeyCode[] keys)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame(keys);
        }
    }

    public static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }
}
