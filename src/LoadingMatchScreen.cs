/*
 * Plays the match intro. It shows only the user's and the opponent's team buttons, chosen by names
 * stored in PlayerPrefs, then animates the versus sign, both teams and the loading label. The
 * Championship scene loads about 1.7 s after Init.
 */
using System.Collections;
using UnityEngine;

public class LoadingMatchScreen : MonoBehaviour
{
    public CountryBtn[] userTeams, enemyTeams;
    public GameObject vs, bottomTeam, topTeam, loading;

    void Init()
    {
        loading.SetActive(false);
        vs.GetComponent<Renderer>().enabled = false;
        bottomTeam.SetActive(false);
        topTeam.SetActive(false);
        HideElse(userTeams, PlayerPrefs.GetString("userteamname"));
        HideElse(enemyTeams, PlayerPrefs.GetString("enemyteamname"));
        
        StartCoroutine("StartSnimation");
    }

    /// <summary>
    /// The VS sign pops in from triple size. After 0.4 s both teams start 4 units off to opposite
    /// sides and slide in to x = ±1.2 with overshoot, 0.2 s apart. The loading label then pops in,
    /// and the scene loads one second later.
    /// </summary>
    IEnumerator StartSnimation()
    {
        yield return new WaitForSeconds(0.001f);
        vs.GetComponent<Renderer>().enabled = true;
        vs.transform.localScale = new Vector3(3, 3, 3);
        iTween.ScaleTo(vs, iTween.Hash("scale", Vector3.one, "time", 0.1f, "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(0.4f);
        topTeam.transform.position = Vector3.right * 4;
        bottomTeam.transform.position = Vector3.left * 4;
        loading.transform.localScale = new Vector3(3, 3, 3);

        bottomTeam.SetActive(true);
        iTween.MoveTo(bottomTeam, iTween.Hash("x", -1.2f, "time", 0.4f, "easetype", iTween.EaseType.easeOutBack));
        yield return new WaitForSeconds(0.2f);

        topTeam.SetActive(true);
        iTween.MoveTo(topTeam, iTween.Hash("x", 1.2f, "time", 0.4f, "easetype", iTween.EaseType.easeOutBack));
        yield return new WaitForSeconds(0.1f);

        loading.SetActive(true);
        iTween.ScaleTo(loading, iTween.Hash("scale", Vector3.one, "time", 0.1f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(1);

        LoadGame();
    }

    private void LoadGame()
    {
        // Loading a scene by name needs the Championship scene in the build settings.
        Application.LoadLevel("Championship");
    }

    /// <summary>
    /// Keeps only buttons whose country equals teamName; if none match, all are hidden, and if
    /// several match, all stay visible.
    /// </summary>
    private void HideElse(CountryBtn[] teams, string teamName)
    {
        foreach (CountryBtn btn in teams)
        {
            if (teamName != btn.country)
            {
                btn.gameObject.SetActive(false);
            }
        }
    }

    void Update()
    {

    }
}
