// The Unity player's part: registers the scene builders, loads the first scene, and runs frames between input commands.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "Boot");
        string line;
        // The line is read before the quit flag is checked, so after a command requests quit the
        // loop still waits for one more line and then drops it; each command's whole output goes
        // out in a single write.
        while ((line = Console.ReadLine()) != null && !Application.quitRequested)
            Console.Out.Write(Execute(line));
        return 0;
    }

    /// <summary>Registers every scene builder (methods marked [Scene]) and loads the first scene, running its first frame.</summary>
    public static void Start(string firstScene)
    {
        // Scenes are added before the first load so the builder for firstScene is already known by
        // name when it is loaded.
        RegisterScenes();
        SceneManager.LoadNow(firstScene);
        // One frame runs right after the load, so the new scene's objects have had a frame before
        // the first command is read.
        Engine.Step();
    }

    public static void RegisterScenes()
    {
        // Scans every static method, public or not, of every type in this assembly; each name in a
        // [Scene] attribute is added with that method, so one builder can serve several names.
        // CreateDelegate to Action needs a parameterless void method and throws on any other
        // signature.
        foreach (var m in typeof(Program).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
            foreach (var a in m.GetCustomAttributes<SceneAttribute>())
                foreach (var name in a.Names) SceneManager.AddScene(name, (Action)Delegate.CreateDelegate(typeof(Action), m));
    }

    /// <summary>
    /// Parsed with the invariant culture so "0.5" reads the same on any locale; a malformed number
    /// throws FormatException.
    /// </summary>
    static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>Runs one input command and returns what it prints.</summary>
    public static string Execute(string line)
    {
        // Splitting drops empty entries, so repeated spaces between words don't matter; a blank or
        // all-space line gives no words and prints nothing. A command missing a required word
        // throws IndexOutOfRangeException at its w[n] lookup.
        var w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return "";
        var output = new StringWriter();
        switch (w[0])
        {
            case "wait": Engine.Run(Num(w[1])); break;
            case "scene": output.WriteLine(SceneManager.GetActiveScene().name); break;
            case "prefs":
                // Prints each stored preference as "key = value", one per line, in the order
                // PlayerPrefs.All yields them.
                foreach (var kv in PlayerPrefs.All) output.WriteLine(kv.Key + " = " + kv.Value);
                break;
            case "screen": PrintScreen(output); break;
            case "click":
                // The path is cut from the trimmed line rather than rebuilt from w, so spaces
                // inside it stay as typed: "click UI Root/PanelMain/ButtonPause" gives "UI
                // Root/PanelMain/ButtonPause".
                var path = line.Trim().Substring(w[0].Length).Trim();   // a path may hold spaces ("UI Root/...")
                var go = Find(path);
                // GameObject.Find only finds active objects, so a hidden object also lands here;
                // no frame runs on a failed click.
                if (go == null) output.WriteLine("no active object " + path);
                else { UICamera.Click(go); Engine.Step(); }
                break;
            case "tap":
                // A tap is a Began touch and then an Ended touch at the same point, each given its
                // own frame so every phase is seen in a separate frame.
                Input.SetTouch(TouchPhase.Began, new Vector2(Num(w[1]), Num(w[2]))); Engine.Step();
                Input.SetTouch(TouchPhase.Ended, new Vector2(Num(w[1]), Num(w[2]))); Engine.Step();
                break;
            case "press":
                var pressed = Find(w[1]);
                if (pressed == null) output.WriteLine("no active object " + w[1]);
                else { UICamera.Press(pressed, w.Length < 3 || w[2] != "up"); Engine.Step(); }
                break;
            case "touch":
                // Any phase word other than "began" or "moved" counts as Ended.
                var phase = w[1] == "began" ? TouchPhase.Began : w[1] == "moved" ? TouchPhase.Moved : TouchPhase.Ended;
                Input.SetTouch(phase, new Vector2(Num(w[2]), Num(w[3]))); Engine.Step();
                break;
            case "mouse":
                Input.SetMousePosition(new Vector3(Num(w[2]), Num(w[3]), 0));
                // The position is set for every variant; "move" leaves the button alone, "down"
                // presses button 0 and any other word releases it.
                if (w[1] != "move") Input.SetMouseButton(0, w[1] == "down");
                Engine.Step();
                break;
            case "key": Input.TapKey(Input.KeyOf(w[1])); Engine.Step(); break;
            case "mic":
                // An amplitude of 0 clears the supplied samples; otherwise the optional third word
                // gives the sound's length, 1 when absent, so "mic 0.3" gives one second at 0.3.
                Microphone.SuppliedSamples = Num(w[1]) == 0 ? null : Speech(Num(w[1]), w.Length > 2 ? Num(w[2]) : 1f);
                Engine.Step();
                break;
            case "type":
                // The ?. makes input null both when no active object matches and when it has no
                // UIInput, and both print the same message.
                var input = Find(w[1])?.GetComponent<UIInput>();
                if (input == null) output.WriteLine("no input field at " + w[1]);
                else { input.Type(string.Join(" ", w.Skip(2))); Engine.Step(); }
                break;
            case "anim":
                // GetComponentInChildren checks the object itself before its descendants.
                var animator = Find(w[1])?.GetComponentInChildren<Animator>();
                if (animator == null) output.WriteLine("no animator at " + w[1]);
                else { animator.Play(w[2]); Engine.Step(); }
                break;
            case "event":
                var target = Find(w[1]);
                if (target == null) output.WriteLine("no active object " + w[1]);
                else { target.SendMessage(w[2], w.Length > 3 ? Arg(w[3]) : null); Engine.Step(); }
                break;
            // An unknown command prints a message and runs no frame.
            default: output.WriteLine("unknown command " + w[0]); break;
        }
        return output.ToString();
    }

    // What the microphone hears from its next start: half a second of quiet, then a sound of that amplitude, then quiet
    // (15 s at 10 kHz, the talk-back's recording).
    static float[] Speech(float amplitude, float seconds)
    {
        // 150000 samples are the 15 s at 10 kHz that the comment above gives.
        var samples = new float[150000];
        // From sample 5000 (0.5 s) the samples alternate +amplitude and -amplitude, and the end is
        // capped at the buffer length: amplitude 0.3 with 1 second fills samples 5000..14999 and
        // leaves the rest 0, while 20 seconds stops at 150000.
        for (int i = 5000; i < Math.Min(samples.Length, 5000 + (int)(seconds * 10000)); i++) samples[i] = i % 2 == 0 ? amplitude : -amplitude;
        return samples;
    }

    /// <summary>
    /// Tries int first so "3" becomes int 3, then float so "2.5" becomes 2.5f; anything else stays
    /// a string. Both parses use the invariant culture.
    /// </summary>
    static object Arg(string s)
        => int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i
         : float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? (object)f : s;

    /// <summary>An active object by its path from a root ("UI Root/Panel/Button") or by its name alone.</summary>
    public static GameObject Find(string path) => GameObject.Find(path);

    /// <summary>What a player would see: each active object with its labels' text, sprites and position.</summary>
    static void PrintScreen(TextWriter output)
    {
        // FindObjectsOfType returns only active objects, and roots are those with no parent; each
        // one starts a depth-0 walk.
        foreach (var root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
            Print(root, 0, output);
    }

    static void Print(Transform t, int depth, TextWriter output)
    {
        // An inactive object is skipped along with its whole subtree, since none of its children
        // can be active in the hierarchy.
        if (!t.gameObject.activeInHierarchy) return;
        var p = t.position;
        // Two spaces of indent per level, then the name and the world position with up to two
        // decimals, e.g. "  Button (12.5, -250, 0)".
        var line = new string(' ', depth * 2) + t.name + string.Format(CultureInfo.InvariantCulture, " ({0:0.##}, {1:0.##}, {2:0.##})", p.x, p.y, p.z);
        var label = t.GetComponent<UILabel>();
        if (label != null && label.enabled) line += " text=\"" + label.text + "\"";
        var uiText = t.GetComponent<UnityEngine.UI.Text>();
        if (uiText != null && uiText.enabled) line += " text=\"" + uiText.text + "\"";
        var sprite = t.GetComponent<UISprite>();
        // The fill is added only for a partly filled sprite, e.g. " fill=0.35"; a full sprite
        // shows just its name.
        if (sprite != null && sprite.enabled) line += " sprite=" + sprite.spriteName + (sprite.fillAmount < 1 ? string.Format(CultureInfo.InvariantCulture, " fill={0:0.##}", sprite.fillAmount) : "");
        var audio = t.GetComponent<AudioSource>();
        // Only a playing source is listed; a source with no clip prints an empty clip name.
        if (audio != null && audio.isPlaying) line += string.Format(CultureInfo.InvariantCulture, " playing={0} pitch={1:0.###} volume={2:0.##}", audio.clip?.name, audio.pitch, audio.volume);
        output.WriteLine(line);
        // Children are visited in sibling order, one level deeper.
        foreach (Transform child in t) Print(child, depth + 1, output);
    }
}

/// <summary>Marks a static method that builds a scene, with the names the game loads it by.</summary>
[AttributeUsage(AttributeTargets.Method)]
public sealed class SceneAttribute : Attribute
{
    /// <summary>
    /// RegisterScenes adds the method once under each of these names; an attribute with no names
    /// registers nothing.
    /// </summary>
    public readonly string[] Names;
    public SceneAttribute(params string[] names) { Names = names; }
}
