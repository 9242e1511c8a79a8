// The console host: does what the Unity player does for the game. It loads the scene
// "Multiplayerscene" on a 1080x1920 screen, runs frames, and hands typed commands to the game's
// scripts as a player's touches, buttons and device events; replies go to standard output.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null && Execute(line)) { }
    }

    /// <summary>
    /// Registers and loads the scene and runs its first frames; with NETWORK=off, on a device
    /// started without a connection.
    /// </summary>
    public static void Start()
    {
        Screen.width = 1080;
        Screen.height = 1920;
        if (Environment.GetEnvironmentVariable("NETWORK") == "off") Application.internetReachability = NetworkReachability.NotReachable;
        SceneManager.Register(Constants.MULTI_PLAYER_SCENE_NAME, SceneBuilder.Build);
        SceneManager.LoadScene(Constants.MULTI_PLAYER_SCENE_NAME);
        Engine.Run(0.1f);
    }

    /// <summary>
    /// Runs one command line; false once the host should stop. An input is followed by one frame,
    /// as the player handles it within a frame.
    /// </summary>
    public static bool Execute(string line)
    {
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        try
        {
            switch (words[0])
            {
                case "quit": return false;
                case "show": Show(); return true;
                case "wait": Engine.Run(Number(words[1])); return true;
                case "click": Click(words[1]); break;
                case "toggle": Active<Toggle>(words[1]).isOn = !Active<Toggle>(words[1]).isOn; break;
                case "type": Active<InputField>(words[1]).text = string.Join(" ", words.Skip(2)); break;
                case "swipe": Swipe(words[1]); break;
                case "tap": foreach (var trigger in ArenaArea()) trigger.OnPointerClick(new PointerEventData { position = Centre }); break;
                case "shoot": Shoot(words[1], Number(words[2]), Number(words[3])); return true;
                case "network": Application.internetReachability = words[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; break;
                case "background": Engine.Broadcast("OnApplicationPause", true); break;
                case "foreground": Engine.Broadcast("OnApplicationPause", false); break;
                case "opponent": Opponent(words); break;
                default: Console.WriteLine("error: unknown command " + words[0]); return true;
            }
            Engine.Frame();
        }
        catch (HostError e) { Console.WriteLine("error: " + e.Message); }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException) { Console.WriteLine("error: bad arguments for " + words[0]); }
        return true;
    }

    class HostError : Exception { public HostError(string message) : base(message) { } }

    static readonly Vector2 Centre = new Vector2(540, 960);

    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    /// <summary>
    /// The component of type T on the active object of that name.
    /// </summary>
    static T Active<T>(string name) where T : Component
    {
        var found = UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.name == name);
        if (found == null) throw new HostError("no active " + typeof(T).Name + " " + name);
        return found;
    }

    static void Click(string name)
    {
        var button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == name && b.interactable && b.enabled);
        if (button == null) throw new HostError("no active, interactable button " + name);
        button.onClick.Invoke();
    }

    /// <summary>
    /// A 300-pixel drag across the arena area from its centre.
    /// </summary>
    static void Swipe(string direction)
    {
        Vector2 move;
        switch (direction)
        {
            case "left": move = new Vector2(-300, 0); break;
            case "right": move = new Vector2(300, 0); break;
            case "up": move = new Vector2(0, 300); break;
            case "down": move = new Vector2(0, -300); break;
            default: throw new HostError("swipe left, right, up or down");
        }
        foreach (var trigger in ArenaArea()) trigger.OnBeginDrag(new PointerEventData { position = Centre });
        foreach (var trigger in ArenaArea()) trigger.OnEndDrag(new PointerEventData { position = Centre + move });
    }

    /// <summary>
    /// The pointer handlers of the arena area, each of which gets the touches there.
    /// </summary>
    static EventTrigger[] ArenaArea()
    {
        return Active<SwipeManager>("ArenaArea").gameObject.GetComponents<EventTrigger>();
    }

    /// <summary>
    /// Presses a ball, drags the pointer by (dx, dy) over 0.2 s and lets go.
    /// </summary>
    static void Shoot(string ball, float dx, float dy)
    {
        var target = Active<BounceMe>(ball).gameObject;
        var start = new Vector3(540, 300, 0);
        Input.mousePosition = start;
        target.SendMessage("OnMouseDown");
        for (int i = 1; i <= 12; i++)
        {
            Engine.Frame();
            Input.mousePosition = start + new Vector3(dx, dy, 0) * (i / 12f);
        }
        target.SendMessage("OnMouseUp");
        Engine.Frame();
    }

    static void Opponent(string[] words)
    {
        switch (words[1])
        {
            case "room": PhotonOpponent.WaitInRoom(words[2], int.Parse(words[3]), int.Parse(words[4])); break;
            case "join": PhotonOpponent.JoinLocalRoom(words[2], int.Parse(words[3]), int.Parse(words[4])); break;
            case "shoot": PhotonOpponent.RPC("ReceiveShot", new Vector2(Number(words[2]), Number(words[3])), int.Parse(words[4])); break;
            case "score": PhotonOpponent.RPC("ReceiveScore", int.Parse(words[2])); break;
            case "turn": PhotonOpponent.RPC("ReceiveTurn"); break;
            case "leave": PhotonOpponent.Leave(); break;
            default: throw new HostError("opponent room, join, shoot, score, turn or leave");
        }
    }

    /// <summary>
    /// The game state, then what a player sees: each active text, each picture by its art's name,
    /// each muted sound source, the on-screen labels, and the buttons that can be pressed.
    /// </summary>
    static void Show()
    {
        var gameManager = GameManager.GetInstance();
        Console.WriteLine("state: " + (gameManager != null ? gameManager.CurState.ToString() : "none"));
        foreach (var go in Engine.SceneObjects().Where(o => o.activeInHierarchy))
        {
            foreach (var text in go.GetComponents<Text>())
                if (text.enabled && text.text != string.Empty) Console.WriteLine(go.name + ": " + text.text);
            foreach (var mesh in go.GetComponents<TextMesh>())
                if (mesh.text != string.Empty) Console.WriteLine(go.name + ": " + mesh.text);
            foreach (var image in go.GetComponents<Image>())
                if (image.enabled && image.sprite != null && image.color.a > 0) Console.WriteLine(go.name + ": [" + image.sprite.name + "]");
            foreach (var audio in go.GetComponents<AudioSource>())
                if (audio.mute) Console.WriteLine(go.name + ": (muted)");
        }
        foreach (var label in Engine.GuiLabels().Where(l => l != string.Empty)) Console.WriteLine("gui: " + label);
        Console.WriteLine("buttons: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Button>().Where(b => b.interactable && b.enabled).Select(b => b.name)));
    }
}
