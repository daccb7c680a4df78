/*
 * Holds one alarm record as plain settable properties with no JSON name attributes. It carries the
 * device id, time, type codes, four raw integer parameters, position, speed, image path and
 * extended status words. Its only behaviour is the constructor default, which keeps new records
 * visible in the alarm list.
 */
using System;

namespace NewClientWpf.Model.JsonModel
{
    public class AlarmDetailModel
    {
        public AlarmDetailModel()
        {
            // A caller that never assigns ShowInAlarmList leaves the record shown; only an
            // explicit false hides it.
            ShowInAlarmList = true;
        }
        public string AlarmGuid { get; set; }
        public DateTime AlarmTime { get; set; }
        public ushort AlarmType { get; set; }
        public short SrcAlarmType { get; set; }
        public string DevId { get; set; }
        public short AlarmInfo { get; set; }
        public Int32 Param0 { get; set; }
        public Int32 Param1 { get; set; }
        public Int32 Param2 { get; set; }
        public Int32 Param3 { get; set; }
        public uint Speed { get; set; }
        public string Desc { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string ImgFile { get; set; }
        public string Reserve { get; set; }
        public bool ShowInAlarmList { get; set; }
        public uint ExtEnableStatus { get; set; }
        public uint ExtStatus0 { get; set; }
        public uint ExtStatus1 { get; set; }
        public uint ExtDiskStatus { get; set; }
        public uint ExtIOStatus { get; set; }
        public uint[] GpsStatus { get; set; }
    }
}
