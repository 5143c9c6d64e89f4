/*
 * Drives the menu scene with A, D and Return. MenuHandler.pos 0 is Start, 1 is Items and 2 is
 * Timer, as the sprite names show. The options chosen decide the Glider, BASS_KNUCKLE and timer
 * label in The World.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    static string Sprite(string button)
    {
        return Game.Find(button).GetComponent<SpriteRenderer>().sprite.name;
    }

    [Fact]
    public void BothOptionsOnThenStartGiveGliderKnuckleAndACountingTimer()
    {
        Game.Load(0);
        // Each round is D, a released frame, then Return: Items goes on at 1, Timer at 2, and
        // Start is chosen at 0.
        for (int i = 0; i < 3; i++)
        {
            Game.Run(1, KeyCode.D);
            Game.Run(1);
            Game.Run(1, KeyCode.Return);
        }
        Assert.Equal("The World", SceneManager.GetActiveScene().name);
        Game.Run(1);
        GameObject player = Game.Find("Player");
        Assert.True(player.GetComponent<Glider>().glidingEnabled);
        Assert.True(player.GetComponent<BASS_KNUCKLE>().has);
        Game.Run(60);
        Assert.Contains(Engine.Labels, l => l.text == "00:00:01");
        // 60 + 3840 = 3900 frames, 65 s, which reads 00:01:05.
        Game.Run(3840);
        Assert.Contains(Engine.Labels, l => l.text == "00:01:05");
    }

    [Fact]
    public void SelectionWrapsStepsOncePerPushAndATogglePressedTwiceIsOff()
    {
        Game.Load(0);
        // From 0, A wraps back to 2, the Timer.
        Game.Run(1, KeyCode.A);
        Assert.Equal(2, MenuHandler.pos);
        Assert.Equal("Timer Selected", Sprite("Timer"));
        Assert.Equal("Start Off", Sprite("Start"));
        // Held for five frames, D steps only once, from 2 round to 0; the empty frame after it
        // releases the key.
        Game.Run(5, KeyCode.D);
        Assert.Equal(0, MenuHandler.pos);
        Game.Run(1);
        Game.Run(1, KeyCode.D);
        Game.Run(1, KeyCode.Return);
        Assert.True(GamePrefs.items);
        Assert.Equal("Items On", Sprite("Items"));
        // A second Return on Items turns it off and leaves the Selected sprite.
        Game.Run(1);
        Game.Run(1, KeyCode.Return);
        Assert.False(GamePrefs.items);
        Assert.Equal("Items Selected", Sprite("Items"));
        // A goes back to Start, and 61 frames later neither the glider nor a timer label is there.
        Game.Run(1, KeyCode.A);
        Game.Run(1, KeyCode.Return);
        Game.Run(61);
        Assert.False(Game.Find("Player").GetComponent<Glider>().glidingEnabled);
        Assert.DoesNotContain(Engine.Labels, l => l.text.StartsWith("00:"));
    }
}
