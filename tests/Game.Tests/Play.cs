/*
 * Test harness for starting the game player and driving it. The first Start records every static
 * field of the game's and Ads' assemblies; each Start puts them back, sends Host output to a
 * buffer and points Host at a fresh temp prefs file. It then runs the caller's prefs callback and
 * starts the scene. Do sends commands and returns only the output they added. Because all of this
 * is static, test parallelism is turned off.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Starts the player as a new run would (the game's and stand-ins' statics as at first, its own PlayerPrefs
/// file) and keeps what it printed.
static class Play
{
    /// <summary>
    /// Filled once, on the first Start, after each class constructor has run, so later starts
    /// return to those values.
    /// </summary>
    static Dictionary<FieldInfo, object> initial;
    static readonly StringBuilder output = new StringBuilder();

    public static string Out => output.ToString();

    public static void Start(string scene, Action prefs = null)
    {
        if (initial == null)
        {
            initial = new Dictionary<FieldInfo, object>();
            // Only types without a namespace and without open generic parameters are recorded.
            // RatingServer is excluded, so its statics carry across starts.
            var types = typeof(Model).Assembly.GetTypes().Concat(typeof(Ads).Assembly.GetTypes())
                .Where(t => t.Namespace == null && !t.ContainsGenericParameters && t != typeof(RatingServer));
            foreach (Type t in types)
            {
                // Runs the static constructor first, so the recorded values are the initialized
                // ones, not defaults.
                RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                // Constants and readonly fields are neither recorded nor reset.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsLiteral && !f.IsInitOnly) initial[f] = f.GetValue(null);
            }
        }
        foreach (var kv in initial) kv.Key.SetValue(null, kv.Value);
        output.Clear();
        Host.Output = line => output.AppendLine(line);
        // Set before the prefs callback runs, so seeded prefs go to this run's file; Restart may
        // swap in an earlier path here.
        Host.PrefsFile = Path.GetTempFileName();
        prefs?.Invoke();
        Player.Start(scene);
    }

    public static string Do(params string[] commands)
    {
        // Output length before the commands, so only text they add is returned.
        int from = output.Length;
        foreach (string c in commands) Player.Command(c);
        return output.ToString(from, output.Length - from);
    }

    public static string Screen => Player.Screen();

    /// The first object named so, active or not, in hierarchy order.
    public static GameObject Find(string name)
    {
        // Searches roots in order, including inactive objects; returns null when no object has the
        // name.
        foreach (GameObject r in Host.Roots())
            foreach (Transform t in r.GetComponentsInChildren<Transform>(true)) if (t.name == name) return t.gameObject;
        return null;
    }
}
