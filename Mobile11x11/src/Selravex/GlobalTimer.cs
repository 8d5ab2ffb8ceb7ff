// The maker's global clock: raises EVENT_TICK once per second of game time to its listeners and
// gives the server-synchronised time (set from the server's ping answer).
using System;
using UnityEngine;

namespace Selravex.Utils
{
    public class GlobalTimer : ExtentionBehaviour
    {
        /// <summary>
        /// The one-second tick.
        /// </summary>
        public const int EVENT_TICK = 0;

        private static GlobalTimer _instance;
        private static long _serverOffsetMs;
        private static bool _synchronized;
        private static bool _pinged;
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private float _elapsed;

        public static GlobalTimer Instnce
        {
            get
            {
                if (_instance == null)
                {
                    var go = new GameObject("_globalTimer");
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<GlobalTimer>();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Starts the clock and, while the server time is unknown, asks the server for it with one
        /// ping once logged in (the server answers nothing before the login); called on every poll
        /// until IsSynchronized.
        /// </summary>
        public static void Init()
        {
            var timer = Instnce;
            if (SFSConnection.Instance == null || !SFSConnection.Instance.IsLoggedIn)
            {
                _pinged = false;
            }
            else if (!_synchronized && !_pinged)
            {
                _pinged = true;
                SFSConnection.Instance.SendPing();
            }
        }

        public static bool IsSynchronized
        {
            get { return _synchronized; }
        }

        /// <summary>
        /// Takes the server's clock (unix milliseconds) from a ping answer.
        /// </summary>
        public static void SetServerTime(long serverMs)
        {
            _serverOffsetMs = serverMs - (long)(DateTime.UtcNow - Epoch).TotalMilliseconds;
            _synchronized = true;
        }

        /// <summary>
        /// Server time in unix seconds.
        /// </summary>
        public static long GetTime
        {
            get { return ((long)(DateTime.UtcNow - Epoch).TotalMilliseconds + _serverOffsetMs) / 1000; }
        }

        /// <summary>
        /// Server time as a local DateTime.
        /// </summary>
        public static DateTime Now
        {
            get { return DateTime.Now.AddMilliseconds(_serverOffsetMs); }
        }

        public static DateTime UnixTimeStampToDateTime(double unixSeconds)
        {
            return Epoch.AddSeconds(unixSeconds).ToLocalTime();
        }

        public static double ConvertToUnixTimestamp(DateTime date)
        {
            return Math.Floor((date.ToUniversalTime() - Epoch).TotalSeconds);
        }

        private void Update()
        {
            _elapsed += Time.deltaTime;
            while (_elapsed >= 1f)
            {
                _elapsed -= 1f;
                callEvent(EVENT_TICK, null);
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (_instance == this)
            {
                _instance = null;
            }
        }
    }
}
