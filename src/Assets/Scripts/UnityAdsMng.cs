/*
 * Initializes Unity Ads with GameId outside test mode and shows the rewarded placement. A finished
 * ad in the mini game calls MiniGameMng.MovieRewald directly; elsewhere it sets DataMng.IsRewald
 * for MovieCtrl to pay out. An ad that is not ready or not finished shows the failure toast.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsMng : MonoBehaviour
{
    public static UnityAdsMng instance;

    public string GameId;
    private const string RewardedPlacement = "rewardedVideo";

    void Awake()
    {
        instance = this;
        Advertisement.Initialize(GameId, false);
    }

    public bool ShowMovieChek()
    {
        return Advertisement.IsReady(RewardedPlacement);
    }

    public void ShowAd()
    {
        if (ShowMovieChek())
        {
            Advertisement.Show(RewardedPlacement, new ShowOptions { resultCallback = HandleShowResult });
        }
        else
        {
            EventMng.Instance.TostMesseage_MovieFaliure();
        }
    }

    private void HandleShowResult(ShowResult Result)
    {
        if (Result != ShowResult.Finished)
        {
            EventMng.Instance.TostMesseage_MovieFaliure();
        }
        else if (DataMng.Instance.CurrentGameMode == eGameMode.MiniGame)
        {
            // Searches the scene on each reward instead of holding a reference.
            FindObjectOfType<MiniGameMng>().MovieRewald();
        }
        else
        {
            DataMng.Instance.IsRewald = true;
        }
    }
}
