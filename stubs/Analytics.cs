// Stands in for the analytics plug-in: each event hit is printed.
using UnityEngine;

public class Analytics : MonoBehaviour {
    public static Analytics gua;

    void Awake() {
        gua = this;
    }

    public void sendEventHit(string category, string action, string label, int value) {
        Host.Write("analytics: " + category + " / " + action + (label != null ? " / " + label : "") + " / " + value);
    }
}
