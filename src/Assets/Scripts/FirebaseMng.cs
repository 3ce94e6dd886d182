/*
 * Keeps the last awakened instance in a static field and logs each FBEventType as a Firebase
 * Analytics event named by its enum text.
 */
using Firebase.Analytics;
using UnityEngine;

public class FirebaseMng : MonoBehaviour
{
    public static FirebaseMng instance;

    public enum FBEventType { PLACE1_OPEN, PLACE2_OPEN, PLACE3_OPEN, PLACE4_OPEN, PLACE5_OPEN, FESTIVAL_START, MAGNET_START }

    void Awake()
    {
        instance = this;
    }

    public void FirebaseLog(FBEventType EventType)
    {
        FirebaseAnalytics.LogEvent(EventType.ToString());
    }
}
