/*
 * Plain holder of one period's type, start time, main-time bounds and added minutes, with no
 * behaviour.
 */
namespace Viewer
{
    using Library11x11;

    public class TimeInfo
    {
        public TimeNumber type;
        public float startTime;
        public int startMainTime;
        public int endMainTime;
        public int addedMinutes;
    }
}
