// Stand-in for the Unity player, the start of the game here: it creates the start object with the
// Launch component (what Unity does when it opens the start scene), runs frames on the engine
// stand-in and turns typed commands, one a line, into taps, keys, drags and swipes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    /// <summary>Frames run after each command: half a second.</summary>
    public const int FramesPerCommand = 30;

    public static string ResourceFolder
    {
        get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
    }

    public static int Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        string data = args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "colour-by-number");
        Start(data);
        string line;
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0)
                Execute(line);
        }
        Application.Quit();
        return 0;
    }

    /// <summary>A new session on this data folder, as a start of the application.</summary>
    public static void Start(string dataFolder)
    {
        Engine.Reset(ResourceFolder, dataFolder);
        GameObject start = new GameObject("Launch");
        start.SetActive(false);
        Launch launch = start.AddComponent<Launch>();
        // What the start scene's Inspector sets.
        launch.Icon = Resources.Load<Texture2D>("Icon");
        launch.ShareImage = Resources.Load<Texture2D>("ShareImage");
        start.SetActive(true);
        Run(FramesPerCommand);
    }

    public static void Run(int frames)
    {
        for (int i = 0; i < frames && !Engine.HasQuit; i++)
            Engine.Frame();
    }

    /// <summary>Runs one command line, then a few frames.</summary>
    public static void Execute(string line)
    {
        Console.WriteLine("> " + line);
        string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words[0])
            {
                case "tree":
                    foreach (GameObject root in Engine.Roots)
                        Print(root, 0);
                    break;
                case "tap":
                    Tap(Target(words[1]), words.Length > 2 ? words[2].Split(' ') : null);
                    break;
                case "type":
                    Target(words[1]).GetComponent<InputField>().text = words.Length > 2 ? words[2] : string.Empty;
                    break;
                case "pick":
                    Target(words[1]).GetComponent<Dropdown>().value = int.Parse(words[2]);
                    break;
                case "key":
                    Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                    break;
                case "swipe":
                    Swipe(Number(words[1]));
                    break;
                case "drag":
                    Drag(Target(words[1]), Number(words[2]));
                    break;
                case "wait":
                    Run((int)(Number(words[1]) * 60));
                    return;
                case "png":
                    Image image = Target(words[1]).GetComponent<Image>();
                    File.WriteAllBytes(words[2], image.overrideSprite.texture.EncodeToPNG());
                    break;
                case "quit":
                    Application.Quit();
                    return;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    return;
            }
        }
        catch (TargetException e)
        {
            Console.WriteLine(e.Message);
            return;
        }
        catch (Exception e)
        {
            Engine.Report(e);
        }
        Run(FramesPerCommand);
    }

    /// <summary>An id from tree (#12 or 12), else the first active object of that name in tree
    /// order.</summary>
    public static GameObject Target(string text)
    {
        int id;
        GameObject found = null;
        foreach (GameObject root in Engine.Roots)
        {
            found = found ?? Find(root, (go) => int.TryParse(text.TrimStart('#'), out id) ? go.GetInstanceID() == id : go.name == text);
        }
        if (found == null)
            throw new TargetException("no target: " + text);
        return found;
    }

    static GameObject Find(GameObject go, Predicate<GameObject> match)
    {
        if (!go.activeInHierarchy)
            return null;
        if (match(go))
            return go;
        for (int i = 0; i < go.transform.childCount; i++)
        {
            GameObject found = Find(go.transform.GetChild(i).gameObject, match);
            if (found != null)
                return found;
        }
        return null;
    }

    static void Print(GameObject go, int depth)
    {
        if (!go.activeInHierarchy)
            return;
        StringBuilder line = new StringBuilder(new string(' ', depth * 2) + "#" + go.GetInstanceID() + " " + go.name);
        Text text = go.GetComponent<Text>();
        if (text != null)
            line.Append(" \"" + text.text.Replace("\n", "\\n") + "\"");
        InputField input = go.GetComponent<InputField>();
        if (input != null)
            line.Append(" input \"" + input.text + "\"");
        Dropdown dropdown = go.GetComponent<Dropdown>();
        if (dropdown != null)
            line.Append(" value " + dropdown.value);
        Image image = go.GetComponent<Image>();
        if (image != null && image.overrideSprite != null)
            line.Append(" sprite " + image.overrideSprite.rect.width + "x" + image.overrideSprite.rect.height);
        Console.WriteLine(line);
        for (int i = 0; i < go.transform.childCount; i++)
            Print(go.transform.GetChild(i).gameObject, depth + 1);
    }

    /// <summary>A click at the target's centre, or at X Y from its bottom-left corner, delivered
    /// to the first click handler on it or its parents.</summary>
    static void Tap(GameObject target, string[] point)
    {
        RectTransform rect = target.GetComponent<RectTransform>();
        PointerEventData click = new PointerEventData();
        click.position = (Vector2)rect.position;
        if (point != null)
            click.position = click.position - rect.sizeDelta / 2 + new Vector2(Number(point[0]), Number(point[1]));
        IPointerClickHandler handler = Engine.Handler<IPointerClickHandler>(target);
        if (handler == null)
            Console.WriteLine("nothing to tap on " + target.name);
        else
            handler.OnPointerClick(click);
    }

    /// <summary>One finger across the screen, at most 100 pixels a frame.</summary>
    static void Swipe(float dx)
    {
        int steps = Math.Max(2, (int)Math.Ceiling(Math.Abs(dx) / 100));
        Vector3 from = new Vector3(360, 640, 0);
        Input.Touch(from, TouchPhase.Began);
        Engine.Frame();
        for (int i = 1; i <= steps; i++)
        {
            Input.Touch(from + new Vector3(dx * i / steps, 0, 0), TouchPhase.Moved);
            Engine.Frame();
        }
        Input.Touch(from + new Vector3(dx, 0, 0), TouchPhase.Ended);
        Engine.Frame();
    }

    /// <summary>Drags the first list on the target or its parents by DY, at most 50 pixels a
    /// frame; a positive DY moves the content up.</summary>
    static void Drag(GameObject target, float dy)
    {
        IDragHandler handler = Engine.Handler<IDragHandler>(target);
        if (handler == null)
        {
            Console.WriteLine("nothing to drag on " + target.name);
            return;
        }
        PointerEventData drag = new PointerEventData();
        (handler as IBeginDragHandler)?.OnBeginDrag(drag);
        int steps = Math.Max(1, (int)Math.Ceiling(Math.Abs(dy) / 50));
        for (int i = 0; i < steps; i++)
        {
            drag.delta = new Vector2(0, dy / steps);
            handler.OnDrag(drag);
            Engine.Frame();
        }
        (handler as IEndDragHandler)?.OnEndDrag(drag);
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    class TargetException : Exception
    {
        public TargetException(string message) : base(message)
        {
        }
    }
}
