/*
 * On Awake it stores itself in a static field, activates Play Games and starts sign-in, ignoring
 * the result. Achievements, always reported as 100 percent, and scores for the two leaderboards
 * are posted only while signed in, also ignoring the result. The two UI calls skip that check.
 */
using GooglePlayGames;
using UnityEngine;

public class SocialMng : MonoBehaviour
{
    public static SocialMng instance;

    void Awake()
    {
        instance = this;

        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate((bool success) => { });
    }

    public void PostAchievements(string Id)
    {
        if (Social.localUser.authenticated)
            Social.ReportProgress(Id, 100.0, (bool success) => { });
    }

    public void PostScorePopular(int Score)
    {
        if (Social.localUser.authenticated)
            Social.ReportScore(Score, GPGSIds.leaderboard_popular_foodtruck, (bool success) => { });
    }

    public void PostScoreHamburger(int Score)
    {
        if (Social.localUser.authenticated)
            Social.ReportScore(Score, GPGSIds.leaderboard_huge_hamburger, (bool success) => { });
    }

    public void ShowLeaderboardUI(string Id)
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI(Id);
    }

    public void ShowAchievementsUI()
    {
        Social.ShowAchievementsUI();
    }
}
