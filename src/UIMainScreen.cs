/*
 * Fills the main screen's top-three country plates from CountryStats and cycles the arcade target
 * objects once per second. Show fills the plates after a one-second delay and subscribes InitScore
 * to onRefresh, so later refreshes update them. OnDisable unsubscribes, and OnEnable restarts the
 * target loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI parts of one country row; code holds the country code used when the row is picked.
/// </summary>
[System.Serializable]
public class MainScreenTeamList : MonoBehaviour
{
    public Text score;
    public Text name;
    public Image flag;
    public string code;

}

/// <summary>
/// Main Screen
/// 
/// Displays rating plates
/// 
/// </summary>
public class UIMainScreen : ScreenBase
{
    public MainScreenTeamList[] top3list;
    public GameObject[] arcadeTargets;

    public Animator golakeeper;

    float dir = 1;

    public Vector3 newPos = Vector3.zero;


    // Start is called before the first frame update
    void Start()
    {
        CountryStats.instance.RefreshScores();
    }

    public override void Show()
    {
        base.Show();
        Invoke("InitScore", 1f);
        CountryStats.instance.onRefresh += InitScore;
    }

   

    IEnumerator LoopArcadeAnimation()
    {
        int targetCounter = 0;
       while (true)
        {
            foreach (GameObject obj in arcadeTargets)
            {
                // Only the target at targetCounter modulo length is active: with 3 targets, the
                // active one runs 0, 1, 2, 0 and so on.
                obj.SetActive(arcadeTargets[targetCounter % arcadeTargets.Length] == obj);
            }
            targetCounter ++;
            // Disabling the object stops this coroutine, so OnEnable starts it again with the
            // counter back at zero.
            yield return new WaitForSeconds(1);
        }
        
    }

   
    private void OnDisable()
    {
        CountryStats.instance.onRefresh -= InitScore;
    }

    private void OnEnable()
    {
        StartCoroutine("LoopArcadeAnimation");
    }


    void InitScore()
    {  
        CountryStats.instance.Ping();

        // Row i shows Countries[i], so Countries needs at least top3list.Length entries.
        for (int i = 0; i < top3list.Length; i++)
        {
            top3list[i].score.text = CountryStats.instance.Countries[i].Score.ToString();
            top3list[i].name.text = CountryStats.instance.Countries[i].Name.ToUpper();
            // White leaves the flag sprite untinted.
            top3list[i].flag.color = Color.white;
            top3list[i].flag.sprite = CountryStats.instance.Countries[i].Flag;
        }

    }

    void FixedUpdate()
    {
    }
}
