// Championship scene (1): pitch, goal, keeper, defenders, ball prefabs, camera, HUD, pause and continue popup.
using UnityEngine;
using UnityEngine.UI;

public static class ChampionshipScene
{
    /// <summary>
    /// Height that every pitch object is placed from. The ground box below is centred at G - 0.5
    /// with height 1, so its top face lies exactly at G (-1.3). The posts, keeper, defenders and
    /// kick spots are all offset upward from it.
    /// </summary>
    const float G = -1.3f;
    /// <summary>
    /// Distance back from the goal line for each kick spot. The kick position array is sized from
    /// this array, and the first entry also places the ball start and the shadow, so adding a value
    /// adds a spot.
    /// </summary>
    static readonly float[] Distances = { 18, 21, 24 };

    /// <summary>
    /// Builds a full-screen, opaque black GUITexture prefab. MenuScene reuses this helper for its
    /// menu, and each call makes a new prefab.
    /// </summary>
    public static GameObject BlackPrefab()
    {
        var b = Host.Prefab("Black");
        b.AddComponent<GUITexture>().color = new Color(0, 0, 0, 1);
        b.AddComponent<Black>();
        b.AddComponent<GUIResizer>();
        return b;
    }

    /// <summary>
    /// Parents the object first and then sets its world position, because Kit.Go parents with local
    /// values kept. The collider is solid unless trigger is passed.
    /// </summary>
    static GameObject Box(string name, Transform parent, Vector3 pos, Vector3 size, bool trigger = false)
    {
        var go = Kit.Go(name, parent);
        go.transform.position = pos;
        var c = go.AddComponent<BoxCollider>();
        c.size = size;
        c.isTrigger = trigger;
        return go;
    }

    /// <summary>
    /// Both ball prefabs come from here and differ only in name and material. The Ball's rg field
    /// gets the Rigidbody that the same statement adds to the same object.
    /// </summary>
    static GameObject BallPrefab(string name, string mat)
    {
        var b = Host.Prefab(name);
        b.AddComponent<SphereCollider>().radius = 0.11f;
        b.AddComponent<MeshRenderer>().material = Kit.Mat(mat);
        b.AddComponent<Ball>().rg = b.AddComponent<Rigidbody>();
        return b;
    }

    static LangTextUIPrefs[] Langs(string en, string es, string pt)
    {
        // Entries are always in English, Spanish, Portuguese order, one per argument.
        return new[] { new LangTextUIPrefs { lang = SystemLanguage.English, text = en },
            new LangTextUIPrefs { lang = SystemLanguage.Spanish, text = es },
            new LangTextUIPrefs { lang = SystemLanguage.Portuguese, text = pt } };
    }

    static TextReportsProps[] Reports(params string[] t)
    {
        // Reads the strings in threes, one report per English/Spanish/Portuguese triple. Integer
        // division drops a trailing one or two strings, so 6 strings give 2 reports and 3 give 1.
        var r = new TextReportsProps[t.Length / 3];
        for (int i = 0; i < r.Length; i++) r[i] = new TextReportsProps { langs = Langs(t[i * 3], t[i * 3 + 1], t[i * 3 + 2]) };
        return r;
    }

    // The banner's "show" clip ends by calling the HUD's hide message, or, with none, by hiding the banner.
    static Text Banner(string name, Transform parent, out Animator anim, string hide, float length = 1.5f)
    {
        anim = Kit.Anim(name, parent);
        // With a hide message, the clip does not hide itself and instead gets an event at its last
        // instant, so either way something fires when the clip reaches its length.
        var clip = new AnimationClip { name = "show", length = length, hideAtEnd = hide == null };
        if (hide != null) clip.events = new[] { new AnimationEvent { functionName = hide, time = length } };
        anim.clips = new[] { clip };
        // Banners start hidden until the HUD plays their clip.
        anim.gameObject.SetActive(false);
        // The text is a child of the animated object, so it shows and hides with it.
        return Kit.Text(name + " text", anim.transform);
    }

    public static void Build()
    {
        // Kit.Shared creates the Services object; its Model supplies the ball list used for the
        // ball materials below.
        var model = Kit.Shared().GetComponent<Model>();
        // Registers one 2x2 texture, named "kit_" plus the code, under each of the eight codes
        // that Kit's country table also uses.
        foreach (var c in new[] { "ESP", "POR", "GER", "FRA", "ITA", "ENG", "NED", "BEL" })
            Host.RegisterResource(c, new Texture2D(2, 2) { name = "kit_" + c });
        var game = Kit.Go("Game").AddComponent<Game>();
        game.gameObject.AddComponent<BallMaterials>();
        var pitch = Kit.Go("Pitch").transform;
        // A 400 by 400 ground whose top face is at G (see G).
        Box("Ground", pitch, new Vector3(0, G - 0.5f, 0), new Vector3(400, 1, 400));
        var stands = Kit.Sprite("Stands", pitch, Kit.Art("stands"));
        // The mover is given the stands sprite as its target and a (0, 8) offset.
        var mover = Kit.Go("Background mover", pitch).AddComponent<BackGroundAccelerometerMover>();
        mover.target = stands.gameObject;
        mover.offset = new Vector2(0, 8);
        Kit.Sprite("Banner", pitch).gameObject.AddComponent<LangSprite2d>().langs = new[] {
            new LangPrefs { lang = SystemLanguage.English, sprite = Kit.Art("banner_en") },
            new LangPrefs { lang = SystemLanguage.Spanish, sprite = Kit.Art("banner_es") },
            new LangPrefs { lang = SystemLanguage.Portuguese, sprite = Kit.Art("banner_pt") } };

        // The goal object sits at the origin, so the world positions given to its children below
        // are also their positions relative to it.
        var goal = Kit.Go("Goal", pitch).transform;
        game.wall = goal;
        game.goalZone = Kit.Go("Goal zone", goal).transform;
        game.missZone = Kit.Go("Miss zone", goal).transform;
        // The miss zone sits 3 units behind the goal line at z 0.
        game.missZone.position = new Vector3(0, 0, 3);
        // Posts are 2.5 tall and centred at G + 1.25, so they stand on the ground. Centres at x
        // ±3.66 with width 0.12 put the inner faces at ±3.60.
        game.goalLeftMax = Box("Left post", goal, new Vector3(-3.66f, G + 1.25f, 0), new Vector3(0.12f, 2.5f, 0.6f)).transform;
        game.goalRightMax = Box("Right post", goal, new Vector3(3.66f, G + 1.25f, 0), new Vector3(0.12f, 2.5f, 0.6f)).transform;
        game.goalLeftMax.gameObject.AddComponent<ColliderEnterSound>();
        game.goalRightMax.gameObject.AddComponent<ColliderEnterSound>();
        // The 7.2-wide trigger exactly fills the gap between the inner post faces (2 × 3.60).
        // Being 1.6 deep around z 1, it spans z 0.2 to 1.8 behind the line.
        Box("Net zone", goal, new Vector3(0, G + 1.25f, 1), new Vector3(7.2f, 2.5f, 1.6f), true).AddComponent<ArcadeScoreZone>();
        game.goal = Kit.Sprite("Goal mark", goal, Kit.Art("goal_mark")).gameObject;
        game.fail = Kit.Sprite("Miss mark", goal, Kit.Art("miss_mark")).gameObject;
        // Goal and miss marks share one spot half a unit behind the line.
        game.goal.transform.position = game.fail.transform.position = new Vector3(0, 0, 0.5f);

        var keeper = Kit.Anim("Keeper", goal);
        // The keeper stands on the ground, half a unit in front of the goal line.
        keeper.transform.position = new Vector3(0, G, -0.5f);
        game.goalKeeper = keeper.gameObject.AddComponent<GoalkeeperAI>();
        game.goalKeeper.animator = keeper;
        keeper.gameObject.AddComponent<MeshRenderer>().material = Kit.Mat("keeper");
        keeper.gameObject.AddComponent<FootballerTextureLoader>();
        keeper.gameObject.AddComponent<Char>();

        game.defenders = Kit.Go("Defenders", pitch).transform;
        // The array size and the loop count are both 4 and must stay equal.
        game.defendersArray = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            var d = Kit.Anim("Defender " + (i + 1), game.defenders);
            // Local x of -0.9 + i × 0.6 gives -0.9, -0.3, 0.3 and 0.9, a row centred on the goal's
            // x.
            d.transform.localPosition = new Vector3(-0.9f + i * 0.6f, G + 0.97f, 0);
            var box = d.gameObject.AddComponent<BoxCollider>();
            box.size = new Vector3(0.5f, 1.68f, 1.2f);
            // Putting the centre at half the 1.68 height makes the box reach straight up from the
            // defender's origin instead of extending half below it.
            box.center = new Vector3(0, 0.84f, 0);
            d.gameObject.AddComponent<Defender>().animator = d;
            game.defendersArray[i] = d.gameObject;
        }

        game.kickPositions = new Transform[Distances.Length];
        for (int i = 0; i < Distances.Length; i++)
        {
            game.kickPositions[i] = Kit.Go("Kick position " + (i + 1), pitch).transform;
            // Spots run straight back along negative z: -18, -21 and -24. A y of G + 0.115 puts
            // the ball's centre 0.005 above its 0.11 collider radius, so the sphere starts just
            // clear of the ground.
            game.kickPositions[i].position = new Vector3(0, G + 0.115f, -Distances[i]);
        }
        game.ballStartPos = game.kickPositions[0];
        game.shadow = Kit.Sprite("Shadow", pitch, Kit.Art("shadow")).transform;
        // The shadow sits under the first kick spot, 0.01 above the ground's top face.
        game.shadow.position = new Vector3(0, G + 0.01f, -Distances[0]);
        game.cameraXOrientir = Kit.Go("Camera orientir", pitch).transform;
        game.kickTargedDebug = Kit.Go("Kick target", pitch).transform;
        Kit.Sprite("Kick target mark", game.kickTargedDebug, Kit.Art("target")).gameObject.AddComponent<HideOnDevice>();
        var help = Kit.Go("Help direction", pitch).AddComponent<HelpDirectionController>();
        help.lineConteiner = Kit.Go("Aim line", help.transform);
        // Five aim dots, all parented under the aim line container.
        help.items = new SpriteRenderer[5];
        for (int i = 0; i < 5; i++) help.items[i] = Kit.Sprite("Aim dot " + (i + 1), help.lineConteiner.transform, Kit.Art("dot"));

        game.ballPrefab = BallPrefab("Ball", "ball");
        game.ballFirePrefab = BallPrefab("Fire ball", "fire_ball");
        // Apart from its name and material, the fire ball differs from the plain ball only by this
        // tag and the emitting Fire child.
        game.ballFirePrefab.tag = "Fire ball";
        Kit.Go("Fire", game.ballFirePrefab.transform).AddComponent<ParticleEmitter>().emit = true;
        // One material per Model ball, built in the same order, so an index into model.balls is
        // valid here too; Kit's four balls give ball_classic, ball_gold, ball_star and ball_fire.
        game.ballMaterials = new Material[model.balls.Length];
        for (int i = 0; i < model.balls.Length; i++) game.ballMaterials[i] = Kit.Mat("ball_" + model.balls[i].nameid);
        game.blackPrefab = BlackPrefab();

        var cam = Kit.Go("Championship camera").AddComponent<Camera>();
        // Tagged MainCamera so that Camera.main returns it.
        cam.tag = "MainCamera";
        game.ChampionshipCamera = cam;
        game.cameraScript = cam.gameObject.AddComponent<SmoothLookAtChampionship>();
        Kit.Go("FPS").AddComponent<FPSDisplayScript>().textStyle = new GUIStyle();

        var canvas = Kit.Ui("Canvas").transform;
        // The controller and the Game are wired to each other in both directions here.
        var ui = canvas.gameObject.AddComponent<UIControllerChampionship>();
        ui.game = game;
        game.gameUI = ui;
        var hud = Kit.Ui("HUD", canvas).AddComponent<UIGameHUD>();
        ui.hud = hud;
        // The HUD is the controller's only screen.
        ui.screens = new ScreenBase[] { hud };
        game.gameMenu = hud.gameObject;
        hud.spriteBall = Kit.Art("life_ball");
        hud.spriteFail = Kit.Art("life_miss");
        hud.goalIcons = new SpriteRenderer[3];
        // All three life icons start on the ball sprite; spriteFail is stored for swapping in.
        for (int i = 0; i < 3; i++) hud.goalIcons[i] = Kit.Sprite("Life " + (i + 1), hud.transform, hud.spriteBall);
        hud.fireballProgressSprites = new Sprite[4];
        // Loads sprites fire_progress_0 to fire_progress_3; the meter starts on the first.
        for (int i = 0; i < 4; i++) hud.fireballProgressSprites[i] = Kit.Art("fire_progress_" + i);
        hud.fireballProgress = Kit.Sprite("Fire progress", hud.transform, hud.fireballProgressSprites[0]);
        var align = hud.fireballProgress.gameObject.AddComponent<AlignOnStart>();
        // The meter is aligned against the first life icon with a (0, -1) offset.
        align.centerTarget = hud.goalIcons[0].transform;
        align.offset = new Vector2(0, -1);
        // Misses and goals get two reports each, and super goals get one (see Reports).
        hud.missesText = Reports("Miss", "Fallo", "Fora", "So close", "Casi", "Quase");
        hud.goalText = Reports("Goal", "Gol", "Golo", "Great shot", "Buen tiro", "Belo chute");
        hud.superGoalText = Reports("Super goal", "Supergol", "Supergolo");
        // The goal, super goal and miss banners all end with HideNotifications, while the level
        // and score banners call their own hide messages. All five use the 1.5 s default length.
        hud.goalTextField = Banner("Goal banner", hud.transform, out hud.goalAnim, "HideNotifications");
        hud.superGoalTextField = Banner("Super goal banner", hud.transform, out hud.superGoalAnim, "HideNotifications");
        hud.missTextField = Banner("Miss banner", hud.transform, out hud.missAnim, "HideNotifications");
        hud.levelN = Banner("Level banner", hud.transform, out hud.levelAnim, "HideLevel");
        hud.scoreSplashN = Banner("Score splash", hud.transform, out hud.scoreSplashAnim, "HideScore");
        hud.scoreTextField = Kit.Text("Score", hud.transform, "0");
        hud.xFactorTextField = Kit.Text("Multiplier", hud.transform, "x1");
        // The multiplier Animator is added with no clips.
        hud.xFactorAnim = hud.xFactorTextField.gameObject.AddComponent<Animator>();
        // The game-over clip lasts until the continue popup, which comes 2 s after the splash.
        Banner("Game over", hud.transform, out hud.gameOverSplashAnim, null, 2).text = "GAME OVER";
        hud.tutorial = Kit.Ui("Tutorial", hud.transform);
        hud.tutorialTop = Kit.Sprite("Tutorial hand", hud.tutorial.transform, Kit.Art("hand")).gameObject;
        hud.tutorialTop.transform.localPosition = Vector3.up * 2;
        Kit.Text("Tutorial text", hud.tutorial.transform).gameObject.AddComponent<LangTextUI>().langs =
            Langs("Swipe up from the bottom to kick", "Desliza hacia arriba para chutar", "Deslize para cima para chutar");
        // Pause and resume both go through the UI controller. The pause page is one object stored
        // on both ui and game.
        hud.pauseBtn = Kit.Button("Pause", hud.transform, ui.OnPause).gameObject;

        var shop = Kit.Ui("Quick shop", hud.transform).AddComponent<QuickShopController>();
        shop.game = game;
        // The cost value and the "50" label below are set separately, so a price change needs
        // both.
        shop.superBallCost = 50;
        shop.superBallButton = Kit.Button("Super ball", shop.transform, shop.OnBuySuperBall);
        Kit.Text("Super ball cost", shop.superBallButton.transform, "50");
        game.qiuckShopController = shop;

        ui.pausePage = game.pauseMenu = Kit.Ui("Pause page", canvas);
        Kit.Text("Paused", ui.pausePage.transform, "PAUSE");
        Kit.Button("Resume", ui.pausePage.transform, ui.OnResume);
        ui.pausePage.SetActive(false);

        var cont = Kit.Ui("Continue popup", canvas).AddComponent<ContinuePopup>();
        cont.type = PopupBase.PopupType.CONTINUE;
        Kit.Text("Continue title", cont.transform, "CONTINUE?");
        cont.continueBtn = Kit.Button("Continue", cont.transform, cont.ContinueGame);
        // The continue cost label starts empty; nothing here fills it.
        cont.continueBtnTxt = Kit.Text("Continue cost", cont.continueBtn.transform);
        Kit.Button("Finish", cont.transform, cont.FinishGame);
        // The continue popup is the controller's only popup.
        ui.popups = new PopupBase[] { cont };
        cont.gameObject.SetActive(false);

        // A loading overlay, hidden until it is used.
        ui.loader = Kit.Ui("Loader", canvas);
        Kit.Text("Loading", ui.loader.transform, "LOADING...");
        ui.loader.SetActive(false);
    }
}
