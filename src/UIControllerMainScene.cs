/*
 * Drives navigation in the main menu scene. On start it clears popups, may show a daily bonus
 * popup once per run, opens either the main menu or a page requested beforehand, and starts the
 * menu music. Its public handlers are wired to UI buttons and hand page switching to the inherited
 * TransactionToPage and TransactionToSubPage. The three loader handlers set nextSceneIndex before
 * calling TransactionToLoader, so the loader knows which scene to open. Purchase and leaderboard
 * buttons forward straight to their singleton services.
 */
using UnityEngine;

/// <summary>
////////////////////
/// PageController 2
/// 
/// Controls main menu's pages and popups
/// 
/// 
///////////////////
/// </summary>


public class UIControllerMainScene : UIController
{
    private void Awake()
    {
        // Registers this component as the shared UIController instance in Awake, so Start below
        // and other scripts can reach it through UIController.instance.
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Passing NONE first closes any popup left open, before a bonus popup may be opened.
        UIController.instance.ShowPopup(PopupBase.PopupType.NONE);

        // The bonus needs three conditions: not yet shown this run (a static flag), at least one
        // counted day, and not the same day. Day 5 gets its own popup type: DaysAmount 3 shows
        // DAILY_BUNUS, while 5 shows DAILY_BUNUS_5.
        if (!Model.isWasDailyRewardToday && Model.instance.DaysAmount > 0 && !Model.instance.isSameDay)
        {
            UIController.instance.ShowPopup(Model.instance.DaysAmount == 5 ? PopupBase.PopupType.DAILY_BUNUS_5 : PopupBase.PopupType.DAILY_BUNUS);
            // Set after showing, so reloading this scene later in the same run does not show the
            // bonus again.
            Model.isWasDailyRewardToday = true;
        }
        

        // startSubPage lets code outside this scene request the page to open on arrival; NONE
        // falls back to the main menu.
        if (startSubPage == ScreenBase.ScreenType.NONE)
        {
            TransactionToPage(ScreenBase.ScreenType.MAIN_MENU, true);
        }  else
        {
            TransactionToPage(startSubPage, true);
        }

        // Cleared so the request applies to one scene load only.
        startSubPage = ScreenBase.ScreenType.NONE;

        SoundsController.instance.menuMusicBg.Play();

        UpdateoAdsBtn();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape, which is the Android back key, quits only from the main menu screen; on
            // other screens this method ignores it.
            if (UIController.instance.curScreen == ScreenBase.ScreenType.MAIN_MENU)
            {
                Application.Quit();
            }
        }
    }

    /// <summary>
    /// Methods called from UI
    /// </summary>

    public void MoveToPage(ScreenBase.ScreenType page)
    {
        TransactionToPage(page, false);
    }

    public void OnShowMainMenu()
    {
        // Refreshes the ads button before switching, so it is current when the main menu appears.
        UpdateoAdsBtn();
        TransactionToSubPage(ScreenBase.ScreenType.MAIN_MENU);
    }

    public void OnShowOptions()
    {
        TransactionToSubPage(ScreenBase.ScreenType.MAIN_OPTIONS);
    }

    public void OnShowCountriesRating()
    {
        TransactionToSubPage(ScreenBase.ScreenType.MAIN_RATING);
    }

    public void OnShowPrepearPage()
    {
        TransactionToSubPage(ScreenBase.ScreenType.MAIN_PREPEAR_TEAM);
    }

    public void OnShowSelectPlayerTeam()
    {
        TransactionToSubPage(ScreenBase.ScreenType.MAIN_PREPEAR_PLAYERTEAM);
    }

    public void OnShowSelectOpponentTeam()
    {
        TransactionToSubPage(ScreenBase.ScreenType.MAIN_PREPEAR_OPPONENT);
    }

    public void OnShowGoldPage()
    {
        TransactionToSubPage(ScreenBase.ScreenType.MAIN_SHOP_GOLD);
    }

    public void OnShowBallsPage()
    {
        TransactionToSubPage(ScreenBase.ScreenType.SHOP_BALLS);
    }

    public void OnShowShopPage()
    {
        TransactionToSubPage(ScreenBase.ScreenType.MAIN_SHOP);
    }

    public void OnShowArcadeLoader()
    {
        // Scene indices per mode: arcade 2, training 3 and championship 1; they must match the
        // build scene order.
        nextSceneIndex = 2;
        TransactionToLoader();
    }

    public void OnShowTraningLoader()
    {
        nextSceneIndex = 3;
        TransactionToLoader();
    }

    public void OnShowChampionshipLoader()
    {
        nextSceneIndex = 1;
        TransactionToLoader();
    }

    public void OnShowArcadeLeaderbord()
    {
        SocialService.instance.ShowLiderBoard();
    }

    public void OnRestorePurchases()
    {
        PurcheseController.Instance.OnRestorePurcheses();
    }


    public void OnBuyNoAds()
    {
        PurcheseController.Instance.BuyContent(PurcheseController.InAPPNames.no_ads);
    }


}
