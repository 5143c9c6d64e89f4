/*
 * Builds the game's two scenes in code and registers their builders with the scene manager. The
 * menu holds a controls object and three buttons. "The World" holds inactive prefab templates, the
 * player, the camera with its overlays, the level's geometry and props, two dialogues and the boss
 * arena. Each builder first empties Texts, and every text made through Text is added to it, so the
 * status line only sees the current scene's texts. Some builders look up or link objects made
 * earlier in the same builder, so the order of steps in BuildWorld matters.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part: the game's two scenes built in code, with every field the scripts read and
/// nothing in the scripts sets, as the engine's inspector would.
/// </summary>
public static class Scenes
{
    /// <summary>The UI texts of the current scene, for the status line.</summary>
    public static readonly List<TextMeshProUGUI> Texts = new List<TextMeshProUGUI>();

    public static void Register()
    {
        // Registration order sets the build indexes, Menu at 0 and The World at 1, and Program
        // loads index 0.
        SceneManager.AddScene("Menu", BuildMenu);
        SceneManager.AddScene("The World", BuildWorld);
    }

    /// <summary>
    /// The position is local, so for a child it is an offset from the parent. For example, Rig at
    /// (0, 0.5, 0) under Player at (0.5, 1, 0) ends up at (0.5, 1.5, 0).
    /// </summary>
    static GameObject Make(string name, Vector3 position, GameObject parent = null)
    {
        GameObject g = new GameObject(name);
        // A null parent gives a null transform parent, so the object is a root.
        g.transform.parent = parent?.transform;
        g.transform.localPosition = position;
        return g;
    }

    /// <summary>
    /// Center and size are in the object's local space. The trigger flag makes the box a sensor
    /// rather than a solid.
    /// </summary>
    static Collider Box(GameObject g, Vector3 center, Vector3 size, bool trigger = false)
    {
        Collider c = g.AddComponent<Collider>();
        c.center = center;
        c.size = size;
        c.isTrigger = trigger;
        return c;
    }

    static SpriteRenderer Sprite(GameObject g, string sprite)
    {
        SpriteRenderer s = g.AddComponent<SpriteRenderer>();
        s.sprite = new Sprite(sprite);
        return s;
    }

    static MeshRenderer Mesh(GameObject g, string material)
    {
        MeshRenderer m = g.AddComponent<MeshRenderer>();
        m.material = new Material(material);
        return m;
    }

    /// <summary>
    /// The clip names given here are the ones other parts of this file refer to, such as "talk" and
    /// "wave" in the quotes and "pop" for DestroyOnAnim.
    /// </summary>
    static Animator Animate(GameObject g, params AnimationClip[] clips)
    {
        Animator a = g.AddComponent<Animator>();
        a.runtimeAnimatorController.animationClips = clips;
        return a;
    }

    /// <summary>
    /// Registering here is the only way a text reaches Program's status line.
    /// </summary>
    static TextMeshProUGUI Text(GameObject g, string text)
    {
        TextMeshProUGUI t = g.AddComponent<TextMeshProUGUI>();
        t.text = text;
        Texts.Add(t);
        return t;
    }

    static void BuildMenu()
    {
        // Both builders reset the list, because loading a scene replaces every object and the old
        // texts would otherwise linger.
        Texts.Clear();
        MenuControls controls = Make("Menu Controls", Vector3.zero).AddComponent<MenuControls>();
        controls.leftRight = "Horizontal";
        controls.click = "Submit";

        string[] names = { "Start", "Items", "Timer" };
        for (int i = 0; i < names.Length; i++)
        {
            // i * 3 - 3 spaces the buttons at x = -3, 0 and 3, and type takes the index 0, 1 or 2.
            GameObject button = Make(names[i], new Vector3(i * 3 - 3, 0, 0));
            button.tag = "Button";
            // The renderer starts on the Off sprite, and the script keeps all three sprites.
            Sprite(button, names[i] + " Off");
            ButtonScript script = button.AddComponent<ButtonScript>();
            script.off = new Sprite(names[i] + " Off");
            script.selected = new Sprite(names[i] + " Selected");
            script.on = new Sprite(names[i] + " On");
            script.type = i;
        }
    }

    static void BuildWorld()
    {
        Texts.Clear();
        GameObject game = Make("Game", Vector3.zero);
        game.AddComponent<Frames>();
        game.AddComponent<Load>();

        GameObject prefabs = Make("Prefabs", Vector3.zero);
        // The parent is inactive, so its children are active in themselves but not in the
        // hierarchy. Their scripts therefore never start or update. Engine.Clone copies
        // activeSelf, so a copy placed outside Prefabs is live.
        prefabs.SetActive(false);
        GameObject bubbleTile = Make("Bubble Tile", Vector3.zero, prefabs);
        Sprite(bubbleTile, "Bubble");
        // The bubble template carries FrameDelete with frames set to 1.
        bubbleTile.AddComponent<FrameDelete>().frames = 1;
        GameObject meliTile = Make("Meli Tile", Vector3.zero, prefabs);
        Sprite(meliTile, "Meli Tile");
        GameObject dustParticle = Make("Dust Particle", Vector3.zero, prefabs);
        Mesh(dustParticle, "Dust");
        MoveUp rise = dustParticle.AddComponent<MoveUp>();
        rise.fadeTime = 0.5f;
        rise.moveRand = 0.5f;
        GameObject dustCloud = Make("Dust Cloud", Vector3.zero, prefabs);
        // A 3 by 2 by 1 trigger box centred on the cloud.
        Box(dustCloud, Vector3.zero, new Vector3(3, 2, 1), true);
        dust cloud = dustCloud.AddComponent<dust>();
        cloud.particle = dustParticle;
        // point1 and point2 are corners 2 apart in x and 0.5 apart in y, around the cloud's
        // origin.
        cloud.point1 = new Vector3(-1, 0, 0);
        cloud.point2 = new Vector3(1, 0.5f, 0);
        cloud.dustMulti = 1;
        MoveForward forward = dustCloud.AddComponent<MoveForward>();
        forward.speed = 10;
        // With speed 10 along (0, 0, -1), the cloud travels toward lower z, back from the arena
        // near z 41.7 toward the start.
        forward.direction = new Vector3(0, 0, -1);
        dustCloud.AddComponent<LifeTime>();
        dustCloud.AddComponent<RespawnAfterTime>().respawnTime = 1;
        dustCloud.AddComponent<PushWhenHit>();
        GameObject fragment = Make("Fragment", Vector3.zero, prefabs);
        Mesh(fragment, "Fragment");
        fragment.AddComponent<Collider>();

        // Only tagged here. BuildPlayer adds its parts later, after the ground.
        GameObject player = Make("Player", new Vector3(0.5f, 1, 0));
        player.tag = "Player";

        GameObject camera = Make("Main Camera", new Vector3(0.5f, 7.66f, -5));
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        CameraScript follow = camera.AddComponent<CameraScript>();
        // The follow list starts empty.
        follow.players = new List<GameObject>();
        follow.smoothSpeed = 1;
        follow.distanceMod = 0;
        GameObject endFade = Make("End Fade", new Vector3(0, 0, 1), camera);
        endFade.SetActive(false);
        Sprite(endFade, "White");
        ColorRig fade = endFade.AddComponent<ColorRig>();
        // The fade object is inactive and its ColorRig disabled, so neither starts until something
        // turns them on. color1 to color2 goes from clear white to opaque white, with transition
        // set to 2.
        fade.enabled = false;
        fade.color1 = new Color32(255, 255, 255, 0);
        fade.color2 = new Color32(255, 255, 255, 255);
        fade.transition = 2;
        GameObject overlay = Make("Flash Overlay", new Vector3(0, 0, 1), camera);
        // The overlay starts inactive, and Flash holds it through w.
        overlay.SetActive(false);
        Sprite(overlay, "White");
        Flash flash = camera.AddComponent<Flash>();
        flash.w = overlay;
        flash.canGo = true;
        flash.flashTime = 0.2f;
        Speedrun speedrun = camera.AddComponent<Speedrun>();
        // Speedrun is added disabled, so it does not start or update until it is enabled.
        speedrun.enabled = false;
        speedrun.posX = 10;
        speedrun.posY = 10;
        speedrun.sizeX = 40;
        speedrun.sizeY = 40;

        GameObject endText = Make("End Text", Vector3.zero);
        // RenderEndStuff holds the same text component that Text registers, and the object is
        // active from the start.
        endText.AddComponent<RenderEndStuff>().text = Text(endText, "Thank you for playing!");
        endText.AddComponent<Reset>();

        GameObject ground = Make("Ground", new Vector3(0, -0.5f, 70));
        // Centre (0, -0.5, 70) with scale (18, 1, 160) spans x -9 to 9, y -1 to 0 and z -10 to
        // 150, so the walking surface is at y 0.
        ground.transform.localScale = new Vector3(18, 1, 160);
        ground.AddComponent<Collider>();
        Mesh(ground, "Grass");
        Wrappin wrap = ground.AddComponent<Wrappin>();
        // The material tiles at 2 by 2 for Wrappin.
        wrap.materialXSize = 2;
        wrap.materialYSize = 2;

        // BuildPlayer runs after the ground exists.
        BuildPlayer(player);

        GameObject wall = Make("Wall", new Vector3(3, 1.5f, 3.5f));
        // Centre (3, 1.5, 3.5) with scale (1, 3, 3) spans x 2.5 to 3.5, y 0 to 3 and z 2 to 5,
        // standing on the ground.
        wall.transform.localScale = new Vector3(1, 3, 3);
        wall.AddComponent<Collider>();
        Mesh(wall, "Stone");
        GameObject ramp = Make("Ramp", new Vector3(-2, 0.5f, 3.5f));
        // The tag "ramp" marks this block. It is 1 high, so it spans y 0 to 1.
        ramp.tag = "ramp";
        ramp.transform.localScale = new Vector3(1, 1, 3);
        ramp.AddComponent<Collider>();
        Mesh(ramp, "Stone");

        GameObject checkpoint = Make("Checkpoint", new Vector3(0.5f, 1, 5));
        // A 10-wide, 0.5-deep trigger across the path at z 5, which is wider than the wall-to-ramp
        // gap.
        Box(checkpoint, Vector3.zero, new Vector3(10, 2, 0.5f), true);
        checkpoint.AddComponent<CheckPoint>().respawn = new Vector3(0, 0, 1);
        // The lamp and flag are children, so their positions are offsets from (0.5, 1, 5).
        Make("Lamp Light", new Vector3(0, 2, 0), checkpoint).AddComponent<Light>();
        Mesh(Make("Flag", new Vector3(1, 1, 0), checkpoint), "Off");

        GameObject pickup = Make("Glider Pickup", new Vector3(0, 1, 7.5f));
        Box(pickup, Vector3.zero, new Vector3(1, 1, 1), true);
        pickup.AddComponent<AquireGlider>();
        Sprite(pickup, "Glider");
        // GloweyShitScript's colorMin is set to 200.
        pickup.AddComponent<GloweyShitScript>().colorMin = 200;

        // Both dialogues use the bubble template. The intro object is kept for endIt.
        BuildGuide(bubbleTile);
        GameObject intro = BuildIntro(bubbleTile);

        // Banjo has to be built before BuildMeli, whose setup finds it by name.
        GameObject banjo = Make("Banjo", new Vector3(0, 0.5f, 22));
        Sprite(banjo, "Banjo");

        GameObject arena = Make("Arena", new Vector3(-5.676f, 1.621f, 41.678f));
        // Meli sits at the arena's origin, so its world position is (-5.676, 1.621, 41.678).
        GameObject meli = Make("Meli", Vector3.zero, arena);
        BuildMeli(meli, meliTile, dustCloud);

        GameObject fightStart = Make("Fight Start", Vector3.zero);
        // endIt links the intro dialogue, the player and Meli, and all three exist by this point.
        endIt end = fightStart.AddComponent<endIt>();
        end.diag = intro;
        end.player = player;
        end.Meli = meli;
        fightStart.AddComponent<Animator>();

        BuildProps(fragment);
    }

    static void BuildPlayer(GameObject player)
    {
        player.AddComponent<Rigidbody>();
        // The solid body is a 1 by 2 by 1 box centred on the player, reaching from y -1 to 1
        // locally.
        Box(player, Vector3.zero, new Vector3(1, 2, 1));
        // The foot trigger is 0.1 thick at y -1.05, so it spans -1.1 to -1.0, just under the
        // body's bottom.
        Collider foot = Box(player, new Vector3(0, -1.05f, 0), new Vector3(0.8f, 0.1f, 0.8f), true);
        // The side triggers sit at ±0.55 with 0.1 thickness, so they span 0.5 to 0.6, just outside
        // the body's half-width of 0.5. They are 1.6 high, stopping 0.2 short of the top and
        // bottom.
        Collider right = Box(player, new Vector3(0.55f, 0, 0), new Vector3(0.1f, 1.6f, 0.8f), true);
        Collider left = Box(player, new Vector3(-0.55f, 0, 0), new Vector3(0.1f, 1.6f, 0.8f), true);
        Collider front = Box(player, new Vector3(0, 0, 0.55f), new Vector3(0.8f, 1.6f, 0.1f), true);
        Collider back = Box(player, new Vector3(0, 0, -0.55f), new Vector3(0.8f, 1.6f, 0.1f), true);

        PlayerController controller = player.AddComponent<PlayerController>();
        // "none" is the state shown in the status line until the controller changes it.
        controller.state = "none";
        controller.Buttons = new List<string> { "Jump" };
        // The four flags line up with the four direction checks below.
        controller.Directions = new List<bool> { true, true, true, true };
        controller.speed = 4;
        controller.jump = 8;
        controller.minJumps = 0.1f;
        controller.maxJumps = 0.4f;
        controller.decaySpeed = 20;
        controller.jumpClip = new AudioClip("Jump", 0.3f);

        DirectionCheck sides = player.AddComponent<DirectionCheck>();
        // dir1 to dir4 are right, left, front and back, in that order, and contacts1 to contacts4
        // pair with them by number.
        sides.dir1 = right;
        sides.dir2 = left;
        sides.dir3 = front;
        sides.dir4 = back;
        sides.contacts1 = new List<Collider>();
        sides.contacts2 = new List<Collider>();
        sides.contacts3 = new List<Collider>();
        sides.contacts4 = new List<Collider>();

        // JumpScript watches the foot trigger.
        player.AddComponent<JumpScript>().JumpCollide = foot;

        GameObject shadow = Make("Shadow", Vector3.zero, player);
        Sprite(shadow, "Shadow");
        Shadow shade = player.AddComponent<Shadow>();
        shade.shadow = shadow;
        shade.shadowOffset = new Vector3(0, 0.01f, 0);
        // A ray offset of -1.15 starts 0.15 below the body's bottom at -1.0, and the shadow sprite
        // rides 0.01 above what it lands on.
        shade.rayOffset = new Vector3(0, -1.15f, 0);

        player.AddComponent<Death>();
        // The player's AudioSource holds the Glider clip.
        player.AddComponent<AudioSource>().clip = new AudioClip("Glider", 0.5f);

        GameObject rig = Make("Rig", new Vector3(0, 0.5f, 0), player);
        Sprite(Make("Body", Vector3.zero, rig), "Body");
        // Wings is a child of the player, not of the rig, at 0.5 above the player's centre.
        GameObject wings = Make("Wings", new Vector3(0, 0.5f, 0), player);
        Sprite(wings, "Wings");

        Glider glider = player.AddComponent<Glider>();
        glider.glider = wings;
        // Glider is set with updraft -1, glideResist 4 and glideMod 0.1.
        glider.updraft = -1;
        glider.glideResist = 4;
        glider.glideMod = 0.1f;

        BASS_KNUCKLE knuckle = player.AddComponent<BASS_KNUCKLE>();
        knuckle.pSpeed = 40;
        knuckle.fSpeed = 3;
        knuckle.floatingSpeed = 1;
        knuckle.punchDur = 0.5f;
        knuckle.floatDur = 1;

        // The player's clips are "idle" and "punching".
        Animate(player, new AnimationClip("idle", 1), new AnimationClip("punching", 0.5f));
        Animations animations = player.AddComponent<Animations>();
        animations.speedSmoothing = 1;
        animations.animMulti = 0.25f;
        player.AddComponent<AnimationDirection>();
    }

    /// <summary>The parts both dialogues share: trigger, marker sprite, text and focus children, and
    /// the speaker's rig. The bubble's object moves itself to its quote's target plus shift, so the
    /// rig stands beside it, not under it, and the trigger sits at the bubble.</summary>
    static GameObject DialogueObject(string name, Vector3 position, string rigName, out GameObject rig, out TextMeshProUGUI text, out GameObject focus)
    {
        // The dialogue object starts 1.4 above the given position, while the rig stands at the
        // position itself.
        GameObject dialogue = Make(name, position + new Vector3(0, 1.4f, 0));
        // A wide 10 by 3 by 1 trigger.
        Box(dialogue, Vector3.zero, new Vector3(10, 3, 1), true);
        Sprite(dialogue, "Marker");
        rig = Make(rigName, position);
        Sprite(rig, rigName);
        // These clip names match the anim values used by the quotes and the setup strings.
        Animate(rig, new AnimationClip("idle", 1), new AnimationClip("talk", 0.5f), new AnimationClip("wave", 1));
        NoiseData noise = rig.AddComponent<NoiseData>();
        noise.talkNoises = new List<AudioClip> { new AudioClip("Blip 1", 0.1f), new AudioClip("Blip 2", 0.1f), new AudioClip("Blip 3", 0.1f) };
        rig.AddComponent<Sort>();
        // The text starts empty, so Program leaves it out of the status line until something fills
        // it.
        text = Text(Make("Text", new Vector3(0, 2, 0), dialogue), "");
        // Focus sits 2 ahead in z of the dialogue object, and the master receives it as cam.
        focus = Make("Focus", new Vector3(0, 0, 2), dialogue);
        return dialogue;
    }

    /// <summary>The bubble before the master: on the dialogue's last frame the bubble holds the
    /// camera's x on its text, then the master lets it go back to the Player.</summary>
    static void Master(GameObject dialogue, TextMeshProUGUI text, GameObject focus, GameObject bubbleTile)
    {
        SpeechBubbleRenderer bubble = dialogue.AddComponent<SpeechBubbleRenderer>();
        // The bubble uses the template as its tile, and its text anchor is the dialogue's Text
        // child.
        bubble.DialoguePiece = bubbleTile;
        bubble.textAnchor = text.gameObject;
        DialogueMaster master = dialogue.AddComponent<DialogueMaster>();
        master.text = text;
        master.cam = focus;
        master.zoom = 3;
        master.TimeBetweenGo = 0.3f;
    }

    static void Speakers(GameObject dialogue, GameObject rig)
    {
        Characters characters = dialogue.AddComponent<Characters>();
        characters.rigs = new List<GameObject> { rig };
        // speakingList indexes into rigs, and 0 is the only rig.
        characters.speakingList = new List<int> { 0 };
        // No per-quote shift is given, so only the common shift of (0, 2, 0) is set.
        characters.specificShift = new List<Vector3>();
        characters.shift = new Vector3(0, 2, 0);
    }

    static void BuildGuide(GameObject bubbleTile)
    {
        GameObject guide = DialogueObject("Guide", new Vector3(1, 1, 10.8f), "Guide Rig", out GameObject rig, out TextMeshProUGUI text, out GameObject focus);
        Master(guide, text, focus, bubbleTile);
        Animator rigAnimator = rig.GetComponent<Animator>();
        // "Up ahead  waits the banjo player." is kept exactly as written.
        string[] lines = { "Hello there, traveller.", "Up ahead  waits the banjo player.", "Good luck!" };
        for (int i = 0; i < lines.Length; i++)
        {
            Quote quote = guide.AddComponent<Quote>();
            quote.number = i;
            quote.dialogue = lines[i];
            // For i = 0, 1 and 2, the width is 3, 4 and 5, the height is 1, 2 and 1, and
            // camShift.y is 0, 1 and 2.
            quote.width = 3 + i;
            quote.height = 1 + i % 2;
            quote.zoom = 3;
            quote.target = rig;
            quote.rig = new List<Animator> { rigAnimator };
            // Only the last quote plays "wave", and it alone has bubbleRender false.
            quote.anim = new List<string> { i == 2 ? "wave" : "talk" };
            quote.camShift = new Vector3(0, i, 0);
            quote.bubbleRender = i != 2;
        }
        Speakers(guide, rig);
        guide.AddComponent<Activation>();
        SetAllQuotes tool = guide.AddComponent<SetAllQuotes>();
        // SetAllQuotes gets a newOffset of (0, 2, 0).
        tool.newOffset = new Vector3(0, 2, 0);
    }

    static GameObject BuildIntro(GameObject bubbleTile)
    {
        GameObject intro = DialogueObject("Meli Intro", new Vector3(1, 1, 20), "Meli Rig", out GameObject rig, out TextMeshProUGUI text, out GameObject focus);
        EasySetUp setUp = intro.AddComponent<EasySetUp>();
        setUp.rigs = new List<GameObject> { rig };
        setUp.defaultShift = new Vector3(0, 1.4f, 0);
        // The two lines are key='value' strings for EasySetUp, with rigs and defaultShift set
        // alongside them.
        setUp.dialogue = new List<string>
        {
            "diag='So you found me.' rig='0' sizeX='3' anim='talk' shift='0,2,0'",
            "diag='Let us play.' rig='0' sizeX='2' sizeY='2' anim='wave' shift='1,2'"
        };
        // The intro gets its master and bubble after EasySetUp, the reverse of the guide's order.
        Master(intro, text, focus, bubbleTile);
        Speakers(intro, rig);
        intro.AddComponent<Activation>();
        return intro;
    }

    static void BuildMeli(GameObject meli, GameObject meliTile, GameObject dustCloud)
    {
        // The tag is set here, but Program finds Meli by name.
        meli.tag = "Meli";
        // The box is centred 2.5 below the origin and is 5 tall, so it spans local y -5 to 0. At
        // world y 1.621 that is -3.379 to 1.621.
        Box(meli, new Vector3(0, -2.5f, 0), new Vector3(2, 5, 2));
        Sprite(meli, "Meli");
        AudioSource voice = meli.AddComponent<AudioSource>();
        meli.AddComponent<ColorRig>().color1 = new Color32(255, 255, 255, 255);
        GameObject meliBanjo = Make("Meli Banjo", new Vector3(0.5f, 0, 0), meli);
        // Meli's own banjo starts inactive, and setup holds both it and the world's Banjo.
        meliBanjo.SetActive(false);
        Sprite(meliBanjo, "Banjo");

        Setup setup = meli.AddComponent<Setup>();
        setup.banjo = GameObject.Find("Banjo");
        setup.MelisBanjo = meliBanjo;

        // The data is a plain object filled here field by field, including the Meli tile and dust
        // cloud templates.
        MeliBanjoData data = new MeliBanjoData();
        data.name = "Banjo Data";
        data.state = "";
        data.hurtAnim = "";
        data.blockTimer = 1;
        data.dustDelay = 2;
        data.dustEndLag = 1;
        data.rate = 1;
        data.rapidTime = 0.5f;
        data.drain = new Color32(90, 90, 140, 255);
        data.restore = new Color32(255, 255, 255, 255);
        data.hitColor = new Color32(255, 0, 0, 255);
        data.basicColor = new Color32(200, 160, 255, 255);
        data.flashColor = new Color32(255, 240, 120, 255);
        data.selectedColor = new Color32(255, 120, 60, 255);
        data.Meli = meliTile;
        data.dustPrimitive = dustCloud;

        MeliBanjo banjo = meli.AddComponent<MeliBanjo>();
        // MeliBanjo is added disabled, so the engine skips its Start and Update until it is
        // enabled.
        banjo.enabled = false;
        banjo.basicDat = data;
        banjo.soundBeLike = voice;
        banjo.built = new AudioClip("Built", 0.5f);
        banjo.dustFlash = new AudioClip("Dust Flash", 0.2f);
        banjo.dustGo = new AudioClip("Dust Go", 0.5f);
        banjo.readyToRun = new AudioClip("Ready To Run", 0.5f);
        banjo.running = new AudioClip("Running", 1);
        banjo.hurtImpact = new AudioClip("Hurt Impact", 0.3f);
        banjo.hurtFlash = new AudioClip("Hurt Flash", 0.2f);

        // MeliHealth is set with a hitBack of (0, 2, -15).
        meli.AddComponent<MeliHealth>().hitBack = new Vector3(0, 2, -15);
        meli.AddComponent<Groundhog>();
    }

    static void BuildProps(GameObject fragment)
    {
        GameObject dustSpace = Make("Dust Space", new Vector3(3, 0.25f, 12));
        dustSpace.tag = "DustSpace";
        // The trigger is 0.5 tall, centred at y 0.25, so it rests on the ground at y 0.
        Box(dustSpace, Vector3.zero, new Vector3(1, 0.5f, 1), true);
        GameObject marker = Make("Dust Marker", new Vector3(3, 1, 12));
        Mesh(marker, "Dust Marker");
        marker.AddComponent<RenderThing>();

        TextRender sign = Make("Sign", new Vector3(-3, 1, 2)).AddComponent<TextRender>();
        sign.text = "The banjo player waits ahead";
        sign.fontSize = 14;
        // The sign's text is drawn with font size 14 at x 20 and y 60, in opaque white.
        sign.x = 20;
        sign.y = 60;
        sign.color = new Color32(255, 255, 255, 255);

        GameObject tree = Make("Tree", new Vector3(-3, 1.5f, 14));
        Sprite(tree, "Tree");
        tree.AddComponent<Sort>();
        // The tree carries both Sort and PlayerBasedSort.
        tree.AddComponent<PlayerBasedSort>();

        GameObject crate = Make("Crate", new Vector3(-3.5f, 0.5f, 8));
        crate.AddComponent<Rigidbody>();
        crate.AddComponent<Collider>();
        // The crate has a Rigidbody and a collider, and moveBack's push is (0, 0, -1).
        crate.AddComponent<moveBack>().push = new Vector3(0, 0, -1);
        crate.AddComponent<ColliderGone>();

        GameObject breakable = Make("Breakable", new Vector3(3, 0.5f, 16));
        breakable.transform.localScale = new Vector3(2, 1, 2);
        breakable.AddComponent<Collider>();
        Mesh(breakable, "Rock");
        GizmoDestruct destruct = breakable.AddComponent<GizmoDestruct>();
        // The fragment template is inactive under Prefabs, and GizmoDestruct takes it as piece
        // with a size of 1 by 1 by 1.
        destruct.piece = fragment;
        destruct.size = new Vector3(1, 1, 1);

        GameObject pop = Make("Pop", new Vector3(-3, 1, 16));
        Animate(pop, new AnimationClip("pop", 0.5f));
        // nameAnim names the only clip on this object.
        pop.AddComponent<DestroyOnAnim>().nameAnim = "pop";

        GameObject lamp = Make("Lamp", new Vector3(-3, 1, 18));
        Animate(lamp, new AnimationClip("idle", 1));
        lamp.AddComponent<SetAnimValue>().animatorValue = "on";

        GameObject bell = Make("Bell", new Vector3(3, 1, 18));
        PlayNoiseBorm ring = bell.AddComponent<PlayNoiseBorm>();
        // The bell plays through its own AudioSource.
        ring.aud = bell.AddComponent<AudioSource>();
        ring.noise = new AudioClip("Bell", 1);

        Make("Marker", new Vector3(0, 0.1f, 24)).AddComponent<SimpleDestroy>();
    }
}
