// Stand-in for Firebase Analytics (Firebase.Analytics): LogEvent keeps the event names in memory.
using System.Collections.Generic;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static readonly List<string> LoggedEvents = new List<string>();
        public static void LogEvent(string name) => LoggedEvents.Add(name);
    }
}
