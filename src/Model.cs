/*
 * Holds the player's lasting progress: coins, ball ownership and the daily login streak all live
 * in PlayerPrefs, and one Model survives scene loads. Only the first instance's Awake loads ball
 * states and updates the streak. Ball changes go through SetBallState so the array and prefs stay
 * in step. Coin changes raise onUpdateCoins, while the flight methods only animate coins between
 * the panel and a transform.
 */
using UnityEngine;

public class Model : MonoBehaviour {
    public const string plPref_PlayerTeam = "plPref_PlayerTeam";
    public const string plPref_OpponentTeam = "plPref_OpponentTeam";
    public const string plPref_CurrentBallIndex = "plPref_CurrentBallIndex";
    public const string plPref_Coins = "plPref_Coins";
    public const string plPref_LastDay = "plPref_LastDay";
    public const string plPref_DaysAmount = "plPref_DaysAmount";
    public const string plPref_Ball = "plPref_Ball";

    public static string phpUrlDisplay = System.Environment.GetEnvironmentVariable("RATING_URL") ?? "http://localhost:8765/rates";
    public static bool isWasDailyRewardToday;
    public static Model instance;

    public BallsProps[] balls;
    public int[] dailyreward = new int[5];
    public int contChampionshipCost;
    public Transform coinsPanel;

    public int DaysAmount;
    public bool isSameDay;

    public event System.Action onUpdateCoins;

    void Awake() {
        // A second Model from a reloaded scene hands its coinsPanel to the kept instance and
        // removes itself, so coin flights aim at the current scene's panel.
        if (instance != null) {
            if (coinsPanel) instance.coinsPanel = coinsPanel;
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);

        for (int i = 0; i < balls.Length; i++) {
            string key = plPref_Ball + i;
            // Saved states win. Without a saved value, the first ball starts SELECTED and the rest
            // NONE.
            balls[i].state = PlayerPrefs.HasKey(key) ? (BallsProps.BallState)PlayerPrefs.GetInt(key)
                : i == 0 ? BallsProps.BallState.SELECTED : BallsProps.BallState.NONE;
        }

        System.DateTime today = System.DateTime.Today;
        string last = PlayerPrefs.GetString(plPref_LastDay);
        DaysAmount = 1;
        // Streak: the same day keeps the saved count, the next day adds one (saved 3 becomes 4),
        // and any other saved day, or none, resets it to 1.
        if (last == Day(today)) {
            isSameDay = true;
            DaysAmount = PlayerPrefs.GetInt(plPref_DaysAmount);
        } else if (last == Day(today.AddDays(-1))) {
            DaysAmount = PlayerPrefs.GetInt(plPref_DaysAmount) + 1;
        }
        PlayerPrefs.SetString(plPref_LastDay, Day(today));
        PlayerPrefs.SetInt(plPref_DaysAmount, DaysAmount);
    }

    static string Day(System.DateTime d) {
        return d.ToString("yyyy-MM-dd");
    }

    public int CoinsAmount {
        get { return PlayerPrefs.GetInt(plPref_Coins); }
        private set {
            PlayerPrefs.SetInt(plPref_Coins, value);
            if (onUpdateCoins != null) onUpdateCoins();
        }
    }

    public void AddCoins(int amount) {
        CoinsAmount += amount;
    }

    /// <summary>
    /// There is no balance check here; BuyBall and QuickShopController check coins before spending.
    /// </summary>
    public void SpentCoins(int amount) {
        CoinsAmount -= amount;
    }

    public void AddCoinsFlight(Transform from) {
        if (CoinsFlight.instance && coinsPanel) CoinsFlight.instance.Flight(from.position, coinsPanel.position);
    }

    public void SpentCoinsFlight(Transform to) {
        if (CoinsFlight.instance && coinsPanel) CoinsFlight.instance.Flight(coinsPanel.position, to.position);
    }

    public void BuyBall(int index) {
        // Only an unowned ball with enough coins is bought: a cost of 100 with 80 coins does
        // nothing.
        if (balls[index].state != BallsProps.BallState.NONE || CoinsAmount < balls[index].cost) return;
        SpentCoins(balls[index].cost);
        SetBallState(index, BallsProps.BallState.BOUGHT);
    }

    public void SelectBall(int index) {
        if (balls[index].state == BallsProps.BallState.NONE) return;
        // Every SELECTED ball is demoted first, so exactly one is selected afterwards.
        for (int i = 0; i < balls.Length; i++) {
            if (balls[i].state == BallsProps.BallState.SELECTED) SetBallState(i, BallsProps.BallState.BOUGHT);
        }
        SetBallState(index, BallsProps.BallState.SELECTED);
        PlayerPrefs.SetInt(plPref_CurrentBallIndex, index);
    }

    public void GetBall(int index) {
        if (balls[index].state == BallsProps.BallState.NONE) SetBallState(index, BallsProps.BallState.BOUGHT);
    }

    public int GetBallPrizeIndex {
        get {
            for (int i = 0; i < balls.Length; i++) {
                if (balls[i].state == BallsProps.BallState.NONE) return i;
            }
            // Returns the index of the first unowned ball, or the last index when all are owned.
            return balls.Length - 1;
        }
    }

    void SetBallState(int index, BallsProps.BallState state) {
        balls[index].state = state;
        PlayerPrefs.SetInt(plPref_Ball + index, (int)state);
    }
}
