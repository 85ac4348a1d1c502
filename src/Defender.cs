/*
 * On any collision the defender plays its hit animation and the shared kick sound.
 */
using UnityEngine;

public class Defender : MonoBehaviour {

    public Animator animator;

	void OnCollisionEnter(Collision collision){
		animator.Play("hit");
        SoundsController.instance.kick.Play();
	}

}
