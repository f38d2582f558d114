using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test as the example does, on the example's scenes, with nothing saved and no key held.
/// </summary>
public abstract class Game
{
    protected Game()
    {
        PlayerPrefs.DeleteAll();
        Application.targetFrameRate = 0;
        foreach (var key in Enum.GetValues<KeyCode>()) Engine.Up(key);
        foreach (var left in Engine.Objects) UnityEngine.Object.Destroy(left);
        Scenes.Register();
        SceneManager.LoadScene(0);
        Wait(2);
    }

    protected static int Scene => SceneManager.GetActiveScene().buildIndex;

    protected static void Wait(int frames = 1)
    {
        for (int i = 0; i < frames; i++) Engine.Frame();
    }

    // Runs frames until done holds, at most the given number; says whether it came to hold.
    protected static bool WaitUntil(Func<bool> done, int frames)
    {
        for (int i = 0; i < frames && !done(); i++) Engine.Frame();
        return done();
    }

    protected static void Press(KeyCode key)
    {
        Engine.Down(key);
        Wait();
        Engine.Up(key);
    }

    protected static GameObject Find(string name) => Engine.Objects.LastOrDefault(g => g.name == name);

    protected static T Get<T>(string name) => Find(name).GetComponent<T>();

    protected static string Text(string name) => Get<TextMeshProUGUI>(name).text;

    protected static Vector3 Position(string name) => Find(name).transform.position;

    // Opens a level from the menu, as its button does, and runs its first frame.
    protected static LevelController Open(int level)
    {
        var levels = Get<LevelManager>("LevelManager");
        typeof(LevelManager).GetMethod(new[] { "", "LoadOne", "LoadTwo", "LoadThree", "LoadFour", "LoadFive", "LoadSix", "LoadSeven", "LoadEight" }[level]).Invoke(levels, null);
        Wait(2);
        return Get<LevelController>("LevelController");
    }

    // Holds RightArrow until both pickups are taken.
    protected static void Win(LevelController controller)
    {
        Engine.Down(KeyCode.RightArrow);
        Assert.True(WaitUntil(() => controller.winAmount == controller.winCount, 300));
        Engine.Up(KeyCode.RightArrow);
    }
}
