/*
 * Sells the super ball during a match. The button is usable only while coins cover superBallCost,
 * and a purchase spends them, plays the coin flight, sends ActivateFireBall to the game and locks
 * the button until ResetStates runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuickShopController : MonoBehaviour {
    public Button superBallButton;
    public int superBallCost;
    public Game game;

    public void ResetStates() {
        superBallButton.interactable = Model.instance.CoinsAmount >= superBallCost;
    }

    public void LockButton(Button button) {
        button.interactable = false;
    }

    public void OnBuySuperBall() {
        if (Model.instance.CoinsAmount < superBallCost) return;
        Model.instance.SpentCoins(superBallCost);
        Model.instance.SpentCoinsFlight(superBallButton.transform);
        game.SendMessage("ActivateFireBall");
        LockButton(superBallButton);
    }
}
