/*
 * Drives the game from standard input. Main builds the scenes through Scenes.Start, then hands
 * each line to Run until the input ends or the engine has quit, and ends with Application.Quit.
 * Run switches on the first word: wait advances engine frames, while call, who and show look up
 * objects through Objects and FindComponent, which both put active objects first. Call invokes a
 * public method by reflection the way a button would, and Show prints the scene tree or one
 * component's public fields through Tree and Describe. All output goes through Engine.Log.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the game on the engine stand-in and turns typed lines into the player's taps and into
/// game time: wait SECONDS, call TARGET.METHOD [ARG], who OBJECT VALUE, show [TARGET], pause, resume,
/// quit. The end of the input quits too.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // The path is the word after --prefs; {"--prefs", "a.txt"} gives a.txt, while a missing
        // flag or a trailing "--prefs" with nothing after it falls back to playerprefs.txt.
        int prefs = Array.IndexOf(args, "--prefs");
        Scenes.Start(prefs >= 0 && prefs + 1 < args.Length ? args[prefs + 1] : "playerprefs.txt");
        string line;
        while (!Engine.hasQuit && (line = Console.ReadLine()) != null) Run(line);
        Application.Quit();
    }

    public static void Run(string line)
    {
        // Splitting into at most two parts keeps the rest intact, spaces and all: "call Foo.Bar
        // hello world" gives ["call", "Foo.Bar hello world"]; a blank line gives no words.
        var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string rest = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "wait":
                // With the invariant culture the decimal point is always a dot. Engine.Run turns
                // seconds into Math.Round(seconds / 0.1) frames, which rounds half to even: "wait
                // 0.25" runs 2 frames. A missing or non-numeric amount makes double.Parse throw,
                // and nothing here catches it.
                Engine.Run(double.Parse(rest, CultureInfo.InvariantCulture));
                Engine.Log($"time {Engine.time:0.0} s");
                break;
            case "call": Call(rest); break;
            case "who":
                var parts = rest.Split(' ', 2);
                // The first object with that name in active-first order is used. who is null if no
                // such object exists or it has no WhoCallMe.
                var who = Objects().FirstOrDefault(g => g.name == parts[0])?.GetComponent<WhoCallMe>();
                if (who == null) { Engine.Log("no WhoCallMe on " + parts[0]); break; }
                // Leaving out the value sets an empty string.
                who.who = parts.Length > 1 ? parts[1] : "";
                Engine.Log(parts[0] + " stands for " + who.who);
                break;
            case "show": Show(rest); break;
            case "pause": Engine.Pause(true); Engine.Log("paused"); break;
            case "resume": Engine.Pause(false); Engine.Log("resumed"); break;
            case "quit": Application.Quit(); break;
            default: Engine.Log("unknown: " + line); break;
        }
    }

    /// <summary>The scene's objects, the active ones first.</summary>
    static GameObject[] Objects() => Engine.objects.OrderBy(g => !g.activeInHierarchy).ToArray();

    /// <summary>
    /// A component whose type name matches wins over an object with that name; only when no type
    /// matches is the named object's first MonoBehaviour used. The result is null if neither is
    /// found.
    /// </summary>
    static Component FindComponent(string target) =>
        Objects().SelectMany(g => g.components).FirstOrDefault(c => c.GetType().Name == target)
        ?? Objects().FirstOrDefault(g => g.name == target)?.components.OfType<MonoBehaviour>().FirstOrDefault();

    /// <summary>What a button does: a public method of a component, with one argument where it takes one.</summary>
    static void Call(string text)
    {
        var words = text.Split(' ', 2);
        int dot = words[0].LastIndexOf('.');
        // "UIManager.CloseButton" gives target UIManager and method CloseButton. Without a dot,
        // dot is -1 and both parts are the whole word. A leading dot (dot 0) keeps the dot in the
        // target.
        string target = dot > 0 ? words[0].Substring(0, dot) : words[0], name = words[0].Substring(dot + 1);
        string arg = words.Length > 1 ? words[1] : null;
        var component = FindComponent(target);
        // Every component on the found component's object is searched for public methods with that
        // name and at most one parameter. The stable OrderBy puts the found component's own
        // methods first. candidates is null when no component was found.
        var candidates = component?.gameObject.components.SelectMany(c => c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
            .Where(m => m.Name == name && m.GetParameters().Length <= 1).Select(m => (c, m))).OrderBy(p => p.c != component).ToList();
        // Methods whose parameter count fits the input come first, and the Concat falls back to
        // any candidate. With Show() and Show(string) and no argument, Show() is picked. With only
        // Show(string), that method still runs and gets "".
        var pick = candidates?.Where(p => p.m.GetParameters().Length == (arg == null ? 0 : 1)).Concat(candidates).FirstOrDefault();
        // A null pick (no component) and an empty list (a default tuple whose method is null) both
        // end here.
        if (pick?.m == null) { Engine.Log("no method " + text); return; }
        var parameters = pick.Value.m.GetParameters();
        // Convert.ChangeType turns the text into the parameter's type, so "3" becomes an int and
        // "true" a bool. A failed conversion throws here, outside the try.
        object[] values = parameters.Length == 0 ? new object[0]
            : new[] { Convert.ChangeType(arg ?? "", parameters[0].ParameterType, CultureInfo.InvariantCulture) };
        try
        {
            var result = pick.Value.m.Invoke(pick.Value.c, values);
            Engine.Log("called " + target + "." + name + (result == null || result is IEnumerator ? "" : " = " + result));
        }
        catch (TargetInvocationException e) { Engine.Report(e.InnerException); }
        // Flushing makes Destroy calls and a scene load asked for by the method happen right away,
        // as at the end of a frame.
        Engine.Flush();
    }

    static void Show(string target)
    {
        if (target == "")
        {
            Engine.Log($"scene {Engine.scene}, time {Engine.time:0.0} s");
            // Only active root objects are walked, each indented one step.
            foreach (var root in Engine.objects.Where(g => g.transform.parent == null && g.activeInHierarchy).ToList()) Tree(root, 1);
            return;
        }
        var g = Objects().FirstOrDefault(o => o.name == target);
        // A named object with no script is printed as a tree. At depth 0 even its hidden direct
        // children are listed.
        if (g != null && g.GetComponent<MonoBehaviour>() == null) { Tree(g, 0); return; }
        var component = FindComponent(target);
        if (component == null) { Engine.Log("nothing named " + target); return; }
        Engine.Log(Describe(component.gameObject));
        foreach (var f in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            var value = f.GetValue(component);
            // Arrays are joined with commas. Other values print through string concatenation.
            Engine.Log("  " + f.Name + " = " + (value is Array a && !(value is string) ? string.Join(", ", a.Cast<object>()) : value));
        }
    }

    static void Tree(GameObject g, int depth)
    {
        string line = Describe(g);
        // A null line skips only this object's own line; its children are still walked.
        if (line != null) Engine.Log(new string(' ', depth * 2) + line);
        // Below depth 0 only active children are followed, and a hidden child's whole subtree is
        // left out.
        foreach (var child in g.transform.children.Where(c => c.gameObject.activeInHierarchy || depth == 0).ToList()) Tree(child.gameObject, depth + 1);
    }

    /// <summary>An object's line: its text, animation, sprite, highlight, sounds; null for an empty text.</summary>
    static string Describe(GameObject g)
    {
        string line = g.name + (g.activeInHierarchy ? "" : " (hidden)");
        foreach (var c in g.components)
        {
            // An empty text hides the line only when the object has exactly two components in all.
            if (c is Text t) { if (t.text == "" && g.components.Count == 2) return null; line += $" \"{t.text}\""; }
            // Collider objects show their position, which places the board's tiles.
            if (c is Collider2D) line += $" at ({g.transform.position.x}, {g.transform.position.y})";
            if (c is InputField input) line += $" [{input.text}]";
            if (c is Animator animator) line += (animator.state == "" ? "" : " anim=" + animator.state) + string.Concat(animator.bools.Where(b => b.Value).Select(b => " " + b.Key));
            if (c is SpriteRenderer sprite) line += $" sprite={sprite.sprite?.name} color={sprite.color}";
            if (c is Image image && image.enabled) line += " highlighted";
            // A null clip prints as an empty name between the commas.
            if (c is AudioSource source && source.played.Count > 0) line += " played=" + string.Join(",", source.played.Select(p => p?.name));
        }
        return line;
    }
}
