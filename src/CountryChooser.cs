/*
 * Lets the player drag this object with the mouse: OnMouseDown on its collider starts the drag,
 * Update moves it by the mouse delta in world units, and releasing button 0 ends it and calls
 * Snap.
 */
using UnityEngine;

public class CountryChooser : MonoBehaviour {

    public MainMenu mainMenuController;
    private int curFixedPosition;
    private Vector3 start;
    private Vector3 prev;
    private bool isDraging = false;

    private float minDragDist = 1f;

    private float koef3d;

    private Vector3 position;

    // Use this for initialization
    void Start () {
        // Converts pixels to world units for an orthographic camera: size 5 and a 1000 px height
        // give 0.01 units per pixel.
        koef3d = Camera.main.orthographicSize * 2 / Screen.height;
    }

    void OnMouseDown() {
        isDraging = true;
        start = prev = Input.mousePosition;

    }
	
	// Update is called once per frame
	void Update () {

	    // Checked before moving, so the release frame adds no extra motion.
	    if (Input.GetMouseButtonUp(0) && isDraging) {
	        isDraging = false;
	        Snap();
	    }

	    if (isDraging) {

	        transform.position += (prev - Input.mousePosition) * -koef3d;
	        prev = Input.mousePosition;

	    }

	}

    void Snap() {

    }
}
