/*
 * Shows in-match feedback: goal and miss icons, a fireball progress sprite, rotating localized
 * captions for goal, super goal and miss, level and score splashes, an animated score counter, a
 * multiplier label and the game-over splash. Awake picks the language once from the system
 * language and uses it as an index into each langs array. The tutorial overlay is scheduled 2.5
 * seconds after Awake. Once dismissed, a static flag keeps it from showing again for the rest of
 * the run. Callers drive the HUD through the Show and Set methods; nothing here reads game state
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;



 /// <summary>
 /// One caption variant with one entry per language; langs must be ordered to match langIndex (0
 /// default, 1 Spanish, 2 Portuguese).
 /// </summary>
 [System.Serializable]
public class TextReportsProps
{
    public LangTextUIPrefs[] langs;
}

/// <summary>
/// GameHUD Manager
///  Shows info on
///  Misses, goals, score and level
/// </summary>
public class UIGameHUD : ScreenBase
{
    public SpriteRenderer[] goalIcons;
    public Sprite spriteFail;
    public Sprite spriteBall;

    public Sprite[] fireballProgressSprites;
    public SpriteRenderer fireballProgress;


    public TextReportsProps[] missesText;
    public TextReportsProps[] goalText;
    public TextReportsProps[] superGoalText;

    public Text goalTextField;
    public Animator goalAnim;
    /// <summary>
    /// Advances after each goal caption, so successive goals cycle through goalText.
    /// </summary>
    public int curGoalTextIndex;

    public Text superGoalTextField;
    public Animator superGoalAnim;
    public int curSuperGoalTextIndex;

    public Text missTextField;
    public Animator missAnim;
    public int curMissTextIndex;


    public Text levelN;
    public Animator levelAnim;

    public Text scoreSplashN;
    public Animator scoreSplashAnim;

    public Text scoreTextField;
    public Text xFactorTextField;

    public Animator xFactorAnim;
    public Animator gameOverSplashAnim;

    public GameObject tutorial;
    public GameObject tutorialTop;

    public GameObject pauseBtn;

    /// <summary>
    /// Stays 0 for any system language other than Spanish or Portuguese.
    /// </summary>
    int langIndex = 0;

    /// <summary>
    /// Static, so the dismissal survives scene reloads within the same run.
    /// </summary>
    static bool canShowTutorial = true;

    private void Awake()
    {
        if (Application.systemLanguage == SystemLanguage.Spanish)
        {
            langIndex = 1;
        }
        else if (Application.systemLanguage == SystemLanguage.Portuguese)
        {
            langIndex = 2;
        }

        tutorial.SetActive(false);
        // Invoke finds the method by name, so this string must match OnShowTutorial.
        Invoke("OnShowTutorial", 2.5f);
    }

    public void OnShowTutorial()
    {
        if (!canShowTutorial)
            return;

        // The pause button stays hidden while the tutorial is up; OnHideTutorial restores it.
        pauseBtn.SetActive(false);
        tutorial.SetActive(true);
        // Slides the top tutorial panel to local y 0 over one second.
        iTween.MoveTo(tutorialTop, iTween.Hash("y", 0, "time", 1, "islocal", true));
    }

    public void OnHideTutorial()
    {
        canShowTutorial = false;

        tutorial.SetActive(false);
        pauseBtn.SetActive(true);

        // Returns the panel to world y 2, above its shown position.
        tutorialTop.transform.position = Vector3.up * 2;
    }

    public void SetMisses(int index)
    {
        for (int i = 0; i < goalIcons.Length; i++)
        {
            // Icons before index show the fail sprite. For example, index 2 with five icons gives
            // two fails, then three balls.
            goalIcons[i].sprite = i < index ? spriteFail : spriteBall;
        }
    }

    public void ResetGoals()
    {
        for (int i = 0; i < goalIcons.Length; i++)
        {
            goalIcons[i].sprite = spriteBall;
        }
    }

    public void UpdateFireBallProgress(int progers)
    {
        // Clamped, so progress past the last sprite stays on it: with 5 sprites, a value of 7
        // shows sprite 4.
        fireballProgress.sprite = fireballProgressSprites[Mathf.Min(progers, fireballProgressSprites.Length - 1)];
    }

    public void ShowMiss()
    {
        missAnim.gameObject.SetActive(true);
        missAnim.Play("show");
        // The modulo cycles the variants: with 3 captions, the fourth miss reuses the first. The
        // text is upper-cased.
        missTextField.text = missesText[curMissTextIndex % missesText.Length].langs[langIndex].text.ToUpper();
        curMissTextIndex++;
    }

    public void ShowSuperGoal()
    {
        superGoalAnim.gameObject.SetActive(true);
        superGoalAnim.Play("show");
        superGoalTextField.text = superGoalText[curSuperGoalTextIndex % superGoalText.Length].langs[langIndex].text.ToUpper();
        curSuperGoalTextIndex++;
    }

    public void ShowGoal()
    {
        goalAnim.gameObject.SetActive(true);
        goalAnim.Play("show");
        goalTextField.text = goalText[curGoalTextIndex % goalText.Length].langs[langIndex].text.ToUpper();
        curGoalTextIndex++;
    }

    public void HideWind()
    {
    }

    public void HideNotifications()
    {
        missAnim.gameObject.SetActive(false);
        goalAnim.gameObject.SetActive(false);
        superGoalAnim.gameObject.SetActive(false);
    }

    public void ShowLevel(int level, bool isChampionship = false)
    {
        // Compares with the displayed text, so the splash animates only when the level changes.
        if (levelN.text != "x" + level.ToString())
        {
            levelAnim.gameObject.SetActive(true);
            levelAnim.Play("show");
            levelN.text = "x" + level;
        }
    }


    void HideLevel()
    {
        levelAnim.gameObject.SetActive(false);
    }

    public void ShowScore(int score)
    {
        scoreSplashAnim.gameObject.SetActive(true);
        scoreSplashAnim.Play("show");
        scoreSplashN.text = "+" + score;
    }

    void HideScore()
    {
        scoreSplashAnim.gameObject.SetActive(false);
    }

    public void SetScore(int score)
    {
        // Tweens from the number currently shown to the new score, after a 1 s delay and over 0.3
        // s, calling ScoreUpdate each step. The field must hold parseable number text.
        iTween.ValueTo(scoreTextField.gameObject, iTween.Hash("delay", 1, "from", float.Parse( scoreTextField.text) ,"to", (float)score, "time" ,0.3F, "onupdatetarget", gameObject, "onupdate", "ScoreUpdate"));
    }

    void ScoreUpdate(float val)
    {
        int s = (int)val;
        // Writes only when the whole number changes, so the text is not rebuilt on every tween
        // step.
        if (scoreTextField.text != s.ToString())
        {
            scoreTextField.text = s.ToString();
        }
        
    }

    public void SetXFactor(int val)
    {
        // Same change check as ShowLevel: the multiplier animates only when its value changes.
        if (xFactorTextField.text != "x" + val.ToString())
        {
            xFactorAnim.Play("show");
            xFactorTextField.text = "x" + val;
        }
        
    }


    public void GameOver()
    {
        gameOverSplashAnim.gameObject.SetActive(true);
        gameOverSplashAnim.Play("show");
    }

}
