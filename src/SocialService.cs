/*
 * Singleton, set in Awake, that opens the leaderboard UI through Unity's Social API.
 */
using UnityEngine;

public class SocialService : MonoBehaviour {
    public static SocialService instance;

    void Awake() {
        instance = this;
    }

    public void ShowLiderBoard() {
        Social.ShowLeaderboardUI();
    }
}
