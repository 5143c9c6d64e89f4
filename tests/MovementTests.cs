/*
 * Exercises the Player and its following camera in one scene: each test starts with Game.Load(1)
 * and a one-frame Game.Run, then alternates frame runs (with keys held) and assertions. Later
 * checks depend on the state the earlier runs left, so their order inside a test matters.
 */
using UnityEngine;
using Xunit;

public class MovementTests
{
    [Fact]
    public void WalkingMovesStopsAtTheWallButNotAtTheRamp()
    {
        Game.Load(1);
        Game.Run(1);
        Transform player = Game.Find("Player").transform;
        PlayerController pl = player.GetComponent<PlayerController>();
        Game.Run(60, KeyCode.W);
        Assert.InRange(player.position.z, 3.8f, 4.1f);
        Game.Run(30, KeyCode.D);
        // Directions[0] belongs to the right side and is expected false once its trigger touches
        // the Wall.
        Assert.False(pl.Directions[0]);
        // the right side trigger reaches the Wall at x 2.5 before the body does
        float x = player.position.x;
        Assert.InRange(x, 1.9f, 2f);
        // A push toward the Wall must not move the body either, so x has to stay exactly where the
        // trigger stopped it.
        pl.addForce = new Vector3(5, 0, 0);
        Game.Run(5, KeyCode.D);
        Assert.Equal(x, player.position.x);
        Game.Run(60, KeyCode.A);
        // the left side trigger overlaps the ramp; the body rests against its side at x -1.5
        Assert.True(pl.Directions[1]);
        Assert.InRange(player.position.x, -1.01f, -0.99f);
    }

    [Fact]
    public void HeldJumpRisesHigherThanAShortOneAndSpaceInTheAirDoesNotJump()
    {
        Game.Load(1);
        Game.Run(1);
        GameObject player = Game.Find("Player");
        PlayerController pl = player.GetComponent<PlayerController>();
        // Samples the highest y over 80 one-frame runs, holding Space only for the first held
        // frames; each call continues from where the previous one left the Player.
        float Peak(int held)
        {
            float top = 0;
            for (int i = 0; i < 80; i++)
            {
                Game.Run(1, i < held ? new[] { KeyCode.Space } : new KeyCode[0]);
                top = System.Math.Max(top, player.transform.position.y);
            }
            return top;
        }
        float low = Peak(1);
        // canJump being true here shows the short hop landed within its 80 frames, so the second
        // Peak starts from the ground.
        Assert.True(pl.canJump);
        float high = Peak(30);
        Assert.InRange(low, 1.5f, 2.5f);
        // held past maxJumps (0.4 s at jump 8): about 3 units up from y 1
        Assert.InRange(high, 3.8f, 4.5f);
        Game.Run(1, KeyCode.Space);
        Assert.True(pl.jumpFrame);
        Assert.True(pl.aud.isPlaying);
        // After 12 frames the Player is airborne, so the next Space press must not set jumpFrame,
        // and y keeps falling.
        Game.Run(12);
        float y = player.transform.position.y;
        Game.Run(1, KeyCode.Space);
        Assert.False(pl.jumpFrame);
        Assert.True(player.GetComponent<Animator>().GetBool("inAir"));
        Game.Run(5, KeyCode.Space);
        Assert.True(player.transform.position.y < y);
    }

    [Fact]
    public void CameraFollowsThePlayerAndEasesItsZoom()
    {
        Game.Load(1);
        Transform player = Game.Find("Player").transform;
        Transform cam = Camera.main.transform;
        CameraScript follow = cam.GetComponent<CameraScript>();
        Game.Run(1);
        Game.Run(20, KeyCode.W, KeyCode.D, KeyCode.Space);
        Assert.True(player.position.y > 3);
        // The check compares Vector3.ToString output, which rounds to two decimals, so the offset
        // must match to that precision.
        Assert.Equal("(0.00, 6.66, -5.00)", (cam.position - player.position).ToString());
        follow.smoothZoom = 3;
        Game.Run(50);
        Assert.InRange(follow.zoom, 3.9f, 4.1f);
        Game.Run(50);
        Assert.InRange(follow.zoom, 2.95f, 3.05f);
        // zoom 3 moves the camera 0.44 down and 3 forward of its offsets
        Vector3 d = cam.position - player.position;
        Assert.InRange(d.y, 6.94f, 6.97f);
        Assert.InRange(d.z, -7.05f, -6.95f);
        // with the field defaults the eased height steps from the camera's own toward the Player
        follow.smoothSpeed = 5;
        follow.distanceMod = 3;
        float y = cam.position.y;
        Game.Run(1);
        Assert.True(follow.track.y < y);
    }

    [Fact]
    public void PushesDecayTwiceAsFastWhenSteeredAndTheRigFacesTheLastPressedSide()
    {
        Game.Load(1);
        Game.Run(1);
        GameObject player = Game.Find("Player");
        PlayerController pl = player.GetComponent<PlayerController>();
        pl.addForce = new Vector3(-2, 0, 2);
        Game.Run(1, KeyCode.W);
        // decaySpeed 20: one frame takes 1/3 off, 2/3 on the steered z axis
        Assert.Equal("(-1.67, 0.00, 1.33)", pl.addForce.ToString());
        // Ten idle frames are expected to bring the push exactly to zero, not just close to it.
        Game.Run(10);
        Assert.True(pl.addForce == Vector3.zero);
        // Child 1 is the rig: holding A turns it to yaw 180, and holding A and D together turns it
        // back to 0.
        Transform rig = player.transform.GetChild(1);
        Game.Run(1, KeyCode.A);
        Assert.Equal("(0.00, 180.00, 0.00)", rig.localEulerAngles.ToString());
        Game.Run(2, KeyCode.A, KeyCode.D);
        Assert.Equal("(0.00, 0.00, 0.00)", rig.localEulerAngles.ToString());
    }
}
