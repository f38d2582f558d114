/*
 * Builds each scene in code as an Action stored in Engine.Scenes under its build index, which
 * Engine.Frame runs at the end of the frame in which SceneManager.LoadScene asked for that index.
 * Builders create objects through Make and Add, and each new GameObject joins the engine's object
 * list as it is constructed, so everything made belongs to the scene being built. Fields the
 * scripts keep private are filled by reflection through Set, so each script finds its references
 * already in place when its Awake and Start run on the next frame. Menu builds the level manager,
 * the settings sliders and nine score boards. Level builds one course for all eight levels and
 * only changes the level number and whether the timer counts down. Results builds the gauntlet's
 * split texts.
 */
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes in code, placing the scripts and wiring them as the editor's scenes
/// would: 0 the menu, 1 to 8 the levels, 9 the gauntlet's results.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Given to the ground, the walls and the door; the player's ground mask is 1 &lt;&lt; 8 = 256,
    /// so OverlapCircle only finds colliders on this layer.
    /// </summary>
    const int GroundLayer = 8;

    public static void Register()
    {
        Engine.Scenes[0] = Menu;
        for (int i = 1; i <= 8; i++)
        {
            // Copies i, so each lambda keeps its own level; capturing i itself would give every
            // builder the value 9 once the loop ends.
            int level = i;
            Engine.Scenes[level] = () => Level(level);
        }
        Engine.Scenes[9] = Results;
    }

    // Sets a field, public or [SerializeField] private, as the engine's scene loader does.
    static void Set(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);

    /// <summary>
    /// The GameObject constructor adds the object to Engine.objects, so it is part of the scene
    /// without any further call.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0)
    {
        var made = new GameObject(name);
        made.transform.position = new Vector3(x, y, 0);
        return made;
    }

    static T Add<T>(string name, float x = 0, float y = 0) where T : Component, new() => Make(name, x, y).AddComponent<T>();

    static TextMeshProUGUI Text(string name, string text = "")
    {
        var label = Add<TextMeshProUGUI>(name);
        label.text = text;
        return label;
    }

    static Slider Slider(string name, float min, float max, bool whole)
    {
        var slider = Add<Slider>(name);
        slider.minValue = min;
        slider.maxValue = max;
        slider.wholeNumbers = whole;
        // Set last, after the range, so that it is clamped to it; the stub slider stores its value
        // only through this setter, so without this line the FOV slider would read 0, below its
        // minimum of 30.
        slider.value = min;
        return slider;
    }

    static BoxCollider2D Box(string name, float x, float y, float width, float height, bool trigger = false)
    {
        var box = Add<BoxCollider2D>(name, x, y);
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    // Blank placeholder art.
    static Sprite[] Characters() => Enumerable.Range(0, 3).Select(i => new Sprite { name = "Character" + i }).ToArray();

    static void Menu()
    {
        var levels = Add<LevelManager>("LevelManager");
        // Fills level1Best to level8Best by name; a name the script lacks makes GetField return
        // null and SetValue throw.
        for (int i = 1; i <= 8; i++) Set(levels, $"level{i}Best", Text($"Level{i}Best"));
        levels.gauntletBest = Text("GauntletBest");

        var menu = Add<MenuController>("MenuController");
        Set(menu, "fovSlider", Slider("FovSlider", 30, 90, false));
        Set(menu, "fpsSlider", Slider("FpsSlider", 0, 144, true));
        Set(menu, "spriteSlider", Slider("CharacterSlider", 0, 2, true));
        Set(menu, "fovValue", Text("FovValue"));
        Set(menu, "fpsValue", Text("FpsValue"));
        Set(menu, "sprite", Add<Image>("Character"));
        menu.sprites = Characters();

        Add<GauntletManager>("GauntletManager");
        // Runs i from 1 to 9: Level1Board to Level8Board, then GauntletBoard for 9, which Board
        // also marks as the gauntlet.
        for (int i = 1; i <= 9; i++) Board(i < 9 ? "Level" + i : "Gauntlet", i);
    }

    // A board submits its best time with the typed name, wired as the scene's inspector does.
    static void Board(string prefix, int level)
    {
        var board = Make(prefix + "Board");
        var score = board.AddComponent<ScoreManager>();
        var leaderboard = board.AddComponent<Leaderboard>();
        score.levelCount = level;
        score.gauntlet = level == 9;
        Set(score, "inputName", Text(prefix + "Input"));
        Set(score, "inputScore", Text(prefix + "Score"));
        score.submitScoreEvent = new UnityEvent<string, int>();
        // Lets a submitted name and time reach this board's leaderboard, in the same call.
        score.submitScoreEvent.AddListener(leaderboard.SetLeaderboardEntry);
        Set(leaderboard, "names", Enumerable.Range(1, 3).Select(row => Text(prefix + "Name" + row)).ToList());
        Set(leaderboard, "scores", Enumerable.Range(1, 3).Select(row => Text(prefix + "Time" + row)).ToList());
        // The key is the lower-cased prefix, for example "level3" or "gauntlet", so each board
        // reads and writes its own list of entries.
        Set(leaderboard, "leaderboardKey", prefix.ToLower());
    }

    static void Level(int level)
    {
        var controller = Add<LevelController>("LevelController");
        controller.timerText = Text("Timer");
        // Two, matching the two pickups placed below that carry WinCondition.
        controller.winCount = 2;
        controller.levelCount = level;
        // Even levels count down from 30 and odd levels count up, for example level 2 counts down
        // and level 3 counts up.
        controller.countDown = level % 2 == 0;
        controller.countDownFrom = 30;

        Add<Camera>("Main Camera").transform.position = new Vector3(0, 0.5f, -10);

        // With radius 0.5 at y 0.5, the player's bottom lies on the ground's top at y 0 (ground
        // centre -0.5, height 1).
        var player = Make("Player", 0, 0.5f);
        player.tag = "Player";
        var controls = player.AddComponent<PlayerControls>();
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<CircleCollider2D>().radius = 0.5f;
        player.AddComponent<SpriteRenderer>();
        Set(controls, "sprites", Characters());
        controls.speed = 50;
        controls.maxSpeed = 10;
        controls.dragSpeed = 10;
        controls.maxVertSpeed = 20;
        controls.jumpForce = 12;
        controls.wallJumpForce = 10;
        controls.wallJumpMoveDelay = 0.2f;
        controls.camSpeed = 5;
        controls.ground = 1 << GroundLayer;
        controls.groundCheckPos = Make("GroundCheck", 0, 0).transform;
        controls.wallCheckLeft = Make("WallCheckLeft", -0.5f, 0.5f).transform;
        controls.wallCheckRight = Make("WallCheckRight", 0.5f, 0.5f).transform;
        // Parented only after placing: the parent setter keeps world positions, so the checks stay
        // at the feet and sides and follow the player.
        foreach (var check in new[] { controls.groundCheckPos, controls.wallCheckLeft, controls.wallCheckRight }) check.parent = player.transform;

        // Centred at x 20 with height 6, it blocks the way from x 19.5 to 20.5 and y 0 to 6; it is
        // on the ground layer, so the wall checks see it.
        var door = Box("Door", 20, 3, 1, 6).gameObject;
        // The ground spans x -5 to 60, reaching the inner faces of both walls at -5 and 60.
        var solids = new[] { Box("Ground", 27.5f, -0.5f, 65, 1), Box("WallLeft", -5.5f, 10, 1, 22), Box("WallRight", 60.5f, 10, 1, 22) };
        foreach (var solid in solids) solid.gameObject.layer = GroundLayer;
        door.layer = GroundLayer;
        foreach (var (name, x) in new[] { ("Pickup1", 10f), ("Pickup2", 30f) })
            Box(name, x, 0.5f, 1, 1, true).gameObject.AddComponent<WinCondition>().levelController = controller;

        Box("SpeedBoost", 5, 0.5f, 1, 1, true).gameObject.AddComponent<SpeedBoost>();
        Box("DoorButton", 15, 0.5f, 1, 1, true).gameObject.AddComponent<DoorButton>().door = door;
        var platform = Box("Platform", 35, 3, 3, 0.5f).gameObject;
        // Kinematic, so gravity does not pull it and the physics step does not push it out of
        // other solids.
        platform.AddComponent<Rigidbody2D>().isKinematic = true;
        var mover = platform.AddComponent<MovingPlatform>();
        mover.firstPos = Make("PlatformStart", 35, 3).transform;
        mover.secondPos = Make("PlatformEnd", 45, 3).transform;
        mover.speed = 3;
        // Its top starts 10 below the ground and reaches a player standing there after 20 s.
        Box("Threat", 27.5f, -20, 67, 20, true).gameObject.AddComponent<RisingThreat>().risingSpeed = 0.5f;
    }

    // Each text holds the label that the script appends its figure to.
    static void Results()
    {
        var results = Add<GauntletMenu>("GauntletMenu");
        // Each split text starts with its label, for example "Level 3: ".
        for (int i = 1; i <= 8; i++) Set(results, $"level{i}Data", Text($"Level{i}Split", $"Level {i}: "));
        results.finalData = Text("TotalTime", "Total: ");
    }
}
