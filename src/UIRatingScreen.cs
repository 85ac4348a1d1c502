/*
 * Fills the rating list rows from CountryStats.Countries by index and refreshes them whenever
 * CountryStats raises onRefresh. Start removes the handler and then re-adds it, so it is attached
 * once; OnDisable detaches it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRatingScreen : ScreenBase
{
    public MainScreenTeamList[] overallist;

    public GameObject overall;

    // Start is called before the first frame update
    void Start()
    {
        // Removing first avoids a second subscription if Show has already added one.
        CountryStats.instance.onRefresh -= InitScore;
        CountryStats.instance.onRefresh += InitScore;
        InitScore();
        ShowOverAll();
    }

    void OnDisable()
    {
        CountryStats.instance.onRefresh -= InitScore;
    }

    public override void Show()
    {
        base.Show();
        // Subscribes only when the CountryStats singleton exists.
        if (CountryStats.instance != null)
        {
            CountryStats.instance.onRefresh += InitScore;
        }
        
        InitScore();
    }

    void InitScore()
    {
       // Row i shows the i-th country, so Countries needs at least overallist.Length entries.
       for (int i = 0; i < overallist.Length; i++)
        {
            overallist[i].score.text = CountryStats.instance.Countries[i].Score.ToString();
            overallist[i].name.text = CountryStats.instance.Countries[i].Name.ToUpper();
            overallist[i].flag.color = Color.white;
            overallist[i].flag.sprite = CountryStats.instance.Countries[i].Flag;
        }

    }

    public void ShowOverAll()
    {
        InitScore();
        overall.SetActive(true);

    }


    public void RefreshList()
    {
       
    }
}
