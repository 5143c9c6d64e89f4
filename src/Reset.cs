/*
 * Once the game has ended and three seconds have passed, Space clears every GamePrefs flag,
 * unpauses audio and reloads scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Reset : MonoBehaviour
{
    float timer;
    void Start()
    {
        
    }

    void Update()
    {
        if (GamePrefs.end == true)
        {
            timer += Time.deltaTime;
        }

        if (timer >= 3 && Input.GetKeyDown(KeyCode.Space))
        {
            GamePrefs.end = false;
            GamePrefs.items = false;
            GamePrefs.timer = false;
            AudioListener.pause = false;
            SceneManager.LoadScene(0);
        }
    }
}
