/*
 * Moves one coin to a target x,y in 0.5 s after a delay, showing its sprite when the move begins
 * and destroying the coin when it ends; z is left unchanged.
 */
using UnityEngine;

public class FlightingCoin : MonoBehaviour {

	public void Flight(Vector3 toPosition, float delay) {
		iTween.MoveTo(gameObject, iTween.Hash(
			"x", toPosition.x,
			"y", toPosition.y,
			"time", 0.5f,
			"delay", delay,
			"easetype", "linear",
			"oncompletetarget", gameObject,
			"oncomplete", "onComplete",
			"onstarttarget", gameObject,
			"onstart", "onStart"
			)
           );
	}
    void onStart() {
        // The sprite is switched on only at move start, so a coin whose renderer starts disabled
        // stays hidden through its delay.
        GetComponent<SpriteRenderer>().enabled = true;
       
    }

	void onComplete() {
        Destroy(gameObject);
       
	}
}
