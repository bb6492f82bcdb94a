// The engine's part for the game: runs the commands in frames, delivers their input and prints
// the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;

public partial class Host
{
    /// <summary>
    /// BuildHome copies this onto HomeController each time scene 0 is built, so it applies again
    /// whenever the game returns to the home scene.
    /// </summary>
    public bool resetPref;

    public void Start()
    {
        // The screen matches the 640-wide layout that the scenes and the swipe command use: a
        // swipe starting at x 500 ends at 640 − 500 = 140.
        Screen.width = 640;
        Screen.height = 1136;
        // Engine.Start clears input, tweens, native services and ads, then calls Build with index
        // 0.
        Engine.Start(Build);
    }

    public void Run(string line)
    {
        // Extra spaces are dropped, so they do no harm. A missing argument throws
        // IndexOutOfRangeException, which Program's loop reports as a bad command.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "wait":
                // Seconds become frames at 60 each, rounded: "wait 0.5" runs 30 frames, "wait
                // 0.01" runs 1 (0.6 rounds up), and "wait 0.005" runs none.
                Frames((int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * 60));
                break;
            case "click":
                Click(words[1], words.Length > 2 ? words[2] : null);
                Frames(1);
                break;
            case "drag":
                // Each number names an active Tile_n, and its world position becomes one point of
                // a single touch: "drag 1 2 5" presses tile 1, moves over tile 2 and lifts on tile
                // 5. An unknown tile makes Find return null, and the line throws.
                Touches(words.Skip(1).Select(n => (Vector2)Find("Tile_" + n).transform.position).ToList());
                break;
            case "swipe":
                // A left swipe goes from x 500 to 140 and a right one from 140 to 500, both at y
                // 300. Any word other than left counts as right.
                var from = new Vector2(words[1] == "left" ? 500 : 140, 300);
                Touches(new List<Vector2> { from, new Vector2(640 - from.x, 300) });
                break;
            case "key":
                Input.HoldKey(words[1]);
                Frames(1);
                break;
            case "alert":
                if (!NativeAlert.Press(words[1])) Console.WriteLine("No alert button " + words[1]);
                Frames(1);
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("Unknown command: " + line);
                break;
        }
    }

    static void Frames(int count)
    {
        // The loop stops as soon as the game quits, so later commands run no frames.
        for (int i = 0; i < count && !Engine.quit; i++) Engine.Frame();
    }

    /// <summary>
    /// Objects are searched in creation order, and inactive ones are skipped. Destroyed objects are
    /// already gone from Engine.Objects. No match gives null.
    /// </summary>
    public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

    /// <summary>One touch: down on the first point, moving over the next, up on the last; a frame each.</summary>
    static void Touches(List<Vector2> points)
    {
        // A single point is doubled so the touch still has both a Began frame and an Ended frame.
        if (points.Count == 1) points.Add(points[0]);
        for (int i = 0; i < points.Count; i++)
        {
            // Three points give Began, Moved, Ended; two points give Began, Ended.
            TouchPhase phase = i == 0 ? TouchPhase.Began : i == points.Count - 1 ? TouchPhase.Ended : TouchPhase.Moved;
            Input.AddTouch(new Touch { position = points[i], phase = phase });
            Frames(1);
        }
    }

    /// <summary>As a button wired to the method would call it, on the first active component that has it.</summary>
    static void Click(string method, string arg)
    {
        // Scripts are searched in Engine.Live order, so if two active scripts have the method, the
        // one on the earlier-made object is called.
        foreach (MonoBehaviour target in Engine.Live())
        {
            // GetMethods with no flags matches only public methods. A method must also take
            // exactly one parameter when an argument is given and none otherwise.
            MethodInfo m = target.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
            if (m == null) continue;
            Type type = arg == null ? null : m.GetParameters()[0].ParameterType;
            // A Component parameter is filled from the active object named by the argument (for
            // example "click Method Button_3"). Any other parameter type is converted from the
            // text with invariant culture, so "4" becomes the int 4.
            object[] args = arg == null ? new object[0]
                : new[] { typeof(Component).IsAssignableFrom(type) ? Find(arg).GetComponent(type) : Convert.ChangeType(arg, type, CultureInfo.InvariantCulture) };
            // If the method throws, the exception is logged and the command still goes on to its
            // frame.
            Engine.Guard(() => m.Invoke(target, args));
            return;
        }
        Console.WriteLine("Nothing to click: " + method);
    }

    /// <summary>A line for each active object that shows something: text, sprite, colour, slider value, panel position.</summary>
    static void Show()
    {
        // Objects whose parent has a SpriteFont are skipped, so a font's glyphs appear only as the
        // joined text on the font's own line.
        foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy && o.transform.parent?.GetComponent<SpriteFont>() == null))
        {
            var parts = new List<string>();
            foreach (Component c in go.GetComponents<Component>())
            {
                if (c is Text text) parts.Add("\"" + text.text + "\"");
                // An override sprite wins over the sprite. An Image with neither prints its colour
                // instead, so the fade's Hud shows as "colour 0,0,0,1".
                if (c is Image image) parts.Add(image.overrideSprite != null ? image.overrideSprite.name : image.sprite != null ? image.sprite.name
                    : "colour " + string.Join(",", new[] { image.color.r, image.color.g, image.color.b, image.color.a }.Select(Number)));
                if (c is SpriteRenderer renderer && renderer.sprite != null) parts.Add(renderer.sprite.name);
                // The active glyph children are read in creation order. Their sprites are named
                // after their characters, so a font showing 12 prints "12".
                if (c is SpriteFont) parts.Add("\"" + string.Concat(Engine.Objects.Where(o => o.transform.parent == go.transform && o.activeInHierarchy)
                    .Select(o => o.GetComponent<SpriteRenderer>().sprite.name)) + "\"");
                if (c is Slider slider) parts.Add(Number(slider.value) + " of " + Number(slider.maxValue));
                if (c is Scrollbar scrollbar) parts.Add("scrollbar " + Number(scrollbar.value));
            }
            if (go.transform is RectTransform rect)
                parts.Add("at " + Number(rect.anchoredPosition.x) + "," + Number(rect.anchoredPosition.y));
            if (parts.Count > 0) Console.WriteLine(go.name + ": " + string.Join(" ", parts));
        }
    }

    /// <summary>
    /// Prints at most two decimals with no trailing zeros: 0.5 stays 0.5, 2.456 becomes 2.46 and
    /// 3.0 becomes 3.
    /// </summary>
    static string Number(float value) => value.ToString("0.##", CultureInfo.InvariantCulture);
}
