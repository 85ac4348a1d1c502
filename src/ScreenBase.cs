/*
 * Base for full screens, each tagged with a type; UIController shows the one matching a page and
 * hides the rest.
 */
using UnityEngine;

public class ScreenBase : MonoBehaviour {
    public enum ScreenType { NONE, MAIN_MENU, MAIN_OPTIONS, MAIN_RATING, MAIN_PREPEAR_TEAM, MAIN_PREPEAR_PLAYERTEAM,
        MAIN_PREPEAR_OPPONENT, MAIN_SHOP, MAIN_SHOP_GOLD, SHOP_BALLS }

    public ScreenType type;

    public virtual void Show() {
        gameObject.SetActive(true);
    }

    public virtual void Hide() {
        gameObject.SetActive(false);
    }
}
