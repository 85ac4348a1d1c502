using UnityEngine;

public class FPSDisplayScript : MonoBehaviour {


    private float timeA;              // First timer
    public int fps = 0;
    public int lastFPS = 0;

    public GUIStyle textStyle;


	// Use this for initialization
	void Start () {
        // Create the timer
        timeA = Time.timeSinceLevelLoad;
	}
	
	// Update is called once per frame
	void Update () {
	    if (Time.timeSinceLevelLoad - timeA <= 1) {
	        fps += 1;
	    } else {
	        lastFPS = fps +1;
	        timeA = Time.timeSinceLevelLoad;
	        fps = 0;
	    }
	}

    void OnGUI() {
        GUI.Label(new Rect(450, 5, 30, 30), string.Empty + lastFPS, textStyle);

    }

}
