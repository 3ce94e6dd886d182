// Stand-in for Google Play Games for Unity (GooglePlayGames): the platform hands on to UnityEngine.Social's local stand-in.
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

        public void ShowLeaderboardUI(string leaderboardId) { }
    }
}
