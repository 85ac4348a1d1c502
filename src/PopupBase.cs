/*
 * Base for popups, tagged by type so UIController can show them by type.
 */
using UnityEngine;

public class PopupBase : MonoBehaviour {
    public enum PopupType { NONE, DAILY_BUNUS, DAILY_BUNUS_5, CONTINUE }

    public PopupType type;

    public virtual void Show() {
        gameObject.SetActive(true);
    }

    public virtual void Hide() {
        gameObject.SetActive(false);
    }
}
