/*
 * Forwards a mouse press on this object to target as the named message, passing this object along.
 */
using UnityEngine;

public class SimpleButton : MonoBehaviour {
    public GameObject target;
    public string message;

    void OnMouseDown() {
        target.SendMessage(message, gameObject);
    }
}
