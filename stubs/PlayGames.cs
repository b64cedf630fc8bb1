// Sign-in stand-in for the Play Games plug-in (GooglePlayGames): no account and no network. The
// local user signs in at once, and each leaderboard keeps its best score in memory.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        private readonly Dictionary<string, long> best = new Dictionary<string, long>();
        public static bool DebugLogEnabled;
        public static PlayGamesPlatform Instance { get; private set; }
        public ILocalUser localUser => this;
        public bool authenticated { get; private set; }

        /// <summary>Makes a new platform the active one, with its user signed out.</summary>
        public static PlayGamesPlatform Activate()
        {
            Instance = new PlayGamesPlatform();
            Social.Active = Instance;
            return Instance;
        }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            best[board] = Math.Max(score, best.GetValueOrDefault(board, long.MinValue));
            callback(true);
        }

        public void ShowLeaderboardUI(string board)
        {
            Console.WriteLine("Leaderboard " + board + ": " + (best.TryGetValue(board, out var score) ? score.ToString() : "no score"));
        }

        public void SignOut() => authenticated = false;
    }
}
