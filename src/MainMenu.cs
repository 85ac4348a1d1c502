/*
 * Drives the menu through two parallel mechanisms. World-space windows are held as Transforms: one
 * is shown by moving it to the origin, and the rest are parked at x = hideX. uGUI panels are
 * toggled with SetActive, while CurrentMenu and PreviousMenu record the navigation for the back
 * action. Team picks arrive either as clicks on CountryBtn objects (OnUserTeamClick,
 * OnEnemyTeamClick) or as uGUI toggles that carry a country code in their name. OnShowLoader must
 * run after both clicks, because it reads selectedUserTeam and selectedEnemyTeam and writes them
 * to PlayerPrefs. A match starts by spawning the black prefab and then loading a scene by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{

    public Transform teamEnemyWindow, teamyourWindow, mainMenuWindow, top10, countryStats,
         loaderScreen, helloScreen, helloScreen2;
    /// <summary>
    /// Static, so its value persists across scene loads and is shared by every instance of this
    /// menu.
    /// </summary>
    public static bool isFirstStart = true;
    public GameObject blackPrefab;
    public CountryBtn[] userCountries;
    public CountryBtn[] enemyCountries;

    public SimpleButton randomBtn;
    public GameObject ourTeamGlow;
    public GameObject enemyTeamGlow;
    public GameObject background;
    // Reference para os sprites que fazem o painel de fundo do menu
    public GameObject MenuBackground, MenuPanel, MenuTitle;
    // Reference para os menus das telas
    public GameObject MainMenuWnd, SettingsMenuWnd, TeamSelectionMenuWnd, OpponentSelectionMenuWnd, PrepareToMatchMenuWnd, CountryStatsMenuWnd;
    public GameObject TeamPlaceholder, OpponentPlaceholder;
    public GameObject TeamSelected, TeamSelectedText, OpponentSelected, OpponentSelectedText;
    public GameObject PlayChampionshipBtn;
    public Sprite PlayChampionshipBtnSpriteDisabled;
    public Sprite PlayChampionshipBtnSpriteEnabled;

    /// <summary>
    /// Stays None until the first Show method runs; each Show method copies it into PreviousMenu
    /// before overwriting it.
    /// </summary>
    protected MenuWnd CurrentMenu;
    protected MenuWnd PreviousMenu;

    /// <summary>
    /// Holds the name of the toggle last switched on in OnTeamToggle, which is matched against
    /// Country.UefaCode; null or empty means no team is chosen yet and keeps the play button
    /// disabled.
    /// </summary>
    public string SelectedTeam;
    public string SelectedOpponent;

    private GameObject black = null;
    private CountryBtn selectedOur;
    private CountryBtn selectedEnemy;
    private GameObject selectedUserTeam, selectedEnemyTeam;
    /// <summary>
    /// World x where hidden windows are parked; each Transform-based Show method moves its own
    /// window to the origin and the others here.
    /// </summary>
    private float hideX = -9.0f;

    private bool isCountryCHoosing = true;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Lays buttons out in rows of four, filling each row right to left. Index 0 goes to x = 3 *
    /// 1.5 = 4.5, y = 0. Index 5 goes to x = (3 - 1) * 1.5 = 3.0, y = -(5 / 4) * 1.2 = -1.2,
    /// because index / 4 is integer division. Both lists use the same grid, so equal indices get
    /// equal local positions.
    /// </summary>
    void AlignCountries()
    {
        float stepX = 1.5f;
        float stepY = 1.2f;

        int index = 0;

        foreach (CountryBtn countryBtn in userCountries)
        {
            countryBtn.transform.localPosition = new Vector3((3 - index % 4) * stepX, -(index / 4) * stepY, 0);

            index++;
        }

        index = 0;

        foreach (CountryBtn countryBtn in enemyCountries)
        {
            countryBtn.transform.localPosition = new Vector3((3 - index % 4) * stepX, -(index / 4) * stepY, 0);

            index++;
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Escape quits only while the main window sits at the origin, that is, while it is the one
        // shown (Unity's Vector3 equality allows a tiny tolerance). On any other screen, Escape
        // returns to the Transform-based main window through OnShowMainMEnu.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (mainMenuWindow.position == Vector3.zero)
            {
                Application.Quit();
            }
            else
            {
                OnShowMainMEnu();
            }
        }
    }

    /// <summary>
    /// The glow copies the clicked button's local position, so it lines up only if both share the
    /// same parent space; selectedEnemyTeam is what OnShowLoader later saves.
    /// </summary>
    void OnEnemyTeamClick(GameObject btn)
    {
        enemyTeamGlow.transform.localPosition = btn.transform.localPosition;
        selectedEnemyTeam = btn;
    }

    /// <summary>
    /// Same as OnEnemyTeamClick for the user's side; OnShowEnemyes and OnShowLoader both require
    /// selectedUserTeam to be set here first.
    /// </summary>
    void OnUserTeamClick(GameObject btn)
    {
        ourTeamGlow.transform.localPosition = btn.transform.localPosition;
        selectedUserTeam = btn;
    }

    public void ShowMenuPanel()
    {
        this.MenuBackground.SetActive(true);
        this.MenuPanel.SetActive(true);
        this.MenuTitle.SetActive(true);
    }

    public void HideMenuPanel()
    {
        this.MenuBackground.SetActive(false);
        this.MenuPanel.SetActive(false);
        this.MenuTitle.SetActive(false);
    }

    /// <summary>
    /// Toggle groups also notify the toggle being switched off, so only the switch-on call is
    /// handled. The toggle's GameObject name must equal a Country.UefaCode in the CountryStats on
    /// TeamSelectionMenuWnd. If nothing matches, the selected slot is shown but keeps its old flag
    /// and text; if several match, the last one wins because the loop does not break.
    /// </summary>
    public void OnTeamToggle(Toggle sender)
    {
        if (sender.isOn)
        {
            this.SelectedTeam = sender.name;
            this.TeamPlaceholder.SetActive(false);
            this.TeamSelected.SetActive(true);
            this.TeamSelectedText.SetActive(true);
            foreach (Country country in TeamSelectionMenuWnd.GetComponent<CountryStats>().Countries)
            {
                if (country.UefaCode == sender.name)
                {
                    this.TeamSelected.GetComponent<Button>().image.sprite = country.Flag;
                    var teamText = this.TeamSelectedText.GetComponent<Text>();
                    if (teamText != null)
                    {
                        teamText.text = country.Name.ToUpper();
                    }
                }
            }

            // Both selections are checked on every pick, so the play button becomes interactable
            // only after the second side is chosen, in either order.
            if (
                !string.IsNullOrEmpty(this.SelectedTeam) &&
                !string.IsNullOrEmpty(this.SelectedOpponent))
            {
                this.PlayChampionshipBtn.GetComponent<Button>().interactable = true;
                this.PlayChampionshipBtn.GetComponent<Image>().sprite = PlayChampionshipBtnSpriteEnabled;
            }
            else
            {
                this.PlayChampionshipBtn.GetComponent<Button>().interactable = false;
                this.PlayChampionshipBtn.GetComponent<Image>().sprite = PlayChampionshipBtnSpriteDisabled;
            }

            // Each pick returns to the preparation screen, which records the selection screen as
            // PreviousMenu.
            this.OnShowPrepareToMatch();
        }
    }

    /// <summary>
    /// Mirrors OnTeamToggle for the opponent, reading countries from the one CountryStats,
    /// CountryStats.instance, and writing SelectedOpponent.
    /// </summary>
    public void OnOpponentToggle(Toggle sender)
    {
        if (sender.isOn)
        {
            this.SelectedOpponent = sender.name;

            this.OpponentPlaceholder.SetActive(false);
            this.OpponentSelected.SetActive(true);
            this.OpponentSelectedText.SetActive(true);
            foreach (Country country in CountryStats.instance.Countries)
            {
                if (country.UefaCode == sender.name)
                {
                    this.OpponentSelected.GetComponent<Button>().image.sprite = country.Flag;
                    var teamText = this.OpponentSelectedText.GetComponent<Text>();
                    if (teamText != null)
                    {
                        teamText.text = country.Name.ToUpper();
                    }
                }
            }

            if (
                !string.IsNullOrEmpty(this.SelectedTeam) &&
                !string.IsNullOrEmpty(this.SelectedOpponent))
            {
                this.PlayChampionshipBtn.GetComponent<Button>().interactable = true;
                this.PlayChampionshipBtn.GetComponent<Image>().sprite = PlayChampionshipBtnSpriteEnabled;
            }
            else
            {
                this.PlayChampionshipBtn.GetComponent<Button>().interactable = false;
                this.PlayChampionshipBtn.GetComponent<Image>().sprite = PlayChampionshipBtnSpriteDisabled;
            }

            this.OnShowPrepareToMatch();
        }
    }

    /// <summary>
    /// Every Show method copies CurrentMenu into PreviousMenu, so going back swaps the two. For
    /// example, after Main then Settings, back shows Main and makes Settings the previous menu, and
    /// a second back returns to Settings. None, the value before any navigation, falls back to
    /// Main. Arcade and Championship go to the loader, which saves the current selections.
    /// </summary>
    public void OnShowPreviousMenu()
    {
        switch (this.PreviousMenu)
        {
            case MenuWnd.None:
            case MenuWnd.Main:
                this.OnShowMainMenu();
                break;

            case MenuWnd.Arcade:
                this.OnShowLoader();
                break;

            case MenuWnd.Championship:
                this.OnShowLoader();
                break;

            case MenuWnd.Settings:
                this.OnShowSettings();
                break;

            case MenuWnd.OpponentSelection:
                this.OnShowOpponentSelection();
                break;

            case MenuWnd.TeamSelection:
                this.OnShowTeamSelection();
                break;

            case MenuWnd.PrepareToMatch:
                this.OnShowPrepareToMatch();
                break;

            case MenuWnd.CountryStats:
                this.OnShowCountryStats();
                break;
        }
    }

    #region HelloScreen 2

    /// <summary>
    /// Hides the second hello screen, restarts the AudioSource on SoundsController.instance that
    /// OnShowBasketPopup stopped, and returns to the uGUI main menu.
    /// </summary>
    void OnCloseStartPopup()
    {
        helloScreen2.gameObject.SetActive(false);
        SoundsController.instance.GetComponent<AudioSource>().Play();
        this.OnShowMainMenu();
    }


    /// <summary>
    /// Stops that audio, activates helloScreen2 and tweens it to the origin over 0.3 seconds, while
    /// helloScreen is parked off-screen at once.
    /// </summary>
    void OnShowBasketPopup()
    {
        SoundsController.instance.GetComponent<AudioSource>().Stop();
        helloScreen2.gameObject.SetActive(true);
        
        iTween.MoveTo(helloScreen2.gameObject, Vector3.zero, 0.3f);
        helloScreen.position = Vector3.right * hideX;
    }

    void OpenBasket()
    {
        string url = "market://details?id=com.soldetor.basket";
        Application.OpenURL(url);

    }

    /// <summary>
    /// Only the hello screen slides in, over 0.3 seconds; the other windows jump to hideX
    /// instantly.
    /// </summary>
    void OnShowStartPopup()
    {
        iTween.MoveTo(helloScreen.gameObject, Vector3.zero, 0.3f);

        teamyourWindow.position = Vector3.right * hideX;
        teamEnemyWindow.position = Vector3.right * hideX;
        loaderScreen.position = Vector3.right * hideX;
        top10.position = Vector3.right * hideX;
        mainMenuWindow.position = Vector3.right * hideX;
    }
    #endregion

    /// <summary>
    /// top10 is both placed and activated here; the methods that later park it also deactivate it.
    /// </summary>
    void OnShowTop10()
    {
        top10.position = Vector3.zero;
        this.top10.gameObject.SetActive(true);
        teamyourWindow.position = Vector3.right * hideX;
        teamEnemyWindow.position = Vector3.right * hideX;
        loaderScreen.position = Vector3.right * hideX;
        helloScreen.position = Vector3.right * hideX;
        mainMenuWindow.position = Vector3.right * hideX;
    }

    /// <summary>
    /// Shows the uGUI main panel. helloScreen is parked too, because the start popup closes to this
    /// screen.
    /// </summary>
    void OnShowMainMenu()
    {
        this.ShowMenuPanel();
        helloScreen.position = Vector3.right * hideX;
        this.MainMenuWnd.SetActive(true);
        this.SettingsMenuWnd.SetActive(false);
        this.TeamSelectionMenuWnd.SetActive(false);
        this.PrepareToMatchMenuWnd.SetActive(false);
        this.OpponentSelectionMenuWnd.SetActive(false);
        this.CountryStatsMenuWnd.SetActive(false);

        // Saving before overwriting is what lets OnShowPreviousMenu step back; every Show method
        // ends with this pair.
        this.PreviousMenu = this.CurrentMenu;
        this.CurrentMenu = MenuWnd.Main;
    }

    void OnShowSettings()
    {
        this.ShowMenuPanel();
        this.SettingsMenuWnd.SetActive(true);
        this.MainMenuWnd.SetActive(false);

        this.PreviousMenu = this.CurrentMenu;
        this.CurrentMenu = MenuWnd.Settings;
    }

    void OnShowTeamSelection()
    {
        this.ShowMenuPanel();

        // altera para a opcao correspondente
        this.MainMenuWnd.SetActive(false);
        this.SettingsMenuWnd.SetActive(false);
        this.PrepareToMatchMenuWnd.SetActive(false);
        this.OpponentSelectionMenuWnd.SetActive(false);
        this.CountryStatsMenuWnd.SetActive(false);

        this.TeamSelectionMenuWnd.SetActive(true);

        this.PreviousMenu = this.CurrentMenu;
        this.CurrentMenu = MenuWnd.TeamSelection;
    }

    void OnShowOpponentSelection()
    {
        this.ShowMenuPanel();

        this.MainMenuWnd.SetActive(false);
        this.SettingsMenuWnd.SetActive(false);
        this.PrepareToMatchMenuWnd.SetActive(false);
        this.TeamSelectionMenuWnd.SetActive(false);
        this.CountryStatsMenuWnd.SetActive(false);

        this.OpponentSelectionMenuWnd.SetActive(true);

        this.PreviousMenu = this.CurrentMenu;
        this.CurrentMenu = MenuWnd.OpponentSelection;
    }

    void OnShowPrepareToMatch()
    {
        this.ShowMenuPanel();
        this.MainMenuWnd.SetActive(false);
        this.SettingsMenuWnd.SetActive(false);
        this.TeamSelectionMenuWnd.SetActive(false);
        this.OpponentSelectionMenuWnd.SetActive(false);
        this.CountryStatsMenuWnd.SetActive(false);

        this.PrepareToMatchMenuWnd.SetActive(true);

        this.PreviousMenu = this.CurrentMenu;
        this.CurrentMenu = MenuWnd.PrepareToMatch;
    }

    void OnShowCountryStats()
    {
        this.ShowMenuPanel();
        this.MainMenuWnd.SetActive(false);
        this.SettingsMenuWnd.SetActive(false);
        this.TeamSelectionMenuWnd.SetActive(false);
        this.OpponentSelectionMenuWnd.SetActive(false);
        this.PrepareToMatchMenuWnd.SetActive(false);

        this.CountryStatsMenuWnd.SetActive(true);

        this.PreviousMenu = this.CurrentMenu;
        this.CurrentMenu = MenuWnd.CountryStats;
    }

    void OpenGameOverMenu()
    {
        OnShowMainMEnu();
    }

    /// <summary>
    /// Resets to the Transform-based main window, reached from Escape and OpenGameOverMenu; top10
    /// and countryStats are both parked and deactivated.
    /// </summary>
    void OnShowMainMEnu()
    {
        top10.position = Vector3.right * hideX;
        this.top10.gameObject.SetActive(false);

        countryStats.position = Vector3.right * hideX;
        this.countryStats.gameObject.SetActive(false);

        teamyourWindow.position = Vector3.right * hideX;
        teamEnemyWindow.position = Vector3.right * hideX;
        loaderScreen.position = Vector3.right * hideX;
        helloScreen.position = Vector3.right * hideX;
        mainMenuWindow.position = Vector3.zero;

        this.mainMenuWindow.gameObject.SetActive(true);
        // The children are found by the exact names "Content" and "Bottom panel"; if either is
        // renamed, Find returns null and this line throws.
        this.mainMenuWindow.transform.Find("Content").gameObject.SetActive(true);
        this.mainMenuWindow.transform.Find("Bottom panel").gameObject.SetActive(true);

    }

    void OnShowTeams()
    {
        teamyourWindow.position = Vector3.zero;

        top10.position = Vector3.right * hideX;
        this.top10.gameObject.SetActive(false);

        teamEnemyWindow.position = Vector3.right * hideX;
        mainMenuWindow.position = Vector3.right * hideX;
        loaderScreen.position = Vector3.right * hideX;
        helloScreen.position = Vector3.right * hideX;
    }

    /// <summary>
    /// If the user's team equals the enemy saved last time under "enemyteamname", the enemy glow
    /// and selection move to the first enemy button with a different country, so the preselected
    /// opponent differs.
    /// </summary>
    void OnShowEnemyes()
    {
        string userTeamName = selectedUserTeam.GetComponent<CountryBtn>().country;
        string enemyTeamName = PlayerPrefs.GetString("enemyteamname");

        if (userTeamName == enemyTeamName)
        {
            foreach (CountryBtn btn in enemyCountries)
            {
                if (btn.country != enemyTeamName)
                {
                    enemyTeamGlow.transform.localPosition = btn.transform.localPosition;
                    selectedEnemyTeam = btn.gameObject;
                    break;
                }
            }
        }

        // The enemy button whose GameObject name equals the user's button name loses its collider
        // and cannot be clicked, which relies on both lists naming buttons alike. Every other
        // enemy button is re-enabled, undoing an earlier visit.
        foreach (CountryBtn btn in enemyCountries)
        {
            btn.GetComponent<Collider2D>().enabled = btn.gameObject.name != selectedUserTeam.name;
        }

        teamEnemyWindow.position = Vector3.zero;

        top10.position = Vector3.right * hideX;
        this.top10.gameObject.SetActive(false);
        teamyourWindow.position = Vector3.right * hideX;
        mainMenuWindow.position = Vector3.right * hideX;
        loaderScreen.position = Vector3.right * hideX;
        helloScreen.position = Vector3.right * hideX;
    }

    /// <summary>
    /// Finds the selected button in each list by GameObject name, then stores its index and country
    /// under fixed PlayerPrefs keys. If no button matches, those keys keep their earlier values.
    /// </summary>
    void OnShowLoader()
    {
        int index = 0;

        foreach (CountryBtn btn in userCountries)
        {
            if (btn.gameObject.name == selectedUserTeam.name)
            {
                PlayerPrefs.SetInt("userteamindex", index);
                PlayerPrefs.SetString("userteamname", userCountries[index].country);
                break;
            }

            index++;
        }

        index = 0;

        foreach (CountryBtn btn in enemyCountries)
        {
            if (btn.gameObject.name == selectedEnemyTeam.name)
            {
                PlayerPrefs.SetInt("enemyteamindex", index);
                PlayerPrefs.SetString("enemyteamname", enemyCountries[index].country);
                break;
            }

            index++;
        }

        loaderScreen.position = Vector3.zero;
        top10.position = Vector3.right * hideX;
        this.top10.gameObject.SetActive(false);
        mainMenuWindow.position = Vector3.right * hideX;
        teamyourWindow.position = Vector3.right * hideX;
        helloScreen.position = Vector3.right * hideX;
        teamEnemyWindow.position = Vector3.right * hideX;

        // SendMessage calls Init on every component of the loader object, after the loader has
        // been moved into view.
        loaderScreen.gameObject.SendMessage("Init");
    }

    void OnPlayArcade()
    {
        black = Instantiate(blackPrefab);
        Black bl = black.GetComponent<Black>();
        bl.SetAlpha(1, 0);
        bl.SetAlpha(0, 0);
        bl.SetAlpha(1, 1);
        // The scene loads in this same call, so nothing here waits for the Black component's alpha
        // changes to show.
        Application.LoadLevel("Arcade");
    }

    void OnPlay()
    {
        black = Instantiate(blackPrefab);
        Black bl = black.GetComponent<Black>();
        bl.SetAlpha(1, 0);
        bl.SetAlpha(0, 0);
        bl.SetAlpha(1, 1);

        // Invoke calls Load by name after 1 second, so the black overlay is up before the
        // Championship scene replaces this one; renaming Load stops the call without a compile
        // error.
        Invoke("Load", 1.0f);
    }

    void Load()
    {
        Application.LoadLevel("Championship");
    }
}
/// <summary>
/// OnShowPreviousMenu switches over these values; None is the default of CurrentMenu and
/// PreviousMenu before any navigation.
/// </summary>
public enum MenuWnd
{
    None,
    Main,
    Championship,
    Settings,
    OpponentSelection,
    TeamSelection,
    PrepareToMatch,
    Arcade,
    CountryStats
}
