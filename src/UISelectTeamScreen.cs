/*
 * Lets the user browse and pick a team, either the player's or the opponent's depending on
 * isOpponentSelection. The chosen country's plate sits in a gap in the list, and the other
 * countries fill unSelectedItems in order. While browsing, the choice lives only in the playerTeam
 * or opponentTeam field. SelectAndBack writes it to PlayerPrefs and returns to the prepare page.
 * Setup runs in Start and again 0.1 s after each enable, applying a default team when none is
 * saved.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Prepear screen
/// 
/// 
/// Show current selected team and the battle button
/// </summary>
public class UISelectTeamScreen : ScreenBase
{
    public MainScreenTeamList[] unSelectedItems;
    public MainScreenTeamList selectedItem;

    /// <summary>
    /// Set per screen instance; decides which preference and field this screen edits.
    /// </summary>
    public bool isOpponentSelection;


    public string playerTeam;
    public string opponentTeam;

    public ScrollRect scroll;

    /// <summary>
    /// Row spacing in local units; the selected plate takes one extra row above it and one below.
    /// </summary>
    float disttanceY = 50;

    // Start is called before the first frame update
    void Start()
    {
        _OnEnable();
    }

    private void OnEnable()
    {
        Invoke("_OnEnable", 0.1f);

    }

    void _OnEnable()
    {
        if (!isOpponentSelection && !PlayerPrefs.HasKey(Model.plPref_PlayerTeam))
        {
            // With no saved player team, the default is the last country.
            PlayerPrefs.SetString(Model.plPref_PlayerTeam, CountryStats.instance.Countries[CountryStats.instance.Countries.Count - 1].UefaCode);
           
            
        }
        else if(isOpponentSelection && !PlayerPrefs.HasKey(Model.plPref_OpponentTeam))
        {
            // This branch runs only when isOpponentSelection is true, so index 0 is used and the
            // scroll is set to 0.
            PlayerPrefs.SetString(Model.plPref_OpponentTeam, CountryStats.instance.Countries[isOpponentSelection ? 0 : CountryStats.instance.Countries.Count - 2].UefaCode);
            scroll.verticalNormalizedPosition = isOpponentSelection ? 0 : 1;
           
        }

        playerTeam = PlayerPrefs.GetString(Model.plPref_PlayerTeam);
        opponentTeam = PlayerPrefs.GetString(Model.plPref_OpponentTeam);


        // Building the list needs CountryStats; without it, only the fields are loaded.
        if (CountryStats.instance != null)
        {
            UpdateList();
        }
    }

    public void UpdateList()
    {
        // offsetY grows row by row from the top. counter indexes unSelectedItems and advances only
        // for unselected countries, so that array needs one fewer entry than Countries.
        float offsetY = 0; int counter = 0;

        foreach(Country country in CountryStats.instance.Countries)
        {
            if(country.UefaCode == (!isOpponentSelection ? playerTeam : opponentTeam))
            {
                // Leaves a gap row, places the plate there, then skips two rows. With spacing 50
                // and the third country selected, rows land at 0 and -50, the plate at -150, and
                // the next row at -250.
                offsetY += disttanceY;
                selectedItem.transform.localPosition = Vector3.down * offsetY;
                // Y scale starts at 0 and tweens to 1 over 0.5 s, so the plate unfolds into place.
                selectedItem.transform.localScale = new Vector3(1, 0, 1);
                iTween.ScaleTo(selectedItem.gameObject, iTween.Hash("y", 1, "time", 0.5f));

                selectedItem.score.text = country.Score.ToString();
                selectedItem.name.text = country.Name.ToUpper();
                selectedItem.flag.sprite = country.Flag;

                offsetY += disttanceY * 2;
                
            } else
            {
                // Rows farther from the plate's current position start later: delay is distance /
                // 2000 s, so 400 units waits 0.2 s.
                float delay = Mathf.Abs(unSelectedItems[counter].transform.localPosition.y - selectedItem.transform.localPosition.y) / 2000;
                iTween.MoveTo(unSelectedItems[counter].gameObject, iTween.Hash("y", -offsetY, "islocal", true, "time", 0.5f , "easetype", iTween.EaseType.easeOutBack, "delay", delay));


                unSelectedItems[counter].score.text = country.Score.ToString();
                unSelectedItems[counter].name.text = country.Name.ToUpper();
                unSelectedItems[counter].flag.sprite = country.Flag;
                unSelectedItems[counter].code = country.UefaCode;

                if ((!isOpponentSelection && country.UefaCode == playerTeam) || (isOpponentSelection && country.UefaCode == opponentTeam))
                {
                    unSelectedItems[counter].GetComponent<Image>().color = new Color(1, 1, 1, 0.1f);
                }
                else{
                    unSelectedItems[counter].GetComponent<Image>().color = new Color(1, 1, 1, 0f);
                }

                    offsetY += disttanceY;
                counter++;
            }
        }
    }

    public void SelectAndBack()
    {
        if (!isOpponentSelection)
        {
            // If the other side holds the same code, its key is deleted, so that screen falls back
            // to its default next time.
            PlayerPrefs.SetString(Model.plPref_PlayerTeam, playerTeam);
            if (PlayerPrefs.GetString(Model.plPref_OpponentTeam) == playerTeam)
            {
                PlayerPrefs.DeleteKey(Model.plPref_OpponentTeam);
            }
        }
        else
        {
            PlayerPrefs.SetString(Model.plPref_OpponentTeam, opponentTeam );
            if (PlayerPrefs.GetString(Model.plPref_PlayerTeam) == opponentTeam)
            {
                PlayerPrefs.DeleteKey(Model.plPref_PlayerTeam);
            }
        }

        // SendMessage calls OnShowPrepearPage by name on the shared UIController's object, which
        // is the main scene controller's handler.
        UIController.instance.gameObject.SendMessage("OnShowPrepearPage");
    }

    public void OnSetTeam(MainScreenTeamList selected)
    {
        if (!isOpponentSelection)
        {
            // Only the field changes here; PlayerPrefs is untouched until SelectAndBack, and
            // re-enabling the screen reloads the saved value.
            playerTeam = selected.code;
        }else{
            opponentTeam = selected.code;
        }

        UpdateList();
    }

    public void OnSetOpponentTeam()
    {
       
    }
}
