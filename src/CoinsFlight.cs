/*
 * Spawns a burst of ten coin copies that each fly to a target; the most recently enabled instance
 * is reachable through the static instance field.
 */
using UnityEngine;

public class CoinsFlight : MonoBehaviour {

	public GameObject coinPrefab;

	// Use this for initialization
	void OnEnable () {
		instance = this;
	}
	
	public void Flight (Vector3 fromPosition, Vector3 toPosition = new Vector3()) {
		for (int i = 0; i < 10; i++) {
			GameObject newCoin = GameObject.Instantiate(coinPrefab);
			newCoin.transform.SetParent(transform);
			// Keeps this container's z so coins share its depth; only x and y come from
			// fromPosition.
			newCoin.transform.position = new Vector3(fromPosition.x, fromPosition.y, transform.position.z);
			newCoin.SetActive(true);
			// Delays grow with i: coin 0 starts at once, coin 3 after 0.03–0.15 s, giving a
			// staggered stream.
			newCoin.GetComponent<FlightingCoin>().Flight(toPosition, i*Random.Range(0.01f, 0.05f));
		}
	}
	public static CoinsFlight instance;
}
