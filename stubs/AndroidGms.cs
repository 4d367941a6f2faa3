// Stand-in for Java-binding types of Google Play services that src/Com/Google/Android/Gms/Common/Api/PluginCompat5.5.0.cs
// names: empty declarations, since nothing calls them.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }
    public class PendingResult<R> { }
    public class GoogleApiClient { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject { }
}
