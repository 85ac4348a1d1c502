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
            pagesConteiner.localPosition = Vector3.right * (startPosX + (Input.mousePosition.x - startMouseX));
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
