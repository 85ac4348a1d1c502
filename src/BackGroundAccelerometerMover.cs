/*
 * Each physics step, eases target toward a point driven by device tilt while active;
 * OnStartAccelerometer and OnEndAccelerometer switch it on and off.
 */
using UnityEngine;

public class BackGroundAccelerometerMover : MonoBehaviour {

    public GameObject target;

    private bool isActive = true;
    public float speed = 8;
    public float accSensitivityX = 10f;
    public float accSensitivityY = 10f;

    private float accExis1;
    private float accExis2;

    private float newPosX;

    public Vector2 offset;

    void OnStartAccelerometer() {
        isActive = true;
    }

    void OnEndAccelerometer() {
        isActive = false;
    }

    void FixedUpdate() {
        if (!isActive)
            return;
        // The *10f/10f factors cancel: x = tilt.x*accSensitivityX + offset.x, y =
        // -tilt.z/2*accSensitivityY + offset.y.
        Vector3 pos = new Vector3(Input.acceleration.normalized.x * 10f / 10f * accSensitivityX + offset.x, -Input.acceleration.normalized.z * 10f / 10f / 2f * accSensitivityY + offset.y, 0f);
        // Covers 1/speed of the remaining gap per step, so speed 8 moves 12.5% of the way.
        target.transform.position += (pos - target.transform.position) / speed;
    }

}
