/*
 * Keeps the newest ball in a static field; older balls become static scenery once they almost
 * stop.
 */
using UnityEngine;

public class Ball : MonoBehaviour {

    public static Ball instance;

    public Rigidbody rg;
    private bool isSleep;

    void Awake() {
        instance = this;
    }

	// Update is called once per frame
	void Update () {
        // Only balls other than the current instance sleep; sqrMagnitude under 0.01 means speed
        // under 0.1.
        if (!isSleep && instance != this) {
            if (rg.velocity.sqrMagnitude < 0.01f) {
                Sleep();
            }
        }
	}

    void Sleep() {
        print("sleep ball");
        isSleep = true;
        // Physics, collider and this script are all removed, leaving only the visible ball.
        rg.isKinematic = true;   
        Destroy(rg);
        Destroy(GetComponent<Collider>());
        Destroy(this);
    }

}
