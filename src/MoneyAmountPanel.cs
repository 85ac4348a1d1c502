/*
 * Shows Model.instance.CoinsAmount and places the plus icon just past the last digit, updating
 * whenever Model raises onUpdateCoins while the panel is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyAmountPanel : MonoBehaviour {

    public Text amountTF;
    public GameObject plus;
    private float oneCharWidth = 0.2f;

    void Start() {

        // Falls back to a child SpriteRenderer named "plus"; if several match, the last one found
        // wins.
        if (plus == null) {
           SpriteRenderer[] list = GetComponentsInChildren<SpriteRenderer>();
            foreach(SpriteRenderer s in list) {
                if(s.name=="plus") {
                    plus = s.gameObject;
                }
            }
        }


        UpdateCoins(); 

		
	}

    void OnEnable() {
        if(Model.instance) { 
        	// Subscribed only while enabled; OnDisable removes the handler, so a hidden panel gets
        	// no updates.
        	Model.instance.onUpdateCoins += UpdateCoins;
        }
        UpdateCoins();
    }

    void OnDisable() {
        if (Model.instance) {
            Model.instance.onUpdateCoins -= UpdateCoins;
        }
    }

    void UpdateCoins() {
        if(Model.instance) {
        	amountTF.text = Model.instance.CoinsAmount.ToString();
            if(plus != null) {
            // x = 0.64 plus 0.2 per digit, so 150 coins gives 1.24; y stays fixed at -0.239.
            plus.transform.localPosition = Vector3.right * (.64f + oneCharWidth * (Model.instance.CoinsAmount.ToString().Length)) + Vector3.up * -.239f;
            }
        }
    }

}
