// The game's scenes, built in code when the game loads them, with only the objects, components,
// field values and button handlers that the scripts use. Sprites and materials are blank
// placeholders; the grid's pin i stands at (i % 5, i / 5).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside a scene load, while scripts get no messages; Awake and OnEnable come
/// only after the builder returns, so every field set here is in place before a script wakes.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// World position of TargetParent; Host subtracts it from target line ends to get back grid
    /// indexes.
    /// </summary>
    public static readonly Vector3 TargetOrigin = new Vector3(0, 6, 0);

    /// <summary>
    /// The order here gives the build indexes: Consent 0, which Host.Start loads, then P-Splash 1,
    /// MainMenu 2, Episodes 3 and Main 4.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("Consent", Consent);
        Engine.AddScene("P-Splash", Splash);
        Engine.AddScene("MainMenu", MainMenu);
        Engine.AddScene("Episodes", Episodes);
        Engine.AddScene("Main", Main);
    }

    /// <summary>The grid index of the pin at a position relative to the grid.</summary>
    public static int PinAt(Vector3 position)
    {
        // Each coordinate is rounded first: (2.9, 1.1) gives 1 × 5 + 3 = 8.
        return (int)Math.Round(position.y) * 5 + (int)Math.Round(position.x);
    }

    static void Consent()
    {
        // Camera.main in the stub is the first live Camera, so every scene that needs one makes
        // it.
        Make("Main Camera").AddComponent<Camera>();
        var screen = Make("Consent").AddComponent<PotraitKroScreneko>();
        screen.isConsent = true;
        // Built inactive, so toggleOnOff gets no Awake or OnEnable until something activates the
        // panel.
        screen.consentObj = Make("ConsentPanel", null, false);
        var toggle = screen.consentObj.AddComponent<toggleOnOff>();
        // The toggle's fields are filled after AddComponent; this is safe only because nothing
        // wakes during a build.
        MakeButton("Toggle", screen.consentObj.transform, toggle.ToggleClicked);
        toggle.myToggle = MakeText("Checkmark", screen.consentObj.transform, "v").gameObject;
        // The checkmark starts hidden, and Accept starts not interactable, so "click Accept"
        // reports that until a script turns it on.
        toggle.myToggle.SetActive(false);
        toggle.accepted = MakeButton("Accept", screen.consentObj.transform, screen.AcceptConsent);
        toggle.accepted.interactable = false;
        // Made at the top of the scene, not under the panel, and hidden.
        screen.consentNext = MakeText("ConsentNext", null, "Loading").gameObject;
        screen.consentNext.SetActive(false);
    }

    static void Splash()
    {
        var splash = Make("next");
        splash.AddComponent<SpriteRenderer>().sprite = Sprite("splash");
        var next = splash.AddComponent<next>();
        next.splashTimer = 2;
        // Must match a name given to AddScene; loading a name that was never registered throws an
        // ArgumentException.
        next.mainMenuName = "MainMenu";
        Make("Canvas");
    }

    static void MainMenu()
    {
        Make("Main Camera").AddComponent<Camera>();
        var chapters = Make("ChapterManager").AddComponent<ChapterManager>();
        // Level buttons carry 1-based names while the handlers get 0-based indexes; Chapter1
        // passes 0 here in the same way.
        MakeButton("Chapter1", null, () => chapters.SelectChapter(0));
        MakeButton("Tutorial", null, chapters.StartTutorial);
        // A load destroys every object that is not kept, so each scene that needs a QuitAPP makes
        // its own.
        Make("QuitAPP").AddComponent<QuitAPP>();
    }

    static void Episodes()
    {
        Make("Main Camera").AddComponent<Camera>();
        var episodes = Make("EpisodeManager").AddComponent<EpisodeManager>();
        episodes.playBtnImage = Sprite("play");
        episodes.rePlayBtnImage = Sprite("replay");
        episodes.allMainImages = new[] { Sprite("chapter1") };
        episodes.mainTitle = Make("MainTitle");
        episodes.mainTitle.AddComponent<Image>();
        MakeText("Title", episodes.mainTitle.transform, "");
        episodes.levelScrollParent = Make("Levels");
        // One button per non-empty line: a file of three lines ending in a newline splits into
        // four pieces, the last empty, and gives Level1 to Level3.
        int levels = LevelFile("LevelGeneration").text.Split('\n').Count(line => line.Length > 0);
        for (int i = 0; i < levels; i++)
        {
            // A C# for loop shares one i across iterations; without this copy every button would
            // pass the final value of i.
            int level = i;
            // Level1 calls SelectLevel(0), Level2 calls SelectLevel(1), and so on.
            Transform button = MakeButton("Level" + (i + 1), episodes.levelScrollParent.transform, () => episodes.SelectLevel(level)).transform;
            MakeText("Label" + (i + 1), button, "");
            // The children of each level button, in order, are its label, its Cleared marker and
            // its Play image, which starts with the play sprite.
            Make("Cleared" + (i + 1), button);
            Make("Play" + (i + 1), button).AddComponent<Image>().sprite = episodes.playBtnImage;
        }
        MakeButton("Back", null, () => episodes.GoBack(2));
        Make("QuitAPP").AddComponent<QuitAPP>();
    }

    static void Main()
    {
        Make("Main Camera").AddComponent<Camera>();
        var grid = Make("Grid");
        // The generator, the manager and the AudioSource share the Grid object, so a GetComponent
        // on the grid finds each of them.
        var generator = grid.AddComponent<LevelGenerator>();
        var manager = grid.AddComponent<LevelManager>();
        grid.AddComponent<AudioSource>();

        // Kept out of the scene as an asset, so the template itself gets no messages and is not a
        // child of the grid.
        var pin = GameObject.Asset("Weight");
        pin.AddComponent<Weight>();
        pin.AddComponent<CircleCollider2D>().radius = 0.3f;
        manager.weightPrefab = pin;
        // Pin i becomes child i of Grid at (i % 5, i / 5); pin 7 stands at (2, 1). Child index and
        // grid index stay equal only while nothing is inserted before the pins.
        for (int i = 0; i < 25; i++)
        {
            // Instantiate puts the copy at the top of the scene; SetParent moves it under the grid
            // before its position is set.
            Transform gridPin = UnityEngine.Object.Instantiate(pin).transform;
            gridPin.SetParent(grid.transform);
            gridPin.localPosition = new Vector3(i % 5, i / 5, 0);
        }
        var rope = GameObject.Asset("Rope");
        rope.AddComponent<Rope>();
        rope.AddComponent<Weight>();
        rope.AddComponent<LineRenderer>();
        rope.AddComponent<SpriteRenderer>().sprite = Sprite("pin");
        rope.AddComponent<CircleCollider2D>().radius = 0.3f;
        // Touches within 0.15 of the rope's line hit this edge collider, while the 0.3 circle
        // covers the pin itself.
        rope.AddComponent<EdgeCollider2D>().edgeRadius = 0.15f;
        // Becomes child 0 of every rope copied from this prefab, the child that ropes for extra
        // links at a pin are nested under.
        Make("Links", rope.transform);
        generator.ropePrefab = rope;
        generator.SimpleLine = GameObject.Asset("SimpleLine");
        generator.SimpleLine.AddComponent<LineRenderer>();
        generator.lineMati = new List<Material> { new Material { name = "red" }, new Material { name = "blue" } };
        generator.RopBulbSprite = Sprite("bulb");
        // Level files are read from a Levels folder beside the executable, not from the working
        // folder; a missing file throws out of the frame that loads this scene.
        generator.LevelGenerationData = LevelFile("LevelGeneration");
        generator.LevelCompletionData = LevelFile("LevelCompletion");
        generator.LevelHintsData = LevelFile("LevelHints");

        generator.TargetParent = Make("TargetParent");
        generator.TargetParent.transform.position = TargetOrigin;
        for (int i = 0; i < 25; i++)
        {
            // Target i sits at TargetOrigin + (i % 5, i / 5), so target 7 is at (2, 7, 0).
            Make("Target", generator.TargetParent.transform).transform.localPosition = new Vector3(i % 5, i / 5, 0);
        }
        // Built hidden, so "show" prints no hand until a script activates it.
        generator.handHint = Make("HandHint", null, false);
        generator.handHint.AddComponent<HandHintControllor>();
        generator.curtain = Make("Curtain");
        generator.levelNumberText = MakeText("levelNumberText", null, "");
        generator.hintsText = MakeText("hintsText", null, "");
        generator.coinsText = MakeText("coinsText", null, "");

        MakeButton("Undo", null, manager.GetPreviousMove);
        MakeButton("Restart", null, manager.RestartNewLevel);
        generator.prevBtn = MakeButton("prevBtn", null, manager.GoBack).gameObject;
        generator.nextBtn = MakeButton("nextBtn", null, manager.LoadNextLevel).gameObject;
        MakeButton("Menu", null, manager.GotoMainMenu);
        MakeButton("Hint", null, generator.RequestHints);

        // The dialog's Menu button has the same name as the top-level one, which is made earlier
        // and so comes first in tree order: "click Menu" reaches the top-level button even while
        // the dialog shows.
        generator.LevelCompletionDB = Make("LevelCompletionDB", null, false);
        MakeButton("Next", generator.LevelCompletionDB.transform, manager.LoadNextLevel);
        MakeButton("Menu", generator.LevelCompletionDB.transform, manager.GotoMainMenu);
        Make("Bulb", generator.LevelCompletionDB.transform);
        MakeText("LevelCleared", generator.LevelCompletionDB.transform, "");

        manager.onImage = Sprite("on");
        manager.offImage = Sprite("off");
        MakeButton("Settings", null, () => manager.HandleSettingsPannel(true));
        manager.SettingsPannel = Make("SettingsPannel", null, false);
        MakeButton("SettingsClose", manager.SettingsPannel.transform, () => manager.HandleSettingsPannel(false));
        // Sound and Music get the same setup: a button in the settings panel with the on sprite
        // and a RectTransform at (100, 0).
        foreach (var toggle in new (string name, Action click)[] { ("Sound", manager.SoundManager), ("Music", manager.MusicManager) })
        {
            Button button = MakeButton(toggle.name, manager.SettingsPannel.transform, toggle.click);
            button.gameObject.AddComponent<Image>().sprite = manager.onImage;
            button.gameObject.AddComponent<RectTransform>().anchoredPosition = new Vector2(100, 0);
        }

        MakeButton("Shop", null, () => manager.HandleInAppPannelPannel(true));
        // The manager and the generator are given the same panel object.
        manager.inAppPannel = generator.inAppPannel = Make("InAppPannel", null, false);
        MakeButton("ShopClose", manager.inAppPannel.transform, () => manager.HandleInAppPannelPannel(false));
        // Buy0 to Buy4 get these amounts in order; inappNumber is the index, so Buy4 has number 4
        // and 0 coins.
        int[] coins = { 10000, 50000, 100000, 500000, 0 };
        for (int i = 0; i < coins.Length; i++)
        {
            var purchase = Make("Buy" + i, manager.inAppPannel.transform).AddComponent<InAppPurchased>();
            purchase.inappNumber = i;
            purchase.coins = coins[i];
            // Added by hand because the object already exists with InAppPurchased on it; its click
            // calls Clicked.
            purchase.gameObject.AddComponent<Button>().onClick.AddListener(purchase.Clicked);
        }
        Make("OpenIAB").AddComponent<InAppBtn>();
        Make("QuitAPP").AddComponent<QuitAPP>();
    }

    /// <summary>
    /// The new object starts at the top of the scene, and SetParent with false keeps its local
    /// position at zero under the parent. Passing false only clears the flag; no OnDisable runs.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        var made = new GameObject(name);
        if (parent != null) made.transform.SetParent(parent, false);
        made.SetActive(active);
        return made;
    }

    static Button MakeButton(string name, Transform parent, Action click)
    {
        var button = Make(name, parent).AddComponent<Button>();
        button.onClick.AddListener(click);
        return button;
    }

    static Text MakeText(string name, Transform parent, string text)
    {
        var made = Make(name, parent).AddComponent<Text>();
        made.text = text;
        return made;
    }

    static Sprite Sprite(string name)
    {
        return new Sprite { name = name };
    }

    static TextAsset LevelFile(string name)
    {
        // Based on AppContext.BaseDirectory, so it works from any working folder, unlike
        // PlayerPrefs, whose file is relative to the working folder.
        return new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Levels", name + ".txt")));
    }
}
