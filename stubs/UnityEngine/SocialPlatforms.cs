// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms: the local user signs in; scores and achievement progress are kept in memory, and the overlays print what they would list.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// Unity's ILocalUser also carries the user's name, id, friends and more; only sign-in is kept
    /// here.
    /// </summary>
    public interface ILocalUser { bool authenticated { get; } void Authenticate(Action<bool> callback); }
    public interface IScore { string leaderboardID { get; } long value { get; } }
    public interface IAchievement { string id { get; } double percentCompleted { get; } }

    /// <summary>
    /// Unity's ISocialPlatform also has members such as LoadUsers, CreateLeaderboard and
    /// LoadAchievementDescriptions.
    /// </summary>
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void LoadScores(string leaderboardID, Action<IScore[]> callback);
        void LoadAchievements(Action<IAchievement[]> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }

    /// <summary>The platform kept in memory: what was reported stays there; the overlays print it to standard output.</summary>
    public class Local : ISocialPlatform
    {
        class User : ILocalUser { public bool authenticated { get; set; } public void Authenticate(Action<bool> callback) { authenticated = true; callback(true); } }
        class Score : IScore { public string leaderboardID { get; set; } public long value { get; set; } }
        class Achievement : IAchievement { public string id { get; set; } public double percentCompleted { get; set; } }

        readonly List<Score> mScores = new List<Score>();
        readonly Dictionary<string, Achievement> mAchievements = new Dictionary<string, Achievement>();
        public ILocalUser localUser { get; } = new User();
        public void ReportScore(long score, string board, Action<bool> callback) { mScores.Add(new Score { leaderboardID = board, value = score }); callback?.Invoke(localUser.authenticated); }
        public void ReportProgress(string id, double progress, Action<bool> callback) { mAchievements[id] = new Achievement { id = id, percentCompleted = progress }; callback?.Invoke(localUser.authenticated); }
        public void LoadScores(string leaderboardID, Action<IScore[]> callback) => callback(mScores.Where(s => s.leaderboardID == leaderboardID).ToArray());
        public void LoadAchievements(Action<IAchievement[]> callback) => callback(mAchievements.Values.ToArray());
        public void ShowAchievementsUI()
        {
            foreach (var a in mAchievements.Values.Where(a => a.percentCompleted >= 100)) Console.WriteLine("achievement " + a.id);
        }
        public void ShowLeaderboardUI() { }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active { get; set; } = new Local();
        public static ILocalUser localUser => Active.localUser;
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
        public static void LoadScores(string leaderboardID, Action<IScore[]> callback) => Active.LoadScores(leaderboardID, callback);
        public static void LoadAchievements(Action<IAchievement[]> callback) => Active.LoadAchievements(callback);
        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
    }
}
