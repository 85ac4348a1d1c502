// The player: Unity's part. Registers and loads the scenes, runs frames and reads typed commands.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs the game from text commands: each command changes Host's input state or reads the object
/// tree, then runs a set number of frames.
/// </summary>
public static class Player {
    /// <summary>
    /// Scenes are registered before loading because Host.Reset clears the registry. A null scene
    /// loads build index 0, which is Main.
    /// </summary>
    public static void Start(string scene) {
        Host.Reset();
        Host.Register("Main", 0, MainScene.Build);
        Host.Register("Championship", 1, ChampionshipScene.Build);
        // Loading by index skips build index -1, so Menu can be reached only by its name.
        Host.Register("Menu", -1, MenuScene.Build);
        RatingServer.Start(Model.phpUrlDisplay);
        if (scene == null) SceneManager.LoadScene(0); else SceneManager.LoadScene(scene);
        // LoadScene only queues the load, which runs at the end of a frame. These frames build the
        // scene and run its Awake and Start.
        Frames(5);
    }

    static void Frames(int n) {
        for (int i = 0; i < n; i++) Host.Frame();
    }

    static float F(string s) {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Missing or unparsable arguments throw here. Main catches and logs them.
    /// </summary>
    public static void Command(string line) {
        string[] a = line.Trim().Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return;
        string rest = line.Trim().Substring(a[0].Length).Trim();
        switch (a[0]) {
            case "click": Click(rest); break;
            case "swipe":
                Vector3 from = new Vector3(F(a[1]), F(a[2])), to = new Vector3(F(a[3]), F(a[4]));
                // Duration defaults to 0.3 s, which gives round(0.3 * 60) = 18 interpolated frames
                // after the press frame. The release lands in the ten settling frames.
                int n = System.Math.Max(1, (int)System.Math.Round((a.Length > 5 ? F(a[5]) : 0.3f) * 60));
                Host.Pointer = from; Host.PointerDown = true; Host.Frame();
                for (int i = 1; i <= n; i++) { Host.Pointer = Vector3.Lerp(from, to, (float)i / n); Host.Frame(); }
                Host.PointerDown = false;
                break;
            case "tilt": Host.Acceleration = new Vector3(F(a[1]), F(a[2]), F(a[3])); break;
            case "key": Host.PressKey((KeyCode)System.Enum.Parse(typeof(KeyCode), rest, true)); break;
            // wait and the query commands return early, so only click, swipe, tilt and key get the
            // ten settling frames.
            case "wait": Host.Run(F(rest)); return;
            case "screen": foreach (string s in Screen().Split('\n')) if (s != "") Host.Write(s); return;
            case "quit": Host.QuitRequested = true; return;
            default: Host.Write("log: unknown command " + a[0]); return;
        }
        Frames(10);
    }

    /// <summary>
    /// Search is depth-first and the first match wins. A subtree that isn't Seen is skipped whole,
    /// so children of a hidden parent are never found.
    /// </summary>
    static GameObject Find(Transform t, string name) {
        if (!Seen(t)) return null;
        if (t.name == name) return t.gameObject;
        foreach (Transform c in t) {
            GameObject g = Find(c, name);
            if (g) return g;
        }
        return null;
    }

    // Active and in view: a world object parked beside a flat (orthographic) camera's view is not seen.
    static bool Seen(Transform t) {
        // Example: orthographic size 5 on a 1920x1080 screen gives about 8.9, plus 1, so objects
        // more than 9.9 units sideways from the camera are not seen.
        Camera cam = Camera.main;
        return t.gameObject.activeInHierarchy && (t is RectTransform || !cam || !cam.orthographic
            || Mathf.Abs(t.position.x - cam.transform.position.x) < cam.orthographicSize * UnityEngine.Screen.width / UnityEngine.Screen.height + 1);
    }

    static void Click(string name) {
        GameObject g = null;
        foreach (GameObject r in Host.Roots()) if (!g) g = Find(r.transform, name);
        if (!g) { Host.Write("log: no " + name + " on screen"); return; }
        Button b = g.GetComponent<Button>();
        Toggle t = g.GetComponent<Toggle>();
        Collider c = g.GetComponent<Collider>();
        Collider2D c2 = g.GetComponent<Collider2D>();
        // A Button wins over a Toggle. An object with neither gets OnMouseDown unless a collider
        // on it is disabled; having no collider at all doesn't block it.
        if (b) { if (b.interactable) b.onClick.Invoke(); else Host.Write("log: " + name + " can't be pressed"); }
        else if (t) t.isOn = !t.isOn || t.group; // a tap flips a toggle, but one in a group stays on
        else if ((!c || c.enabled) && (!c2 || c2.enabled)) g.SendMessage("OnMouseDown");
    }

    public static string Screen() {
        var sb = new System.Text.StringBuilder();
        foreach (GameObject r in Host.Roots()) List(r.transform, "", sb);
        return sb.ToString();
    }

    /// <summary>
    /// Prints one line per component of interest, indented two spaces per depth. Disabled
    /// behaviours and unseen subtrees are left out.
    /// </summary>
    static void List(Transform t, string pad, System.Text.StringBuilder sb) {
        GameObject g = t.gameObject;
        if (!Seen(t)) return;
        var lines = new List<string>();
        foreach (Component c in g.GetComponents<Component>()) {
            if (c is Behaviour be && !be.enabled) continue;
            // Images are left out when fully transparent or when the object also has a Selectable,
            // so a button shows only as its bracketed name.
            if (c is Button b) lines.Add("[" + g.name + "]" + (b.interactable ? "" : " (not pressable)"));
            else if (c is Toggle tg) lines.Add((tg.isOn ? "[x] " : "[ ] ") + g.name);
            else if (c is Text tx) lines.Add(g.name + ": \"" + tx.text.Replace("\n", " ") + "\"");
            else if (c is Image im && im.sprite && im.color.a > 0 && !g.GetComponent<Selectable>()) lines.Add(g.name + ": image " + im.sprite.name);
            else if (c is SpriteRenderer sr && sr.enabled && sr.sprite && sr.color.a > 0) lines.Add(g.name + ": image " + sr.sprite.name);
            else if (c is Animator an) {
                // Joins the current state with the names of bool parameters set to true. Nothing
                // is listed when both are empty.
                string s = an.state ?? "";
                foreach (var p in an.parameters) if (p.Value is bool v && v) s += " " + p.Key;
                if (s.Trim() != "") lines.Add(g.name + ": anim " + s.Trim());
            }
        }
        // Labels come from the last frame's OnGUI, since Host clears the list right before calling
        // OnGUI.
        foreach (var l in Host.GuiLabels) if (l.owner == g) lines.Add(g.name + ": label " + l.text);
        foreach (string l in lines) sb.Append(pad).Append(l).Append('\n');
        foreach (Transform c in t) List(c, pad + "  ", sb);
    }

    /// <summary>
    /// The optional first argument names the starting scene. Lines are read until quit or end of
    /// input, and a failing command is logged without stopping the loop.
    /// </summary>
    public static int Main(string[] args) {
        Start(args.Length > 0 ? args[0] : null);
        string line;
        while (!Host.QuitRequested && (line = System.Console.In.ReadLine()) != null) {
            try { Command(line); } catch (System.Exception e) { Host.Write("log: bad command: " + e.Message); }
        }
        RatingServer.Stop();
        return 0;
    }
}
