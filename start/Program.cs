// The start: does the engine's part and no more. It opens "Intro" through the scene table, runs
// frames, and reads typed commands from standard input (type "help").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// With "--server" first, LevelServer runs on the port given second (8089 if absent) with an
    /// optional third argument, and no scene opens. Otherwise the scene builder is set before the
    /// first LoadScene, so Scenes.Build makes the scene named by the first argument, or "Intro".
    /// One frame runs before the scene name is printed.
    /// </summary>
    public static int Main(string[] args)
    {
        if (args.Length > 0 && args[0] == "--server")
        {
            LevelServer.Run(args.Length > 1 ? int.Parse(args[1]) : 8089, args.Length > 2 ? args[2] : null);
            return 0;
        }
        Engine.SceneBuilder = Scenes.Build;
        Engine.LoadScene(args.Length > 0 ? args[0] : "Intro");
        Engine.RunFrames(1);
        Console.WriteLine("scene " + Engine.CurrentScene);
        string line;
        // Reading stops at end of input or at a line that is "quit" apart from surrounding spaces.
        // Output is written with Write because Run already ends each of its lines.
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit")
            {
                break;
            }
            Console.Write(Run(line));
        }
        return 0;
    }

    // Runs one typed command and returns what it shows.
    public static string Run(string line)
    {
        var w = new StringWriter();
        // The error count is taken before the command, so the loop at the end lists only the
        // engine errors this command added.
        int errors = Engine.Errors.Count;
        var a = Split(line);
        // Blank lines and lines whose first word starts with "#" return nothing, not even the
        // scene line, so command scripts can hold comments.
        if (a.Count == 0 || a[0].StartsWith("#"))
        {
            return "";
        }
        // Any exception becomes one "error:" line and the scene line is still written. This covers
        // a missing word (a[1] out of range), a bad number and an unknown type in get.
        try
        {
            switch (a[0])
            {
                case "press":
                    Press(a, w);
                    break;
                case "button":
                    Input.Press(a[1]);
                    Engine.RunFrames(2);
                    break;
                case "hold":
                    // The button is held unless the third word is "off": "hold Fire" holds it,
                    // "hold Fire off" releases it.
                    Input.Hold(a[1], a.Count < 3 || a[2] != "off");
                    Engine.RunFrames(1);
                    break;
                case "axis":
                    // The axis keeps its value for exactly one frame and is then reset to 0, so
                    // each command is a single nudge.
                    Input.SetAxis(a[1], Num(a[2]));
                    Engine.RunFrames(1);
                    Input.SetAxis(a[1], 0);
                    break;
                case "mouse":
                    Input.SetMousePosition(new Vector3(Num(a[1]), Num(a[2]), 0));
                    Engine.RunFrames(1);
                    break;
                case "click":
                    // With x and y the mouse moves first; with no coordinates the click lands at
                    // the last position set.
                    if (a.Count > 2)
                    {
                        Input.SetMousePosition(new Vector3(Num(a[1]), Num(a[2]), 0));
                    }
                    Input.Click(0);
                    Engine.RunFrames(2);
                    break;
                case "cell":
                    // Clicks the screen point over a board cell's world position (x*64, y*64), seen through
                    // the board's tk2d camera as the boards' detectLocation reads it back.
                    Camera cam = tk2dCamera.Instance != null ? tk2dCamera.Instance.GetComponent<Camera>() : Camera.main;
                    // Board cells are 64 world units apart: "cell 3 2" clicks the screen point of
                    // world (192, 128, 0). Without a tk2dCamera instance, Camera.main is used.
                    Vector3 p = cam.WorldToScreenPoint(new Vector3(Num(a[1]) * 64, Num(a[2]) * 64, 0));
                    Input.SetMousePosition(p);
                    Input.Click(0);
                    Engine.RunFrames(2);
                    break;
                case "touch":
                    var g = new Gesture();
                    // The position needs both words 2 and 3. Word 2 is also tried as a
                    // SwipeDirection name, so "touch On_Swipe Left" sets only the swipe.
                    if (a.Count > 3)
                    {
                        g.position = new Vector2(Num(a[2]), Num(a[3]));
                    }
                    if (a.Count > 2 && Enum.TryParse(a[2], out EasyTouch.SwipeDirection dir))
                    {
                        g.swipe = dir;
                    }
                    EasyTouch.Raise(a[1], g);
                    Engine.RunFrames(1);
                    break;
                case "gui":
                    // Any second word other than "click" types. In "gui type 2 hello", control 2
                    // gets word 3 only; quote text that holds spaces.
                    if (a[1] == "click")
                    {
                        GUI.Click(a[2]);
                    }
                    else
                    {
                        GUI.Type(int.Parse(a[2]), a.Count > 3 ? a[3] : "");
                    }
                    Engine.RunFrames(1);
                    break;
                case "text":
                    // Typed into a tk2d text input (or the text mesh its label is).
                    TypeText(a[1], string.Join(" ", a.Skip(2)), w);
                    break;
                case "toggle":
                    // A click on a tk2d toggle button, or a tk2d slider dragged to a value.
                    Toggle(a[1], a.Count > 2 ? a[2] : null, w);
                    break;
                case "frames":
                    Engine.RunFrames(a.Count > 1 ? int.Parse(a[1]) : 1);
                    break;
                case "wait":
                    // Seconds become whole frames, truncated, plus one, so at least one frame
                    // runs. With a FrameTime of 0.02, "wait 1" runs 51 frames.
                    Engine.RunFrames((int)(Num(a[1]) / Engine.FrameTime) + 1);
                    break;
                case "load":
                    Engine.LoadScene(a[1]);
                    Engine.RunFrames(1);
                    break;
                case "screen":
                    Screen(w, a.Count > 1 ? a[1] : null);
                    break;
                case "get":
                    // A static field or property is read by its full type name, e.g. "get
                    // GlobalData.PLAYER_GOLD".
                    w.WriteLine(a[1] + " = " + Show(Static(a[1])));
                    break;
                case "help":
                    w.WriteLine("press <object> <method> [arg] | button <name> | hold <name> [off] | axis <name> <value> | mouse <x> <y> | click [x y] | cell <x> <y> | touch <event> [swipe|x y] | gui click <label> | gui type <n> <text> | text <object> <text> | toggle <object> [slider value] | frames <n> | wait <seconds> | load <scene> | screen [filter] | get <Class.member> | quit");
                    break;
                default:
                    w.WriteLine("unknown command: " + a[0]);
                    break;
            }
        }
        catch (Exception e)
        {
            w.WriteLine("error: " + e.Message);
        }
        for (int i = errors; i < Engine.Errors.Count; i++)
        {
            w.WriteLine("error: " + Engine.Errors[i]);
        }
        w.WriteLine("scene " + Engine.CurrentScene);
        return w.ToString();
    }

    // A tk2d button sends its message by name, with an optional argument, to its target.
    static void Press(List<string> a, StringWriter w)
    {
        // Only the first active object with that name is used; inactive objects are skipped, so a
        // hidden button cannot be pressed.
        GameObject target = Engine.Objects.FirstOrDefault(o => o.name == a[1] && o.activeInHierarchy);
        if (target == null)
        {
            w.WriteLine("no object " + a[1]);
            return;
        }
        // A method of that name, of any visibility, must exist on one of the object's components
        // before anything is sent. A wrong name then reports "no receiver" and runs no frame.
        bool found = target.GetComponents<MonoBehaviour>().Any(c => c.GetType().GetMethod(a[2], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static) != null);
        if (!found)
        {
            w.WriteLine("no receiver " + a[2] + " on " + a[1]);
            return;
        }
        if (a.Count > 3)
        {
            int n;
            // A fourth word that parses as an int is sent as an int. Otherwise all remaining words
            // are sent joined as one string: "press Btn Buy 3" sends 3, "press Btn Say hi there"
            // sends "hi there".
            target.SendMessage(a[2], int.TryParse(a[3], out n) ? (object)n : string.Join(" ", a.Skip(3)));
        }
        else
        {
            target.SendMessage(a[2]);
        }
        Engine.RunFrames(1);
    }

    static void Toggle(string name, string value, StringWriter w)
    {
        GameObject target = Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        tk2dUIToggleButton toggle;
        tk2dUIScrollbar slider;
        // With a value the object must carry a tk2dUIScrollbar, whose Value is set. Without one it
        // must carry a tk2dUIToggleButton. Any other case reports "no toggle" and runs no frame.
        if (target != null && value != null && target.TryGetComponent(out slider))
        {
            slider.Value = Num(value);
        }
        else if (target != null && value == null && target.TryGetComponent(out toggle))
        {
            toggle.Toggle();
        }
        else
        {
            w.WriteLine("no toggle " + name);
            return;
        }
        Engine.RunFrames(1);
    }

    static void TypeText(string name, string text, StringWriter w)
    {
        GameObject target = Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        tk2dUITextInput input;
        tk2dTextMesh mesh;
        UnityEngine.UI.InputField field;
        // The first match wins, in this order: tk2d text input, uGUI InputField, then a bare text
        // mesh. The text is assigned directly, with no key events.
        if (target != null && target.TryGetComponent(out input))
        {
            input.Text = text;
        }
        else if (target != null && target.TryGetComponent(out field))
        {
            field.text = text;
        }
        else if (target != null && target.TryGetComponent(out mesh))
        {
            mesh.text = text;
        }
        else
        {
            w.WriteLine("no text input " + name);
            return;
        }
        Engine.RunFrames(1);
    }

    // Each active object's name and its text, one a line: objects with a text, or all whose name holds the filter.
    static void Screen(StringWriter w, string filter)
    {
        // Iterating over a ToList snapshot keeps the loop separate from the live collection. Null
        // entries are skipped.
        foreach (var go in Engine.Objects.ToList())
        {
            if (go == null || !go.activeInHierarchy || (filter != null && go.name.IndexOf(filter, StringComparison.OrdinalIgnoreCase) < 0))
            {
                continue;
            }
            string text = null;
            tk2dTextMesh tm;
            UnityEngine.UI.Text ui;
            if (go.TryGetComponent(out tm))
            {
                text = tm.text;
            }
            else if (go.TryGetComponent(out ui))
            {
                text = ui.text;
            }
            // Without a filter only objects with a text are listed. With a filter every matching
            // object is listed, and one without text shows as its bare name.
            if (text == null && filter == null)
            {
                continue;
            }
            // Line breaks inside a text are shown as " / " so that each object stays on one output
            // line.
            w.WriteLine(text == null ? go.name : go.name + ": " + text.Replace("\n", " / "));
        }
        // GUI controls are listed on every call, whatever the filter.
        foreach (var c in GUI.Controls)
        {
            w.WriteLine("gui " + c);
        }
    }

    static object Static(string path)
    {
        // The path splits at its last dot: "GlobalData.PLAYER_GOLD" gives type "GlobalData" and
        // member "PLAYER_GOLD". Only the assembly holding GlobalData is searched. A path with no
        // dot fails in Substring and comes back as an error line.
        int dot = path.LastIndexOf('.');
        var t = typeof(GlobalData).Assembly.GetType(path.Substring(0, dot));
        string member = path.Substring(dot + 1);
        // A field is looked up first, then a property of the same name. When neither exists,
        // GetValue on null throws and Run reports it.
        var f = t.GetField(member, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
        if (f != null)
        {
            return f.GetValue(null);
        }
        return t.GetProperty(member, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
    }

    static string Show(object v)
    {
        // Collections other than strings print as a bracketed list: an int[] of 1 and 2 shows as
        // "[1, 2]". A string prints as itself, not as its characters.
        if (v is System.Collections.IEnumerable e && !(v is string))
        {
            return "[" + string.Join(", ", e.Cast<object>()) + "]";
        }
        return v == null ? "null" : v.ToString();
    }

    static float Num(string s)
    {
        // The invariant culture makes "0.5" parse the same whatever the machine's locale.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    // Words, with "double quotes" around a word that holds spaces.
    static List<string> Split(string line)
    {
        var r = new List<string>();
        int i = 0;
        while (i < line.Length)
        {
            if (char.IsWhiteSpace(line[i]))
            {
                i++;
                continue;
            }
            // A quote counts only at the start of a word. `text Name "Sir Bob"` gives [text, Name,
            // Sir Bob]. An unclosed quote takes the rest of the line, and `""` gives an empty
            // word.
            if (line[i] == '"')
            {
                int end = line.IndexOf('"', i + 1);
                if (end < 0)
                {
                    end = line.Length;
                }
                r.Add(line.Substring(i + 1, end - i - 1));
                i = end + 1;
                continue;
            }
            int j = i;
            // A quote inside an unquoted word stays part of that word.
            while (j < line.Length && !char.IsWhiteSpace(line[j]))
            {
                j++;
            }
            r.Add(line.Substring(i, j - i));
            i = j;
        }
        return r;
    }
}
