/*
 * End-to-end checks of level 1's dialogue: each test loads the level with Game.Load, advances it
 * with Game.Run (a frame count and the keys held), and reads the DialogueMaster, Quote and
 * SetAllQuotes components together with the player, camera and animator they drive. The counts are
 * exact, so the checked text depends on the frame-by-frame typing timing.
 */
using UnityEngine;
using Xunit;

public class DialogueTests
{
    [Fact]
    public void GuideHoldsThePlayerScrollsAdvancesByItselfAtTheEndAndGoes()
    {
        Game.Load(1);
        GameObject guide = Game.Find("Guide");
        DialogueMaster master = guide.GetComponent<DialogueMaster>();
        PlayerController player = Game.Find("Player").GetComponent<PlayerController>();
        CameraScript cam = Game.Find("Main Camera").GetComponent<CameraScript>();
        // Walking in for 150 frames starts the guide's dialogue: the player enters the diag state
        // and the camera follows master.cam at zoom 3.
        Game.Run(150, KeyCode.W);
        Assert.Equal("diag", player.state);
        Assert.Equal(master.cam, cam.players[0]);
        Assert.Equal(3, cam.smoothZoom);
        // W stays held for 10 more frames, yet z does not change, so the dialogue holds the player
        // in place.
        float z = player.transform.position.z;
        Game.Run(10, KeyCode.W);
        Assert.Equal(z, player.transform.position.z);
        // Letters appear one every 3 frames: "Hel" here, then "Hell" three frames later.
        Assert.Equal("Hel", master.text.text);
        Game.Run(3);
        Assert.Equal("Hell", master.text.text);
        Assert.Equal(new Vector2(1.8f, 0.8f), master.text.rectTransform.sizeDelta);
        // Space while the line is still typing shows all of it and keeps quote 0 selected.
        Game.Run(1, KeyCode.Space);
        Assert.Equal("Hello there, traveller.", master.text.text);
        Assert.Equal(0, master.selectedQuote);
        Game.Run(20);
        // Once the line is complete, Space selects quote 1 and clears the text so the new line can
        // type in.
        Game.Run(1, KeyCode.Space);
        Assert.Equal(1, master.selectedQuote);
        Assert.Equal("", master.text.text);
        Game.Run(20);
        Game.Run(1, KeyCode.Space);
        Game.Run(20);
        Game.Run(1, KeyCode.Space);
        Assert.Equal("wave", Game.Find("Guide Rig").GetComponent<Animator>().GetCurrentAnimatorClipInfo(0)[0].clip.name);
        // From here no key is pressed: "Good luck!" finishes typing, and three frames later the
        // dialogue ends by itself, destroying the guide, freeing the player and returning the
        // camera to the player at zoom 5.
        Game.Run(59);
        Assert.Equal("Good luck!", master.text.text);
        Assert.Equal("diag", player.state);
        Game.Run(3);
        Assert.True(guide == null);
        Assert.Equal("none", player.state);
        Assert.Equal("Player", cam.players[0].name);
        Assert.Equal(5, cam.smoothZoom);
    }

    [Fact]
    public void EasySetUpMakesOneQuotePerLineAndTheIntroEndStartsTheFight()
    {
        Game.Load(1);
        GameObject intro = Game.Find("Meli Intro");
        GameObject rig = Game.Find("Meli Rig");
        GameObject meli = Game.Find("Meli");
        // One frame lets the easy set-up build one Quote per line, numbered from 0 and all aimed
        // at Meli's rig.
        Game.Run(1);
        Quote[] quotes = intro.GetComponents<Quote>();
        Assert.Equal(2, quotes.Length);
        Assert.Equal(new[] { 0, 1 }, System.Array.ConvertAll(quotes, q => q.number));
        Assert.Equal(new[] { "So you found me.", "Let us play." }, System.Array.ConvertAll(quotes, q => q.dialogue));
        Assert.Equal(new[] { 3, 2 }, System.Array.ConvertAll(quotes, q => q.width));
        Assert.Equal(new[] { 1, 2 }, System.Array.ConvertAll(quotes, q => q.height));
        Assert.Equal(new[] { "talk", "wave" }, System.Array.ConvertAll(quotes, q => q.anim[0]));
        Assert.Equal(new Vector3(0, 2, 0), quotes[0].shift);
        Assert.Equal(new Vector3(1, 2, 0), quotes[1].shift);
        foreach (Quote q in quotes)
        {
            Assert.Equal(rig, q.target);
            Assert.Equal(rig.GetComponent<Animator>(), Assert.Single(q.rig));
        }
        Assert.False(meli.activeSelf);
        // Starting from z 18, 30 frames of walking start the intro, and four rounds of a 20-frame
        // wait and a Space press carry it to its end.
        Game.Find("Player").transform.position = new Vector3(0.5f, 1, 18);
        Game.Run(30, KeyCode.W);
        for (int i = 0; i < 4; i++)
        {
            Game.Run(20);
            Game.Run(1, KeyCode.Space);
        }
        Game.Run(2);
        Assert.True(intro == null);
        Assert.True(meli.activeSelf);
        Assert.True(Game.Find("Player").GetComponent<BASS_KNUCKLE>().has);
        Game.Run(100);
        Assert.Equal(Game.Find("Player").transform.position.x, Camera.main.transform.position.x);
    }

    [Fact]
    public void TheGizmoPassGivesEveryQuoteTheNewOffsetAndPreviewsTheBubble()
    {
        Game.Load(1);
        GameObject guide = Game.Find("Guide");
        SetAllQuotes tool = guide.GetComponent<SetAllQuotes>();
        tool.set = true;
        guide.GetComponent<SpeechBubbleRenderer>().render = true;
        // The gizmo pass makes SetAllQuotes collect the guide's three quotes, give each the shift
        // (0, 2, 0) and clear both its set and resetList flags.
        Engine.DrawGizmos();
        // the bubble's preview runs its Update before any Start
        Assert.True(Camera.main.GetComponent<CameraScript>().overrideX);
        Assert.Equal(3, tool.Quotes.Length);
        Assert.All(guide.GetComponents<Quote>(), q => Assert.Equal(new Vector3(0, 2, 0), q.shift));
        Assert.False(tool.resetList);
        Assert.False(tool.set);
    }

    [Fact]
    public void EarlySpaceIsIgnoredAndARunOfSpacesTakesOneStep()
    {
        Game.Load(1);
        DialogueMaster master = Game.Find("Guide").GetComponent<DialogueMaster>();
        Game.Run(150, KeyCode.W);
        // A press in the dialogue's first frame does not complete the line being typed.
        Game.Run(1, KeyCode.Space);
        Assert.NotEqual(master.currentText, master.text.text);
        Game.Run(20);
        // Presses one frame apart count as a single step, so quote 0 is still selected after both.
        Game.Run(1, KeyCode.Space);
        Game.Run(1);
        Game.Run(1, KeyCode.Space);
        Assert.Equal(0, master.selectedQuote);
        Game.Run(20);
        // The next press moves on to the line typed as "Up ahead"; 32 frames later two spaces
        // follow it and position reads 10.
        Game.Run(1, KeyCode.Space);
        Game.Run(26);
        Assert.Equal("Up ahea", master.text.text);
        Game.Run(3);
        Assert.Equal("Up ahead", master.text.text);
        Assert.Equal(10, master.position);
        Game.Run(3);
        Assert.Equal("Up ahead  ", master.text.text);
    }
}
