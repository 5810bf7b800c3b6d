// The example: does the Unity player's part. It loads the scenes that Scenes builds, runs the frames and takes a
// user's touches, taps and controller input as typed commands, one a line, from standard input.
using System;
using System.Globalization;
using UnityEngine;

public static class Player
{
    /// <summary>
    /// Start runs once, then each line of standard input goes to Command until input ends. Frames
    /// run only when a command asks for them, so nothing in the game moves between lines.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    public static void Start()
    {
        // Number already parses with the invariant culture. This line also makes the game's own
        // parsing and formatting, and the positions Show prints, use a dot for decimals on any
        // host.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        // Register comes first, because the scene loaded here is looked up among the names it
        // adds.
        Engine.Load("Splash Scene");
    }

    public static void Command(string line)
    {
        // Runs of spaces count as one separator. A blank line, or one whose first word starts with
        // #, does nothing.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        try
        {
            switch (w[0])
            {
                case "wait":
                    // The word is in seconds and is turned into whole frames by rounding. If
                    // Engine.Step were 0.02, "wait 1" would run 50 frames, and a wait under half a
                    // step runs none.
                    for (int i = (int)Math.Round(Number(w[1]) / Engine.Step); i > 0; i--) Engine.Frame();
                    break;
                case "tap":
                    GameObject button = GameObject.Find(w[1]);
                    // A missing object and an object without a button control both print no
                    // button. A control that is found still ignores the tap while its collider is
                    // disabled.
                    AutoSpriteControlBase control = button == null ? null : button.GetComponent<AutoSpriteControlBase>();
                    if (control == null) Console.WriteLine("no button " + w[1]);
                    else control.Tap();
                    break;
                case "touch":
                    // anyKeyDown is true only when no key was held before. A second touch without
                    // a release therefore moves the held touch and sets anyKeyDown false.
                    Input.anyKeyDown = !Input.anyKey;
                    Input.anyKey = true;
                    Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0);
                    Engine.Frame();
                    break;
                case "release":
                    Input.anyKey = false;
                    Engine.Frame();
                    break;
                case "pad":
                    Pad(w);
                    Engine.Frame();
                    break;
                case "network":
                    // Any word other than wifi or carrier makes the network unreachable.
                    iPhoneSettings.internetReachability = w[1] == "wifi" ? iPhoneNetworkReachability.ReachableViaLocalAreaNetwork
                        : w[1] == "carrier" ? iPhoneNetworkReachability.ReachableViaCarrierDataNetwork : iPhoneNetworkReachability.NotReachable;
                    break;
                case "platform":
                    // Any word other than editor selects Android.
                    Application.platform = w[1] == "editor" ? RuntimePlatform.WindowsEditor : RuntimePlatform.Android;
                    break;
                case "focus":
                    Engine.Send("OnApplicationFocus", w[1] == "on");
                    break;
                case "show":
                    Show();
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            Console.WriteLine("bad command: " + line);
        }
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static void Pad(string[] w)
    {
        // The forms are pad connect pro, pad disconnect, pad key CODE down, and pad axis N VALUE.
        // For connect, any word other than pro selects the plain model, and for key, any word
        // other than down releases the key. An unknown second word becomes bad command through the
        // FormatException.
        switch (w[1])
        {
            case "connect":
                ControllerDevice.connection = Controller.ACTION_CONNECTED;
                ControllerDevice.productVersion = w[2] == "pro" ? Controller.ACTION_VERSION_MOGAPRO : Controller.ACTION_VERSION_MOGA;
                break;
            case "disconnect":
                ControllerDevice.connection = Controller.ACTION_DISCONNECTED;
                // Clearing keys and axes means a pad that connects again starts with nothing held.
                ControllerDevice.pressed.Clear();
                ControllerDevice.axes.Clear();
                break;
            case "key":
                if (w[3] == "down") ControllerDevice.pressed.Add(int.Parse(w[2]));
                else ControllerDevice.pressed.Remove(int.Parse(w[2]));
                break;
            case "axis":
                ControllerDevice.axes[int.Parse(w[2])] = Number(w[3]);
                break;
            default:
                throw new FormatException();
        }
    }

    /// <summary>
    /// Each object prints its name and position, followed by only the parts it has. Text comes from
    /// SpriteText when both SpriteText and TextMesh are present.
    /// </summary>
    static void Show()
    {
        Console.WriteLine("scene " + Engine.sceneName);
        foreach (GameObject go in Engine.objects)
        {
            string line = go.name + " pos=" + go.transform.position;
            Renderer r = go.renderer;
            if (r != null) line += " renderer=" + (r.enabled ? "on" : "off");
            if (r != null && r.material.mainTexture != null) line += " texture=" + r.material.mainTexture.name;
            SpriteText label = go.GetComponent<SpriteText>();
            TextMesh mesh = go.GetComponent<TextMesh>();
            if (label != null || mesh != null) line += " text=\"" + (label != null ? label.Text : mesh.text) + "\"";
            AudioSource sound = go.GetComponent<AudioSource>();
            if (sound != null) line += " sound=" + (sound.isPlaying ? "playing" : "stopped");
            AutoSpriteControlBase control = go.GetComponent<AutoSpriteControlBase>();
            if (control != null) line += " state=" + control.state;
            Collider c = go.collider;
            if (c != null) line += " collider=" + (c.enabled ? "on" : "off");
            Console.WriteLine(line);
        }
    }
}
