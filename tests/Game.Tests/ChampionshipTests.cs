using System.Linq;
using UnityEngine;
using Xunit;

public class ChampionshipTests
{
    /// <summary>
    /// Both swipes start at the same point. Hit ends straight above it at x 360, and Wide ends 340
    /// to the right at x 700. The tests expect the first to score and the second to miss.
    /// </summary>
    const string Hit = "swipe 360 100 360 700 0.3", Wide = "swipe 360 100 700 700 0.3";

    /// <summary>
    /// The 5.5 second wait lets the kick play out before the caller checks score, lives or
    /// multiplier. The returned text is the log of the swipe and the wait, so callers can look for
    /// sounds in it.
    /// </summary>
    static string Kick(string swipe) => Play.Do(swipe, "wait 5.5");

    /// <summary>
    /// Each lost life shows as a screen line ending in life_miss. The count is therefore the number
    /// of lives gone, for example 1 after the first Wide kick.
    /// </summary>
    static int Lost() => Play.Screen.Split('\n').Count(l => l.EndsWith("life_miss"));

    /// <summary>
    /// Lines are trimmed and matched by prefix, and null means no line starts that way. Line("Goal
    /// banner") matches any line of that banner, so a null result shows the whole banner is hidden.
    /// </summary>
    static string Line(string start) => Play.Screen.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.StartsWith(start));

    static int Coins => PlayerPrefs.GetInt(Model.plPref_Coins);

    /// <summary>
    /// The action sets the coin balance in PlayerPrefs for the scene. Tests pass 50 or 100 so that
    /// a continue or a Super ball can be afforded.
    /// </summary>
    static void Start(int coins) => Play.Start("Championship", () => PlayerPrefs.SetInt(Model.plPref_Coins, coins));

    /// <summary>
    /// Hit is swiped first so the ball is in play. Its position and rigidbody velocity are then
    /// overwritten, so the 5.5 s wait settles the placed ball rather than the swiped one.
    /// </summary>
    static void Move(Vector3 pos, Vector3 velocity)
    {
        Play.Do(Hit);
        Ball.instance.transform.position = pos;
        Ball.instance.rg.velocity = velocity;
        Play.Do("wait 5.5");
    }

    /// <summary>
    /// Looks only at root objects and takes the first that has a T. First throws when none has one.
    /// </summary>
    static T Find<T>() where T : Component => Host.Roots().Select(r => r.GetComponent<T>()).First(c => c != null);

    [Fact]
    public void KickScoresAndSetsUpNextLevel()
    {
        Start(0);
        // The first ball sits at z -18. After the first goal raises the level, it is placed at
        // -21, as checked further down.
        Assert.Equal(-18, Ball.instance.transform.position.z, 2);
        Assert.Equal(new[] { true, true, false, false }, Find<Game>().defendersArray.Select(d => d.activeSelf));
        Play.Do("wait 3");
        Assert.Equal("Tutorial text: \"Swipe up from the bottom to kick\"", Line("Tutorial text"));
        Assert.Equal(0, Find<Black>().GetComponent<GUITexture>().color.a, 2);
        // None of these three swipes logs a kick. Two start at y 400 instead of 100, and the
        // middle one ends lower than it starts.
        Assert.DoesNotContain("log: Kick", Play.Do("swipe 360 400 360 1000 0.3", "swipe 360 100 500 90 0.3", "swipe 360 400 360 1000 0.3"));
        string o = Play.Do(Hit, "wait 1");
        Assert.Contains("sound: kick", o);
        Assert.Contains("sound: goal", o);
        Assert.Equal("Goal banner text: \"GOAL\"", Line("Goal banner text"));
        Assert.StartsWith("Keeper: anim Jump", Line("Keeper"));
        // Each wait moves the celebration one stage on. The GOAL banner gives way to the +1 splash
        // after 1.5 s, then to the x2 level banner after 2 more, and 2 more clear it with the
        // score counted.
        Play.Do("wait 1.5");
        Assert.Equal("Score splash text: \"+1\"", Line("Score splash text"));
        Assert.Null(Line("Goal banner"));
        Play.Do("wait 2");
        Assert.Equal("Level banner text: \"x2\"", Line("Level banner text"));
        Assert.Null(Line("Score splash"));
        Play.Do("wait 2");
        Assert.Null(Line("Level banner"));
        Assert.Equal("Score: \"1\"", Line("Score:"));
        Assert.Equal("Multiplier: \"x2\"", Line("Multiplier: \""));
        Assert.Null(Line("Tutorial text"));
        Assert.Equal(-21, Ball.instance.transform.position.z, 2);
        Play.Do(Wide, "wait 1");
        Assert.Equal("Miss banner text: \"MISS\"", Line("Miss banner text"));
        Assert.Null(Line("Goal banner"));
        Play.Do("wait 1");
        Assert.Null(Line("Miss banner"));
    }

    [Fact]
    public void StreakBringsFireBallAndMultiplierByLevelAndStreak()
    {
        Start(0);
        Kick(Hit);
        Assert.Equal("Multiplier: \"x2\"", Line("Multiplier: \""));
        Kick(Hit);
        Assert.Equal("Multiplier: \"x3\"", Line("Multiplier: \""));
        Assert.Null(Line("Super goal banner text"));
        Play.Do(Hit, "wait 1");
        Assert.Equal("Super goal banner text: \"SUPER GOAL\"", Line("Super goal banner text"));
        // The third goal in a row shows SUPER GOAL, and once it has played out the next ball is a
        // fire ball at x16.
        Play.Do("wait 4.5");
        Assert.Equal("Fire ball", Ball.instance.tag);
        Assert.Equal("Multiplier: \"x16\"", Line("Multiplier: \""));
        Assert.Contains("sound: fire kick", Kick(Hit));
        Assert.Equal("Multiplier: \"x21\"", Line("Multiplier: \""));
        Kick(Wide);
        Assert.NotEqual("Fire ball", Ball.instance.tag);
        // A miss takes the fire ball away, drops the multiplier from x21 to x5 and empties the
        // fire progress image.
        Assert.Equal("Multiplier: \"x5\"", Line("Multiplier: \""));
        Assert.Equal("Fire progress: image fire_progress_0", Line("Fire progress"));
        // 22 is consistent with each goal adding the multiplier shown before its kick: 1 + 2 + 3 +
        // 16.
        Assert.Equal("Score: \"22\"", Line("Score:"));
    }

    [Fact]
    public void LivesGameOverAndContinueWithAndWithoutCoins()
    {
        Start(50);
        for (int i = 1; i <= 3; i++)
        {
            Assert.Null(Line("Game over text"));
            Kick(Wide);
            Assert.Equal(i, Lost());
        }
        // Three misses use up every life and bring up GAME OVER. The Continue offer appears one
        // second later at a cost of 50.
        Assert.Equal("Game over text: \"GAME OVER\"", Line("Game over text"));
        Play.Do("wait 1");
        Assert.Equal("Continue cost: \"50\"", Line("Continue cost"));
        Assert.Equal("[Continue]", Line("[Continue]"));
        Play.Do("click Continue", "wait 1.5");
        Assert.Equal(0, Coins);
        Assert.Null(Line("[Continue]"));
        Assert.Null(Line("Game over"));
        // Continuing spends all 50 coins and gives back one life, so only two lost lives remain on
        // screen and the next miss ends the game again.
        Assert.Equal(2, Lost());
        Assert.Contains("log: Kick", Kick(Wide));
        Play.Do("wait 1");
        Assert.Equal(3, Lost());
        // With no coins left the button is shown but can't be pressed, and clicking it only logs
        // that.
        Assert.Equal("[Continue] (not pressable)", Line("[Continue]"));
        Assert.Contains("log: Continue can't be pressed", Play.Do("click Continue", "wait 1.5"));
        Assert.Contains("scene: Main", Play.Do("click Finish", "wait 1.5"));
    }

    [Fact]
    public void QuickShopBuysFireBallLockedWhileOneIsInPlay()
    {
        Start(100);
        Assert.Equal("[Super ball]", Line("[Super ball]"));
        // The Super ball costs 50 of the 100 coins and turns the current ball into a fire ball at
        // x4.
        Play.Do("click Super ball", "wait 1.5");
        Assert.Equal(50, Coins);
        Assert.Equal("Fire ball", Ball.instance.tag);
        Assert.Equal("Multiplier: \"x4\"", Line("Multiplier: \""));
        // The button stays locked while a fire ball is in play, through a goal, and unlocks only
        // after the miss that takes the fire ball away.
        Assert.Equal("[Super ball] (not pressable)", Line("[Super ball]"));
        Assert.Contains("sound: fire kick", Kick(Hit));
        Assert.Equal("Fire ball", Ball.instance.tag);
        Assert.Equal("[Super ball] (not pressable)", Line("[Super ball]"));
        Kick(Wide);
        Assert.NotEqual("Fire ball", Ball.instance.tag);
        Assert.Equal("[Super ball]", Line("[Super ball]"));
    }

    [Fact]
    public void PauseStopsKickAndTime()
    {
        Start(0);
        Play.Do("click Pause");
        Assert.Equal("Paused: \"PAUSE\"", Line("Paused"));
        Assert.DoesNotContain("log: Kick", Play.Do(Hit, "wait 1"));
        Play.Do("click Resume");
        Assert.Null(Line("Paused"));
        Assert.Contains("log: Kick", Play.Do(Hit));
        Play.Do("click Pause");
        // Pausing while the kicked ball is in flight freezes it. After 6 s it is the same object
        // at the same place, and only after resuming is it replaced.
        Ball b = Ball.instance;
        Vector3 at = b.transform.position;
        Play.Do("wait 6");
        Assert.Same(b, Ball.instance);
        Assert.Equal(at, b.transform.position);
        Play.Do("click Resume", "wait 5");
        Assert.NotSame(b, Ball.instance);
    }

    [Fact]
    public void StartAndContinueSendAnalytics()
    {
        Start(50);
        Assert.Contains("analytics: Game / Championship / -1", Play.Out);
        // Leaving the ball where it is with no velocity makes each kick a lost life, so three of
        // them end the game. The one-second wait then brings up Continue.
        for (int i = 0; i < 3; i++) Move(Ball.instance.transform.position, Vector3.zero);
        Assert.Contains("analytics: GAME / Continue game / -1", Play.Do("wait 1", "click Continue"));
    }

    [Fact]
    public void GoalOnlyBetweenPostsAndUnderBar()
    {
        Start(0);
        Assert.Contains("sound: goal", Kick(Hit));
        Assert.Equal(0, Lost());
        Assert.DoesNotContain("sound: goal", Kick(Wide));
        Assert.Equal(1, Lost());
        // A ball placed 1.6 high and sent along +z still costs a life, and so does one left
        // standing at z -6. The score stays at the 1 from the Hit kick.
        Move(new Vector3(0, 1.6f, -1), new Vector3(0, 0, 10));
        Assert.Equal(2, Lost());
        Move(new Vector3(0, 0, -6), Vector3.zero);
        Assert.Equal(3, Lost());
        Assert.Equal("Score: \"1\"", Line("Score:"));
    }
}
