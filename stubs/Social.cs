// Stands in for the platform's leaderboard service (UnityEngine.Social).
namespace UnityEngine {
    public static class Social {
        public static void ShowLeaderboardUI() {
            Host.Write("social: leaderboard shown");
        }
    }
}
