/*
 * Plays the shared shtanga sound on every collision, whatever hits this object.
 */
using UnityEngine;

public class ColliderEnterSound : MonoBehaviour {
	
	void OnCollisionEnter(Collision collision){
		SoundsController.instance.shtanga.Play ();
	}

}
