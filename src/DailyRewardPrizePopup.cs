/*
 * Reveals and grants the prize ball: ShowPrize swaps the box for the ball picture chosen by
 * Model.instance.GetBallPrizeIndex, and GetPrize gives that ball to the player and closes the
 * popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyRewardPrizePopup : PopupBase {
   
    public Image ballImage;
    public Sprite[] balls;

    public GameObject boxArea;
    public GameObject prizeArea;

    public void ShowPrize() {
        // balls must have an entry at that index.
        ballImage.sprite = balls[Model.instance.GetBallPrizeIndex];
		prizeArea.SetActive (true);
		boxArea.SetActive (false);
    }

    public void GetPrize() {

        Model.instance.GetBall(Model.instance.GetBallPrizeIndex);//добавляем мяч игроку

        Hide();
    }
	

}
