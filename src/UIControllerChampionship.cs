/*
 * Match-scene version of UIController. It registers itself as both instance and chInstance, shows
 * or clears the continue popup, and sends game over through the loader back to build index 0. It
 * pauses by messaging the game and setting timeScale to 0, which OnResume reverses.
 */
using UnityEngine;

public class UIControllerChampionship : UIController {
    public static UIControllerChampionship chInstance;

    public Game game;
    public UIGameHUD hud;
    public GameObject pausePage;

    void Awake() {
        instance = chInstance = this;
    }

    public void OnShowContinuePopup() {
        ShowPopup(PopupBase.PopupType.CONTINUE);
    }

    public void OnContinueGame() {
        ShowPopup(PopupBase.PopupType.NONE);
        game.ContinueGame();
    }

    public void OnShowGameOver() {
        nextSceneIndex = 0;
        TransactionToLoader();
    }

    public void OnPause() {
        pausePage.SetActive(true);
        game.SendMessage("PauseGame");
        Time.timeScale = 0;
    }

    public void OnResume() {
        pausePage.SetActive(false);
        game.SendMessage("ResumeGame");
        Time.timeScale = 1;
    }
}
