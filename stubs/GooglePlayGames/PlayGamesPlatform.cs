// Stand-in for Google Play Games for Unity (GooglePlayGames): the platform hands on to UnityEngine.Social's local stand-in.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : Local
    {
        public static PlayGamesPlatform Instance { get; private set; }

        public static PlayGamesPlatform Activate()
        {
            if (Social.Active != Instance) Instance = new PlayGamesPlatform();
            Social.Active = Instance;
            return Instance;
        }

        /// <summary>The overlay's line: the best score posted to the board.</summary>
        public void ShowLeaderboardUI(string leaderboardId) =>
            LoadScores(leaderboardId, scores => Console.WriteLine("leaderboard " + leaderboardId + ": " + (scores.Length == 0 ? "none" : scores.Max(s => s.value).ToString())));
    }
}
