/*
 * Places this object relative to centerTarget, recomputing on Awake, on every enable, every 0.1 s
 * from a coroutine, and in the editor while selected if isDebug is set. useScreenProcentag chooses
 * which of two formulas Align uses.
 */
using UnityEngine;
using System.Collections;

public class AlignOnStart : MonoBehaviour {

    public Transform centerTarget;
    public Vector2 offset;
    public bool isDebug=false;
    public bool useScreenProcentag = false;

	// Use this for initialization
	void Awake () {
        Align();
	}

    void OnEnable() {
        Align();
        // Unity halts coroutines when the object is disabled, so each enable starts a fresh
        // re-align loop.
        StartCoroutine("AlignUpdate");
    }

    void OnDrawGizmosSelected() {
		
        if (isDebug) {
            Align();
        }	
    }

    void Align() {
        if (!useScreenProcentag) {
            // Offset is added before scaling, and z is scaled too: target (2,1), offset (0.5,0),
            // scale 2, z 0 gives (5,2,0).
            transform.localPosition = (new Vector3(centerTarget.position.x, centerTarget.position.y, transform.localPosition.z) + (Vector3)offset) * transform.localScale.x;
        } else {
            // x becomes target.x*(1+0.2*offset.x), so target.x 3 with offset.x 5 gives 6; y is
            // taken straight from offset.y.
            transform.localPosition = new Vector3(centerTarget.position.x + centerTarget.position.x*2 * offset.x * 0.1f, offset.y, transform.localPosition.z);            
        }
    }

    IEnumerator AlignUpdate() {
        yield return new WaitForSeconds(0.01f);
        while (true) {
            Align();
            yield return new WaitForSeconds(0.1f);
        }
    }
	
}
