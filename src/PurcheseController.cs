/*
 * Runs in-app purchases through BillingStore. Each buy or restore raises onShowWaitPopup, and the
 * store callback raises onHideWaitPopup before acting on the result. A paid or restored no_ads
 * item sets the no-ads pref and refreshes the button, while a paid coins pack adds coins.
 */
using UnityEngine;

public class PurcheseController : MonoBehaviour {
    public enum InAPPNames { no_ads, coins_pack_1, coins_pack_2, coins_pack_3, coins_pack_4 }

    public const string noAdsKey = "plPref_NoAds";
    public static PurcheseController Instance;

    public delegate void WaitPopupEvent();
    public event WaitPopupEvent onShowWaitPopup;
    public event WaitPopupEvent onHideWaitPopup;

    public int[] coinsPacks = new int[4];

    void Awake() {
        Instance = this;
    }

    public void BuyContent(InAPPNames item) {
        ShowWait();
        BillingStore.Purchase(item.ToString(), paid => {
            HideWait();
            if (!paid) return;
            // Pack values start at 1, so coins_pack_1 maps to coinsPacks[0] and coins_pack_4 to
            // coinsPacks[3].
            if (item == InAPPNames.no_ads) SetNoAds();
            else Model.instance.AddCoins(coinsPacks[(int)item - 1]);
        });
    }

    public void OnRestorePurcheses() {
        ShowWait();
        BillingStore.Restore(items => {
            HideWait();
            if (System.Array.IndexOf(items, InAPPNames.no_ads.ToString()) >= 0) SetNoAds();
        });
    }

    void SetNoAds() {
        PlayerPrefs.SetInt(noAdsKey, 1);
        UIController.instance.UpdateoAdsBtn();
    }

    void ShowWait() {
        if (onShowWaitPopup != null) onShowWaitPopup();
    }

    void HideWait() {
        if (onHideWaitPopup != null) onHideWaitPopup();
    }
}
