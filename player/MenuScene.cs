// Menu scene (by name): the earlier MainMenu, its world-space windows and uGUI panels, and the match loader.
using UnityEngine;
using UnityEngine.UI;

public static class MenuScene
{
    /// <summary>
    /// The same eight codes as Kit's country table; their order fixes the order of flags, toggles
    /// and text pages.
    /// </summary>
    static readonly string[] Codes = { "ESP", "POR", "GER", "FRA", "ITA", "ENG", "NED", "BEL" };
    /// <summary>
    /// Set at the start of Build. Simple, Show and Panel read it, so they only work after that
    /// point.
    /// </summary>
    static MainMenu menu;

    static Transform Window(string name, Transform parent, bool shown)
    {
        var t = Kit.Go(name, parent).transform;
        // Hidden windows start 9 units left of the origin rather than being disabled; shown ones
        // sit at the origin.
        t.position = shown ? Vector3.zero : Vector3.right * -9;
        return t;
    }

    static GameObject Simple(string name, Transform parent, string message)
    {
        // Each button is a "btn" sprite with a 2D collider for hits, and it stores the menu as its
        // target and a method name as its message.
        var go = Kit.Sprite(name, parent, Kit.Art("btn")).gameObject;
        go.AddComponent<BoxCollider2D>();
        var b = go.AddComponent<SimpleButton>();
        b.target = menu.gameObject;
        b.message = message;
        return go;
    }

    static CountryBtn[] Flags(Transform parent, string message)
    {
        var list = new CountryBtn[Codes.Length];
        for (int i = 0; i < Codes.Length; i++)
        {
            // With no message, the flag is a plain sprite with no collider or button. With a
            // message, Simple builds it and its "btn" sprite is then swapped for the flag.
            var go = message == null ? Kit.Sprite(Codes[i], parent, Kit.Art("flag_" + Codes[i])).gameObject
                : Simple(Codes[i], parent, message);
            if (message != null) go.GetComponent<SpriteRenderer>().sprite = Kit.Art("flag_" + Codes[i]);
            list[i] = go.AddComponent<CountryBtn>();
            list[i].country = Codes[i];
        }
        // Each call puts one CountriesList on the parent, so calling twice on one parent would add
        // a second one.
        parent.gameObject.AddComponent<CountriesList>().list = list;
        return list;
    }

    static void Show(string name, Transform parent, string handler)
    {
        // SendMessage looks the handler up by name on the menu's object at click time, so a name
        // with no matching method fails only at run time.
        Kit.Button(name, parent, () => menu.SendMessage(handler));
    }

    /// <summary>
    /// Panels start inactive; the main panel is the only call that passes back as false.
    /// </summary>
    static GameObject Panel(string name, Transform parent, bool back = true)
    {
        var p = Kit.Ui(name, parent);
        if (back) Kit.Button("Back", p.transform, menu.OnShowPreviousMenu);
        p.SetActive(false);
        return p;
    }

    static void Toggles(Transform parent, UnityEngine.Events.UnityAction<Toggle> handler)
    {
        var group = Kit.Ui("Countries", parent).AddComponent<ToggleGroup>();
        foreach (var c in Codes)
        {
            // t starts as null so the lambda can refer to the toggle it is attached to; it reads t
            // on change, after the assignment.
            Toggle t = null;
            // The handler receives the Toggle itself, not the new on state.
            t = Kit.Toggle(c, group.transform, on => handler(t));
            // Within one ToggleGroup, at most one country toggle is on at a time.
            t.group = group;
            Kit.Image("Flag", t.transform, Kit.Art("flag_" + c));
        }
    }

    public static void Build()
    {
        var canvas = Kit.Ui("Canvas").transform;
        var cam = Kit.Go("Main Camera").AddComponent<Camera>();
        cam.tag = "MainCamera";
        cam.orthographic = true;
        // Orthographic size is half the view height, so 6.4 shows 12.8 world units from top to
        // bottom.
        cam.orthographicSize = 6.4f;
        // Only sounds are created here, since this scene makes no Kit.Shared call; its one
        // CountryStats is the team panel's, added below.
        Kit.Sounds();
        menu = Kit.Go("MainMenu").AddComponent<MainMenu>();
        menu.blackPrefab = ChampionshipScene.BlackPrefab();
        menu.background = Kit.Sprite("Background", menu.transform, Kit.Art("menu_bg")).gameObject;

        var world = menu.transform;
        menu.helloScreen = Window("Hello screen", world, false);
        Kit.Text("Hello text", menu.helloScreen, "Try our basketball game!");
        Simple("Basket game", menu.helloScreen, "OnShowBasketPopup");
        Simple("Start", menu.helloScreen, "OnShowMainMEnu");
        // The basket popup sits at the origin but is switched off straight after it is filled.
        menu.helloScreen2 = Window("Basket popup", world, true);
        Simple("Get basket", menu.helloScreen2, "OpenBasket");
        Simple("Close popup", menu.helloScreen2, "OnCloseStartPopup");
        menu.helloScreen2.gameObject.SetActive(false);

        menu.mainMenuWindow = Window("Main window", world, false);
        var content = Kit.Go("Content", menu.mainMenuWindow).transform;
        Simple("Play", content, "OnShowTeams");
        Simple("Top 10", content, "OnShowTop10");
        Simple("Arcade", content, "OnPlayArcade");
        Simple("Quick match", content, "OnPlay");
        var bottom = Kit.Go("Bottom panel", menu.mainMenuWindow).transform;
        Simple("Hello", bottom, "OnShowStartPopup");
        Simple("Menu panels", bottom, "OnShowMainMenu");

        menu.teamyourWindow = Window("Your team window", world, false);
        Kit.Text("Your team title", menu.teamyourWindow, "YOUR TEAM");
        var strip = Kit.Go("Country strip", menu.teamyourWindow);
        strip.AddComponent<BoxCollider2D>();
        strip.AddComponent<CountryChooser>().mainMenuController = menu;
        menu.userCountries = Flags(strip.transform, "OnUserTeamClick");
        menu.ourTeamGlow = Kit.Sprite("Your glow", strip.transform, Kit.Art("glow")).gameObject;
        menu.randomBtn = Simple("Next", menu.teamyourWindow, "OnShowEnemyes").GetComponent<SimpleButton>();

        menu.teamEnemyWindow = Window("Enemy team window", world, false);
        Kit.Text("Enemy team title", menu.teamEnemyWindow, "OPPONENT");
        var enemies = Kit.Go("Enemy countries", menu.teamEnemyWindow).transform;
        menu.enemyCountries = Flags(enemies, "OnEnemyTeamClick");
        menu.enemyTeamGlow = Kit.Sprite("Enemy glow", enemies, Kit.Art("glow")).gameObject;
        Simple("Go", menu.teamEnemyWindow, "OnShowLoader");
        Simple("Change team", menu.teamEnemyWindow, "OnShowTeams");

        menu.top10 = Window("Top 10 window", world, false);
        var slide = menu.top10.gameObject.AddComponent<SlideController>();
        slide.pagesConteiner = Kit.Go("Top pages", menu.top10).transform;
        slide.pages = new GameObject[2];
        // Splits the codes into two pages of four: "ESP POR GER FRA" and "ITA ENG NED BEL".
        for (int i = 0; i < 2; i++) slide.pages[i] = Kit.Text("Top page " + (i + 1), slide.pagesConteiner,
            string.Join(" ", Codes, i * 4, 4)).gameObject;
        menu.top10.gameObject.SetActive(false);
        menu.countryStats = Window("Country stats window", world, false);
        menu.countryStats.gameObject.SetActive(false);

        menu.loaderScreen = Window("Loader screen", world, false);
        var loader = menu.loaderScreen.gameObject.AddComponent<LoadingMatchScreen>();
        loader.vs = Kit.Sprite("VS", menu.loaderScreen, Kit.Art("vs")).gameObject;
        loader.bottomTeam = Kit.Go("Bottom team", menu.loaderScreen);
        loader.topTeam = Kit.Go("Top team", menu.loaderScreen);
        // Loader flags get no message, so they are plain sprites.
        loader.userTeams = Flags(loader.bottomTeam.transform, null);
        loader.enemyTeams = Flags(loader.topTeam.transform, null);
        loader.loading = Kit.Text("Loading", menu.loaderScreen, "LOADING").gameObject;
        // The VS sprite's renderer and the team and loading objects all start hidden.
        loader.vs.GetComponent<Renderer>().enabled = false;
        foreach (var o in new[] { loader.bottomTeam, loader.topTeam, loader.loading }) o.SetActive(false);

        menu.MenuBackground = Kit.Image("Menu background", canvas, Kit.Art("panel_bg")).gameObject;
        menu.MenuPanel = Kit.Image("Menu panel", canvas, Kit.Art("panel")).gameObject;
        menu.MenuTitle = Kit.Text("Menu title", canvas, "MENU").gameObject;

        menu.MainMenuWnd = Panel("Main panel", canvas, false);
        Show("Championship", menu.MainMenuWnd.transform, "OnShowPrepareToMatch");
        Show("Settings", menu.MainMenuWnd.transform, "OnShowSettings");
        Show("Country stats", menu.MainMenuWnd.transform, "OnShowCountryStats");
        Show("World menu", menu.MainMenuWnd.transform, "OnShowMainMEnu");
        menu.SettingsMenuWnd = Panel("Settings panel", canvas);
        Kit.Text("Settings title", menu.SettingsMenuWnd.transform, "SETTINGS");

        menu.TeamSelectionMenuWnd = Panel("Team panel", canvas);
        // Re-enabled right after Panel hid it, which makes this the one panel that starts visible.
        menu.TeamSelectionMenuWnd.SetActive(true);
        // Fills this panel's CountryStats with the eight countries from Kit.
        Kit.Countries(menu.TeamSelectionMenuWnd.AddComponent<CountryStats>());
        Toggles(menu.TeamSelectionMenuWnd.transform, menu.OnTeamToggle);
        menu.OpponentSelectionMenuWnd = Panel("Opponent panel", canvas);
        Toggles(menu.OpponentSelectionMenuWnd.transform, menu.OnOpponentToggle);

        var prep = Panel("Prepare panel", canvas).transform;
        menu.PrepareToMatchMenuWnd = prep.gameObject;
        // The placeholder and selected buttons send the same message; the selected ones start
        // hidden below.
        menu.TeamPlaceholder = Kit.Button("Choose team", prep, () => menu.SendMessage("OnShowTeamSelection")).gameObject;
        menu.TeamSelected = Kit.Button("Your team", prep, () => menu.SendMessage("OnShowTeamSelection")).gameObject;
        menu.TeamSelectedText = Kit.Text("Your team name", prep).gameObject;
        menu.OpponentPlaceholder = Kit.Button("Choose opponent", prep, () => menu.SendMessage("OnShowOpponentSelection")).gameObject;
        menu.OpponentSelected = Kit.Button("Opponent", prep, () => menu.SendMessage("OnShowOpponentSelection")).gameObject;
        menu.OpponentSelectedText = Kit.Text("Opponent name", prep).gameObject;
        foreach (var o in new[] { menu.TeamSelected, menu.TeamSelectedText, menu.OpponentSelected, menu.OpponentSelectedText }) o.SetActive(false);
        menu.PlayChampionshipBtnSpriteDisabled = Kit.Art("play_disabled");
        menu.PlayChampionshipBtnSpriteEnabled = Kit.Art("play_enabled");
        var play = Kit.Button("Play championship", prep, () => menu.SendMessage("OnPlay"));
        // The play button starts non-interactable and shows the disabled sprite; both sprites are
        // handed to the menu for later swaps.
        play.interactable = false;
        play.image.sprite = menu.PlayChampionshipBtnSpriteDisabled;
        menu.PlayChampionshipBtn = play.gameObject;

        menu.CountryStatsMenuWnd = Panel("Stats panel", canvas);
        var view = Kit.Ui("Stats view", menu.CountryStatsMenuWnd.transform);
        ((RectTransform)view.transform).sizeDelta = new Vector2(600, 800);
        var list = Kit.Ui("Stats list", view.transform);
        var max = list.AddComponent<MaximizeRectTransform>();
        max.ScrollView = view;
        max.multiplyFactor = 2;
        // The pager and the maximizer both refer to the same view.
        var pager = menu.CountryStatsMenuWnd.AddComponent<GraphicPager>();
        pager.ScrollSnap = view;
        pager.normal = Kit.Ui("Pages", menu.CountryStatsMenuWnd.transform);
        pager.active = Kit.Ui("Active page", menu.CountryStatsMenuWnd.transform);
        // Builds two page dots in each state and two stats text pages, split the same way as the
        // top 10 pages.
        for (int i = 0; i < 2; i++)
        {
            Kit.Image("Page " + (i + 1), pager.normal.transform, Kit.Art("dot"));
            Kit.Image("Page mark " + (i + 1), pager.active.transform, Kit.Art("dot_active"));
            Kit.Text("Stats page " + (i + 1), list.transform, string.Join(" ", Codes, i * 4, 4));
        }
        // The next and previous page buttons go straight to the pager.
        Kit.Button("Next page", menu.CountryStatsMenuWnd.transform, pager.NextPage);
        Kit.Button("Previous page", menu.CountryStatsMenuWnd.transform, pager.PrevPage);
    }
}
