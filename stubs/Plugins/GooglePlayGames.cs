// Stand-in for the Google Play Games plugin (GooglePlayGames, GooglePlayGames.BasicApi). It answers
// as a device with no Google account: nobody is signed in, so no name and no achievements.
using System;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
        public static bool DebugLogEnabled { get; set; }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { }
        public static PlayGamesPlatform Activate() { return Instance; }

        public bool IsAuthenticated() { return false; }
        public void SignOut() { }
        public string GetUserDisplayName() { return string.Empty; }
        public void ShowAchievementsUI() { }
        public Achievement GetAchievement(string achievementId) { return null; }

        public void ReportProgress(string achievementId, double progress, Action<bool> callback)
        {
            if (callback != null)
                callback(false);
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }

    public class Achievement
    {
        public bool IsUnlocked { get; set; }
    }
}
