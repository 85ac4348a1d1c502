/*
 * Shows a rewarded-video button until a video has been fully watched, then shows a text instead.
 * The static isRewarded flag keeps that state across instances for the run. The component listens
 * to Ads.AvailabilityChanged so the button is clickable only while an ad is ready, and reads
 * Ads.IsReady in Awake for the starting state.
 */
using UnityEngine;
using UnityEngine.UI;

public class VideoAwardController : MonoBehaviour
{
    public static bool isRewarded = false;

    public Button btn;
    public Text text;

    float curvolume;

    void Awake()
    {
        Ads.AvailabilityChanged += VideoAvailabilityChangedEvent;
        // Applies the current availability at once, so the button starts in the right state
        // without waiting for the event.
        VideoAvailabilityChangedEvent(Ads.IsReady);
    }

    void OnDestroy() { Ads.AvailabilityChanged -= VideoAvailabilityChangedEvent; }

    // Start is called before the first frame update
    void Start()
    {
    }

    void VidoeEnd()
    {
        isRewarded = true;
        UpdateState();
    }

    public void ShowRewardVideo()
    {
        // The reward is granted only when the callback reports the video as watched; a skipped
        // video changes nothing.
        Ads.ShowRewardedVideo(watched => { if (watched) VidoeEnd(); });
    }

    void OnEnable()
    {
        UpdateState();
    }

    void UpdateState()
    {
        btn.gameObject.SetActive(!isRewarded);
        text.gameObject.SetActive(isRewarded);
        
    }
    
    void VideoAvailabilityChangedEvent(bool canShowAd)
    {
        UpdateState();

        Debug.Log("I got VideoAvailabilityChangedEvent, value = " + canShowAd);
        if (canShowAd)
        {
            btn.interactable = true;
        }
        else
        {
            btn.interactable = false;
        }
    }

}
