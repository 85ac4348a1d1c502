/*
 * Toggles the content object on the purchase controller's wait-popup events, subscribing in Start
 * and removing both handlers in OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchaseWaitPopup : MonoBehaviour {
    /// <summary>
    /// Toggled instead of this GameObject, so the component stays enabled and subscribed while
    /// hidden.
    /// </summary>
    public GameObject content;
    void Start() {
        PurcheseController.Instance.onHideWaitPopup += Hide;
        PurcheseController.Instance.onShowWaitPopup += Show;
    }

    void Hide() {
        content.SetActive(false);
    }

    void Show() {
        content.SetActive(true);
    }

    void OnEnable() {

    }

    void OnDisable() {
        PurcheseController.Instance.onHideWaitPopup -= Hide;
        PurcheseController.Instance.onShowWaitPopup -= Show;
    }
}
