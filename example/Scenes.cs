// The scenes, built in code: Unity would load them from scene files, which are not written. Each builder
// makes the objects under the names that the scripts find, and wires the fields that the inspector would.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Register maps build index 0 to the main menu and 1 to 16 to levels, each under both its number
/// and its name. Engine calls a builder only after it has cleared the previous scene. Every
/// GameObject joins Engine.objects as it is constructed, so everything a builder makes belongs to
/// the new scene. Menu gives both kinds of scene the same menu object and timer texts, setting
/// timer's fields by reflection through their names. Level lays its props out along the four axes
/// from the spawn point at the origin, all at height 0.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.AddScene(0, "main", MainMenu);
        for (int n = 1; n <= 16; n++)
        {
            // The copy gives each lambda its own value; capturing the loop variable n would make
            // every level build Level(17).
            int index = n;
            Engine.AddScene(index, "level" + index, () => Level(index));
        }
    }

    /// <summary>
    /// Every object sits on y = 0, so box heights always overlap and only x and z decide contact.
    /// </summary>
    static GameObject Obj(string name, float x = 0, float z = 0, string tag = "Untagged") =>
        new GameObject(name) { tag = tag, transform = { position = new Vector3(x, 0, z) } };

    /// <summary>
    /// The source is only set up, not played; length is in seconds, and a looping source stays
    /// playing once started.
    /// </summary>
    static AudioSource Sound(GameObject go, string clip, float length, bool loop = false)
    {
        var source = go.AddComponent<AudioSource>();
        source.clip = new AudioClip(clip, length);
        source.loop = loop;
        return source;
    }

    /// <summary>
    /// Height 2 makes any two boxes overlap in y. Contact needs |dx| &lt; half the sum of widths:
    /// the 1×1 player reaches the key at z = -5 only while z is strictly between -6 and -4.
    /// </summary>
    static void Box(GameObject go, float sizeX, float sizeZ, bool trigger)
    {
        var box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(sizeX, 2, sizeZ);
        box.isTrigger = trigger;
    }

    static Text Label(string name) => Obj(name).AddComponent<Text>();

    /// <summary>gameMenu and timer on one object that stays active, with the sounds and texts they use.</summary>
    static timer Menu()
    {
        var menu = Obj("menu");
        menu.AddComponent<gameMenu>().musicClip = Sound(menu, "music", 60, true);
        var time = menu.AddComponent<timer>();
        // GetField finds public fields only, so timertext, timertextOBJ and the other six must be
        // public on timer, or the null result throws and the scene fails to build.
        foreach (var kind in new[] { "timer", "record", "final", "total" })
        {
            var text = Label(kind + "Text");
            typeof(timer).GetField(kind + "text").SetValue(time, text);
            typeof(timer).GetField(kind + "textOBJ").SetValue(time, text.gameObject);
        }
        // Each of these objects carries one half-second sound whose clip shares its name.
        foreach (var name in new[] { "next", "back", "start" }) Sound(Obj(name), name, 0.5f);
        return time;
    }

    static void MainMenu()
    {
        var time = Menu();
        // Sixteen Text objects, timertext1 to timertext16, each stored in timer's field of the
        // same name.
        for (int n = 1; n <= 16; n++) typeof(timer).GetField("timertext" + n).SetValue(time, Label("timertext" + n));
        foreach (var name in new[] { "mainMenu", "mainOption", "mainChapter", "mainChapter1", "mainChapter2", "mainChapter3",
            "mainChapter4", "mainChapterPuzzle", "mainChapterArcade", "loadingScreenA", "loadingScreenB", "loadingScreenC",
            "logoScreen", "PosterScreen", "PressToStart", "mainLock1", "mainLock2", "mainLock3", "mainLock4", "mainLockBonus" })
            Obj(name);
    }

    /// <summary>Level n. From the spawn point W walks toward -z (key, lever, gear button, locked door, end),
    /// S toward +z (water, black zone, Enemy), A toward +x (capcana) and D toward -x (axe, credits).</summary>
    static void Level(int n)
    {
        Menu();
        Obj("gameMenu").AddComponent<gameMenuNew>();
        Obj("gameControls").AddComponent<gameControlsNew>();
        foreach (var name in new[] { "movieS", "deadScreen", "loadingScreen", "loadingScreenA", "loadingScreenB", "loadingScreenC", "endMenu" })
            Obj(name);
        var black = Obj("blackScreen").AddComponent<Image>();
        black.color = new Color(0, 0, 0, 1);
        Obj("ads").AddComponent<zAds>();

        // The tag is lowercase "player", as zDestroy1 and zInteractPlatforms compare it. Overlaps
        // pairs only boxes where one side has a Rigidbody, so props touch only the player and the
        // box.
        var player = Obj("Player", 0, 0, "player");
        player.AddComponent<Rigidbody>();
        // Solid, so against water or the trap both sides get OnCollision messages, while trigger
        // props give OnTrigger.
        Box(player, 1, 1, false);
        var steps = Sound(player, "steps", 0.4f);
        var control = player.AddComponent<playerControl>();
        control.pasi = steps.clip;
        control.audioWater = new AudioClip("water steps", 0.4f);
        control.audioKey = Sound(player, "key", 1);
        control.audioDeath = Sound(player, "death", 2);
        control.death = control.audioDeath.clip;
        control.anim = player.AddComponent<Animator>();
        control.sange = Obj("blood");
        Obj("target").AddComponent<camMovement>().minSwipeDistX = 50;
        Obj("Camera", 0, 8);

        Box(Obj("key", 0, -5, "key"), 1, 1, true);
        control.keyMesh = Obj("keyMesh", 0, -5);
        // The 2×2 trigger is reached while the player's z lies strictly between -11.5 and -8.5.
        var lever = Obj("lever", 0, -10);
        Box(lever, 2, 2, true);
        lever.AddComponent<zInteractPlatforms>();
        var gearButton = Obj("gearButton", 0, -15);
        Box(gearButton, 2, 2, true);
        var gears = gearButton.AddComponent<zButtonPinioane>();
        gears.objSound = Sound(gearButton, "gears", 1, true);
        gears.button = Obj("buttonTop", 0, -15);
        gears.pinionM = Obj("gearM", 0, -17);
        gears.pinionS = Obj("gearS", -2, -17);
        gears.pinionD = Obj("gearD", 2, -17);
        gears.doorS = Obj("doorS", -3, -17);
        gears.doorD = Obj("doorD", 3, -17);
        // directie points up 3 units and speed is 1.
        gears.directie = new Vector3(0, 3, 0);
        gears.speed = 1;
        // Opening it needs the key picked up first, since zDestroy1 checks playerControl.keyTaken
        // on entry.
        var door = Obj("door", 0, -20);
        Box(door, 4, 1, true);
        door.AddComponent<zDestroy1>();
        var end = Obj("end", 0, -30);
        Box(end, 4, 2, true);
        var level = end.AddComponent<levelToLoad>();
        // Level 16's end points at 17, a scene Register does not add.
        level.Level = n + 1;
        level.black = black;
        level.levelUI = Label("levelText");
        // Only level 1 gets the intro object and the level1 flag.
        if (n == 1)
        {
            level.level1 = true;
            level.intro = Obj("intro");
        }

        // Water is a solid box, so it meets the solid player as a collision, not a trigger.
        Box(Obj("water", 0, 5, "water"), 4, 4, false);
        var zone = Obj("blackZone", 0, 12);
        Box(zone, 4, 2, true);
        // The fade material starts opaque; Show prints its alpha as "material alpha".
        zone.AddComponent<zBlackTrigger>().blackFadeMaterial = new Material { color = new Color(0, 0, 0, 1) };
        Box(Obj("enemy", 0, 20, "Enemy"), 2, 2, true);
        // The trap is solid, and its tag is capcana.
        Box(Obj("trap", 8, 0, "capcana"), 2, 2, false);
        // The axe has no collider, so it never takes part in overlaps.
        var axe = Obj("axe", -6, 3);
        var swing = axe.AddComponent<zAxe>();
        swing.speed = 60;
        swing.axeSound = Sound(axe, "swing", 1);
        // With its own Rigidbody the box is paired against every other box, triggers included.
        var box = Obj("box", 4, 4);
        box.AddComponent<Rigidbody>();
        Box(box, 1, 1, false);
        box.AddComponent<zBoxSound>().objSound = Sound(box, "scrape", 0.3f);
        Box(Obj("deadGround", 8, 8, "deadGround"), 2, 2, true);

        // Only the last level has the credits trigger, its transparent black image, and its final
        // music.
        if (n == 16)
        {
            var trigger = Obj("creditsTrigger", -10, 0);
            Box(trigger, 2, 4, true);
            var roll = trigger.AddComponent<credits>();
            roll.black = Obj("creditsBlack").AddComponent<Image>();
            roll.black.color = new Color(0, 0, 0, 0);
            roll.muzicaFinal = Sound(trigger, "final music", 60);
            Obj("credits");
        }
    }
}
