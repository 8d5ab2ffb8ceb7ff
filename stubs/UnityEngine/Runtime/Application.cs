// Stand-in for UnityEngine.Application (engine host, not rebuilt): the player runs on Android (not the editor),
// the network is reachable unless the host says otherwise (Host.InternetReachability), Quit ends Host.Run,
// OpenURL is recorded in Host.OpenedUrls, and the device folders lie under Host.DataRoot.
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        internal static void RaiseLogMessage(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }

        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static bool isEditor { get { return false; } }

        public static bool isPlaying { get { return true; } }

        public static bool isMobilePlatform { get { return true; } }

        public static NetworkReachability internetReachability { get { return Host.InternetReachability; } }

        public static string bundleIdentifier { get { return Host.BundleIdentifier; } }

        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

        public static int targetFrameRate { get; set; } = -1;

        public static bool runInBackground { get; set; }

        public static string persistentDataPath { get { return Folder("files"); } }

        public static string temporaryCachePath { get { return Folder("cache"); } }

        public static string dataPath { get { return Folder("data"); } }

        public static string streamingAssetsPath { get { return Folder("data/StreamingAssets"); } }

        static string Folder(string name)
        {
            string path = Path.Combine(Host.DataRoot, name);
            Directory.CreateDirectory(path);
            return path.Replace('\\', '/');
        }

        public static void OpenURL(string url)
        {
            Host.OpenedUrls.Add(url);
            Debug.Log("OpenURL: " + url);
        }

        public static void Quit() { Host.RequestQuit(); }
    }
}
