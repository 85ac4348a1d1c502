using System;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Starts the player as a new run would (fresh statics, its own PlayerPrefs file) and keeps what it printed.
static class Play
{
    static readonly StringBuilder output = new StringBuilder();

    public static string Out => output.ToString();

    public static void Start(string scene, Action prefs = null)
    {
        foreach (Type t in typeof(Model).Assembly.GetTypes())
        {
            if (t.ContainsGenericParameters) continue;
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            t.TypeInitializer?.Invoke(null, null);
        }
        output.Clear();
        Host.Output = line => output.AppendLine(line);
        Host.PrefsFile = Path.GetTempFileName();
        prefs?.Invoke();
        Player.Start(scene);
    }

    public static string Do(params string[] commands)
    {
        int from = output.Length;
        foreach (string c in commands) Player.Command(c);
        return output.ToString(from, output.Length - from);
    }

    public static string Screen => Player.Screen();
}
