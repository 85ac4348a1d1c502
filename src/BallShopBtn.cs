/*
 * Shop button for one entry of Model.instance.balls chosen by ballIdIndex: UpdateBtn shows the
 * cost, EQUIP or Equipped from that ball's state, and OnPress buys or equips and then refreshes
 * the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallShopBtn : MonoBehaviour {

	public Text costTF;
	public Text name;
	public Button btn;
	public int ballIdIndex;

	public void UpdateBtn(){
		name.text = Model.instance.balls[ballIdIndex].nameid.ToUpper();
		// NONE means not owned, so the price is shown; only the selected ball's button is
		// disabled.
		if (Model.instance.balls[ballIdIndex].state == BallsProps.BallState.NONE) {
			costTF.text = Model.instance.balls[ballIdIndex].cost.ToString();
			btn.interactable = true;
		} else 
			if (Model.instance.balls[ballIdIndex].state == BallsProps.BallState.BOUGHT) {
			costTF.text = "EQUIP";
			btn.interactable = true;
		} else 
			if(Model.instance.balls[ballIdIndex].state == BallsProps.BallState.SELECTED) {
			costTF.text = "Equipped";
			btn.interactable = false;
		}
	}

	public void OnPress(){
		if (Model.instance.balls [ballIdIndex].state == BallsProps.BallState.NONE) {
			// The coin animation plays only when the player can afford the ball, but BuyBall is
			// called either way.
			if(Model.instance.CoinsAmount>=Model.instance.balls[ballIdIndex].cost){
				Model.instance.SpentCoinsFlight(transform);
			}
			Model.instance.BuyBall (ballIdIndex);
		} else {
			Model.instance.SelectBall(ballIdIndex);
		}		
		// Refreshes so the label shows the state Model has just changed.
		UpdateBtn();
	}

}
