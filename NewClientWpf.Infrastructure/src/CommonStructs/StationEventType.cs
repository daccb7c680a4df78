/*
 * Station event codes. Entering and leaving a station are 1 and 2. Overspeed and delay each have a
 * start code directly followed by its end code.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class StationEventType
    {
        public const int STATION_EVENT_IN_STATION = 1;

        public const int STATION_EVENT_OUT_STATION = 2;

        public const int STATION_EVENT_OVER_SPEED_START = 3;

        public const int STATION_EVENT_OVER_SPEED_END = 4;

        public const int STATION_EVENT_DELAY_START = 5;

        public const int STATION_EVENT_DELAY_END = 6;
    }
}
