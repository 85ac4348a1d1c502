/*
 * Deactivates its object in player builds, so it shows only in the editor.
 */
using UnityEngine;

public class HideOnDevice : MonoBehaviour {
    // Use this for initialization
    void Awake()
    {
        if (!Application.isEditor)
        {
            gameObject.SetActive(false);
        }
    }
}
