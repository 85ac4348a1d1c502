/*
 * Shows the chosen player and opponent teams, with flags and names, from country codes kept in
 * PlayerPrefs. The start button is enabled only when both codes match a CountryStats country. Each
 * setter stores a code, clears the other side if it holds the same team, then redraws.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPrepearTeams : ScreenBase
{
    public Image flag1;
    public Image flag2;

    public Sprite defSprite1;
    public Sprite defSprite2;

    public Text playerTeamName;
    public Text opponetTeamName;

    public Button startPlay;

    public override void Show()
    {
        base.Show();
        UpdateTeams();
       
    }

    void UpdateTeams()
    {
        // With no saved opponent, this picks the first country, or the second if the first is the
        // player's team.
        if (!PlayerPrefs.HasKey(Model.plPref_OpponentTeam))
        {
            PlayerPrefs.SetString(Model.plPref_OpponentTeam, CountryStats.instance.Countries[CountryStats.instance.Countries[0].UefaCode == PlayerPrefs.GetString(Model.plPref_PlayerTeam) ? 1 : 0].UefaCode);
        }

        // Starts from the defaults, which the loop overwrites on a match; an unknown code such as
        // "none" leaves the prompt showing.
        flag1.sprite = defSprite1;
        flag2.sprite = defSprite2;

        playerTeamName.text = "SELECT\nYOUR TEAM";
        opponetTeamName.text = "SELECT\nOPPONENT";

        foreach (Country c in CountryStats.instance.Countries)
        {
            if (PlayerPrefs.GetString(Model.plPref_PlayerTeam) == c.UefaCode)
            {
                flag1.sprite = c.Flag;
                playerTeamName.text = c.Name.ToUpper();
            }
            if (PlayerPrefs.GetString(Model.plPref_OpponentTeam) == c.UefaCode)
            {
                flag2.sprite = c.Flag;
                opponetTeamName.text = c.Name.ToUpper();
            }
        }

        // A default sprite left in place means that side's code matched no country.
        startPlay.interactable = flag1.sprite != defSprite1 && flag2.sprite != defSprite2;
    }

    public void SetPlayerTeam(string code)
    {
        PlayerPrefs.SetString(Model.plPref_PlayerTeam, code);

        if(PlayerPrefs.GetString(Model.plPref_OpponentTeam) == code)
        {
            // A team cannot face itself. "none" matches no country, so the opponent slot returns
            // to its prompt.
            PlayerPrefs.SetString(Model.plPref_OpponentTeam, "none");
        }

        UpdateTeams();
    }

    public void SetOpponentTeam(string code)
    {
        PlayerPrefs.SetString(Model.plPref_OpponentTeam, code);

        if (PlayerPrefs.GetString(Model.plPref_PlayerTeam) == code)
        {
            PlayerPrefs.SetString(Model.plPref_PlayerTeam, "none");
        }


        UpdateTeams();
    }

}
