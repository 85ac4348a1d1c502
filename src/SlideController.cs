/*
 * Lets the user drag a page container sideways with the mouse. Pressing the left button records
 * the mouse x and the container x. While the button is held, each frame sets the container x to
 * the recorded value plus the mouse travel since the press.
 */
using UnityEngine;

public class SlideController : MonoBehaviour {

    public GameObject[] pages;
    public Transform pagesConteiner;
    private int curPage;
    private bool isMouseDown;
    private float startPosX, startMouseX;
    private float offset;

    float speed = 500;
    float minDistForSlide = 0.10f;

    Camera cam;

    void Start () {
        cam = Camera.main;
    }

    void Update () {
        if (isMouseDown) {
            // For example, pressing at mouse x 100 with the container at x 0 and then moving to
            // 160 gives a container x of 60.
            pagesConteiner.localPosition = new Vector3(startPosX + (Input.mousePosition.x - startMouseX), pagesConteiner.localPosition.y, pagesConteiner.localPosition.z);
        }

        if (Input.GetMouseButtonDown(0)) {
            isMouseDown = true;
            startMouseX = Input.mousePosition.x;
            startPosX = pagesConteiner.localPosition.x;
            
        } 

        if (Input.GetMouseButtonUp(0)) {
            isMouseDown = false;
        }
    }
}
