#if (UNITY_ANDROID || (UNITY_IPHONE && !NO_GPGS))
#pragma warning disable
namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi.Multiplayer;
    using System;
    using UnityEngine.SocialPlatforms;

    /// <summary>
    /// Delegate for reporting progress of an achievement unlock
    /// or update.
    /// </summary>
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
#endif
