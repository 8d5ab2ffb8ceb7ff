// Stand-ins for the engine's device services (engine host, not rebuilt): Screen, SleepTimeout, SystemInfo,
// Caching, Profiler, Cursor and Input. The screen has one resolution that SetResolution changes; the device
// reports fixed values; Input is scripted by the host (Host.PressKey).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; private set; } = 1280;

        public static int height { get; private set; } = 720;

        public static bool fullScreen { get; set; } = true;

        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        public static float dpi { get { return 160f; } }

        public static Resolution currentResolution
        {
            get { return new Resolution { width = width, height = height, refreshRate = 60 }; }
        }

        public static Resolution[] resolutions { get { return new[] { currentResolution }; } }

        /// <summary>
        /// The new size applies at once here, while Unity switches resolution only when the current
        /// frame has finished.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return "Stand-in Android device"; } }

        public static string deviceName { get { return Environment.MachineName; } }

        public static string deviceUniqueIdentifier { get { return "standin-" + Environment.MachineName.ToLowerInvariant(); } }

        public static string operatingSystem { get { return "Android OS"; } }

        public static int systemMemorySize { get { return 2048; } }

        public static int graphicsMemorySize { get { return 512; } }

        public static int processorCount { get { return Environment.ProcessorCount; } }
    }

    public static class Caching
    {
        public static bool compressionEnabled { get; set; } = true;

        public static bool enabled { get; set; } = true;

        public static bool ready { get { return true; } }

        public static int expirationDelay { get; set; } = 150 * 24 * 3600;

        public static long maximumAvailableDiskSpace { get; set; } = 4L << 30;

        public static long spaceOccupied { get { return 0; } }

        public static long spaceFree { get { return maximumAvailableDiskSpace - spaceOccupied; } }

        public static bool CleanCache() { return true; }
    }

    public static class Profiler
    {
        public static uint GetTotalAllocatedMemory() { return (uint)Math.Min(uint.MaxValue, GC.GetTotalMemory(false)); }

        public static uint GetTotalReservedMemory() { return (uint)Math.Min(uint.MaxValue, GC.GetGCMemoryInfo().TotalCommittedBytes); }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }

        public static int touchCount { get { return 0; } }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        /// <summary>
        /// Reads the same one-frame set as GetKeyDown, so a key counts as held only in the frame
        /// where BeginFrame picks up its Press, unlike Unity, where GetKey stays true every frame
        /// the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) { return down.Contains(key); }

        /// <summary>
        /// Always false here, unlike Unity, which returns true in the frame the key is released;
        /// GetMouseButtonUp below behaves the same way.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) { return false; }

        public static bool GetMouseButtonDown(int button) { return down.Contains(KeyCode.Mouse0 + button); }

        public static bool GetMouseButton(int button) { return down.Contains(KeyCode.Mouse0 + button); }

        public static bool GetMouseButtonUp(int button) { return false; }

        internal static void Press(KeyCode key) { pressed.Add(key); }

        internal static void BeginFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }

        internal static void EndFrame() { down.Clear(); }
    }
}
