/*
 * Forwards a category, event and value hit to Analytics.gua when it exists and silently drops it
 * otherwise; val defaults to -1.
 */
using UnityEngine;

public class AnaliticController {

    public static void SendEvent(string category, string eventName, int val = -1) {
        if (Analytics.gua != null) {
            Analytics.gua.sendEventHit(category, eventName, null, val);
        }
    }
}
