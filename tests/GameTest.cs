/*
 * Base for the game's xUnit tests, run one at a time because they share static state. Each test's
 * constructor resets the saved ints, ad readiness, mouse lock and time scale, routes the console
 * into a buffer, starts the main menu and throws away what starting printed. Tests then drive the
 * game with Program.Type or single frames and check what Lines returns.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as example/ does, from cleared PlayerPrefs, and reads what the console shows.</summary>
public abstract class GameTest
{
    readonly StringWriter console = new StringWriter();

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Advertisement.isInitialized = false;
        MouseLock.MouseLocked = true;
        Time.timeScale = 1;
        Console.SetOut(console);
        Program.Start();
        // Discards the start-up output, so a test's first Lines call sees only what the test
        // itself caused.
        Lines();
    }

    protected static BsicFlowScriptHandler Flow => UnityEngine.Object.FindObjectOfType<BsicFlowScriptHandler>();
    protected static BusSelectionHandler Shop => UnityEngine.Object.FindObjectOfType<BusSelectionHandler>();
    protected static LevelHandlerScript Picker => Shop.levelselectionMenu.GetComponent<LevelHandlerScript>();

    protected static void Type(params string[] lines) => Array.ForEach(lines, Program.Type);

    protected static void Frame() => PlayerLoop.Frame(1 / 64f);

    /// <summary>The console lines since the last call.</summary>
    protected string[] Lines()
    {
        var lines = console.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
        console.GetStringBuilder().Clear();
        return lines;
    }
}
