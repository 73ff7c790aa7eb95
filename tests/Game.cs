/*
 * Starts the splash menu for tests against a local world-clock service. Start gives each run a
 * fresh data folder, online state and a fixed time, and saves any given prefs. Restart then resets
 * the engine, captures console output, registers the scenes and runs two seconds of frames. The
 * accessors read the live singletons and the captured log.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the menu as the example does, in a fresh data folder, online, on a Saturday.</summary>
static class Game
{
    public static DateTime today;
    /// <summary>
    /// The service starts once, on first use of the class, and reads today on each request, so a
    /// test can change the day after starting.
    /// </summary>
    static readonly string clock = WorldClockService.Start(() => today);
    public static StringWriter log;

    public static void Start(params (string key, int value)[] prefs)
    {
        // A new folder per run means no earlier run's saved prefs or data are seen.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "menu-tests", Guid.NewGuid().ToString());
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        today = new DateTime(2026, 12, 12, 9, 0, 0);
        foreach ((string key, int value) in prefs)
            PlayerPrefs.SetInt(key, value);
        Restart();
    }

    /// <summary>Starts again on the same data, and runs 2 s of frames.</summary>
    public static void Restart()
    {
        Engine.Reset();
        log = new StringWriter();
        // Each restart swaps in a new writer, so Count only sees lines logged since then.
        Console.SetOut(log);
        // Set before loading, since building Splash copies it into the manager.
        Scenes.worldClockURL = clock;
        Scenes.Register();
        SceneManager.LoadScene("Splash");
        Engine.Run(2);
    }

    public static UIManagerSplash UI => UIManagerSplash.Instance;
    public static UpdateSQLData Data => UpdateSQLData.Instance;
    public static ExistingDBScript DB => ExistingDBScript.Instance;
    public static SplashPanel Splash => UI.splashPanel;
    public static bool Shown(Component panel) => panel.gameObject.activeInHierarchy;
    public static string[] Icons => new[] { Splash.SoundImage, Splash.VaibrateImage, Splash.DollarImage }.Select(i => i.texture.name).ToArray();
    public static int SavedCoins => int.Parse(DB.Get_General_Info(1, 1));
    /// <summary>
    /// Only whole lines that match exactly are counted.
    /// </summary>
    public static int Count(string line) => log.ToString().Split(Environment.NewLine).Count(l => l == line);

    /// <summary>Clicks a splash menu button and lets the panel change play out.</summary>
    public static void Open(Action click)
    {
        click();
        Engine.Run(1);
    }

    public static void Offline() => Application.internetReachability = NetworkReachability.NotReachable;
}
