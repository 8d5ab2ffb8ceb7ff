// Stand-in for the Android local notifications plugin (UnityAndroidNotifications): the device shows
// nothing; it keeps what is scheduled (Scheduled: id, delay in seconds, title, message) until cancelled.
using System.Collections.Generic;
using UnityEngine;

namespace UnityAndroidNotifications
{
    public static class LocalNotification
    {
        public static readonly Dictionary<int, KeyValuePair<long, string[]>> Scheduled = new Dictionary<int, KeyValuePair<long, string[]>>();

        public static void Init() { }

        public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor,
            bool vibrate, bool sound, bool lights, string soundName)
        {
            Scheduled[id] = new KeyValuePair<long, string[]>(delay, new[] { title, message });
        }

        public static void CancelNotification(int id) { Scheduled.Remove(id); }
        public static void CancelAllNotifications() { Scheduled.Clear(); }
        public static void SavePreferences() { }
    }
}
