// Scene-building helpers shared by the scenes the player builds in code (what Unity's scene files hold).
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public static class Kit {
    /// <summary>
    /// One row per country: name, three-letter code and group letter. The letter must spell a
    /// CountryGroupName member or Enum.Parse throws. The eight rows give two countries to each
    /// group, A to D.
    /// </summary>
    static readonly string[,] countries = {
        { "Spain", "ESP", "A" }, { "Portugal", "POR", "A" }, { "Germany", "GER", "B" }, { "France", "FRA", "B" },
        { "Italy", "ITA", "C" }, { "England", "ENG", "C" }, { "Netherlands", "NED", "D" }, { "Belgium", "BEL", "D" } };

    /// <summary>
    /// A null parent leaves the object at the scene root. With SetParent(parent, false) the new
    /// object keeps a zero local position, so it lands on the parent until a caller moves it.
    /// </summary>
    public static GameObject Go(string name, Transform parent = null) {
        var g = new GameObject(name);
        if (parent) g.transform.SetParent(parent, false);
        return g;
    }

    public static GameObject Ui(string name, Transform parent = null) {
        var g = Go(name, parent);
        // Adding a RectTransform replaces the plain Transform, which is what lets callers cast
        // transform to RectTransform.
        g.AddComponent<RectTransform>();
        return g;
    }

    public static Text Text(string name, Transform parent, string text = "") {
        var t = Ui(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Image Image(string name, Transform parent, Sprite sprite = null) {
        var i = Ui(name, parent).AddComponent<Image>();
        i.sprite = sprite;
        return i;
    }

    /// <summary>
    /// A null handler adds no listener, so callers can wire their own listeners afterwards.
    /// </summary>
    public static Button Button(string name, Transform parent, UnityAction onClick) {
        var b = Image(name, parent).gameObject.AddComponent<Button>();
        if (onClick != null) b.onClick.AddListener(onClick);
        return b;
    }

    public static Toggle Toggle(string name, Transform parent, UnityAction<bool> onChange) {
        var t = Image(name, parent).gameObject.AddComponent<Toggle>();
        if (onChange != null) t.onValueChanged.AddListener(onChange);
        return t;
    }

    public static SpriteRenderer Sprite(string name, Transform parent, Sprite sprite = null) {
        var s = Go(name, parent).AddComponent<SpriteRenderer>();
        s.sprite = sprite;
        return s;
    }

    public static Animator Anim(string name, Transform parent) {
        return Go(name, parent).AddComponent<Animator>();
    }

    public static AudioSource Audio(string name, Transform parent, bool loop = false) {
        var a = Go(name, parent).AddComponent<AudioSource>();
        a.loop = loop;
        return a;
    }

    public static Sprite Art(string name) {
        // Each call builds a new object, so two calls with one name give two separate instances.
        return new Sprite(name);
    }

    public static Material Mat(string name) {
        return new Material(name);
    }

    public static void Countries(CountryStats stats) {
        // Clearing first lets the list be refilled without duplicates.
        stats.Countries.Clear();
        for (int i = 0; i < countries.GetLength(0); i++)
            stats.Countries.Add(new Country { Name = countries[i, 0], UefaCode = countries[i, 1], Flag = Art("flag_" + countries[i, 1]),
                GroupName = (CountryGroupName)System.Enum.Parse(typeof(CountryGroupName), countries[i, 2]) });
        // Groups are replaced with four empty entries whose GroupName is enum value 0 to 3; no
        // countries are added into them here.
        stats.Groups = new CountryGroup[4];
        for (int i = 0; i < 4; i++) stats.Groups[i] = new CountryGroup { GroupName = (CountryGroupName)i };
    }

    // With a parent the Model goes on the parent's GameObject (Model keeps its own root across loads).
    public static Model Model(Transform parent = null) {
        var m = (parent ? parent.gameObject : Go("Model")).AddComponent<Model>();
        string[] names = { "classic", "gold", "star", "fire" };
        m.balls = new BallsProps[names.Length];
        // Costs rise by 100 per ball: classic 0, gold 100, star 200, fire 300.
        for (int i = 0; i < names.Length; i++) m.balls[i] = new BallsProps { nameid = names[i], cost = i * 100 };
        m.dailyreward = new[] { 10, 20, 30, 40, 50 };
        m.contChampionshipCost = 50;
        return m;
    }

    public static SoundsController Sounds(Transform parent = null) {
        var g = Go("Sounds", parent);
        // The root source loops; of the child sources, only the two music ones loop.
        g.AddComponent<AudioSource>().loop = true;
        var s = g.AddComponent<SoundsController>();
        s.goal = Audio("goal", g.transform); s.miss = Audio("miss", g.transform); s.kick = Audio("kick", g.transform);
        s.firekick = Audio("fire kick", g.transform); s.shtanga = Audio("post", g.transform); s.click = Audio("click", g.transform);
        s.mainBg = Audio("game music", g.transform, true); s.menuMusicBg = Audio("menu music", g.transform, true);
        return s;
    }

    // "Services" (Model, CountryStats) is kept across loads; sounds and analytics belong to each scene.
    public static GameObject Shared() {
        var g = Go("Services");
        Model(g.transform);
        Countries(g.AddComponent<CountryStats>());
        // Sounds and Analytics are made without a parent, so they are separate root objects rather
        // than children of the returned one.
        Sounds();
        Go("Analytics").AddComponent<Analytics>();
        return g;
    }
}
