// Stand-in for the Android local notifications plugin (UnityAndroidNotifications): the device
// shows no notifications; what is scheduled is accepted and dropped.
using UnityEngine;

namespace UnityAndroidNotifications
{
    public static class LocalNotification
    {
        public static void Init() { }

        public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor,
            bool vibrate, bool sound, bool lights, string soundName) { }

        public static void CancelNotification(int id) { }
        public static void CancelAllNotifications() { }
        public static void SavePreferences() { }
    }
}
