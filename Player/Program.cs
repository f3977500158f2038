/*
 * Drives the game without a screen, from standard input: Main reads --data and --offline, Start
 * clears leftover static state and loads scene 0, and each input line then runs as one command. A
 * command can wait, click, look or set, or it can name an object and a method to call on it by
 * reflection. Click, set and method calls each step one frame afterwards. Wait steps as many
 * frames as fit in its seconds, so the effects appear in the next look.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does the Unity player's part. Registers the scene builders, loads scene 0, then
/// runs frames at 30 per second of game time while it reads typed commands.
/// </summary>
public static class Player
{
    const float Frame = 1f / 30f;

    public static void Main(string[] args)
    {
        string data = null;
        bool offline = false;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--data") data = args[++i];
            else if (args[i] == "--offline") offline = true;
        }
        Start(data, offline);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Reflection wraps exceptions thrown by invoked methods, so the inner message is
            // printed when there is one, and a failing command does not end the loop.
            try { Console.Write(Run(line)); }
            catch (Exception e) { Console.WriteLine((e.InnerException ?? e).Message); }
        }
    }

    /// <summary>Sets the device (data folder, network) and loads the login scene.</summary>
    public static void Start(string data, bool offline)
    {
        if (data != null) Application.persistentDataPath = System.IO.Path.GetFullPath(data);
        Directory.CreateDirectory(Application.persistentDataPath);
        Application.internetReachability = offline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
        Scenes.Register();
        // A start is a new process: the SDK and the store are not initialised yet (tests start
        // several times in one process).
        BackEnd.Backend.IsInitialized = false;
        // Every static non-public field of Purchaser is set to null, so nothing in those fields
        // carries over from an earlier start in the same process.
        foreach (FieldInfo f in typeof(Purchaser).GetFields(BindingFlags.Static | BindingFlags.NonPublic)) f.SetValue(null, null);
        Engine.Reset();
        SceneManager.LoadScene(0);
        // One frame is stepped so the loaded scene runs before any command is read.
        Engine.Step(Frame);
    }

    /// <summary>Runs one command and returns what it printed.</summary>
    public static string Run(string line)
    {
        string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return "";
        var output = new StringWriter();
        switch (w[0])
        {
            case "wait":
                Wait(float.Parse(w[1], CultureInfo.InvariantCulture));
                break;
            case "click":
                Input.Click();
                Engine.Step(Frame);
                break;
            case "look":
                Look(w.Length > 1 ? Find(w[1]) : null, output);
                break;
            case "set":
                // Words after the field name are joined with single spaces, so set can write text
                // with spaces, though runs of spaces collapse to one.
                Set(Find(w[1]), w[2], string.Join(" ", w.Skip(3)));
                Engine.Step(Frame);
                break;
            default:
                // Any other first word is an object name, the second a method (optionally
                // Component.Method) and the rest its arguments, e.g. "Choice OpenPicking 2".
                Call(Find(w[0]), w[1], w.Skip(2).ToArray(), output);
                Engine.Step(Frame);
                break;
        }
        return output.ToString();
    }

    public static void Wait(float seconds)
    {
        // Steps whole frames while under seconds less half a frame, which rounds to the nearest
        // count: 0.1 s runs 3 frames (t = 0, 0.033, 0.067) and 0 s runs none.
        for (float t = 0; t < seconds - Frame / 2; t += Frame) Engine.Step(Frame);
    }

    /// <summary>A scene object by name, active or not (a button can sit on a closed popup).</summary>
    public static GameObject Find(string name) =>
        GameObject.Find(name) ?? Engine.LiveObjects().FirstOrDefault(g => g.name == name) ?? throw new ArgumentException("no object " + name);

    static void Call(GameObject g, string method, string[] args, TextWriter output)
    {
        // A button may also open or close an object itself (SetActive); "Component.Method" names the component.
        string[] named = method.Split('.');
        method = named.Last();
        // The GameObject itself is tried before its components, so SetActive can be called on it;
        // with a Component prefix, only components of that type name are searched.
        foreach (object c in new object[] { g }.Concat(g.GetComponents<Component>()).Where(c => named.Length == 1 || c.GetType().Name == named[0]))
        {
            // The first public method with a matching name and parameter count is taken, so
            // overloads with the same number of parameters are not told apart.
            MethodInfo m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            if (m == null) continue;
            string press = string.Join(" ", new[] { c.GetType().Name + "." + method }.Concat(args));
            // Scenes.Buttons maps the press text (type, method and arguments) to the name of a
            // Button field on that component; if that button is not interactable, the call is
            // reported as locked and never invoked.
            if (Scenes.Buttons.TryGetValue(press, out string button) && c.GetType().GetField(button)?.GetValue(c) is Button b && !b.interactable)
            {
                output.WriteLine(button + " is locked");
                return;
            }
            object[] values = m.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            object result = m.Invoke(c, values);
            if (m.ReturnType != typeof(void)) output.WriteLine(result);
            return;
        }
        throw new ArgumentException("no method " + method + " on " + g.name);
    }

    static void Set(GameObject g, string field, string value)
    {
        foreach (Component c in g.GetComponents<Component>())
        {
            // For each component, a writable property of that name is used before a field, and the
            // first component that has either one takes the value.
            PropertyInfo p = c.GetType().GetProperty(field);
            if (p != null && p.CanWrite)
            {
                p.SetValue(c, Convert.ChangeType(value, p.PropertyType, CultureInfo.InvariantCulture));
                return;
            }
            FieldInfo f = c.GetType().GetField(field);
            if (f == null) continue;
            object current = f.GetValue(c);
            // Fields holding a text widget keep the widget and only have its text replaced; any
            // other field gets the converted value.
            if (current is InputField input) input.text = value;
            else if (current is Text text) text.text = value;
            else if (current is TextMeshProUGUI tmp) tmp.text = value;
            else f.SetValue(c, Convert.ChangeType(value, f.FieldType, CultureInfo.InvariantCulture));
            return;
        }
        throw new ArgumentException("no field " + field + " on " + g.name);
    }

    /// <summary>Prints the active texts under an object (or the whole screen), as a person reads them.</summary>
    static void Look(GameObject root, TextWriter output)
    {
        var roots = root != null ? new[] { root } : Engine.LiveObjects().Where(g => g.transform.parent == null).ToArray();
        foreach (GameObject r in roots)
            foreach (GameObject g in r.GetComponentsInChildren<Transform>().Select(t => t.gameObject).Where(g => g.activeInHierarchy))
            {
                // Each active object reports the first non-empty text among its Text,
                // TextMeshProUGUI and InputField components, and objects without text print
                // nothing.
                string text = g.GetComponents<Component>().Select(c => c is Text t ? t.text : c is TextMeshProUGUI m ? m.text : c is InputField i ? i.text : null)
                               .FirstOrDefault(s => !string.IsNullOrEmpty(s));
                if (text != null) output.WriteLine(Path(g) + ": " + text);
            }
    }

    /// <summary>
    /// Builds a slash-separated path from the root down, e.g. UIManager/Coin.
    /// </summary>
    static string Path(GameObject g) => g.transform.parent == null ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name;
}
