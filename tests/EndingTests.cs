/*
 * Checks the ending after Meli's last hit. LastHit switches timer and items on, removes the intro,
 * sets Meli's HP to 0, places the Player at z 36 and presses W with LeftShift for one frame. Both
 * tests then read the stopped Speedrun timer, the fade under the camera and the End Text. The
 * first follows the fade to the menu and the cleared options, and the second checks the blinking
 * and that an early Space is ignored.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class EndingTests
{
    static Speedrun LastHit()
    {
        Game.Load(1);
        // Set after Load, which clears them, so the return to the menu can be seen clearing them
        // again.
        GamePrefs.timer = true;
        GamePrefs.items = true;
        Game.Run(1);
        Object.Destroy(Game.Find("Meli Intro"));
        Game.Run(3);
        GameObject.FindWithTag("Meli").GetComponent<MeliHealth>().HP = 0;
        Game.Find("Player").transform.position = new Vector3(0, 1, 36);
        Game.Run(1, KeyCode.W, KeyCode.LeftShift);
        Game.Run(9);
        return Camera.main.GetComponent<Speedrun>();
    }

    [Fact]
    public void TheLastHitStopsTheTimerFadesInTheEndAndSpaceAfterThreeSecondsLoadsTheMenu()
    {
        Speedrun timer = LastHit();
        float time = timer.time;
        GameObject fade = Camera.main.transform.GetChild(0).gameObject;
        TextMeshProUGUI text = Game.Find("End Text").GetComponent<TextMeshProUGUI>();
        // The == operator is used, not Assert.Null, since a destroyed component compares equal to
        // null only through the engine's overloaded operator.
        Assert.True(GameObject.FindWithTag("Meli").GetComponent<MeliBanjo>() == null);
        Assert.True(time > 0 && !timer.counting);
        Assert.True(GamePrefs.end && AudioListener.pause && fade.activeSelf);
        Game.Run(48);
        // About halfway through, 48 frames in, the text is near alpha 0.5; by 98 frames it is full
        // and it stays full for 30 more.
        Assert.InRange(text.color.a, 0.45f, 0.55f);
        Assert.InRange(fade.GetComponent<SpriteRenderer>().color.a, 0.3f, 0.5f);
        Game.Run(50);
        Assert.Equal(1, text.color.a);
        for (int i = 0; i < 30; i++)
        {
            Game.Run(1);
            Assert.Equal(1, text.color.a);
        }
        // One frame of G drops the text below alpha 0.1, and the next 61 frames leave the stored
        // time unchanged.
        Game.Run(1, KeyCode.G);
        Assert.InRange(text.color.a, 0, 0.1f);
        Game.Run(61);
        Assert.Equal(time, timer.time);
        Game.Run(1, KeyCode.Space);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.False(GamePrefs.end || GamePrefs.items || GamePrefs.timer || AudioListener.pause);
    }

    [Fact]
    public void TheStoppedTimerBlinksTheFadeEndsOnColor2AndSpaceBeforeThreeSecondsIsIgnored()
    {
        Speedrun timer = LastHit();
        string blink = "";
        for (int i = 0; i < 60; i++)
        {
            Game.Run(1);
            // The label whose text is timer.display gives the timer's colour; a zero green channel
            // counts as red.
            blink += Engine.Labels.Find(l => l.text == timer.display).color.g > 0 ? "L" : "R";
        }
        // GUI calls 2 to 61 after the stop: the 30th turns it red, the 60th light red
        Assert.Equal(new string('L', 28) + new string('R', 30) + "LL", blink);
        Game.Run(70);
        ColorRig fade = Camera.main.transform.GetChild(0).GetComponent<ColorRig>();
        // After 130 frames the ColorRig has every channel at 1, has stopped animating and has
        // settled with color1 equal to color2, which the sprite shows.
        Assert.Equal(new[] { 1f, 1, 1, 1 }, new[] { fade.rcp, fade.gcp, fade.bcp, fade.acp });
        Assert.False(fade.animated);
        Assert.Equal(fade.color2, fade.color1);
        Assert.Equal((Color)fade.color2, fade.GetComponent<SpriteRenderer>().color);
        // Space comes on frame 176 after LastHit, earlier than frame 191 in the first test, so the
        // scene stays and end is still set.
        Game.Run(45);
        Game.Run(1, KeyCode.Space);
        Assert.Equal("The World", SceneManager.GetActiveScene().name);
        Assert.True(GamePrefs.end);
    }
}
