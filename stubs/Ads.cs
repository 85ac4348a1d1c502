// Stands in for the ads service: one rewarded video, watched to the end 3 s after it starts.
using System;
using UnityEngine;

public static class Ads {
    public static event Action<bool> AvailabilityChanged;
    public static bool IsReady = true;

    public static void ShowRewardedVideo(Action<bool> finished) {
        Host.Write("ads: rewarded video");
        SetReady(false);
        Host.After(3f, () => {
            finished(true);
            SetReady(true);
        });
    }

    static void SetReady(bool ready) {
        IsReady = ready;
        if (AvailabilityChanged != null) AvailabilityChanged(ready);
    }
}
