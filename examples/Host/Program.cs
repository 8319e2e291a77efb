// The host: stands in for Unity running the game on a device. It makes the scene's objects, starts the
// login and game server stand-ins on loopback, runs frames, and reads the user's actions from standard input:
// click PATH, type PATH TEXT, key KEY (a device key, e.g. escape: the back key), show NAME, wait SECONDS, screen, quit
// (PATH: a path from a root, NAME or NAME:N).
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using Server;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Lines read from standard input by the reader thread wait here. The main loop takes them, so
    /// frames keep stepping while no command is waiting.
    /// </summary>
    static readonly BlockingCollection<string> lines = new BlockingCollection<string>();

    public static int Main(string[] args)
    {
        string root = FindRoot();
        Application.dataPath = Path.Combine(root, "Assets");
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-host");
        // The first argument, when given, replaces the default replies file. Both servers load
        // their replies from this one file.
        string script = args.Length > 0 ? args[0] : Path.Combine(root, "stubs", "Server", "replies.txt");

        XmlDocument settings = new XmlDocument();
        settings.Load(Path.Combine(Application.dataPath, "Resources", "Data", "settings.xml"));
        LoginServer login = LoginServer.FromFile(script, new Uri(Setting(settings, "LoginServerURL")).Port);
        GameServer game = GameServer.FromFile(script, int.Parse(Setting(settings, "GameServerPort")));
        // Both servers are listening before the scene is built and before any frame steps.
        login.Start();
        game.Start();

        CreateScene();
        // Console.ReadLine blocks, so input is read on its own thread. At the end of input,
        // CompleteAdding lets the main loop tell a finished input apart from a quiet one.
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                lines.Add(line);
            }
            lines.CompleteAdding();
        });
        // A background thread still blocked in ReadLine does not keep the process alive after Main
        // returns.
        reader.IsBackground = true;
        reader.Start();

        // Each pass either runs one waiting command or, when none is waiting, steps one frame.
        // Queued commands therefore run back to back, with frames only inside wait and key.
        while (!Application.quitRequested)
        {
            string line;
            if (lines.TryTake(out line, 0))
            {
                if (!Run(line.Trim()))
                {
                    break;
                }
            }
            else if (lines.IsCompleted)
            {
                // IsCompleted is true only once adding has finished and the queue is empty, so
                // every queued command has run before the loop ends.
                break;
            }
            else
            {
                Frame();
            }
        }
        // The engine is shut down before the game server and the login server stop.
        EngineLoop.Quit();
        game.Stop();
        login.Stop();
        return 0;
    }

    static string FindRoot()
    {
        // Walks up from the current directory, including it, and returns the first folder that
        // holds both Assets and stubs. It throws when no ancestor does.
        for (DirectoryInfo dir = new DirectoryInfo(Directory.GetCurrentDirectory()); dir != null; dir = dir.Parent)
        {
            if (Directory.Exists(Path.Combine(dir.FullName, "Assets")) && Directory.Exists(Path.Combine(dir.FullName, "stubs")))
            {
                return dir.FullName;
            }
        }
        throw new DirectoryNotFoundException("run the host from inside the project");
    }

    static string Setting(XmlDocument settings, string key)
    {
        // Returns the value attribute of the first row, anywhere in the document, whose key
        // matches. When no row matches, the cast gives null and GetAttribute throws.
        return ((XmlElement)settings.SelectSingleNode("//row[@key='" + key + "']")).GetAttribute("value");
    }

    // What the scene holds before any script runs: the root with the start scripts, the UI root and its camera.
    static void CreateScene()
    {
        GameObject ui = new GameObject("UIRoot", typeof(UIRoot));
        GameObject camera = new GameObject("Camera", typeof(Camera), typeof(UICamera));
        camera.tag = "MainCamera";
        camera.transform.SetParent(ui.transform);
        // Main gets the start scripts. Putting UIRoot under Main leaves Main as the only root of
        // the scene.
        GameObject main = new GameObject("Main", typeof(StarController), typeof(AccountControl), typeof(NetGameObject), typeof(TimeManager));
        ui.transform.SetParent(main.transform);
        // GameManager is added last, with uiRoot wired to the scene's UIRoot. The screen command
        // prints from that uiRoot.
        main.AddComponent<GameManager>().uiRoot = ui.GetComponent<UIRoot>();
    }

    static void Frame()
    {
        EngineLoop.Step();
        // Sleeps for the frame's deltaTime, so frames run at about real time. For example, 0.02
        // seconds gives a 20 ms sleep.
        Thread.Sleep((int)(1000 * Time.deltaTime));
    }

    static bool Run(string line)
    {
        // The line is split into at most three parts, so TEXT keeps its inner spaces. For example,
        // "type Form/Name a b" gives "type", "Form/Name" and "a b".
        string[] parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0)
        {
            // A blank line does nothing and keeps the loop running.
            return true;
        }
        switch (parts[0])
        {
            case "quit":
                return false;
            case "wait":
                // Counts game time, not wall time. The wait ends early once the application asks
                // to quit.
                float end = Time.time + float.Parse(parts[1]);
                while (Time.time < end && !Application.quitRequested)
                {
                    Frame();
                }
                break;
            case "screen":
                GameManager gm = GameManager.GetInstance();
                // When no GameManager instance exists, it falls back to the object named UIRoot.
                Print(gm != null ? gm.uiRoot.transform : GameObject.Find("UIRoot").transform, 0);
                break;
            case "show":
                PanelManager.GetInstance().ShowPanel(parts[1]);
                break;
            case "key":
                // Down for one frame, as a press is.
                Input.pressed = (KeyCode)Enum.Parse(typeof(KeyCode), parts[1], true);
                Frame();
                // The key is reset after its one frame, so the next frame sees nothing pressed.
                Input.pressed = KeyCode.None;
                break;
            case "click":
            case "type":
                GameObject go = Find(parts[1]);
                if (go == null)
                {
                    Console.WriteLine("no active object " + parts[1]);
                }
                else if (parts[0] == "click")
                {
                    // A tap reaches no object whose collider the code turned off, as NGUI's camera casts on colliders.
                    Collider collider = go.GetComponent<Collider>();
                    if (collider != null && !collider.enabled) Console.WriteLine("not clickable " + parts[1]);
                    else UICamera.Notify(go, "OnClick", null);
                }
                else if (go.GetComponent<UIPopupList>() != null)
                {
                    // For a popup, the text sets the selected value. A type command with no TEXT
                    // sets an empty string.
                    go.GetComponent<UIPopupList>().value = parts.Length > 2 ? parts[2] : string.Empty;
                }
                else
                {
                    go.GetComponent<UIInput>().value = parts.Length > 2 ? parts[2] : string.Empty;
                }
                break;
            default:
                // An unknown command prints the usage line and the loop goes on.
                Console.WriteLine("commands: click PATH, type PATH TEXT, key KEY, show NAME, wait SECONDS, screen, quit");
                break;
        }
        return true;
    }

    // PATH is a path from a root, or the name of an active object; "NAME:N" is the Nth active one of that name.
    static GameObject Find(string path)
    {
        GameObject go = GameObject.Find(path);
        // A path containing a slash returns GameObject.Find's result even when it is null. Only a
        // bare name goes on to the search by name.
        if (go != null || path.Contains("/"))
        {
            return go;
        }
        int colon = path.LastIndexOf(':');
        int skip = 0;
        // N counts from 1. For example, "Button:3" searches for Button with skip 2, giving the
        // third active match. The check colon > 0 keeps a leading colon, and a suffix that is not
        // a number stays part of the name.
        if (colon > 0 && int.TryParse(path.Substring(colon + 1), out skip))
        {
            path = path.Substring(0, colon);
            skip--;
        }
        foreach (GameObject r in EngineLoop.Roots)
        {
            // skip is passed by ref, so the count carries across roots in the order
            // EngineLoop.Roots gives them.
            Transform t = FindActive(r.transform, path, ref skip);
            if (t != null)
            {
                return t.gameObject;
            }
        }
        return null;
    }

    static Transform FindActive(Transform t, string name, ref int skip)
    {
        // An inactive object cuts off its whole subtree from the search.
        if (!t.gameObject.activeInHierarchy)
        {
            return null;
        }
        // The name is tested first, so skip only drops on matches. The post-decrement returns the
        // match seen while skip is 0. With skip 2, the first two matches are passed over.
        if (t.name == name && skip-- <= 0)
        {
            return t;
        }
        // The search is depth-first, and a parent is checked before its children.
        foreach (Transform child in t)
        {
            Transform found = FindActive(child, name, ref skip);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    static void Print(Transform t, int depth)
    {
        // activeSelf hides the object and everything under it.
        if (!t.gameObject.activeSelf)
        {
            return;
        }
        // Each level indents two spaces. An example line is `  Name "Hi" [icon] <abc> (on)`.
        StringBuilder sb = new StringBuilder(new string(' ', depth * 2)).Append(t.name);
        UILabel label = t.GetComponent<UILabel>();
        if (label != null && label.text != string.Empty)
        {
            sb.Append(" \"").Append(label.text).Append('"');
        }
        UISprite sprite = t.GetComponent<UISprite>();
        if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName))
        {
            sb.Append(" [").Append(sprite.spriteName).Append(']');
        }
        UIInput input = t.GetComponent<UIInput>();
        if (input != null)
        {
            // A password field prints one asterisk for each character instead of its value.
            sb.Append(" <").Append(input.inputType == UIInput.InputType.Password ? new string('*', input.value.Length) : input.value).Append('>');
        }
        UIPopupList popup = t.GetComponent<UIPopupList>();
        if (popup != null)
        {
            sb.Append(" <").Append(popup.value).Append('>');
        }
        UIToggle toggle = t.GetComponent<UIToggle>();
        if (toggle != null)
        {
            sb.Append(toggle.value ? " (on)" : " (off)");
        }
        Console.WriteLine(sb.ToString());
        foreach (Transform child in t)
        {
            Print(child, depth + 1);
        }
    }
}
