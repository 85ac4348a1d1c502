/*
 * Each LateUpdate turns the object toward the ball unless it is locked. At 1/60 s with damping 6,
 * the slerp covers 10% of the remaining angle.
 */
using UnityEngine;

public class SmoothLookAtChampionship : MonoBehaviour {
    public bool isLocked;
    public float damping = 6f;

    void LateUpdate() {
        if (isLocked || !Ball.instance) return;
        Quaternion rotation = Quaternion.LookRotation(Ball.instance.transform.position - transform.position);
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
    }
}
