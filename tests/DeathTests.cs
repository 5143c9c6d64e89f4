/*
 * Checks death and respawn in scene 1. FallOffTheRightEdge holds D until Death.ded turns true,
 * then confirms the body sprite is out of view. Each test then checks where and when the Player
 * comes back. The first walks onto the Checkpoint before falling and expects a respawn there,
 * while the second keeps the Player off it and expects the start position.
 */
using UnityEngine;
using Xunit;

public class DeathTests
{
    static GameObject Player => Game.Find("Player");

    static Death FallOffTheRightEdge()
    {
        Death death = Player.GetComponent<Death>();
        SpriteRenderer body = Game.Find("Body").GetComponent<SpriteRenderer>();
        // The counter only guards the loop: a Player who never dies fails the assert at 200 frames
        // instead of hanging the test.
        for (int i = 0; !death.ded; i++)
        {
            Assert.True(i < 200);
            Game.Run(1, KeyCode.D);
        }
        // the sprite leaves the view about when the Player's centre passes y 0
        Assert.False(body.isVisible);
        Assert.True(Player.transform.position.y < 0.5f);
        return death;
    }

    [Fact]
    public void AFallOffTheEdgeKillsOnceTheBodyIsOutOfViewAndRespawnsAtTheCheckpointAfter3Seconds()
    {
        Game.Load(1);
        GameObject checkpoint = Game.Find("Checkpoint");
        // Ninety frames of W carry the Player onto the Checkpoint, and its first child's Light and
        // second child's material then show that it is set.
        Game.Run(90, KeyCode.W);
        Assert.True(checkpoint.transform.GetChild(0).GetComponent<Light>().enabled);
        Assert.Equal("On", checkpoint.transform.GetChild(1).GetComponent<Renderer>().material.name);

        Death death = FallOffTheRightEdge();
        int frames = 0;
        // Counts the frames Death.ded stays true, stopping at 200 if it never clears.
        for (; death.ded && frames < 200; frames++)
        {
            Game.Run(1);
        }
        // 3 s at 60 frames a second, give or take the float sum
        Assert.InRange(frames, 178, 180);
        Assert.Equal("(0.50, 1.00, 6.00)", Player.transform.position.ToString());
        Assert.Equal(Vector3.zero, Player.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void OnlyThePlayerSetsTheCheckpointWithoutItTheStartIsTheRespawnAndTheShadowSeesThroughATrigger()
    {
        Game.Load(1);
        // The Crate is put at z 5, the depth where the Player is later dropped over the
        // Checkpoint's trigger, so a body that is not the Player touches it.
        Game.Find("Crate").transform.position = new Vector3(0, 0.5f, 5);
        System.IO.TextWriter console = System.Console.Out;
        System.IO.StringWriter log = new System.IO.StringWriter();
        // Output is captured over five frames and restored before the asserts, so a CheckPoint
        // message caused by the Crate would show in the log.
        System.Console.SetOut(log);
        Game.Run(5);
        System.Console.SetOut(console);
        Assert.DoesNotContain("CheckPoint", log.ToString());
        GameObject checkpoint = Game.Find("Checkpoint");
        Assert.False(checkpoint.transform.GetChild(0).GetComponent<Light>().enabled);
        Assert.Equal("Off", checkpoint.transform.GetChild(1).GetComponent<Renderer>().material.name);

        FallOffTheRightEdge();
        // 185 frames outlast the roughly 180-frame respawn wait measured in the first test.
        Game.Run(185);
        Assert.Equal("(0.50, 1.00, 0.00)", Player.transform.position.ToString());

        // over the Checkpoint's trigger, whose top is at y 2, onto the Ground at y 0
        Player.transform.position = new Vector3(0.5f, 5, 5);
        // Two frames let the Player drop and Shadow cast down; a shadow at 0.01, just above the
        // Ground, shows the cast passed through the trigger.
        Game.Run(2);
        Shadow shadow = Player.GetComponent<Shadow>();
        Assert.True(shadow.drawShadow);
        Assert.Equal(0.01f, shadow.shadow.transform.position.y, 3);
        Assert.InRange(Camera.main.GetComponent<CameraScript>().bottom, 0, 0.01f);
    }
}
