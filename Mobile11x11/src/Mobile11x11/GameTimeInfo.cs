/*
 * Tracks play-time counters and clock offsets between this device and a server. InitFromProfile
 * takes launch count, speed, last activity and baseline totals from a profile. It then subscribes
 * TimerTick to a global timer, so FullTime and ActiveTime grow with elapsed time scaled by
 * TimeSpeed. ServerTime and CalcLocalTime depend on offsets stored by SetServerTime or
 * SetServerTimeFromPing, so one of those must run first. A PvP start time is kept together with a
 * flag that says whether it has been set.
 */
using UnityEngine;
using selrizo;
namespace Mobile11x11
{
    public class GameTimeInfo
    {
        private System.Xml.XmlNode _info;
        protected long  _initTime;
        protected double _fullTimeOnInit;
        protected double _activeTimeOnInit;
        protected long _serverTime;
        protected long _localDiff;
        protected long _serverDiff;
        protected long _pvpStartTime = 0;
        protected bool _pvpStartTimeSet = false;
        public GameTimeInfo()
        {
        }

        public long LaunchCount{ get; set; }
        public long LastActivity { get; set; }
        public double FullTime { get; set; }
        public double ActiveTime { get; set; }
        public int TimeSpeed { get; set; }
        public long PvPStartTime { get { return _pvpStartTime;} }
        public bool PvPStartTimeSet { get { return _pvpStartTimeSet; } }

        public void InitFromProfile(selrizo.DetailedProfile profile)
        {
            LaunchCount = profile.activity_info.launches;
            TimeSpeed = profile.activity_info.speed;

            LastActivity =  Utils.ConvertServerTimeFromMs( profile.activity_info.last_active_date);


            Debug.Log( string.Format("All Time : {0}" , profile.activity_info.all_time  ));
            _fullTimeOnInit = Utils.ConvertServerTimeFromMs(profile.activity_info.all_time);
            _activeTimeOnInit = Utils.ConvertServerTimeFromMs(profile.activity_info.active_time);
            // Baseline for TimerTick, which measures elapsed time from this moment.
            _initTime = Singleton<Globals>.Instance.GetSelravexTime();
            ((ExtentionBehaviour)Selravex.Utils.GlobalTimer.Instnce).addEventListener( 0, TimerTick);
        }
        void TimerTick(ExtentionBehaviour.CallEventArgs callEventArgs)
        {
            // Both counters get the same scaled delta: 10 units elapsed at TimeSpeed 2 adds 20 to
            // each baseline.
            var delta = (Singleton<Globals>.Instance.GetSelravexTime() - _initTime) * TimeSpeed;
			FullTime = _fullTimeOnInit + delta;
            ActiveTime = _activeTimeOnInit + delta ;
        }
        public long GetTimeFromLastActivity()
        {
            long nowTime = Singleton<Globals>.Instance.GetSelravexTime();
            return nowTime - LastActivity;
        }
        public  void SetServerTimeFromPing(common.PingResponse ping)
        {
			// Positive when the client clock is ahead of the server; CalcLocalTime adds this value
			// to turn a server stamp into client time.
			_serverDiff = ping.clientTimestamp.value - ping.serverTimestamp.value;
			SetServerTime(ping.serverTimestamp.value);
        }
        
        public long LocalTime
        {
            get
            {
				// Milliseconds since 1970, counted from DateTime.Now, which is local wall-clock
				// time rather than UTC.
				return (long)(System.DateTime.Now - new System.DateTime(1970, 1, 1)).TotalMilliseconds;
            }
        }
        public   long ServerTime 
		{
           get
           {
               // Until SetServerTime runs, the offset is zero and this equals LocalTime.
               return LocalTime  - _localDiff ;
           }
        }
        public long CalcLocalTime( long serv_time)
        {
            return serv_time + _serverDiff;
        }
		public  void SetServerTime(long time)
		{
			_serverTime = time;
			// For example, local 1000500 and server 1000000 give 500, so ServerTime later
			// subtracts 500.
			_localDiff = LocalTime - _serverTime;
		}
        
        public string LocalTimeFormat( long  date)
        {
            System.DateTime localDate = new System.DateTime(1970, 01, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
			// Reads date as milliseconds since the Unix epoch in UTC, then converts it to the
			// device time zone before formatting it as hours and minutes.
			localDate = localDate.AddMilliseconds(date).ToLocalTime();
            return string.Format("{0:D2}:{1:D2}", localDate.Hour , localDate.Minute);
		}
        public void SetPvPStartTime(int timeout)
        {
            // Start time is the global timer's current reading plus timeout.
            _pvpStartTime = (long)Selravex.Utils.GlobalTimer.GetTime + timeout;
            _pvpStartTimeSet = true;
        }
        public void SetPvPStartTime(long timeStamp)
        {
            _pvpStartTime = timeStamp ;
            _pvpStartTimeSet = true;
        }
        public void ResetPvPStartTimeSet()
        {
            // Only the flag is cleared; the stored time stays.
            _pvpStartTimeSet = false;
        }
    }
}
