/*
 * Checks of Meli's boss fight in level 1. Fight loads the level, destroys the intro object so its
 * dialogue never plays, and returns Meli's MeliBanjo script. Blocks lists the MeliBlock platforms
 * from left to right, and Dash places the player at z 36 and starts a knuckle dash. The tests then
 * step frames and read Meli's data d, her health, the platforms' RenderMeliCube renderers and
 * their dust clouds.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class FightTests
{
    static MeliBanjo Fight()
    {
        Game.Load(1);
        Game.Run(1);
        // Destroying the intro ends it unplayed, which activates Meli and gives the player the
        // knuckle; the three frames let her scripts start.
        Object.Destroy(Game.Find("Meli Intro"));
        Game.Run(3);
        return GameObject.FindWithTag("Meli").GetComponent<MeliBanjo>();
    }

    static GameObject[] Blocks()
    {
        return GameObject.FindGameObjectsWithTag("MeliBlock").OrderBy(b => b.transform.position.x).ToArray();
    }

    static void Dash(GameObject player)
    {
        player.transform.position = new Vector3(0, 1, 36);
        // W and LeftShift pressed together for one frame start the dash, and nine more frames
        // carry it into Meli.
        Game.Run(1, KeyCode.W, KeyCode.LeftShift);
        Game.Run(9);
    }

    [Fact]
    public void MeliBuildsThreePlatformsReleasesDustAndDashesWhenThePlayerComesNear()
    {
        MeliBanjo meli = Fight();
        Assert.Null(Game.Find("Banjo"));
        Assert.True(meli.enabled && Game.Find("Meli Banjo").activeSelf);
        // d must be a separate object from basicDat, the data the fight starts from.
        Assert.NotSame(meli.basicDat, meli.d);
        Game.Run(62);
        GameObject[] blocks = Blocks();
        Assert.Equal(3, blocks.Length);
        // The three platforms are spaced 15 apart in x, with the middle one at 32.5 in z, each at
        // one of three heights and scaled 8 by 2 by 13.
        Assert.Equal(new[] { -15f, 0, 15 }, blocks.Select(b => b.transform.position.x));
        Assert.Equal("(0.00, -1.00, 32.50)", blocks[1].transform.position.ToString());
        Assert.All(blocks, b => Assert.Contains(Mathf.RoundToInt(b.transform.position.y), new[] { -4, -1, 2 }));
        Assert.All(blocks, b => Assert.Equal(new Vector3(8, 2, 13), b.transform.localScale));
        Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "Cube");
        Assert.All(blocks, b => Assert.Equal(1806, b.transform.childCount));
        Assert.All(blocks, b => Assert.Equal((Color)meli.d.basicColor, b.transform.GetChild(0).GetComponent<SpriteRenderer>().color));
        Game.Run(131);
        // 131 frames later, two of the three platforms have released a dust cloud with a life of
        // 1.3 and switched their sprites to selectedColor.
        RenderMeliCube[] dusty = blocks.Select(b => b.GetComponent<RenderMeliCube>()).Where(r => r.dust != null).ToArray();
        Assert.Equal(2, dusty.Length);
        Assert.All(dusty, r => Assert.Equal(1.3f, r.dust.GetComponent<LifeTime>().life, 4));
        Assert.All(dusty, r => Assert.Equal((Color)meli.d.selectedColor, r.transform.GetChild(0).GetComponent<SpriteRenderer>().color));
        Game.Run(60);
        Assert.True(meli.d.dust);
        Assert.Equal(40, meli.transform.position.z, 2);
        // With the player moved to z 33, Meli switches to run with the running clip within two
        // frames, then covers 23 in z over 69 frames.
        Game.Find("Player").transform.position = new Vector3(0, 1, 33);
        Game.Run(2);
        Assert.Equal("run", meli.d.state);
        Assert.Same(meli.running, meli.soundBeLike.clip);
        Game.Run(69);
        Assert.Equal(63, meli.transform.position.z, 2);
    }

    [Fact]
    public void AKnuckleDashStunsMeliTakesOneHpAndKnocksThePlayerBackOnlyOnce()
    {
        MeliBanjo meli = Fight();
        GameObject player = Game.Find("Player");
        Assert.True(player.GetComponent<BASS_KNUCKLE>().has);
        // The first dash hits: Meli goes to hurt, HP drops from 10 to 9, and the player is thrown
        // back at 15 and up at 2.
        Dash(player);
        Assert.Equal("hurt", meli.d.state);
        Assert.Equal(9, meli.GetComponent<MeliHealth>().HP);
        Assert.Equal(new Vector3(0, 2, -15), player.GetComponent<Rigidbody>().velocity);
        float timer = meli.d.timer;
        Game.Run(60);
        // A second dash 60 frames later costs no HP, gives the player no push and leaves Meli's
        // timer as it was.
        Dash(player);
        Assert.Equal(9, meli.GetComponent<MeliHealth>().HP);
        Assert.Equal(Vector3.zero, player.GetComponent<PlayerController>().addForce);
        Assert.Equal(timer, meli.d.timer);
    }

    [Fact]
    public void ThePlayersDeathResetsTheFightAndMeliBuildsAgainWithoutErrors()
    {
        MeliBanjo meli = Fight();
        Game.Run(62);
        meli.GetComponent<MeliHealth>().HP = 7;
        // Console output is captured so that any Error line logged while the fight resets and
        // rebuilds can be found; it is restored before the checks run.
        TextWriter console = System.Console.Out;
        StringWriter log = new StringWriter();
        System.Console.SetOut(log);
        // Dropping to y -5 kills the player in one frame, which clears the platforms, refills HP
        // to 10 and moves Meli to a fixed reset point.
        Game.Find("Player").transform.position = new Vector3(30, -5, 40);
        Game.Run(1);
        Assert.True(Game.Find("Player").GetComponent<Death>().ded);
        Assert.Empty(Blocks());
        Assert.Equal(10, meli.GetComponent<MeliHealth>().HP);
        Vector3 reset = meli.transform.position;
        Assert.Equal("(-0.05, 2.87, 78.52)", reset.ToString());
        Game.Run(250);
        System.Console.SetOut(console);
        Assert.DoesNotContain("Error", log.ToString());
        GameObject[] blocks = Blocks();
        Assert.Equal(3, blocks.Length);
        // The rebuilt platforms sit at Meli's z less 7.5, e.g. 78.52 gives 71.02, with the middle
        // one centred on her x.
        Assert.All(blocks, b => Assert.Equal(reset.z - 7.5f, b.transform.position.z, 3));
        Assert.Equal(reset.x, blocks[1].transform.position.x, 3);
    }

    [Fact]
    public void TwoPlatformsFlashAndEachCloudDiesAfterItsLifeAndRespawnsAtItsStart()
    {
        MeliBanjo meli = Fight();
        Game.Run(93);
        RenderMeliCube[] cubes = Blocks().Select(b => b.GetComponent<RenderMeliCube>()).ToArray();
        Assert.Equal(2, cubes.Count(c => c.flashing));
        Assert.Equal(2, cubes.Count(c => c.transform.GetChild(0).GetComponent<SpriteRenderer>().color.Equals((Color)meli.d.flashColor)));
        Game.Run(89);
        RenderMeliCube cube = cubes.First(c => c.dust != null);
        Collider cloud = cube.dust.GetComponent<Collider>();
        // The cloud starts 2 above its platform and 7.5 further along z; both loops stop at 200
        // frames, so a cloud that never changes fails the test instead of hanging it.
        Vector3 start = cube.transform.position + new Vector3(0, 2, 7.5f);
        int frames = 0;
        for (; cloud.enabled && frames < 200; frames++)
        {
            Game.Run(1);
        }
        // life 13 * 0.99999 / speed 10 s
        Assert.Equal(78, frames);
        Assert.True(cloud.GetComponent<RespawnAfterTime>().enabled);
        for (frames = 0; !cloud.enabled && frames < 200; frames++)
        {
            Game.Run(1);
        }
        // RespawnAfterTime keeps the cloud off for 60 frames, then puts it back at its start with
        // its LifeTime running again.
        Assert.Equal(60, frames);
        Assert.Equal(start, cloud.transform.position);
        Assert.True(cloud.GetComponent<LifeTime>().enabled);
    }
}
