// Stand-in for the Google Play Games and Android Gms types that the game's GPGS files name; empty, as nothing here calls them.
using System;

namespace GooglePlayGames
{
    public interface TokenClient { }
}

namespace GooglePlayGames.BasicApi
{
    public enum Gravity { TOP, BOTTOM, LEFT, RIGHT, CENTER_HORIZONTAL }
    public enum CommonStatusCodes { Success, Error }
    public struct PlayGamesClientConfiguration { }
    public class PlayerStats { }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public interface ISavedGameClient { }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration { }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }
    public class GoogleApiClient { }
    public class PendingResult<R> { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject { }
}
