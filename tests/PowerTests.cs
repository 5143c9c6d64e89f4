/*
 * Checks of the player's two powers, the glider and the BASS_KNUCKLE dash. JumpAndSpaceInTheAir
 * jumps, presses Space again in mid-air and returns how far the player drops over the next 36
 * frames, a drop the glider test compares with and without the glider. ItemsFromTheMenu reaches
 * the level through the menu in scene 0, the route after which the knuckle dashes.
 */
using UnityEngine;
using Xunit;

public class PowerTests
{
    static GameObject Player => Game.Find("Player");

    static float JumpAndSpaceInTheAir()
    {
        Game.Run(1);
        // Holding Space for 20 frames makes the jump; releasing it for one frame and pressing
        // again gives a fresh press while airborne.
        Game.Run(20, KeyCode.Space);
        Game.Run(1);
        Game.Run(1, KeyCode.Space);
        float y = Player.transform.position.y;
        Game.Run(36);
        return y - Player.transform.position.y;
    }

    static void ItemsFromTheMenu()
    {
        Game.Load(0);
        Game.Run(1, KeyCode.D);
        Game.Run(1, KeyCode.Return);
        Game.Run(1, KeyCode.A);
        Game.Run(1, KeyCode.Return);
        Game.Run(2);
    }

    [Fact]
    public void ThePickupLetsSpaceOpenTheGliderInTheAirForASlowerFallUntilLanding()
    {
        Game.Load(1);
        Glider glider = Player.GetComponent<Glider>();
        float fall = JumpAndSpaceInTheAir();
        Assert.False(glider.gliding);

        // Walking for 120 frames collects the pickup, which turns gliding on and removes the
        // pickup.
        Game.Run(120, KeyCode.W);
        Assert.True(glider.glidingEnabled);
        Assert.True(Game.Find("Glider Pickup") == null);
        float glide = JumpAndSpaceInTheAir();
        Assert.True(glider.gliding);
        Assert.True(Game.Find("Wings").GetComponent<SpriteRenderer>().enabled);
        // The glide must still descend, but by less than half of the plain drop.
        Assert.True(glide > 0 && glide < fall / 2);

        // Landing allows jumping again and closes the glider, and with glideMod at 0.5 the player
        // still drops.
        Game.Run(120);
        Assert.True(Player.GetComponent<PlayerController>().canJump);
        Assert.False(glider.gliding);
        glider.glideMod = 0.5f;
        Assert.True(JumpAndSpaceInTheAir() > 0);
    }

    [Fact]
    public void TheKnuckleDashesAlongTheLastInputThenFloatsWhileHeldInTheAir()
    {
        ItemsFromTheMenu();
        PlayerController pl = Player.GetComponent<PlayerController>();
        // The dash follows the last direction pressed, W, so once punching ends x stays 0.5 while
        // z has moved to between 4.5 and 5.5.
        Game.Run(1, KeyCode.W);
        Game.Run(1, KeyCode.LeftShift);
        Game.Run(10);
        Assert.Equal("punching", pl.state);
        Assert.Equal("punching", Player.GetComponent<Animator>().GetCurrentAnimatorClipInfo(0)[0].clip.name);
        Game.Run(30);
        Assert.Equal("none", pl.state);
        Assert.True(pl.canJump);
        Assert.Equal(0.5f, Player.transform.position.x);
        Assert.InRange(Player.transform.position.z, 4.5f, 5.5f);

        // the cooldown of a second
        Game.Run(60);
        // After S and a jump, holding LeftShift in the air switches to floating and keeps the
        // player rising.
        Game.Run(1, KeyCode.S);
        Game.Run(10, KeyCode.Space);
        Game.Run(40, KeyCode.LeftShift);
        float y = Player.transform.position.y;
        Game.Run(10, KeyCode.LeftShift);
        Assert.Equal("floating", pl.state);
        Assert.True(Player.transform.position.y > y);
    }

    [Fact]
    public void ACloudPushesAndTheKnuckleNeedsOwningNoDialogueAndStopsAtABlockedSide()
    {
        Game.Load(1);
        GameObject dust = Game.Find("Meli").GetComponent<MeliBanjo>().basicDat.dustPrimitive;
        // Loaded straight into level 1, the player has not yet been given the knuckle and starts
        // in the air at y 5.
        Player.transform.position = new Vector3(0.5f, 5, 0);
        Game.Run(1);
        BASS_KNUCKLE knuckle = Player.GetComponent<BASS_KNUCKLE>();
        PlayerController pl = Player.GetComponent<PlayerController>();
        Assert.False(knuckle.hitGround);
        // A cloud spawned on the player pushes it about 34 in z, counts as ground for the knuckle
        // and switches its own collider off.
        GameObject cloud = Object.Instantiate(dust, Player.transform.position, Quaternion.identity);
        Game.Run(1);
        Assert.InRange(pl.addForce.z, 34, 35);
        Assert.True(knuckle.hitGround);
        Assert.False(cloud.GetComponent<Collider>().enabled);
        Game.Run(1, KeyCode.LeftShift);
        Assert.False(knuckle.activated);

        ItemsFromTheMenu();
        // From z 1.5, D and W together make the dash diagonal along the wall.
        Player.transform.position = new Vector3(0.5f, 1, 1.5f);
        Game.Run(1, KeyCode.D, KeyCode.W);
        Game.Run(1, KeyCode.LeftShift);
        Game.Run(40);
        // the wall ends at z 5 with 1 of the dash left: the x part stays zeroed past it
        Assert.Equal(2, Player.transform.position.x, 2);
        Assert.InRange(Player.transform.position.z, 6, 7);

        // Once the dialogue holds the player, LeftShift does not start a dash.
        Game.Run(150, KeyCode.W);
        Assert.Equal("diag", Player.GetComponent<PlayerController>().state);
        Game.Run(1, KeyCode.LeftShift);
        Assert.False(Player.GetComponent<BASS_KNUCKLE>().activated);
    }
}
