// Stand-in for the Google Play Games plugin: sign-in succeeds at once; while signed in, scores (best per
// board) and achievement progress are kept in memory; the UI calls print what was reported. No network.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;
        readonly LocalUser user = new LocalUser();
        readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

        public static bool DebugLogEnabled { get; set; }
        public static PlayGamesPlatform Instance => instance ?? (instance = new PlayGamesPlatform());
        /// <summary>Makes Play Games the platform behind Social.</summary>
        public static PlayGamesPlatform Activate() => (PlayGamesPlatform)(Social.Active = Instance);
        internal static void Reset() => instance = null;

        public ILocalUser localUser => user;
        public void SignOut() => user.authenticated = false;

        public void ReportScore(long score, string board, Action<bool> callback) => ReportScore(score, board, null, callback);
        public void ReportScore(long score, string board, string tag, Action<bool> callback)
        {
            if (user.authenticated) scores[board] = scores.TryGetValue(board, out var best) ? Math.Max(best, score) : score;
            callback(user.authenticated);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (user.authenticated) achievements[achievementID] = progress;
            callback(user.authenticated);
        }

        public void ShowLeaderboardUI()
        {
            foreach (var board in scores.Keys.ToList()) ShowLeaderboardUI(board);
        }
        public void ShowLeaderboardUI(string leaderboardId) =>
            Console.WriteLine("Leaderboard " + leaderboardId + ": " + (scores.TryGetValue(leaderboardId, out var best) ? "best " + best : "no score"));
        public void ShowAchievementsUI() =>
            Console.WriteLine("Achievements: " + string.Join(", ", achievements.Select(a => a.Key + " " + a.Value + "%")));
    }
}

namespace GooglePlayGames.BasicApi
{
    public class LocalUser : ILocalUser
    {
        public bool authenticated { get; internal set; }
        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }
    }
}
