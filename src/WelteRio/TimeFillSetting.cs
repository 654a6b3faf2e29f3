/*
 * Holds time-series fill settings: start and end date strings, date type, interval and custom day
 * count.
 */
namespace WelteRio
{
    public class TimeFillSetting
    {
        public string StartDate { get; set; }

        public string EndDate { get; set; }

        public DateType TypeId { get; set; }

        public DateIntervalType Interval { get; set; }

        public int CusDay { get; set; }
    }
}
