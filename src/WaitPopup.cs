/*
 * Spins the loader while the popup is active. Update starts one 0.6 s linear reverse turn, whose
 * completion calls RatateLoader360 again. OnDisable stops the tween and clears the flag, so the
 * spin restarts on the next show.
 */
using UnityEngine;

public class WaitPopup : PopupBase
{
    public GameObject loader;
    

    bool isTweening;

    
    private void OnDisable()
    {

        iTween.Stop(loader);
        isTweening = false;
        
    }

    private void Update()
    {

        if(!isTweening)
        {
            isTweening = true;
            RatateLoader360();
        }

        
    }

    void RatateLoader360()
    {
        // ignoretimescale keeps the loader turning even when the game's time scale is 0.
        iTween.RotateBy(loader, iTween.Hash("z", -1, "ignoretimescale", true, "oncompletetarget", gameObject, "oncomplete", "RatateLoader360", "time", 0.6f, "easetype", "linear"));
    }

}
