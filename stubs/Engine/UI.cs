// Stand-in for Unity's uGUI (UnityEngine.UI), UnityEngine.Events and UnityEngine.EventSystems: controls keep values, events call listeners.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void Invoke() { foreach (var c in calls.ToArray()) Host.Guard(() => c()); }
    }

    public class UnityEvent<T0>
    {
        List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void Invoke(T0 arg0) { foreach (var c in calls.ToArray()) Host.Guard(() => c(arg0)); }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : MonoBehaviour { public Color color = Color.white; }
    public class Text : Graphic { public string text = ""; }
    public class Image : Graphic { public Sprite sprite; }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        public Image image => GetComponent<Image>();
    }
    public class Button : Selectable { public UnityEvent onClick = new UnityEvent(); }
    // Switching a toggle of the group on switches the others off, and they are notified.
    public class ToggleGroup : MonoBehaviour { internal List<Toggle> toggles = new List<Toggle>(); }
    public class Toggle : Selectable
    {
        bool on;
        ToggleGroup g;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        public ToggleGroup group { get { return g; } set { if (g) g.toggles.Remove(this); g = value; if (g) g.toggles.Add(this); } }
        public bool isOn
        {
            get { return on; }
            set
            {
                // Here a toggle can be switched off even when it is the group's last one on. An
                // active Unity group keeps one on unless allowSwitchOff is set.
                if (on == value) return;
                on = value;
                if (on && g) foreach (var t in g.toggles.ToArray()) if (t != this) t.isOn = false;
                onValueChanged.Invoke(value);
            }
        }
    }
    public class ScrollRect : MonoBehaviour { public float verticalNormalizedPosition; }
}
