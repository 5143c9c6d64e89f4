/*
 * Runs the game from standard input. It registers the scenes and builds scene 0 at once. Each
 * later line gives a frame count and the names of held keys, and those frames run with exactly
 * those keys. One status line is printed after each accepted line, carrying the running frame
 * total, the active scene, the positions of three named objects when found, the player's state,
 * the visible non-empty texts with their alpha, and the last frame's GUI labels.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: registers the two scenes, loads the menu, then reads lines "frames [KeyCode ...]" and
/// runs that many frames with those keys held, printing a status line after each.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        int frame = 0;
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            List<KeyCode> keys = new List<KeyCode>();
            // A negative or non-numeric count rejects the whole line, while 0 is accepted and only
            // prints the status again.
            bool ok = int.TryParse(words[0], out int frames) && frames >= 0;
            for (int i = 1; ok && i < words.Length; i++)
            {
                // Enum.TryParse also accepts numeric strings, and "5" could pass IsDefined if 5 is
                // a KeyCode value, so a first character that is a digit rejects the word. A failed
                // key is still added, but ok turns false, which ends the loop and discards the
                // line.
                ok = Enum.TryParse(words[i], true, out KeyCode key) && Enum.IsDefined(key) && !char.IsDigit(words[i][0]);
                keys.Add(key);
            }
            if (!ok)
            {
                Console.WriteLine("expected: <frames> [KeyCode ...], keys: " + string.Join(" ", Enum.GetNames<KeyCode>()));
                continue;
            }
            for (int i = 0; i < frames; i++)
            {
                Engine.Frame(keys.ToArray());
                frame++;
            }
            Console.WriteLine(Status(frame));
        }
    }

    static string Status(int frame)
    {
        List<string> parts = new List<string> { "frame " + frame, SceneManager.GetActiveScene().name };
        foreach (string name in new[] { "Player", "Main Camera", "Meli" })
        {
            GameObject g = GameObject.Find(name);
            if (g != null)
            {
                parts.Add(name + " " + g.transform.position);
            }
        }
        GameObject player = GameObject.Find("Player");
        if (player != null)
        {
            // Assumes any object named Player carries a PlayerController.
            parts.Add("state " + player.GetComponent<PlayerController>().state);
        }
        foreach (TextMeshProUGUI text in Scenes.Texts)
        {
            if (text != null && text.gameObject.activeInHierarchy && text.text != "")
            {
                parts.Add("text \"" + text.text + "\" alpha " + text.color.a.ToString("0.00", CultureInfo.InvariantCulture));
            }
        }
        foreach (Label label in Engine.Labels)
        {
            parts.Add("label \"" + label.text + "\" " + label.color);
        }
        return string.Join(" | ", parts);
    }
}
