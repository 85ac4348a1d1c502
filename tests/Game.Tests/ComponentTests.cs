/*
 * These xUnit tests check one game component each through its visible effect: positions, screen
 * lines, the log or live components. Champ starts the Championship scene, runs its commands and
 * returns the screen. Menu starts the Menu scene, clicks Back, then runs its commands. All gathers
 * components of a type under every root, and Near accepts a value within 0.05 either way.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ComponentTests
{
    /// <summary>
    /// These constants differ from those of the Championship tests. Goal ends left of centre at x
    /// 280, and Wide ends further left at x 150.
    /// </summary>
    const string Goal = "swipe 360 100 280 700 0.3", Wide = "swipe 360 100 150 700 0.3";

    static List<T> All<T>()
    {
        var l = new List<T>();
        // The true argument includes inactive objects. An empty result therefore means the
        // components are gone, not just hidden.
        foreach (var r in Host.Roots()) l.AddRange(r.GetComponentsInChildren<T>(true));
        return l;
    }

    /// <summary>
    /// This reads the local position. The expected values below are compared in that space.
    /// </summary>
    static Vector3 Pos(string n) => Play.Find(n).transform.localPosition;

    static void Near(float want, float got) => Assert.InRange(got, want - 0.05f, want + 0.05f);

    static string Champ(params string[] c)
    {
        Play.Start("Championship");
        Play.Do(c);
        return Play.Screen;
    }

    static void Menu(params string[] c)
    {
        Play.Start("Menu");
        Play.Do("click Back");
        Play.Do(c);
    }

    static void InLang(string lang, System.Action check)
    {
        string was = System.Environment.GetEnvironmentVariable("LANG");
        System.Environment.SetEnvironmentVariable("LANG", lang);
        // The finally block restores LANG even when the check fails. If the variable was unset
        // before, passing null unsets it again.
        try { check(); }
        finally { System.Environment.SetEnvironmentVariable("LANG", was); }
    }

    [Fact]
    public void AlignOnStart_KeepsFireProgressUnderFirstLife()
    {
        Champ();
        Transform life = Play.Find("Life 1").transform;
        // The fire progress mark starts one unit below the first life.
        Near(life.position.y - 1, Pos("Fire progress").y);
        life.position += new Vector3(2, 3, 0);
        // After the life is moved by (2, 3), a 0.2 s wait is enough for the mark to line up under
        // it again.
        Play.Do("wait 0.2");
        Near(life.position.x, Pos("Fire progress").x);
        Near(life.position.y - 1, Pos("Fire progress").y);
    }

    [Fact]
    public void BackGroundAccelerometerMover_TiltMovesStands()
    {
        Champ();
        Play.Do("tilt 1.2 0 -1.6", "wait 3");
        Near(6, Pos("Stands").x);
        Near(12, Pos("Stands").y);
    }

    [Fact]
    public void Ball_OnlySpentBallSleeps()
    {
        Champ("wait 1");
        // No sleep is logged in the first second, before any kick.
        Assert.DoesNotContain("sleep ball", Play.Out);
        Play.Do(Goal, "wait 5");
        Assert.Contains("log: sleep ball", Play.Out);
        // After a goal and 5 s, the spent ball has slept and gone, leaving exactly one Ball and
        // one Rigidbody.
        Assert.Single(All<Ball>());
        Assert.Single(All<Rigidbody>());
    }

    [Fact]
    public void Black_FadesInEvenWhenPaused()
    {
        Champ();
        GUITexture g = All<Black>()[0].GetComponent<GUITexture>();
        // Just after start the fade is part way, with alpha between 0.5 and 0.99.
        Assert.InRange(g.color.a, 0.5f, 0.99f);
        // The fade still completes to alpha 0 within a second while paused.
        Play.Do("click Pause", "wait 1");
        Assert.Equal(0, g.color.a);
    }

    [Fact]
    public void GUIResizer_BlackCoversScreen()
    {
        Champ();
        // The rect covers a 720 by 1280 screen centred on the origin: -360 is half of 720 and -640
        // is half of 1280.
        Assert.Equal(new Rect(-360, -640, 720, 1280), All<GUIResizer>()[0].GetComponent<GUITexture>().pixelInset);
    }

    [Fact]
    public void ColliderEnterSound_PostHitSounds()
    {
        // A swipe ending at x 200 sends the ball into a post, which logs the post sound.
        Champ("wait 1", "swipe 360 100 200 700 0.3", "wait 3");
        Assert.Contains("sound: post", Play.Out);
    }

    [Fact]
    public void CoinsFlight_TenCoinsLeaveTheDailyPopup()
    {
        Play.Start("Main");
        Play.Do("click Collect");
        // Collect on the daily popup puts ten coins under Coins flight, counting inactive ones.
        Assert.Equal(10, Play.Find("Coins flight").GetComponentsInChildren<FlightingCoin>(true).Length);
    }

    [Fact]
    public void FlightingCoin_ShowsFliesToPanelAndGoes()
    {
        Play.Start("Main");
        Play.Do("click Collect");
        Assert.Contains("Coin(Clone): image coin", Play.Screen);
        // Just after Collect the coin sits between heights 1 and 5. Two seconds later it has left
        // the screen and its component is destroyed.
        Assert.InRange(Play.Find("Coin(Clone)").transform.position.y, 1, 5);
        Play.Do("wait 2");
        Assert.DoesNotContain("Coin(Clone)", Play.Screen);
        Assert.Empty(All<FlightingCoin>());
    }

    [Fact]
    public void CountryChooser_DragMovesStripUntilReleased()
    {
        Menu("click World menu", "click Play", "click Country strip", "swipe 0 0 200 0", "swipe 0 0 300 0");
        Near(2, Pos("Country strip").x);
    }

    [Fact]
    public void Defender_HitPlaysAnimationAndSound()
    {
        string s = Champ("wait 1", "swipe 360 100 360 400 0.5", "wait 2");
        Assert.Contains("Defender 2: anim hit", s);
        // Splitting on the text gives three pieces, so the kick sound was logged twice.
        Assert.Equal(3, Play.Out.Split("sound: kick").Length);
    }

    [Fact]
    public void FootballerTextureLoader_KeeperWearsOpponentKit()
    {
        Play.Start("Championship", () => PlayerPrefs.SetString(Model.plPref_OpponentTeam, "GER"));
        Assert.Equal("kit_GER", Play.Find("Keeper").GetComponent<Renderer>().material.mainTexture.name);
    }

    [Fact]
    public void FPSDisplayScript_LabelsFramesOfLastSecond()
    {
        Assert.Contains("FPS: label 0", Champ());
        // The label must read 60 or 61, the number of frames in the last full second.
        Assert.Matches("FPS: label 6[01]\n", Play.Do("wait 1.5", "screen"));
    }

    [Fact]
    public void GoalkeeperAI_SwaysThenDivesToBall()
    {
        Champ("wait 1.2");
        // The keeper sways, standing near x 0.5 at 1.2 s and near -0.5 at 3.7 s.
        Near(0.5f, Pos("Keeper").x);
        // The Goal swipe, ending left of centre, makes the keeper dive left. The animation names
        // are matched case-sensitively, as written here and below.
        Assert.Contains("Keeper: anim jumpLeft", Play.Do(Goal, "wait 0.5", "screen"));
        Assert.True(Pos("Keeper").x < 0.2f);
        // Five seconds later no animation line remains for the keeper.
        Assert.DoesNotContain("Keeper: anim", Play.Do("wait 5", "screen"));
        Champ("wait 3.7");
        Near(-0.5f, Pos("Keeper").x);
        Assert.Contains("Keeper: anim JumpRight", Play.Do(Goal, "wait 0.5", "screen"));
        Assert.True(Pos("Keeper").x > 0);
    }

    [Fact]
    public void GraphicPager_MarksCurrentPage()
    {
        Menu("click Country stats");
        string marks = "";
        foreach (string c in new[] { "wait 0", "click Next page", "click Next page", "click Previous page", "click Previous page" })
        {
            Play.Do(c);
            string s = Play.Screen;
            marks += (s.Contains("Page mark 1:") ? "1" : "0") + (s.Contains("Page mark 2:") ? "1" : "0") + " ";
        }
        // Trace of the marks: start on page 1 gives 10, and Next gives 01. A second Next stays at
        // 01 on the last page, Previous gives 10, and a second Previous stays at 10.
        Assert.Equal("10 01 01 10 10 ", marks);
    }

    [Fact]
    public void HelpDirectionController_AimLineHiddenDotsLaidOut()
    {
        // No aim dot is on screen at start, yet dot 5 is already placed at height 0.65 with scale
        // 0.32.
        Assert.DoesNotContain("Aim dot", Champ());
        Near(0.65f, Pos("Aim dot 5").y);
        Near(0.32f, Play.Find("Aim dot 5").transform.localScale.x);
    }

    [Fact]
    public void HideOnDevice_HidesKickTargetMark()
    {
        Champ();
        Assert.False(Play.Find("Kick target mark").activeSelf);
    }

    /// <summary>
    /// French has no banner of its own here, so the English one is expected.
    /// </summary>
    [Theory]
    [InlineData("es_ES.UTF-8", "es")]
    [InlineData("pt_BR.UTF-8", "pt")]
    [InlineData("fr_FR.UTF-8", "en")]
    public void LangSprite2d_BannerInDeviceLanguage(string lang, string s)
    {
        InLang(lang, () => Assert.Contains("Banner: image banner_" + s, Champ()));
    }

    /// <summary>
    /// A null LANG unsets the variable for the check, and the tutorial then comes out in English.
    /// The 3 s wait gives the tutorial time to appear.
    /// </summary>
    [Theory]
    [InlineData("es_ES.UTF-8", "Desliza")]
    [InlineData("pt_PT.UTF-8", "Deslize")]
    [InlineData(null, "Swipe")]
    public void LangTextUI_TutorialInDeviceLanguage(string lang, string s)
    {
        InLang(lang, () => Assert.Contains("Tutorial text: \"" + s, Champ("wait 3")));
    }

    [Fact]
    public void MaximizeRectTransform_StatsListTwoViewsWide()
    {
        Menu("click Country stats");
        var r = (RectTransform)Play.Find("Stats list").transform;
        // The list is 1200 wide with zero height, and its pivot is moved to the corner.
        Assert.Equal(new Vector2(1200, 0), r.sizeDelta);
        Assert.Equal(Vector2.zero, r.pivot);
    }

    [Fact]
    public void MoneyAmountPanel_ShowsCoinsAndFollowsChanges()
    {
        Play.Start("Main", () => PlayerPrefs.SetInt(Model.plPref_Coins, 5));
        Assert.Contains("Coins amount: \"5\"", Play.Screen);
        Near(0.84f, Pos("plus").x);
        Play.Do("click Collect");
        Assert.Contains("Coins amount: \"15\"", Play.Screen);
        // The plus sign moves right by 0.2 when the amount grows from 5 to 15.
        Near(1.04f, Pos("plus").x);
    }

    [Fact]
    public void SlideController_PagesFollowDrag()
    {
        Menu("click World menu", "click Top 10", "swipe 100 600 400 600");
        // A 300 pixel drag to the right moves the pages 300. Dragging 100 back leaves them at 200,
        // so they follow the drag one to one.
        Near(300, Pos("Top pages").x);
        Play.Do("swipe 400 600 300 600");
        Near(200, Pos("Top pages").x);
    }

    [Fact]
    public void ArcadeScoreZone_HitOnlyByBallInNet()
    {
        Champ("wait 1", Wide, "wait 3");
        // A wide shot leaves the zone unhit, while a goal marks it hit.
        Assert.False(All<ArcadeScoreZone>()[0].Hit);
        Champ("wait 1", Goal, "wait 3");
        Assert.True(All<ArcadeScoreZone>()[0].Hit);
    }
}
