// Stand-in for the Google Play Games plug-in: a plain local service, not the real one. Activate
// makes it Social's platform; it signs in a local player at once, keeps each leaderboard's last
// score and each achievement's progress in memory, and its screens print what it holds.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public readonly PlayGamesRecords records = new PlayGamesRecords();

        /// <summary>Makes this service Social's active platform; the same one while it stays active.</summary>
        public static PlayGamesPlatform Activate()
        {
            if (!(Social.Active is PlayGamesPlatform platform)) Social.Active = platform = new PlayGamesPlatform();
            return platform;
        }

        public ILocalUser localUser => this;

        /// <summary>Signs the local player in at once.</summary>
        public void Authenticate(Action<bool> callback) => callback(true);

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            records.scores[board] = score;
            callback(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            records.progress[achievementID] = progress;
            callback(true);
        }

        public void ShowLeaderboardUI()
        {
            Console.WriteLine("Leaderboards:");
            foreach (var s in records.scores) Console.WriteLine($"  {s.Key}: {s.Value}");
        }

        public void ShowAchievementsUI()
        {
            Console.WriteLine("Achievements:");
            foreach (var a in records.progress) Console.WriteLine($"  {a.Key}: {a.Value}%");
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    /// <summary>What the local service holds: last score per leaderboard, progress per achievement.</summary>
    public class PlayGamesRecords
    {
        public readonly System.Collections.Generic.Dictionary<string, long> scores = new System.Collections.Generic.Dictionary<string, long>();
        public readonly System.Collections.Generic.Dictionary<string, double> progress = new System.Collections.Generic.Dictionary<string, double>();
    }
}
