// Stand-in for Unity's rendering, sound and animation parts: they keep their values and clips run their timing; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        Material m;
        public Material material { get { return m ?? (m = new Material()); } set { m = value; } }
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Material() { name = "Default-Material"; }
        public Material(string name) { this.name = name; }
    }
    public class Texture : Object { }
    public class Texture2D : Texture { public Texture2D(int width, int height) { } }
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class GUITexture : Behaviour
    {
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;
    }
    public class GUIStyle { }
    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style)
        {
            Host.GuiLabels.Add((Host.current != null ? Host.current.gameObject : null, text));
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool loop;
        bool playing;
        double until;
        public bool isPlaying => playing && (loop || Host.realTime < until);
        /// <summary>
        /// Every play counts as one second of real time for isPlaying, whatever sound is meant,
        /// unlike Unity, which uses the clip's length.
        /// </summary>
        public void Play() { Host.Write("sound: " + gameObject.name); playing = true; until = Host.realTime + 1; }
        public void Stop() { playing = false; }
    }

    public class AnimationEvent { public string functionName; public float time; }

    // A state's clip: its events, and whether it ends with its object hidden (a curve on the active flag).
    public class AnimationClip : Object
    {
        public float length;
        public AnimationEvent[] events = new AnimationEvent[0];
        public bool hideAtEnd;
    }

    // States are named after their clips; an event's message goes to the object and up its parents.
    public class Animator : Behaviour
    {
        public string state;
        public Dictionary<string, object> parameters = new Dictionary<string, object>();
        public AnimationClip[] clips = new AnimationClip[0];
        AnimationClip clip;
        float at;
        public void Play(string stateName) { state = stateName; clip = System.Array.Find(clips, c => c.name == stateName); at = 0; }
        internal void Step(float delta)
        {
            if (clip == null || !enabled || !gameObject.activeInHierarchy) return;
            var c = clip;
            float from = at;
            at += delta;
            bool end = at >= c.length;
            if (end) clip = null;
            foreach (var e in c.events)
                if (e.time >= from && (e.time < at || end))
                    for (var t = transform; t; t = t.parent) t.gameObject.SendMessage(e.functionName);
            if (end && c.hideAtEnd) gameObject.SetActive(false);
        }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
    }

    public class ParticleEmitter : Component { public bool emit = true; }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60, orthographicSize = 5;
        public bool orthographic;
        public float aspect => (float)Screen.width / Screen.height;
        public static Camera main
        {
            get
            {
                // The first enabled camera on an active object is returned with no tag check,
                // unlike Unity, which returns the first enabled camera tagged MainCamera.
                foreach (var g in Host.all)
                    if (g.activeInHierarchy) foreach (var c in g.comps) if (c is Camera cam && cam.enabled) return cam;
                return null;
            }
        }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float h = orthographic ? 2 * orthographicSize : 2 * p.z * Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            var local = new Vector3((p.x / Screen.width - 0.5f) * h * aspect, (p.y / Screen.height - 0.5f) * h, p.z);
            return transform.position + transform.rotation * local;
        }
    }
}
