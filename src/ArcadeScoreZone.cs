using UnityEngine;

public class ArcadeScoreZone : MonoBehaviour {

    public bool Hit = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other) {
        Hit = true;
    }
}
