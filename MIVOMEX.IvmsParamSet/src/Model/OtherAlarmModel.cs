using MIVOMEX.ParamSet.CommonStructs;

namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// Other alarm options: JT speed and parking alarms, night driving, sound and light alarms,
    /// alarm outputs. The values checked before saving are exposed here.
    /// </summary>
    [ParamBlock("OtherAlarmSet")]
    public class OtherAlarmModel : BlockParamModel
    {
        public string JT_MaxOverSpeed
        {
            get { return GetValue(nameof(JT_MaxOverSpeed)); }
            set { SetValue(nameof(JT_MaxOverSpeed), value); }
        }

        public string JT_OverSpeedDiff
        {
            get { return GetValue(nameof(JT_OverSpeedDiff)); }
            set { SetValue(nameof(JT_OverSpeedDiff), value); }
        }

        public string JT_LowSpeedLmt
        {
            get { return GetValue(nameof(JT_LowSpeedLmt)); }
            set { SetValue(nameof(JT_LowSpeedLmt), value); }
        }

        /// <summary>
        /// Longest continuous night drive.
        /// </summary>
        public string NContDriveTime
        {
            get { return GetValue(nameof(NContDriveTime)); }
            set { SetValue(nameof(NContDriveTime), value); }
        }

        /// <summary>
        /// Shortest rest after a night drive.
        /// </summary>
        public string NMiniRestTime
        {
            get { return GetValue(nameof(NMiniRestTime)); }
            set { SetValue(nameof(NMiniRestTime), value); }
        }
    }
}
