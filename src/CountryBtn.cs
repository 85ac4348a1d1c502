using UnityEngine;

public class CountryBtn : MonoBehaviour {

    public string country;

    // Use this for initialization
    void Start() {

    }

    void OnMouseDown() {
   }
}
