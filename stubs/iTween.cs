// Stand-in for the iTween tweening plug-in: the members and hash keys the game calls.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only these five curves exist here. A string easetype naming any other curve of the real
    /// plug-in makes Enum.Parse in Launch throw.
    /// </summary>
    public enum EaseType { linear, easeOutSine, easeInOutSine, easeOutBack, easeOutExpo }

    enum Kind { Move, MoveBy, Scale, RotateBy, Value }

    static readonly List<iTween> running = new List<iTween>();

    Kind kind;
    Hashtable args;
    EaseType ease = EaseType.easeOutExpo;
    float time = 1, delay, elapsed;
    bool started, done, local, unscaled;
    Vector3 from, to;
    float fromValue, toValue;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
    public static void MoveTo(GameObject target, Vector3 position, float time) { Launch(target, Hash("position", position, "time", time), Kind.Move); }
    public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveBy); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }
    public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, Kind.RotateBy); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value); }

    public static void Stop(GameObject target)
    {
        foreach (iTween t in running.ToArray())
            if (t != null && t.gameObject == target) t.End();
    }

    public static void Stop()
    {
        foreach (iTween t in running.ToArray())
            if (t != null) t.End();
        running.Clear();
    }

    static void Launch(GameObject target, Hashtable args, Kind kind)
    {
        // Tweens of one kind on the same object run side by side here. The real iTween's conflict
        // check stops one of them.
        iTween t = target.AddComponent<iTween>();
        t.kind = kind;
        t.args = args;
        if (args.Contains("time")) t.time = F(args["time"]);
        if (args.Contains("delay")) t.delay = F(args["delay"]);
        t.local = args.Contains("islocal") && (bool)args["islocal"];
        t.unscaled = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
        object e = args["easetype"];
        if (e is EaseType) t.ease = (EaseType)e;
        else if (e is string) t.ease = System.Enum.Parse<EaseType>((string)e, true);
        running.Add(t);
    }

    static float F(object o) { return System.Convert.ToSingle(o); }

    float Key(string key, float current) { return args.Contains(key) ? F(args[key]) : current; }

    Vector3 Keys(Vector3 current)
    {
        return new Vector3(Key("x", current.x), Key("y", current.y), Key("z", current.z));
    }

    Vector3 Current()
    {
        if (kind == Kind.Scale) return transform.localScale;
        if (kind == Kind.RotateBy) return transform.localEulerAngles;
        return local ? transform.localPosition : transform.position;
    }

    void Begin()
    {
        started = true;
        from = Current();
        switch (kind)
        {
            case Kind.Move:
                to = args.Contains("position") ? (Vector3)args["position"] : Keys(from);
                break;
            case Kind.MoveBy:
                to = from + Keys(Vector3.zero);
                break;
            case Kind.Scale:
                to = args.Contains("scale") ? (Vector3)args["scale"] : Keys(from);
                break;
            case Kind.RotateBy:
                to = from + Keys(Vector3.zero) * 360f;
                break;
            case Kind.Value:
                // Only numbers are tweened here. The real ValueTo also tweens vectors, colors and
                // rects, which F cannot convert.
                fromValue = F(args["from"]);
                toValue = F(args["to"]);
                break;
        }
        if (args.Contains("speed") && kind != Kind.Value)
            time = Vector3.Distance(from, to) / F(args["speed"]);
        // onstart and oncomplete go out without an argument here. The real iTween sends the
        // onstartparams or oncompleteparams value when one is given.
        Call("onstart", null);
    }

    void Update()
    {
        if (done) return;
        float dt = unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!started)
        {
            delay -= dt;
            if (delay > 0) return;
            Begin();
            dt = 0;
        }
        elapsed += dt;
        float p = time <= 0 ? 1 : System.MathF.Min(1, elapsed / time);
        Apply(Ease(p));
        if (p >= 1 && !done)
        {
            Call("oncomplete", null);
            End();
        }
    }

    void Apply(float k)
    {
        if (kind == Kind.Value)
        {
            Call("onupdate", fromValue + (toValue - fromValue) * k);
            return;
        }
        Vector3 v = from + (to - from) * k;
        if (kind == Kind.Scale) transform.localScale = v;
        else if (kind == Kind.RotateBy) transform.localEulerAngles = v;
        else if (local) transform.localPosition = v;
        else transform.position = v;
        Call("onupdate", null);
    }

    float Ease(float p)
    {
        switch (ease)
        {
            case EaseType.easeOutSine: return System.MathF.Sin(p * System.MathF.PI / 2);
            case EaseType.easeInOutSine: return (1 - System.MathF.Cos(p * System.MathF.PI)) / 2;
            case EaseType.easeOutBack:
                float s = 1.70158f, q = p - 1;
                return q * q * ((s + 1) * q + s) + 1;
            case EaseType.easeOutExpo: return p >= 1 ? 1 : 1 - System.MathF.Pow(2, -10 * p);
            default: return p;
        }
    }

    void Call(string key, object value)
    {
        if (!args.Contains(key)) return;
        GameObject target = args.Contains(key + "target") ? (GameObject)args[key + "target"] : gameObject;
        if (target == null) return;
        if (value == null) target.SendMessage((string)args[key]);
        else target.SendMessage((string)args[key], value);
    }

    void End()
    {
        if (done) return;
        done = true;
        running.Remove(this);
        Destroy(this);
    }
}
