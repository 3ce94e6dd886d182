#if !((UNITY_ANDROID || (UNITY_IPHONE && !NO_GPGS)) && !UNITY_EDITOR)
#pragma warning disable
#endif
namespace GooglePlayGames
{
    using System;
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.BasicApi.SavedGame;
    using GooglePlayGames.Native.PInvoke;
    using UnityEngine;
    using UnityEngine.SocialPlatforms;

    internal interface IClientImpl
    {
        TokenClient CreateTokenClient(bool reset);

        void SetGravityForPopups(IntPtr apiClient, Gravity gravity);
        PlatformConfiguration CreatePlatformConfiguration(PlayGamesClientConfiguration clientConfig);
        void GetPlayerStats(IntPtr apiClientPtr,
            Action<CommonStatusCodes, PlayerStats> callback);
    }
}
