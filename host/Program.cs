// Stand-in for Unity's player and the player's finger: builds what the first scene holds (the main
// camera over the arena and the StartGame object), then plays commands from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using FairyGUI;
using UnityEngine;

/// <summary>
/// Reads one command per line: wait &lt;seconds&gt;, click &lt;target&gt;, drag &lt;from&gt;
/// &lt;to&gt;, key &lt;KeyCode&gt;, screen or quit. A target is either x,y in UI coordinates (y
/// down) or the path of a visible UI object.
/// </summary>
static class Program
{
    static void Main()
    {
        // Camera.main finds this camera through the MainCamera tag when PrintScreen projects scene
        // objects.
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>().orthographicSize = 9.6f;
        camera.transform.position = new Vector3(0, 10, -2.6f);
        new GameObject("StartGame").AddComponent<StartGame>();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            var args = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (args.Length == 0) continue;
            bool touch = args[0] == "click" || args[0] == "drag";
            // Targets are resolved before the command runs. One that cannot be found prints "not
            // on screen" and leaves its value null, so the click or drag is skipped without an
            // unknown-command line.
            Vector2? from = touch && args.Length > 1 ? Target(args[1]) : null, to = touch && args.Length > 2 ? Target(args[2]) : null;
            if (args[0] == "wait" && args.Length > 1) Player.Run(float.Parse(args[1], CultureInfo.InvariantCulture));
            else if (args[0] == "click" && from != null) Drag(from.Value, from.Value, 0);
            else if (args[0] == "drag" && from != null && to != null) Drag(from.Value, to.Value, 5);
            else if (args[0] == "key" && args.Length > 1 && Enum.TryParse(args[1], out KeyCode key))
            {
                Input.PressKey(key);
                Player.Step();
            }
            else if (args[0] == "screen") PrintScreen();
            else if (!touch) Console.WriteLine("unknown command: " + line);
        }
        Player.Quit();
    }

    /// <summary>
    /// Each Touch is one frame: a press at from, then moves held frames along the line, then a
    /// release at to. A drag from (0,0) to (100,0) presses at 0, 20, 40, 60, 80 and 100 and
    /// releases at 100, which is seven frames; a click takes two.
    /// </summary>
    static void Drag(Vector2 from, Vector2 to, int moves)
    {
        Touch(from, true);
        for (int i = 1; i <= moves; i++) Touch(from + (to - from) * ((float)i / moves), true);
        Touch(to, false);
    }

    static void Touch(Vector2 ui, bool down)
    {
        // UI y grows downward and Input's y grows upward, so y is flipped here, and the Stage
        // flips it back.
        Input.SetPointer(new Vector3(ui.x, UnityEngine.Screen.height - ui.y, 0), down);
        Player.Step();
    }

    static Vector2? Target(string t)
    {
        var xy = t.Split(',');
        if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
            && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
            return new Vector2(x, y);
        // Objects are listed in drawing order, so when several match, the last one wins, and that
        // is the one nearest the top. A bare name also matches any path ending in /name.
        var hit = Visible().LastOrDefault(v => v.path == t || v.path.EndsWith("/" + t));
        // When nothing matches, the default tuple has a null obj. A match is touched at its
        // centre.
        if (hit.obj != null) return hit.obj.LocalToGlobal(new Vector2(hit.obj.width / 2, hit.obj.height / 2));
        Console.WriteLine("not on screen: " + t);
        return null;
    }

    /// <summary>
    /// Paths start below GRoot and join names with "/". An unnamed child uses its index, so the
    /// unnamed third child of ShopUI is ShopUI/2. Hidden objects are left out, along with
    /// everything under them.
    /// </summary>
    static List<(string path, GObject obj)> Visible()
    {
        var found = new List<(string, GObject)>();
        void Walk(GComponent parent, string prefix)
        {
            for (int i = 0; i < parent.numChildren; i++)
            {
                var child = parent.GetChildAt(i);
                if (!child.visible) continue;
                string path = prefix + (string.IsNullOrEmpty(child.name) ? i.ToString() : child.name);
                found.Add((path, child));
                if (child is GComponent com) Walk(com, path + "/");
            }
        }
        Walk(GRoot.inst, "");
        return found;
    }

    static void PrintScreen()
    {
        foreach (var (path, obj) in Visible())
        {
            var p = obj.LocalToGlobal(Vector2.zero);
            string line = $"{path} ({p.x:0},{p.y:0} {obj.width:0}x{obj.height:0})";
            if (obj is GButton b) line += $" title={b.title}" + (b.selected ? " selected" : "");
            else if (!string.IsNullOrEmpty(obj.text)) line += " text=" + obj.text;
            if (!string.IsNullOrEmpty(obj.icon)) line += " icon=" + obj.icon;
            if (obj is GProgressBar bar) line += $" value={bar.value:0.#}";
            if (obj is GComponent com) foreach (var c in com.controllers) line += $" {c.name}={c.selectedIndex}";
            if (!obj.enabled) line += " disabled";
            Console.WriteLine(line);
        }
        var camera = Camera.main;
        // Only objects with a Collider are listed, at their screen position with y flipped to UI
        // coordinates, so the numbers work as click targets.
        foreach (var o in Player.Live.Where(o => o.GetComponent<Collider>()))
        {
            var s = camera.WorldToScreenPoint(o.transform.position);
            Console.WriteLine($"scene {o.name} at {s.x:0},{UnityEngine.Screen.height - s.y:0}");
        }
    }
}
