// The start of the game: plays the Unity player's part. It builds the scenes (Scenes.cs), runs 60
// frames a second of game time and turns typed commands, one a line, into clicks, touches and keys.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Each frame the host runs moves the game clock on by this much, so one second of game time is
    /// 60 frames.
    /// </summary>
    const float FrameTime = 1f / 60;
    /// <summary>
    /// Set only by the Application.quitting handler below; the read loop in Run, the wait loop and
    /// the result of Command all stop on it.
    /// </summary>
    static bool quit;

    public static void Main()
    {
        Run(Console.In, Console.Out);
    }

    /// <summary>Plays the commands, one a line, until the input ends or the game quits.</summary>
    public static void Run(TextReader input, TextWriter output)
    {
        // Start has to come first, since it registers the scenes and loads build index 0 before
        // any command can find a button.
        Start();
        string line;
        while (!quit && (line = input.ReadLine()) != null) Command(line, output);
        // End of input alone prints nothing; "quit" is written only when a script quit the game.
        if (quit) output.WriteLine("quit");
    }

    /// <summary>Starts the game on a 1080 by 1920 screen at build index 0.</summary>
    public static void Start()
    {
        // float.Parse in drag and wait and the "0.00" formats in Show then always use a point for
        // decimals, whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Reset also forgets the scenes, so Register must follow it; build indexes are given in
        // the order Register adds them.
        Engine.Reset();
        Scenes.Register();
        Screen.width = 1080;
        Screen.height = 1920;
        quit = false;
        // Removing the handler before adding it keeps a single handler when Start runs more than
        // once in the same process.
        Application.quitting -= Quit;
        Application.quitting += Quit;
        // The load is only marked here; the frame after it destroys nothing kept, builds the scene
        // and wakes its scripts.
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        Engine.Frame(FrameTime);
    }

    static void Quit() { quit = true; }

    /// <summary>Carries out one command; false once the game has quit.</summary>
    public static bool Command(string line, TextWriter output)
    {
        // RemoveEmptyEntries lets words be split by several spaces; an empty line gives no words,
        // so FirstOrDefault is null and the case null does nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "click":
                // Only buttons on active objects of the scene are seen, and when names repeat the
                // first in tree order wins.
                Button button = Engine.Live<Button>().FirstOrDefault(b => b.gameObject.name == words[1]);
                if (button == null) output.WriteLine("no button " + words[1]);
                else if (!button.interactable) output.WriteLine(words[1] + " is not interactable");
                else
                {
                    // Set before the handlers run, so a handler that reads the selected object
                    // sees this button.
                    EventSystem.current.currentSelectedGameObject = button.gameObject;
                    // An exception in a handler is logged and the command goes on to its frames.
                    Engine.Guard(() => { button.onClick.Invoke(); return null; });
                    // A scene loaded at the end of this frame starts its scripts in the next one.
                    Engine.Frame(FrameTime);
                    Engine.Frame(FrameTime);
                }
                break;
            case "drag":
                // Four numbers: start X and Y, then end X and Y, in screen units, which the stub
                // camera treats as world units.
                float[] p = words.Skip(1).Select(float.Parse).ToArray();
                // Six frames with one touch each: Began at i 0, Moved for i 1 to 4, Ended at i 5.
                for (int i = 0; i <= 5; i++)
                {
                    var touch = new Touch { phase = i == 0 ? TouchPhase.Began : i == 5 ? TouchPhase.Ended : TouchPhase.Moved };
                    // The touch moves in fifths of the way; "drag 0 0 5 0" touches x = 0, 1, 2, 3,
                    // 4 and 5 at y 0.
                    touch.position = new Vector2(p[0] + (p[2] - p[0]) * i / 5, p[1] + (p[3] - p[1]) * i / 5);
                    Input.mousePosition = touch.position;
                    Input.touches.Add(touch);
                    Engine.Frame(FrameTime);
                    // Clearing after each frame means every touch is seen in exactly one frame.
                    Input.touches.Clear();
                }
                // One more frame with no touch follows the Ended one.
                Engine.Frame(FrameTime);
                break;
            case "wait":
                // round(seconds × 60) frames: "wait 0.5" runs 30 frames, and a wait under half a
                // frame runs none; a quit stops it early.
                for (int frames = (int)Math.Round(float.Parse(words[1]) / FrameTime); frames > 0 && !quit; frames--) Engine.Frame(FrameTime);
                break;
            // Escape is the only key; any other "key" command falls through to the usage text.
            case "key" when words.ElementAtOrDefault(1) == "escape":
                // The key counts as down for one frame only.
                Input.keysDown.Add(KeyCode.Escape);
                Engine.Frame(FrameTime);
                Input.keysDown.Clear();
                break;
            case "show":
                Show(output);
                break;
            case null:
                break;
            default:
                output.WriteLine("commands: click NAME, drag X1 Y1 X2 Y2, wait SECONDS, key escape, show");
                break;
        }
        return !quit;
    }

    static void Show(TextWriter output)
    {
        output.WriteLine("scene: " + Engine.sceneName);
        foreach (Text text in Engine.Live<Text>()) output.WriteLine(text.gameObject.name + ": " + text.text);
        foreach (Button button in Engine.Live<Button>()) output.WriteLine("button " + button.gameObject.name + (button.interactable ? "" : " (off)"));
        // Only ropes with a weigth are printed as links. The grid sits at the origin, so line ends
        // are grid coordinates: an end at (1, 2) is pin 11.
        foreach (Rope rope in Engine.Live<Rope>().Where(r => r.weigth != null))
        {
            LineRenderer line = rope.GetComponent<LineRenderer>();
            output.WriteLine("link " + Scenes.PinAt(line.GetPosition(0)) + "-" + Scenes.PinAt(line.GetPosition(1)));
        }
        // Instantiate names the copies of the SimpleLine prefab this way; subtracting TargetOrigin
        // brings their ends back to grid coordinates.
        foreach (LineRenderer line in Engine.Live<LineRenderer>().Where(l => l.gameObject.name == "SimpleLine(Clone)"))
        {
            output.WriteLine("target " + Scenes.PinAt(line.GetPosition(0) - Scenes.TargetOrigin) + "-" + Scenes.PinAt(line.GetPosition(1) - Scenes.TargetOrigin));
        }
        GameObject hand = GameObject.Find("HandHint");
        // Find sees the hand only while it is active.
        if (hand != null) output.WriteLine("hand " + hand.transform.position.x.ToString("0.00") + " " + hand.transform.position.y.ToString("0.00"));
        // A key never saved prints 0.
        output.WriteLine("prefs: Accepted " + PlayerPrefs.GetInt("Accepted") + ", Coins " + PlayerPrefs.GetInt("Coins") + ", LevelCleared " + PlayerPrefs.GetInt("LevelCleared"));
    }
}
