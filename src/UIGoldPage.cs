/*
 * Forwards the gold shop buttons to the purchase controller: restoring purchases, buying no-ads,
 * and buying one of four coin packs. Each is named by an InAPPNames value.
 */
using UnityEngine;

public class UIGoldPage : ScreenBase
{
    public void OnRestorePurchases()
    {
        PurcheseController.Instance.OnRestorePurcheses();
    }


    public void OnBuyNoAds()
    {
        PurcheseController.Instance.BuyContent(PurcheseController.InAPPNames.no_ads);
    }


    /// <summary>
    /// Each pack button maps to one product name, so a new pack needs both a handler and a matching
    /// InAPPNames entry.
    /// </summary>
    public void OnBuyCoinsPack_1()
    {
        PurcheseController.Instance.BuyContent(PurcheseController.InAPPNames.coins_pack_1);
    }

    public void OnBuyCoinsPack_2()
    {
        PurcheseController.Instance.BuyContent(PurcheseController.InAPPNames.coins_pack_2);
    }

    public void OnBuyCoinsPack_3()
    {
        PurcheseController.Instance.BuyContent(PurcheseController.InAPPNames.coins_pack_3);
    }

    public void OnBuyCoinsPack_4()
    {
        PurcheseController.Instance.BuyContent(PurcheseController.InAPPNames.coins_pack_4);
    }

    public void OnGetFreeCoinsFacebook()
    {
    }

}
