/*
 * Turns integer codes for a vehicle's state and for trace playback summary fields into localized
 * text, looked up by resource key; a code with no match gives an empty string.
 */
using NewClientWpf.Util;

namespace NewClientWpf.Service
{
    public class TraceHistory
    {
        /// <summary>
        /// Only Stop (0) and Driving (1) have text; for example, 2 returns string.Empty.
        /// </summary>
        public static string GetTraceVehicleStatus(int type)
        {
            if (type == TraceVehicleStatus.Stop)
            {
                return ResourceHelper.FindKey("Track_VechileStop");
            }
            if (TraceVehicleStatus.Driving == type)
            {
                return ResourceHelper.FindKey("Track_VechileDriving");
            }
            return string.Empty;
        }

        public static string GetTraceHistoryDes(int type)
        {
            if (TraceHistoryDes.DriveDistance == type)
            {
                return ResourceHelper.FindKey("Track_DriveDistance");
            }
            else if (TraceHistoryDes.DrivingTime == type)
            {
                return ResourceHelper.FindKey("Track_DrivingTime");
            }
            else if (TraceHistoryDes.MaxSpeed == type)
            {
                return ResourceHelper.FindKey("Track_MaxSpeed");
            }
            else if (TraceHistoryDes.Loaction == type)
            {
                return ResourceHelper.FindKey("Track_Location");
            }
            else if(TraceHistoryDes.StopDuration == type)
            {
                // Stop duration reads the ParkLastTime key, which lacks the Track_ prefix that the
                // other fields use.
                return ResourceHelper.FindKey("ParkLastTime");
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// Codes 0 to 4 are matched by GetTraceHistoryDes; Loaction is the position shown on the map
    /// during playback.
    /// </summary>
    public class TraceHistoryDes
    {
        public const int DrivingTime         = 0;    //行驶时间
        public const int DriveDistance      = 1;    //行驶里程
        public const int MaxSpeed           = 2;    //最大速度
        public const int Loaction           = 3;    //播放时，地图上的显示的位置信息
        public  const int StopDuration    = 4;    //停靠时间
    }

    public class TraceVehicleStatus
    {
        public const int Stop = 0;
        public const int Driving = 1;
    }
}
