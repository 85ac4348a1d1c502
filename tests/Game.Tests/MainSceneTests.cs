/*
 * Tests of the "Main" scene, run through the Play harness: the menu, daily reward, rating, team
 * choice, ball and gold shops, options and ads. Checks read the rendered screen text, printed
 * output, PlayerPrefs and live Model, CountryStats and SoundsController state. Run seeds
 * PlayerPrefs before the scene starts. Restart starts the scene again on the same prefs file, so
 * saved values carry over while statics are reset. InOrder, Page, Flying and Picked turn screen
 * text and scene objects into assertions.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using T = ScreenBase.ScreenType;

public class MainSceneTests
{
    /// <summary>
    /// Formats today shifted by d days as yyyy-MM-dd; Run passes -ago, so ago = 2 stores the date
    /// two days back as the last played day.
    /// </summary>
    static string Day(int d) => System.DateTime.Today.AddDays(d).ToString("yyyy-MM-dd");

    // ago null: first start ever; teams: "GER ESP"
    static void Run(int coins = 0, int? ago = 0, int days = 1, string teams = null) =>
        Play.Start("Main", () => {
            // Coins are written on every run, so a test that omits them starts with 0.
            PlayerPrefs.SetInt(Model.plPref_Coins, coins);
            // A null ago writes neither the last-day nor the days-amount key, so the scene sees a
            // first-ever start.
            if (ago != null) {
                PlayerPrefs.SetString(Model.plPref_LastDay, Day(-ago.Value));
                PlayerPrefs.SetInt(Model.plPref_DaysAmount, days);
            }
            if (teams != null) {
                // Expects two codes separated by one space; the first becomes the player's team
                // and the second the opponent's.
                PlayerPrefs.SetString(Model.plPref_PlayerTeam, teams.Split(' ')[0]);
                PlayerPrefs.SetString(Model.plPref_OpponentTeam, teams.Split(' ')[1]);
            }
        });

    static void Restart() {
        // Play.Start replaces Host.PrefsFile with a new temp file, so the current path is captured
        // first and set back in the prefs callback, before the scene reads it.
        string f = Host.PrefsFile;
        Play.Start("Main", () => Host.PrefsFile = f);
    }

    static void InOrder(string s, params string[] items) {
        // at is the index of the previous match. Each search starts one past it, so items must
        // appear left to right. A missing item gives IndexOf -1, which never exceeds at, so the
        // assertion fails. Example: in "A B A" with items "B", "A", B is at 2 and the second
        // search from 3 finds A at 4.
        int at = -1;
        foreach (string i in items) {
            int n = s.IndexOf(i, at + 1);
            Assert.True(n > at, i + " missing or out of order in\n" + s);
            at = n;
        }
    }

    static T Page() {
        // Exactly one screen object may be active, and its type must match UIController.curScreen;
        // that type is returned.
        var on = System.Array.FindAll(UIController.instance.screens, p => p.gameObject.activeSelf);
        Assert.Single(on);
        Assert.Equal(on[0].type, UIController.instance.curScreen);
        return on[0].type;
    }

    /// <summary>
    /// Counts the child objects under CoinsFlight, which the tests treat as coins still in flight;
    /// 0 means the animation has finished.
    /// </summary>
    static int Flying => CoinsFlight.instance.transform.childCount;

    /// <summary>
    /// Returns the word inside the first Name: "…" on the screen, or an empty string when there is
    /// none.
    /// </summary>
    static string Picked(string s) => Regex.Match(s, "Name: \"(\\w+)\"").Groups[1].Value;

    [Fact]
    public void StartShowsMenuCoinsTopThreeTargetsAndBackQuits() {
        Run(70);
        string s = Play.Screen;
        Assert.Contains("sound: menu music", Play.Out);
        Assert.Contains("Coins amount: \"70\"", s);
        // Only the top three countries appear on the menu, in score order, before the Play button;
        // PORTUGAL's absence shows the list stops there.
        InOrder(s, "Name: \"SPAIN\"", "Score: \"120\"", "Name: \"GERMANY\"", "Name: \"FRANCE\"", "Score: \"95\"", "[Play]");
        Assert.DoesNotContain("PORTUGAL", s);
        Assert.Equal(T.MAIN_MENU, Page());
        var seen = new System.Collections.Generic.HashSet<string>();
        // Each second exactly one "Arcade target N" is visible, and three waits must show three
        // different ones.
        for (int i = 0; i < 3; i++) {
            var m = Regex.Matches(Play.Screen, "Arcade target \\d");
            Assert.Single(m);
            seen.Add(m[0].Value);
            Play.Do("wait 1");
        }
        Assert.Equal(3, seen.Count);
        // Escape on Options does not quit; only Escape on the main menu, reached by Back, sets
        // QuitRequested.
        Play.Do("click Options", "key Escape");
        Assert.False(Host.QuitRequested);
        Play.Do("click Back", "key Escape");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void DailyPopupShowsFiveDaysAndCollectAddsTodaysCoins() {
        // First start with 5 coins. The popup lists the five days at 10 coins per day, with a
        // prize box on day 5.
        Run(5, null);
        InOrder(Play.Screen, "Day: \"DAY 1\"", "Coins: \"10\"", "Day: \"DAY 2\"", "Coins: \"20\"", "Day: \"DAY 4\"",
            "Coins: \"40\"", "Day: \"DAY 5\"", "Box: image prize_box", "Reward coins: \"10\"", "[Collect]");
        // Collect is clicked twice, but the total is 5 + 10 = 15, so the reward is added only
        // once.
        Play.Do("click Collect", "click Collect");
        Assert.True(Flying > 0);
        Assert.Contains("Coins amount: \"15\"", Play.Screen);
        // After 1.5 seconds the coin sprites are gone, the popup has closed and the new total is
        // saved.
        Play.Do("wait 1.5");
        Assert.Equal(0, Flying);
        Assert.DoesNotContain("[Collect]", Play.Screen);
        Assert.Equal(15, PlayerPrefs.GetInt(Model.plPref_Coins));
    }

    [Fact]
    public void DayCountFirstSameNextAndMissedDay() {
        Run(0, null);
        Assert.Equal(1, Model.instance.DaysAmount);
        Restart();
        // A restart on the same day keeps the count at 1 and shows no reward popup.
        Assert.Equal(1, Model.instance.DaysAmount);
        Assert.DoesNotContain("[Collect]", Play.Screen);
        // Last played yesterday with 2 days counted, so today becomes day 3: reward 30, and
        // today's date and the count 3 are saved.
        Run(0, 1, 2);
        Assert.Equal(3, Model.instance.DaysAmount);
        InOrder(Play.Screen, "Day: \"DAY 3\"", "Coins: \"30\"", "Box: image prize_box", "Reward coins: \"30\"");
        Assert.Equal(Day(0), PlayerPrefs.GetString(Model.plPref_LastDay));
        Assert.Equal(3, PlayerPrefs.GetInt(Model.plPref_DaysAmount));
        // A gap of two days resets the streak to day 1 with a reward of 10.
        Run(0, 2, 3);
        Assert.Equal(1, Model.instance.DaysAmount);
        Assert.Contains("Reward coins: \"10\"", Play.Screen);
    }

    [Fact]
    public void DayFivePrizePopupGivesABall() {
        // Yesterday with 4 days makes today day 5. That shows the prize popup with Open and Get in
        // place of Collect.
        Run(0, 1, 4);
        Assert.Equal(5, Model.instance.DaysAmount);
        Assert.DoesNotContain("[Collect]", Play.Screen);
        Play.Do("click Open");
        Assert.Contains("Prize ball: image ball_gold", Play.Screen);
        Play.Do("click Get");
        Assert.DoesNotContain("[Get]", Play.Screen);
        Assert.Equal(BallsProps.BallState.BOUGHT, Model.instance.balls[1].state);
        // The ball state is saved under the ball key with the index appended, here index 1, the
        // gold ball.
        Assert.Equal((int)BallsProps.BallState.BOUGHT, PlayerPrefs.GetInt(Model.plPref_Ball + 1));
    }

    [Fact]
    public void RatingPageListsAllCountriesByScore() {
        Run();
        Play.Do("click Rating");
        InOrder(Play.Screen, "SPAIN\"", "Score: \"120\"", "GERMANY", "Score: \"110\"", "FRANCE", "ITALY", "PORTUGAL",
            "ENGLAND", "NETHERLANDS", "BELGIUM", "Score: \"50\"");
        // Group D's list is reversed in place. After RefreshScores and half a second it reads NED
        // then BEL again.
        var groupD = CountryStats.instance.Groups[3].Countries;
        groupD.Reverse();
        CountryStats.instance.RefreshScores();
        Play.Do("wait 0.5");
        Assert.Equal(new[] { "NED", "BEL" }, groupD.ConvertAll(c => c.UefaCode));
    }

    [Fact]
    public void RatingFetchWithServerDownKeepsTheOrder() {
        Run();
        try {
            // With the server stopped, a refresh keeps the reversed order, so BELGIUM comes first.
            // Play never resets RatingServer's statics, so the finally block restarts the server
            // for later tests.
            RatingServer.Stop();
            CountryStats.instance.Countries.Reverse();
            CountryStats.instance.RefreshScores();
            Play.Do("wait 0.5", "click Rating");
            InOrder(Play.Screen, "BELGIUM", "Score: \"50\"", "NETHERLANDS", "ENGLAND", "PORTUGAL", "ITALY", "FRANCE", "GERMANY", "SPAIN");
        } finally {
            RatingServer.Start(Model.phpUrlDisplay);
        }
    }

    [Fact]
    public void TeamChoiceFillsPreparePageAndPlayLoadsChampionship() {
        Run();
        Play.Do("click Play");
        string s = Play.Screen;
        Assert.Contains("Your flag: image select_team", s);
        Assert.Contains("Your team name: \"SELECT YOUR TEAM\"", s);
        Assert.Contains("[Start match] (not pressable)", s);
        // The short waits let the team list appear before a row is clicked.
        Play.Do("click Your team", "wait 0.2", "click Team row 2");
        Assert.Equal("GERMANY", Picked(Play.Screen));
        Play.Do("click Select", "click Opponent", "wait 0.2");
        Assert.Equal("SPAIN", Picked(Play.Screen));
        // Once both sides are chosen, the prepare page shows both names and the player's flag, and
        // Start match becomes pressable.
        Play.Do("click Team row 2", "click Select");
        s = Play.Screen;
        Assert.Equal(T.MAIN_PREPEAR_TEAM, Page());
        Assert.Contains("Your team name: \"GERMANY\"", s);
        Assert.Contains("Your flag: image flag_GER", s);
        Assert.Contains("Opponent name: \"FRANCE\"", s);
        Assert.DoesNotContain("[Start match] (not", s);
        Play.Do("click Start match");
        Assert.Contains("Loading: \"LOADING...\"", Play.Screen);
        // The loading text shows at once; the Championship scene loads within 1.5 seconds.
        Assert.Contains("scene: Championship", Play.Do("wait 1.5"));
    }

    [Fact]
    public void OneCountryCantBeBothSides() {
        Run(teams: "GER ESP");
        // Choosing the player's own country as the opponent moves GERMANY to the opponent side.
        // The player side goes back to the placeholder, and Start match is disabled.
        Play.Do("click Play", "click Opponent", "wait 0.2", "click Team row 1", "click Select");
        string s = Play.Screen;
        Assert.Contains("Opponent name: \"GERMANY\"", s);
        Assert.Contains("Your team name: \"SELECT YOUR TEAM\"", s);
        Assert.Contains("[Start match] (not pressable)", s);
        Run(teams: "GER ESP");
        // Choosing the opponent's country for the player leaves the saved player and opponent
        // teams different, with GERMANY on the opponent side.
        Play.Do("click Play", "click Your team", "wait 0.2", "click Team row 1", "click Select");
        s = Play.Screen;
        Assert.Contains("Your team name: \"SPAIN\"", s);
        Assert.NotEqual(PlayerPrefs.GetString(Model.plPref_PlayerTeam), PlayerPrefs.GetString(Model.plPref_OpponentTeam));
        Assert.Contains("Opponent name: \"GERMANY\"", s);
    }

    [Fact]
    public void BallShopBuysAndEquipsTheBallInPlay() {
        Run(150, teams: "GER ESP");
        Play.Do("click Balls");
        string s = Play.Screen;
        // The equipped classic ball cannot be clicked; the gold ball costs 100 of the 150 coins.
        Assert.Contains("[Ball 1] (not pressable)", s);
        InOrder(s, "Ball name: \"CLASSIC\"", "Cost: \"Equipped\"", "Ball name: \"GOLD\"", "Cost: \"100\"");
        Play.Do("click Ball 2");
        Assert.True(Flying > 0);
        s = Play.Screen;
        Assert.Contains("Coins amount: \"50\"", s);
        InOrder(s, "GOLD", "Cost: \"EQUIP\"");
        // The first click on an unowned ball buys it (150 − 100 = 50, coins fly); a second click
        // equips it and saves index 1.
        Play.Do("click Ball 2");
        InOrder(Play.Screen, "CLASSIC", "Cost: \"EQUIP\"", "GOLD", "Cost: \"Equipped\"", "STAR");
        Assert.Equal(1, PlayerPrefs.GetInt(Model.plPref_CurrentBallIndex));
        Play.Do("click Back", "click Play", "click Start match", "wait 1.5");
        Ball ball = null;
        // Keeps the last Ball component found across all roots in the Championship scene; its
        // material shows which ball was equipped.
        foreach (GameObject r in Host.Roots()) foreach (Ball b in r.GetComponentsInChildren<Ball>()) ball = b;
        Assert.Equal("ball_gold", ball.GetComponent<Renderer>().material.name);
    }

    [Fact]
    public void BallWithTooFewCoinsIsNotBought() {
        // 99 coins is one short of the gold ball's 100. Nothing changes: no flight, same total,
        // state NONE and no saved key.
        Run(99);
        Play.Do("click Balls", "click Ball 2");
        Assert.Equal(0, Flying);
        string s = Play.Screen;
        Assert.Contains("Coins amount: \"99\"", s);
        InOrder(s, "GOLD", "Cost: \"100\"");
        Assert.Equal(BallsProps.BallState.NONE, Model.instance.balls[1].state);
        Assert.False(PlayerPrefs.HasKey(Model.plPref_Ball + 1));
    }

    [Fact]
    public void GoldShopAsksTheStoreWhileWaitPopupShows() {
        Run(10);
        Play.Do("click Gold");
        string[] ids = { "coins_pack_1", "coins_pack_2", "coins_pack_3", "coins_pack_4", "no_ads", "restore" };
        string[] btns = { "Coins pack 1", "Coins pack 2", "Coins pack 3", "Coins pack 4", "Buy no ads", "Restore" };
        // ids and btns are parallel arrays. Each click shows the wait popup, and after 1.2 seconds
        // the store request has been logged and the popup hidden. The first five are unpaid
        // purchases and the last is a restore.
        for (int i = 0; i < ids.Length; i++) {
            string o = Play.Do("click " + btns[i]);
            Assert.Contains("PLEASE WAIT...", Play.Screen);
            o += Play.Do("wait 1.2");
            Assert.Contains(i < 5 ? "store: " + ids[i] + " unpaid" : "store: restore", o);
            Assert.DoesNotContain("PLEASE WAIT...", Play.Screen);
        }
        Assert.Contains("Coins amount: \"10\"", Play.Screen);
    }

    [Fact]
    public void PaidStoreAddsPackCoinsAndHidesNoAds() {
        Run();
        // BillingStore.Paid is static and makes purchases succeed. The finally block resets it
        // even when an assertion fails.
        BillingStore.Paid = true;
        try {
            Play.Do("click Gold", "click Coins pack 2", "wait 1.2");
            // Coin pack 2 adds 300 to the starting 0.
            Assert.Contains("Coins amount: \"300\"", Play.Screen);
            Play.Do("click Back", "click No ads", "wait 1.2");
            Assert.Contains("store: no_ads paid", Play.Out);
            Assert.DoesNotContain("[No ads]", Play.Screen);
            // The No ads button stays hidden after a restart, so the purchase was saved to the
            // prefs file.
            Restart();
            Assert.DoesNotContain("[No ads]", Play.Screen);
        } finally {
            BillingStore.Paid = false;
        }
    }

    [Fact]
    public void OptionsSetVolumesKeptForNextStartAndMusicSwitchMutesAndUnmutes() {
        Run();
        // Sound 1 sets effect volumes to 1 and Music 0 sets music volumes to 0; both are still in
        // place after the restart.
        Assert.Contains("sound: click", Play.Do("click Options", "click Sound 1", "click Music 0"));
        Assert.Equal(1f, SoundsController.instance.goal.volume);
        Assert.Equal(0f, SoundsController.instance.menuMusicBg.volume);
        Restart();
        var snd = SoundsController.instance;
        Assert.Equal(1f, snd.click.volume);
        Assert.Equal(0f, snd.mainBg.volume);
        Play.Do("click Options", "click Music 1");
        Assert.Equal(1f, snd.menuMusicBg.volume);
        // The music switch mutes from 1 to 0, but turning it back on gives 0.5, not the earlier 1.
        Play.Do("click Music off");
        Assert.Equal(0f, snd.menuMusicBg.volume);
        Play.Do("click Music off");
        Assert.Equal(0.5f, snd.menuMusicBg.volume);
    }

    [Fact]
    public void LeaderboardShowsThroughSocial() {
        Run();
        Assert.Contains("social: leaderboard shown", Play.Do("click Leaderboard"));
    }

    [Fact]
    public void RewardVideoGivesWayToRewardedText() {
        Run();
        Assert.DoesNotContain("REWARDED", Play.Screen);
        Assert.Contains("ads: rewarded video", Play.Do("click Watch video"));
        // Three seconds after the video request, the Watch video button is replaced by the
        // REWARDED text.
        Play.Do("wait 3");
        string s = Play.Screen;
        Assert.DoesNotContain("[Watch video]", s);
        Assert.Contains("Rewarded: \"REWARDED\"", s);
    }

    [Fact]
    public void PageHandlersShowTheirPagesAndLoadersRequestScenes() {
        Run();
        // clicks and pages are parallel arrays of 15; after each click, Page must report the
        // matching screen.
        string[] clicks = { "Shop", "Gold", "Back", "Balls", "Back", "Options", "Back", "Rating", "Back", "Play",
            "Your team", "Back", "Opponent", "Back", "Back" };
        T[] pages = { T.MAIN_SHOP, T.MAIN_SHOP_GOLD, T.MAIN_MENU, T.SHOP_BALLS, T.MAIN_MENU, T.MAIN_OPTIONS, T.MAIN_MENU,
            T.MAIN_RATING, T.MAIN_MENU, T.MAIN_PREPEAR_TEAM, T.MAIN_PREPEAR_PLAYERTEAM, T.MAIN_PREPEAR_TEAM,
            T.MAIN_PREPEAR_OPPONENT, T.MAIN_PREPEAR_TEAM, T.MAIN_MENU };
        for (int i = 0; i < clicks.Length; i++) {
            Play.Do("click " + clicks[i]);
            Assert.Equal(pages[i], Page());
        }
        // Arcade and Training request scenes by index; the tests check the requests through the
        // "Scene '2'/'3' couldn't be loaded" output.
        Play.Do("click Arcade");
        Assert.Contains("LOADING...", Play.Screen);
        Assert.Contains("Scene '2' couldn't be loaded", Play.Do("wait 1.2"));
        Assert.Contains("Scene '3' couldn't be loaded", Play.Do("click Training", "wait 1.2"));
    }
}
