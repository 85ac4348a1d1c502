/*
 * Tests of the "Menu" scene: country toggles fill the prepare panel, the world menu picks two
 * teams and shows a loader, Back returns to earlier panels, and Play championship stays locked
 * until both sides are chosen. Start seeds the saved team names and walks to the world menu's team
 * choice. Shown reports which children of a row are active, so the loader's visible teams can be
 * compared.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Open ends with a newline. Otherwise Contains(Open) would also match the locked text, which
    /// starts with the same bracketed name.
    /// </summary>
    const string Open = "[Play championship]\n", Locked = "[Play championship] (not pressable)";

    static string Shown(string row)
    {
        var names = new List<string>();
        // Names of active children only, in transform order and joined by spaces; for example
        // "POR" when only that flag is visible.
        foreach (Transform c in Play.Find(row).transform) if (c.gameObject.activeSelf) names.Add(c.name);
        return string.Join(" ", names);
    }

    static void Start(string user = null, string enemy = null)
    {
        // A pref is written only for a non-null argument, so the defaults leave both team keys
        // absent.
        Play.Start("Menu", () => { if (user != null) PlayerPrefs.SetString("userteamname", user);
            if (enemy != null) PlayerPrefs.SetString("enemyteamname", enemy); });
        Play.Do("click Back", "click World menu", "click Play");
    }

    [Fact]
    public void TogglesFillPrepareAndPlayStartsChampionship()
    {
        Play.Start("Menu");
        Play.Do("click ESP", "click Choose opponent", "click FRA");
        string s = Play.Screen;
        Assert.Contains("Your team name: \"SPAIN\"", s);
        Assert.Contains("Opponent name: \"FRANCE\"", s);
        Assert.Contains(Open, s);
        Assert.Equal("flag_FRA", Play.Find("Opponent").GetComponent<Image>().sprite.name);
        // Opening Your team again and clicking ITA a second time leaves ITA on and ESP off, so a
        // repeated click does not clear the toggle.
        Play.Do("click Your team", "click ITA", "click Your team", "click ITA");
        s = Play.Screen;
        Assert.Contains("[ ] ESP", s);
        Assert.Contains("[x] ITA", s);
        Play.Do("click Back");
        Assert.Contains("Your team name: \"ITALY\"", Play.Screen);
        Assert.Contains("scene: Championship", Play.Do("click Play championship", "wait 1.5"));
    }

    [Fact]
    public void WorldMenuLoaderShowsBothTeamsAndLoads()
    {
        Start();
        // 0.8 seconds after Go, the loader shows the VS image and just the two chosen flags;
        // another 1.2 seconds loads Championship.
        Play.Do("click ESP", "click Next", "click FRA", "click Go", "wait 0.8");
        string s = Play.Screen;
        Assert.Contains("VS: image vs", s);
        Assert.Contains("ESP: image flag_ESP", s);
        Assert.Contains("FRA: image flag_FRA", s);
        Assert.DoesNotContain("POR", s);
        Assert.Contains("scene: Championship", Play.Do("wait 1.2"));
    }

    [Fact]
    public void BackReturnsToThePanelLeft()
    {
        Play.Start("Menu");
        Play.Do("click Back");
        Assert.Contains("[World menu]", Play.Screen);
        Play.Do("click Settings");
        Assert.Contains("Settings title: \"SETTINGS\"", Play.Screen);
        Play.Do("click Back", "click Country stats");
        Assert.Contains("[Next page]", Play.Screen);
        Play.Do("click Back");
        string s = Play.Screen;
        Assert.Contains("[World menu]", s);
        Assert.DoesNotContain("SETTINGS", s);
        Assert.DoesNotContain("[Next page]", s);
        // Back from the opponent list returns to the championship panel, not the world menu.
        // Escape followed by Menu panels returns to the world menu.
        Play.Do("click Championship", "click Choose opponent");
        Assert.Contains("[ ] BEL", Play.Screen);
        Play.Do("click Back");
        s = Play.Screen;
        Assert.Contains("[Choose team]", s);
        Assert.DoesNotContain("BEL", s);
        Assert.DoesNotContain("[World menu]", s);
        Play.Do("click Choose opponent", "key Escape", "click Menu panels");
        s = Play.Screen;
        Assert.Contains("[World menu]", s);
        Assert.DoesNotContain("BEL", s);
    }

    [Fact]
    public void PlayOnlyWithBothToggles()
    {
        Play.Start("Menu");
        Play.Do("click ESP");
        Assert.Contains(Locked, Play.Screen);
        Play.Start("Menu");
        Play.Do("click Back", "click Championship", "click Choose opponent", "click FRA");
        Assert.Contains(Locked, Play.Screen);
        // Clicking the locked button only logs that it can't be pressed, and no scene is requested
        // even after 1.5 seconds.
        string o = Play.Do("click Play championship", "wait 1.5");
        Assert.Contains("log: Play championship can't be pressed", o);
        Assert.DoesNotContain("scene: Championship", o);
        Play.Do("click Choose team", "click ITA");
        Assert.Contains("Your team name: \"ITALY\"", Play.Screen);
        Assert.Contains(Open, Play.Screen);
    }

    [Fact]
    public void EnemyOfUsersCountryIsLocked()
    {
        Start(enemy: "ESP");
        // The user's ESP cannot also be the enemy, so the enemy pick ends as POR with index 1.
        Play.Do("click ESP", "click Next", "click ESP", "click Go");
        Assert.Equal("POR", PlayerPrefs.GetString("enemyteamname"));
        Assert.Equal(1, PlayerPrefs.GetInt("enemyteamindex"));
    }

    [Fact]
    public void LoaderKeepsOnlyTheTwoChosenTeams()
    {
        Start("GER", "ITA");
        // After Change team, the user ends as POR and the enemy as ESP; the loader shows only
        // those two, with indexes 1 and 0 saved.
        Play.Do("click ESP", "click Next", "click FRA", "click Change team", "click POR", "click Next",
            "click ESP", "click Go", "wait 0.8");
        Assert.Equal("POR", Shown("Bottom team"));
        Assert.Equal("ESP", Shown("Top team"));
        Assert.Equal("POR", PlayerPrefs.GetString("userteamname"));
        Assert.Equal(1, PlayerPrefs.GetInt("userteamindex"));
        Assert.Equal(0, PlayerPrefs.GetInt("enemyteamindex"));
    }
}
