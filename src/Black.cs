/*
 * Fades a black GUITexture overlay to a given alpha with iTween; hideOnStart fades it to
 * transparent over one second at start.
 */
using UnityEngine;

public class Black : MonoBehaviour {

    public bool hideOnStart;

	// Use this for initialization
	void Awake () {
	
	}
	
    void Start () {
        if (hideOnStart) {
            SetAlpha(0, 1f);

        }
	}

    // Update is called once per frame
    void Update() {

    }

    public void SetAlpha(float a, float time) {
        // Zero time sets the colour at once; a tween is still started from that new alpha.
        if (time == 0) {
            GetComponent<GUITexture>().color = new Color(0, 0, 0, a);
        }
        // ignoretimescale keeps the fade running while Time.timeScale is 0; iTween passes each
        // interpolated value to OnUpdateAlpha.
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", GetComponent<GUITexture>().color.a,
            "to", a,
            "time", time,
            "easetype", iTween.EaseType.linear,
            "onupdate", "OnUpdateAlpha",
            "ignoretimescale", true
            )
        );
    }

    /// <summary>
    /// Callback named in the tween hash; it keeps the colour black and changes only alpha.
    /// </summary>
    public void OnUpdateAlpha(float a) {
        GetComponent<GUITexture>().color = new Color(0, 0, 0, a);
    }
}
