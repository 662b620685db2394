// Plays Unity's part for the game's scripts: builds the scenes MainMenu and Level1 in code when they are
// loaded, as the editor's scene files would hold them, runs the frame loop and hands typed input to the scripts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Game seconds per step: 1/64 s, which is exact in binary, so "wait 1" runs 64 frames and
    /// "wait 2" runs 128, while a wait of 0 or less runs none.
    /// </summary>
    const float FrameLength = 1 / 64f;
    /// <summary>
    /// Only scripts registered through Add can be clicked, so components added straight with
    /// AddComponent, such as the player's DamageManager, never are.
    /// </summary>
    static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
    /// <summary>
    /// These objects are built active so their scripts get Awake and Start in the scene's first
    /// frame, and are hidden once that frame has run.
    /// </summary>
    static GameObject[] hideAfterFirstFrame = new GameObject[0];
    static bool quit;

    static Program()
    {
        // Every load, from Start or from a script's own LoadScene call, rebuilds through this
        // handler, and any scene name other than MainMenu builds the level.
        SceneManager.sceneLoaded += scene =>
        {
            scripts.Clear();
            if (scene.name == "MainMenu") BuildMainMenu();
            else BuildLevel();
        };
        Application.quitting += () => quit = true;
    }

    public static void Main()
    {
        Start();
        string line;
        while (!quit && (line = Console.ReadLine()) != null) Type(line);
    }

    public static void Start()
    {
        quit = false;
        SceneManager.LoadScene("MainMenu");
        // Runs the first frame at once, so Awake, Start and the first-frame hiding are done before
        // any typed line.
        Step();
    }

    /// <summary>`Name [arg]` clicks a button, `key Escape` presses the back key, `wait S` lets S seconds pass.</summary>
    public static void Type(string line)
    {
        // Splits into at most two parts: the command word and the rest kept whole, so "ButtonsMenu
        // pause" gives the argument pause, and a blank line gives one empty word and does nothing.
        var words = line.Trim().Split(' ', 2);
        if (words[0] == "key") Step(Enum.Parse<KeyCode>(words[1]));
        else if (words[0] == "wait") for (float t = float.Parse(words[1]); t > 0; t -= FrameLength) Step();
        else if (words[0] != "")
        {
            Click(words[0], words.Length > 1 ? words[1] : null);
            Step();
        }
    }

    static void Click(string name, string arg)
    {
        // DeclaredOnly keeps out inherited methods such as Invoke or ToString. Only the object's
        // activity is checked, not the script's enabled flag, and the earliest-added match wins.
        var script = scripts.FirstOrDefault(s => s.gameObject.activeInHierarchy &&
            s.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null);
        if (script == null)
        {
            Console.WriteLine("No active script has " + name);
            return;
        }
        try
        {
            // An argument that parses as an int is passed as an int, and anything else as a
            // string: "levelButtonClicked 3" passes 3, and no argument means a parameterless call.
            var args = arg == null ? null : new[] { int.TryParse(arg, out var n) ? n : (object)arg };
            script.GetType().GetMethod(name).Invoke(script, args);
        }
        catch (Exception e)
        {
            // Exceptions thrown inside the called method arrive wrapped in
            // TargetInvocationException, so the inner one is printed and input goes on.
            var error = e.InnerException ?? e;
            Console.WriteLine(error.GetType().Name + ": " + error.Message);
        }
    }

    static void Step(params KeyCode[] keysDown)
    {
        PlayerLoop.Frame(FrameLength, keysDown);
        foreach (var g in hideAfterFirstFrame) g.SetActive(false);
        hideAfterFirstFrame = new GameObject[0];
    }

    /// <summary>
    /// Only called while a scene loads, when PlayerLoop.Show prints nothing, so building a scene is
    /// silent.
    /// </summary>
    static GameObject Make(string name, bool active = true, Transform parent = null)
    {
        var g = new GameObject(name);
        g.SetActive(active);
        g.transform.SetParent(parent);
        return g;
    }

    static T Add<T>(GameObject g) where T : MonoBehaviour, new()
    {
        var script = g.AddComponent<T>();
        scripts.Add(script);
        return script;
    }

    /// <summary>
    /// A Text prints "name: value" each time its text changes, so the name given here starts those
    /// console lines, as in "HP: 40".
    /// </summary>
    static Text Label(string name) => Make(name).AddComponent<Text>();

    static void BuildMainMenu()
    {
        var canvas = Make("Canvas");
        var flow = Add<BsicFlowScriptHandler>(canvas);
        flow.bgMusic = Make("BgMusic");
        flow.bgMusic.AddComponent<AudioSource>();
        var settings = Make("Settingmeu");
        Make("Loading").AddComponent<Image>().enabled = false;
        flow.levelMenu = Make("Menu");
        var shop = Add<BusSelectionHandler>(canvas);
        shop.carselectionmenu = flow.busSelectionMenu = Make("Shop");
        shop.buyButton = Make("BuyButton", true, flow.busSelectionMenu.transform);
        shop.selectbutton = Make("SelectButton", true, flow.busSelectionMenu.transform);
        shop.busPrice = Label("BusPrice");
        shop.userCashText = Label("Cash");
        shop.busPrices = new[] { 500, 1000, 2000, 3500, 5000 };
        var picker = Add<LevelHandlerScript>(shop.levelselectionMenu = Make("LevelPicker"));
        picker.locks = Enumerable.Range(1, 15).Select(i => Make("Lock" + i, true, picker.transform)).ToArray();
        hideAfterFirstFrame = new[] { settings, shop.levelselectionMenu };
    }

    static void BuildLevel()
    {
        var player = Make("Player");
        player.tag = "Player";
        player.AddComponent<DamageManager>().hp = 100;
        player.AddComponent<GunHanddle>().CurrentGun = new Gun { Clip = 30, ClipSize = 30 };
        var hud = Add<PlayerHUD>(Make("HUD"));
        GameObject GunObject(int i) => Make("Gun" + i, false, player.transform);
        (hud.gun1, hud.gun2, hud.gun3) = (GunObject(1), GunObject(2), GunObject(3));
        (hud.gun4, hud.gun5, hud.gun6) = (GunObject(4), GunObject(5), GunObject(6));
        hud.Player = player;
        hud.GameOver = Make("GameOver", false);
        hud.pauseMenu = Make("PauseMenu", false);
        hud.HPtext = Label("HP");
        hud.AmmoText = Label("Ammo");
        hud.levelSpwaner = Make("LevelSpawner").transform;
        // The level objects are created in order, so child i - 1 of the spawner is Level i.
        for (int i = 1; i <= 31; i++) Make("Level" + i, false, hud.levelSpwaner);
        var score = Add<ScoreManager>(Make("Score"));
        score.totalEnemies = Label("Targets");
        score.hittedEnemies = Label("Hits");
        score.gameCompleteMenu = Make("LevelComplete", false);
        Add<RotationManager>(Make("MinimapCamera")).fpscmain = player.transform;
        Make("GoogleAds").AddComponent<GoogleMobileAdsDemoScript>();
    }
}
