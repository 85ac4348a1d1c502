/*
 * Popup that lets the player either continue a championship for coins or finish it; both paths
 * hand off to UIControllerChampionship.chInstance.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContinuePopup : PopupBase {

    public Button continueBtn;
    public Text continueBtnTxt;

    // Use this for initialization
    void Start() {

    }

    public void FinishGame() {

        UIControllerChampionship.chInstance.OnShowGameOver();
    }

    /// <summary>
    /// Spends contChampionshipCost and starts coin flights, disables the button against a second
    /// press, then continues after a one-second delay.
    /// </summary>
    public void ContinueGame() {
        if(Model.instance.CoinsAmount>=Model.instance.contChampionshipCost) {
        	Model.instance.SpentCoinsFlight(transform);
    	}
        AnaliticController.SendEvent("GAME", "Continue game");

        Model.instance.SpentCoins(Model.instance.contChampionshipCost);
        Model.instance.SpentCoinsFlight(continueBtn.transform);
        continueBtn.interactable = false;
        UIControllerChampionship.chInstance.Invoke("OnContinueGame", 1f);
    }

    public void OnEnable() {
        continueBtn.interactable = true;
        // The label shows the price of continuing.
        continueBtnTxt.text = Model.instance.contChampionshipCost.ToString();
        // The button stays usable only when the player can afford that price.
        continueBtn.interactable = Model.instance.CoinsAmount >= Model.instance.contChampionshipCost;
    }

}
