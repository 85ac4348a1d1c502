// The Main scene (build index 0) as its scene file would hold it: services, coin panel, pages and popups.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Page = ScreenBase.ScreenType;

public static class MainScene {
    /// <summary>
    /// These fields are shared by Build and the page helpers. Build sets them before calling any
    /// helper, and they are reset on every Build.
    /// </summary>
    static Transform canvas;
    static UIControllerMainScene ui;
    static List<ScreenBase> screens;
    static List<Button> ballsButtons;

    public static void Build() {
        Model model = Kit.Shared().GetComponent<Model>();
        var store = Kit.Go("Store");
        // The pack sizes are read back further down for the gold page labels, by the same index as
        // the buy handlers.
        store.AddComponent<PurcheseController>().coinsPacks = new[] { 100, 300, 700, 1500 };
        store.AddComponent<SocialService>();

        canvas = Kit.Ui("UI").transform;
        ui = canvas.gameObject.AddComponent<UIControllerMainScene>();
        screens = new List<ScreenBase>();
        ballsButtons = new List<Button>();

        var coins = Kit.Go("Coins", canvas);
        // Places the coin panel at (2, 6) inside the canvas; the Model keeps a reference to its
        // transform.
        coins.transform.localPosition = new Vector3(2, 6, 0);
        var panel = coins.AddComponent<MoneyAmountPanel>();
        panel.amountTF = Kit.Text("Coins amount", coins.transform);
        Kit.Sprite("plus", coins.transform, Kit.Art("plus"));
        model.coinsPanel = coins.transform;
        var coin = Host.Prefab("Coin");
        coin.AddComponent<SpriteRenderer>().sprite = Kit.Art("coin");
        // The coin prefab's sprite starts switched off.
        coin.GetComponent<SpriteRenderer>().enabled = false;
        coin.AddComponent<FlightingCoin>();
        Kit.Go("Coins flight", canvas).AddComponent<CoinsFlight>().coinPrefab = coin;

        // MainPage must run before the balls-page wiring below. It adds its Balls button to
        // ballsButtons, and the buttons only get the refresh listener once all of them are listed.
        MainPage();
        OptionsPage();
        // Pages are appended to screens in call order, which becomes the order of ui.screens.
        var rating = AddPage<UIRatingScreen>("Rating page", Page.MAIN_RATING, ui.OnShowMainMenu);
        rating.overall = Kit.Ui("Overall", rating.transform);
        rating.overall.SetActive(false);
        rating.overallist = new MainScreenTeamList[8];
        // Eight rank rows under a hidden Overall container.
        for (int i = 0; i < 8; i++) rating.overallist[i] = Team(Kit.Ui("Rank " + (i + 1), rating.overall.transform));
        PrepearPage();
        SelectPage("Your team page", Page.MAIN_PREPEAR_PLAYERTEAM, false);
        SelectPage("Opponent page", Page.MAIN_PREPEAR_OPPONENT, true);
        var shop = AddPage<ScreenBase>("Shop page", Page.MAIN_SHOP, ui.OnShowMainMenu);
        ballsButtons.Add(Kit.Button("Balls", shop.transform, ui.OnShowBallsPage));
        Kit.Button("Gold", shop.transform, ui.OnShowGoldPage);
        var gold = AddPage<UIGoldPage>("Gold page", Page.MAIN_SHOP_GOLD, ui.OnShowMainMenu);
        // Handler i pairs with coinsPacks[i], so pack 1 is labelled "100 COINS" and pack 4 "1500
        // COINS".
        UnityAction[] packs = { gold.OnBuyCoinsPack_1, gold.OnBuyCoinsPack_2, gold.OnBuyCoinsPack_3, gold.OnBuyCoinsPack_4 };
        for (int i = 0; i < 4; i++) Kit.Text("Label", Kit.Button("Coins pack " + (i + 1), gold.transform, packs[i]).transform, store.GetComponent<PurcheseController>().coinsPacks[i] + " COINS");
        Kit.Button("Buy no ads", gold.transform, gold.OnBuyNoAds);
        Kit.Button("Restore", gold.transform, gold.OnRestorePurchases);
        Kit.Button("Free coins", gold.transform, gold.OnGetFreeCoinsFacebook).gameObject.AddComponent<TestFB>();
        var balls = AddPage<ScreenBase>("Balls page", Page.SHOP_BALLS, ui.OnShowMainMenu);
        var items = new BallShopBtn[model.balls.Length];
        // The lambda reads the items array when a button is clicked, and by then the loop below
        // has filled it.
        UnityAction refresh = () => { foreach (var it in items) it.UpdateBtn(); };
        // Both Balls buttons, on the main page and in the shop, refresh every ball button when
        // pressed.
        foreach (var b in ballsButtons) b.onClick.AddListener(refresh);
        for (int i = 0; i < model.balls.Length; i++) {
            var b = Kit.Button("Ball " + (i + 1), balls.transform, null);
            var item = items[i] = b.gameObject.AddComponent<BallShopBtn>();
            item.btn = b;
            item.ballIdIndex = i;
            item.name = Kit.Text("Ball name", b.transform);
            item.costTF = Kit.Text("Cost", b.transform);
            Kit.Image("Ball image", b.transform, Kit.Art("ball_" + model.balls[i].nameid));
            // OnPress is added before refresh, so on a click the buttons are refreshed after the
            // press is handled.
            b.onClick.AddListener(item.OnPress);
            b.onClick.AddListener(refresh);
        }
        // Taken once all pages exist; a page added after this line would not reach the controller.
        ui.screens = screens.ToArray();

        Popups(model);
        ui.loader = Kit.Ui("Loader", canvas);
        Kit.Text("Loading", ui.loader.transform, "LOADING...");
        ui.loader.SetActive(false);
        // The wait content starts hidden under the PurchaseWaitPopup holder, which itself stays
        // active.
        var wait = Kit.Ui("Purchase wait", canvas).AddComponent<PurchaseWaitPopup>();
        var content = Kit.Ui("Wait popup", wait.transform);
        content.AddComponent<WaitPopup>().loader = Kit.Image("Spinner", content.transform, Kit.Art("loader")).gameObject;
        Kit.Text("Please wait", content.transform, "PLEASE WAIT...");
        content.SetActive(false);
        wait.content = content;
    }

    /// <summary>
    /// Creates a page of type T under the canvas and tags it with its screen type. It adds a Back
    /// button only when back is not null, then hides the page and records it in screens.
    /// </summary>
    static T AddPage<T>(string name, Page type, UnityAction back) where T : ScreenBase {
        var g = Kit.Ui(name, canvas);
        var p = g.AddComponent<T>();
        p.type = type;
        if (back != null) Kit.Button("Back", g.transform, back);
        g.SetActive(false);
        screens.Add(p);
        return p;
    }

    /// <summary>
    /// Adds the flag image, name text and score text that a team row shows, as children of g.
    /// </summary>
    static MainScreenTeamList Team(GameObject g) {
        var t = g.AddComponent<MainScreenTeamList>();
        t.flag = Kit.Image("Flag", g.transform);
        t.name = Kit.Text("Name", g.transform);
        t.score = Kit.Text("Score", g.transform);
        return t;
    }

    static void MainPage() {
        // The main page is the only page here built without a Back button.
        var p = AddPage<UIMainScreen>("Main page", Page.MAIN_MENU, null);
        var t = p.transform;
        p.top3list = new MainScreenTeamList[3];
        for (int i = 0; i < 3; i++) p.top3list[i] = Team(Kit.Ui("Top " + (i + 1), t));
        p.arcadeTargets = new GameObject[3];
        for (int i = 0; i < 3; i++) p.arcadeTargets[i] = Kit.Sprite("Arcade target " + (i + 1), t, Kit.Art("arcade_target")).gameObject;
        p.golakeeper = Kit.Anim("Goalkeeper", t);
        Kit.Button("Play", t, ui.OnShowPrepearPage);
        Kit.Button("Shop", t, ui.OnShowShopPage);
        Kit.Button("Gold", t, ui.OnShowGoldPage);
        ballsButtons.Add(Kit.Button("Balls", t, ui.OnShowBallsPage));
        Kit.Button("Options", t, ui.OnShowOptions);
        Kit.Button("Rating", t, ui.OnShowCountriesRating);
        Kit.Button("Leaderboard", t, ui.OnShowArcadeLeaderbord);
        Kit.Button("Arcade", t, ui.OnShowArcadeLoader);
        Kit.Button("Training", t, ui.OnShowTraningLoader);
        ui.noAdsBtn = Kit.Button("No ads", t, ui.OnBuyNoAds).gameObject;
        var video = Kit.Ui("Video award", t).AddComponent<VideoAwardController>();
        video.btn = Kit.Button("Watch video", video.transform, video.ShowRewardVideo);
        video.text = Kit.Text("Rewarded", video.transform, "REWARDED");
    }

    static void OptionsPage() {
        var t = AddPage<ScreenBase>("Options page", Page.MAIN_OPTIONS, ui.OnShowMainMenu).transform;
        // Three volume levels each for sound and music; each lambda captures its own loop value.
        foreach (float v in new[] { 0, 0.5f, 1 }) {
            // Invariant culture gives names like "Sound 0.5" whatever the device locale, rather
            // than "Sound 0,5".
            Kit.Button("Sound " + v.ToString(System.Globalization.CultureInfo.InvariantCulture), t, () => SoundsController.instance.SoundVolumeChange(v));
            Kit.Button("Music " + v.ToString(System.Globalization.CultureInfo.InvariantCulture), t, () => SoundsController.instance.MusicVolumeChange(v));
        }
        // The toggle passes its new on state straight through.
        Kit.Toggle("Music off", t, on => SoundsController.instance.OnMusicOnOff(on));
        Kit.Button("Restore purchases", t, ui.OnRestorePurchases);
    }

    static void PrepearPage() {
        var p = AddPage<UIPrepearTeams>("Prepare page", Page.MAIN_PREPEAR_TEAM, ui.OnShowMainMenu);
        // Both flags start on their default placeholder sprites.
        p.defSprite1 = Kit.Art("select_team");
        p.defSprite2 = Kit.Art("select_opponent");
        p.flag1 = Kit.Image("Your flag", p.transform, p.defSprite1);
        p.playerTeamName = Kit.Text("Your team name", p.transform);
        p.flag2 = Kit.Image("Opponent flag", p.transform, p.defSprite2);
        p.opponetTeamName = Kit.Text("Opponent name", p.transform);
        Kit.Button("Your team", p.transform, ui.OnShowSelectPlayerTeam);
        Kit.Button("Opponent", p.transform, ui.OnShowSelectOpponentTeam);
        p.startPlay = Kit.Button("Start match", p.transform, ui.OnShowChampionshipLoader);
    }

    static void SelectPage(string name, Page type, bool opponent) {
        // Back from a selection page returns to the prepare page.
        var p = AddPage<UISelectTeamScreen>(name, type, ui.OnShowPrepearPage);
        p.isOpponentSelection = opponent;
        p.scroll = Kit.Ui("Scroll", p.transform).AddComponent<ScrollRect>();
        p.selectedItem = Team(Kit.Ui("Selected", p.scroll.transform));
        // Seven rows plus the selected row make eight, one per country.
        p.unSelectedItems = new MainScreenTeamList[7];
        for (int i = 0; i < 7; i++) {
            var b = Kit.Button("Team row " + (i + 1), p.scroll.transform, null);
            var item = p.unSelectedItems[i] = Team(b.gameObject);
            // item is declared inside the loop, so each row's lambda passes its own list entry.
            b.onClick.AddListener(() => p.OnSetTeam(item));
        }
        Kit.Button("Select", p.transform, p.SelectAndBack);
    }

    static void Popups(Model model) {
        var daily = Kit.Ui("Daily reward", canvas).AddComponent<DailyRewardPopup>();
        daily.type = PopupBase.PopupType.DAILY_BUNUS;
        daily.days = new DayRewardItem[5];
        // Five day items, the same count as model.dailyreward holds but set separately. Each day
        // has a today part, a later part and a prize-box part.
        for (int i = 0; i < 5; i++) {
            var d = daily.days[i] = Kit.Ui("Day " + (i + 1), daily.transform).AddComponent<DayRewardItem>();
            d.activePart = Kit.Ui("Today", d.transform);
            d.day1 = Kit.Text("Day", d.activePart.transform);
            d.cost1 = Kit.Text("Coins", d.activePart.transform);
            d.noactivePart = Kit.Ui("Later", d.transform);
            d.day2 = Kit.Text("Day", d.noactivePart.transform);
            d.cost2 = Kit.Text("Coins", d.noactivePart.transform);
            d.prizePart = Kit.Ui("Prize box", d.transform);
            d.day3 = Kit.Text("Day", d.prizePart.transform);
            Kit.Image("Box", d.prizePart.transform, Kit.Art("prize_box"));
        }
        daily.revardCoins = Kit.Text("Reward coins", daily.transform);
        Kit.Button("Collect", daily.transform, daily.CollectCoinsReward);

        var prize = Kit.Ui("Daily prize", canvas).AddComponent<DailyRewardPrizePopup>();
        prize.type = PopupBase.PopupType.DAILY_BUNUS_5;
        prize.balls = new Sprite[model.balls.Length];
        // One prize sprite per Model ball, in model order.
        for (int i = 0; i < prize.balls.Length; i++) prize.balls[i] = Kit.Art("ball_" + model.balls[i].nameid);
        prize.boxArea = Kit.Ui("Box area", prize.transform);
        Kit.Image("Box", prize.boxArea.transform, Kit.Art("prize_box"));
        Kit.Button("Open", prize.boxArea.transform, prize.ShowPrize);
        prize.prizeArea = Kit.Ui("Prize area", prize.transform);
        prize.ballImage = Kit.Image("Prize ball", prize.prizeArea.transform);
        Kit.Button("Get", prize.prizeArea.transform, prize.GetPrize);
        // The prize area stays hidden until the box is opened.
        prize.prizeArea.SetActive(false);

        ui.popups = new PopupBase[] { daily, prize };
        // Both popups start hidden.
        foreach (var p in ui.popups) p.gameObject.SetActive(false);
    }
}
