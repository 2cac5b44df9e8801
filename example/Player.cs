using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the part of the Unity player: starts the Logo scene, runs frames only while a command asks
/// for them, and turns typed commands into the taps and drags a player makes. One command a line:
/// wait S, click PATH, drag PATH PATH, send PATH METHOD, scene NAME, show [PATH]. The end of input
/// quits, disabling every object as the app does when it closes.
/// </summary>
public static class Player
{
    public const float Step = 0.05f;

    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.Write(Run(line));
        }
        Engine.Quit();
    }

    /// <summary>Starts the app: the first scene, Logo, is loaded before the first frame.</summary>
    public static void Start()
    {
        Engine.Reset();
        Scenes.Register();
        SceneManager.LoadScene("Logo");
        Engine.RunFrame(0f);
    }

    public static string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                return "";
            case "wait":
                Wait(double.Parse(words[1], CultureInfo.InvariantCulture));
                return Show("");
            case "click":
                return Click(words[1]);
            case "drag":
                return Drag(words[1], words[2]);
            case "send":
                return Act(words[1], go => go.SendMessage(words[2]));
            case "scene":
                // Loaded at the end of a frame; its Starts run on the next, before any tap.
                SceneManager.LoadScene(words[1]);
                Engine.RunFrame(Step);
                Engine.RunFrame(Step);
                return "";
            case "show":
                return Show(words.Length > 1 ? words[1] : "");
            default:
                return "unknown command: " + line + "\n";
        }
    }

    public static void Wait(double seconds)
    {
        for (int i = (int)Math.Round(seconds / Step); i > 0; i--)
        {
            Engine.RunFrame(Step);
        }
    }

    /// <summary>A tap: NGUI's OnClick message to the object, then one frame.</summary>
    public static string Click(string path)
    {
        return Tappable(path) ?? Act(path, go => go.SendMessage("OnClick"));
    }

    /// <summary>Drags the first object and releases it over the second, then one frame.</summary>
    public static string Drag(string path, string surface)
    {
        GameObject target = Find(surface);
        if (target == null)
        {
            return "no object " + surface + "\n";
        }
        return Tappable(path) ?? Act(path, go =>
        {
            go.SendMessage("OnDragStart");
            go.SendMessage("OnDragEnd", target);
        });
    }

    /// <summary>Why the object can't be tapped, or null when it can.</summary>
    static string Tappable(string path)
    {
        GameObject go = Find(path);
        if (go != null && !go.activeInHierarchy)
        {
            return path + " is inactive: it can't be tapped\n";
        }
        Collider2D collider = go != null ? go.GetComponent<Collider2D>() : null;
        return collider != null && !collider.enabled ? path + " has its collider disabled: it can't be tapped\n" : null;
    }

    static string Act(string path, Action<GameObject> act)
    {
        GameObject go = Find(path);
        if (go == null)
        {
            return "no object " + path + "\n";
        }
        act(go);
        Engine.RunFrame(Step);
        return "";
    }

    /// <summary>An object by its slash path from a root object, inactive ones too.</summary>
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/', 2);
        GameObject root = Engine.Roots.FirstOrDefault(go => go.name == names[0]);
        Transform found = root == null || names.Length == 1 ? root?.transform : root.transform.Find(names[1]);
        return found != null ? found.gameObject : null;
    }

    /// <summary>
    /// The screen: the game time, then each active object under path that shows something, with
    /// its label's text or its sprite's name.
    /// </summary>
    public static string Show(string path)
    {
        StringBuilder screen = new StringBuilder();
        screen.AppendFormat(CultureInfo.InvariantCulture, "time {0:F2}\n", Engine.time);
        foreach (GameObject root in Engine.Roots.ToList())
        {
            Show(root, root.name, path, screen);
        }
        return screen.ToString();
    }

    static void Show(GameObject go, string goPath, string path, StringBuilder screen)
    {
        if (!go.activeSelf)
        {
            return;
        }
        UIWidget widget = go.GetComponent<UIWidget>();
        bool under = path == "" || (goPath + "/").StartsWith(path.TrimEnd('/') + "/", StringComparison.Ordinal);
        if (under && widget is UILabel label && label.enabled)
        {
            screen.Append(goPath + " \"" + label.text + "\"\n");
        }
        else if (under && widget is UISprite sprite && sprite.enabled)
        {
            screen.Append(goPath + (sprite.spriteName != null ? " " + sprite.spriteName : "") + "\n");
        }
        for (int i = 0; i < go.transform.childCount; i++)
        {
            GameObject child = go.transform.GetChild(i).gameObject;
            Show(child, goPath + "/" + child.name, path, screen);
        }
    }
}
