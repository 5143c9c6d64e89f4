/*
 * Checks single scripts of scene 1. Each test sets a field or a position, runs a frame or a few,
 * then reads colours, tiling, sorting values, active flags, destroyed objects or playing audio.
 * Each test starts from Game.Load, and frames count at 60 a second, so 30 frames is half a second.
 */
using UnityEngine;
using Xunit;

public class PropTests
{
    [Fact]
    public void GlowWrappingAndFrameRateAreSetAtStart()
    {
        Game.Load(1);
        // vSyncCount is set after Load but before the first frame, so reading 0 afterwards shows
        // the scene's start code wrote it.
        QualitySettings.vSyncCount = 1;
        Game.Run(1);
        GloweyShitScript glow = Game.Find("Glider Pickup").GetComponent<GloweyShitScript>();
        Color32 c = glow.nColor;
        // Only bounds are checked on the glow colour: its strongest channel is at least 200 of
        // 255, alpha is full, and the sprite shows the same colour.
        Assert.True(System.Math.Max(c.r, System.Math.Max(c.g, c.b)) >= 200);
        Assert.Equal(255, c.a);
        Assert.Equal((Color)c, glow.GetComponent<SpriteRenderer>().color);
        Vector2 tiling = Game.Find("Ground").GetComponent<Renderer>().material.mainTextureScale;
        Assert.Equal(9, tiling.x);
        Assert.Equal(40.25f, tiling.y);
        Assert.Equal(0, QualitySettings.vSyncCount);
        // Changed after start, the frame rate is back at 60 one frame later, so it is set during
        // play and not only at start.
        Application.targetFrameRate = 30;
        Game.Run(1);
        Assert.Equal(60, Application.targetFrameRate);
    }

    [Fact]
    public void DustMarkerShowsOnlyOverTheDustSpace()
    {
        Game.Load(1);
        GameObject marker = Game.Find("Dust Marker");
        Game.Run(1);
        Assert.True(marker.GetComponent<Renderer>().enabled);
        // The marker shows at x 3, z 12 but hides at z 13 and at x 30, so the dust space covers
        // only the first point.
        marker.transform.position = new Vector3(3, 1, 13);
        Game.Run(1);
        Assert.False(marker.GetComponent<Renderer>().enabled);
        marker.transform.position = new Vector3(3, 1, 12);
        Game.Run(1);
        Assert.True(marker.GetComponent<Renderer>().enabled);
        marker.transform.position = new Vector3(30, 1, 12);
        Game.Run(1);
        Assert.False(marker.GetComponent<Renderer>().enabled);
    }

    [Fact]
    public void TreeSortsByCameraGapAndBySidesOfThePlayer()
    {
        Game.Load(1);
        GameObject tree = Game.Find("Tree");
        SpriteRenderer sprite = tree.GetComponent<SpriteRenderer>();
        Transform cam = Game.Find("Main Camera").transform;
        Game.Run(1);
        Assert.Equal("back", sprite.sortingLayerName);
        // At start the tree sorts on the back layer by its depth gap to the camera, |camera z -
        // 14|, times -1000.
        Assert.Equal(Mathf.RoundToInt(Mathf.Abs(cam.position.z - 14) * -1000), sprite.sortingOrder);
        Assert.Equal(1, sprite.sortingLayerID);
        // A gap of 2.5 at x -3 and y 1.5 moves it to the Rigs layer, id 5, with order 2.5 × -1000
        // = -2500.
        tree.transform.position = new Vector3(-3, 1.5f, cam.position.z + 2.5f);
        Game.Run(1);
        Assert.Equal("Rigs", sprite.sortingLayerName);
        Assert.Equal(-2500, sprite.sortingOrder);
        Assert.Equal(5, sprite.sortingLayerID);
        // With useComplex off and y 0, the same 2.5 gap gives -250 and layer id 1 again.
        tree.GetComponent<Sort>().useComplex = false;
        tree.transform.position = new Vector3(-3, 0, cam.position.z + 2.5f);
        Game.Run(1);
        Assert.Equal(-250, sprite.sortingOrder);
        Assert.Equal(1, sprite.sortingLayerID);
    }

    [Fact]
    public void FlashShowsTheOverlayForFlashTime()
    {
        Game.Load(1);
        Flash flash = Game.Find("Main Camera").GetComponent<Flash>();
        Game.Run(1);
        // A first frame runs before go is set; the overlay is still on after 11 frames and off by
        // the 14th.
        flash.go = true;
        Game.Run(11);
        Assert.True(flash.w.activeSelf);
        Game.Run(3);
        Assert.False(flash.w.activeSelf);
    }

    [Fact]
    public void PropsGoAfterTheirFramesClipFlagOrSecond()
    {
        Game.Load(1);
        GameObject pop = Game.Find("Pop");
        GameObject crate = Game.Find("Crate");
        GameObject marker = Game.Find("Marker");
        // The DialoguePiece of the Guide's speech bubble carries a FrameDelete, whose count is cut
        // to 3: alive after 2 frames, destroyed on the 3rd.
        GameObject tile = Object.Instantiate(Game.Find("Guide").GetComponent<SpeechBubbleRenderer>().DialoguePiece);
        tile.GetComponent<FrameDelete>().frames = 3;
        Game.Run(2);
        Assert.True(tile != null);
        Game.Run(1);
        Assert.True(tile == null);
        // Counting from Load, Pop survives 29 frames and goes on the 30th, its 0.5 s clip.
        Game.Run(26);
        Assert.True(pop != null);
        // the pop clip is 0.5 s
        Game.Run(1);
        Assert.True(pop == null);
        // The Crate loses its Collider on the 61st frame, about a second, while the Crate object
        // and the Marker both stay.
        Game.Run(30);
        Assert.True(crate.GetComponent<Collider>() != null);
        Game.Run(1);
        Assert.True(crate.GetComponent<Collider>() == null);
        Assert.True(crate != null && marker != null);
        // The Marker goes in the frame after its destroy flag is set.
        marker.GetComponent<SimpleDestroy>().destroy = true;
        Game.Run(1);
        Assert.True(marker == null);
    }

    [Fact]
    public void LampSetsItsBoolOnceAndBellRingsOnce()
    {
        Game.Load(1);
        GameObject lamp = Game.Find("Lamp");
        GameObject bell = Game.Find("Bell");
        Animator anim = lamp.GetComponent<Animator>();
        anim.SetBool("on", true);
        Game.Run(2);
        Assert.True(anim.GetBool("on"));
        Assert.False(bell.GetComponent<AudioSource>().isPlaying);
        // The new value is set only after two frames; the next frame applies it and SetAnimValue
        // removes itself, just as PlayNoiseBorm does after starting the Bell clip.
        lamp.GetComponent<SetAnimValue>().newBoolValue = false;
        bell.GetComponent<PlayNoiseBorm>().play = true;
        Game.Run(1);
        Assert.False(anim.GetBool("on"));
        Assert.True(lamp.GetComponent<SetAnimValue>() == null);
        Assert.True(bell.GetComponent<AudioSource>().isPlaying);
        Assert.Equal("Bell", bell.GetComponent<AudioSource>().clip.name);
        Assert.True(bell.GetComponent<PlayNoiseBorm>() == null);
    }

    [Fact]
    public void CratePushedOnceCloudMovesOnItsAxesParticleRisesAndFades()
    {
        Game.Load(1);
        GameObject crate = Game.Find("Crate");
        GameObject cloud = Game.Find("Meli").GetComponent<MeliBanjo>().basicDat.dustPrimitive;
        GameObject particle = Object.Instantiate(cloud.GetComponent<dust>().particle, new Vector3(0, 5, 100), Quaternion.identity);
        GameObject moving = Object.Instantiate(cloud, new Vector3(100, 1, 60), Quaternion.Euler(new Vector3(0, 90, 0)));
        // Fifteen frames is a quarter second. The crate is pushed at -1 along z and its moveBack
        // is gone. The cloud, yawed 90° so its own z lies along world x, moved 2.5 along -x, 10
        // units a second. The particle rose 0.25 and is at half alpha.
        Game.Run(15);
        Assert.Equal(-1, crate.GetComponent<Rigidbody>().velocity.z);
        Assert.True(crate.GetComponent<moveBack>() == null);
        Assert.Equal("(97.50, 1.00, 60.00)", moving.transform.position.ToString());
        Assert.Equal(5.25f, particle.transform.position.y, 3);
        Assert.InRange(particle.transform.position.x, -0.125f, 0.125f);
        Assert.Equal(0.5f, particle.GetComponent<Renderer>().material.color.a, 3);
        Game.Run(15);
        // After 30 frames the particle's fade has run out and it is destroyed.
        Assert.True(particle == null);
    }

    [Fact]
    public void BreakableFallsIntoFragmentsOfItsSizeWhenGoIsSet()
    {
        Game.Load(1);
        GameObject block = Game.Find("Breakable");
        Game.Run(1);
        Assert.True(block != null);
        // Breakable stays until go is set, and one frame later Fragment clones of scale 1 with the
        // Rock material replace it.
        block.GetComponent<GizmoDestruct>().go = true;
        Game.Run(1);
        Assert.True(block == null);
        GameObject piece = Game.Find("Fragment(Clone)");
        Assert.Equal(new Vector3(1, 1, 1), piece.transform.localScale);
        Assert.Equal("Rock", piece.GetComponent<Renderer>().material.name);
    }
}
