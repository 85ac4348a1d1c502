using UnityEngine;

public class GUIResizer : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    this.GetComponent<GUITexture>().pixelInset = new Rect(
            -Screen.width / 2f,
            -Screen.height / 2f,
            Screen.width,
            Screen.height
            );
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
}
