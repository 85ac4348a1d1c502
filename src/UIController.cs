/*
 * Switches a scene's UI pages: the screen matching a type is shown and all others are hidden,
 * popups are shown by type, and a loader step delays the next scene load. Nothing here sets
 * instance; UIControllerChampionship's Awake does.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIController : MonoBehaviour {
    public static UIController instance;
    public static ScreenBase.ScreenType startSubPage;

    public ScreenBase[] screens;
    public PopupBase[] popups;
    public GameObject loader;
    public GameObject noAdsBtn;
    public ScreenBase.ScreenType curScreen;
    public int nextSceneIndex;

    /// <summary>
    /// NONE hides every popup. Popups that share the requested type are all shown.
    /// </summary>
    public void ShowPopup(PopupBase.PopupType type) {
        foreach (PopupBase p in popups) {
            if (type != PopupBase.PopupType.NONE && p.type == type) p.Show();
            else p.Hide();
        }
    }

    public void TransactionToPage(ScreenBase.ScreenType type, bool isImmediately) {
        foreach (ScreenBase s in screens) {
            if (s.type == type) s.Show();
            else s.Hide();
        }
        curScreen = type;
    }

    public void TransactionToSubPage(ScreenBase.ScreenType type) {
        TransactionToPage(type, false);
    }

    /// <summary>
    /// The loader stays up for one second of scaled game time before nextSceneIndex loads, so a
    /// timeScale of 0 holds it.
    /// </summary>
    public void TransactionToLoader() {
        loader.SetActive(true);
        Invoke("LoadNextScene", 1f);
    }

    void LoadNextScene() {
        SceneManager.LoadScene(nextSceneIndex);
    }

    public void UpdateoAdsBtn() {
        if (noAdsBtn) noAdsBtn.SetActive(PlayerPrefs.GetInt(PurcheseController.noAdsKey) == 0);
    }
}
