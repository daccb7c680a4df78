using System;

namespace NewClientWpf.Model
{
    /// <summary>
    /// A vehicle alarm record as read from the server.
    /// </summary>
    public class VehicleAlarmModel
    {
        public string DevID { get; set; }
        public int AlarmType { get; set; }
        public DateTime Time { get; set; }
        public int nJingDu { get; set; }
        public int nWeiDu { get; set; }
        public uint uiOBDSpeed { get; set; }
        public string szImgFile { get; set; }
        public string Guid { get; set; }
    }
}
