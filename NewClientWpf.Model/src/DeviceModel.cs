using System.Collections.Generic;
using NewClientWpf.Model.JsonModel;

namespace NewClientWpf.Model
{
    /// <summary>
    /// A device (vehicle) as the client keeps it in DeviceManager: identity, group, channels, the
    /// configured capabilities and the latest state texts that the monitor, map and statistics
    /// screens show.
    /// </summary>
    public class DeviceModel
    {
        public int nID { get; set; }
        public string DevID { get; set; }
        public string DevName { get; set; }
        /// <summary>Name and id as "name(id)", used in logs and lists.</summary>
        public string DevNameID { get; set; }
        public string VechileNo { get; set; }
        public int nGroup { get; set; }
        public int DevType { get; set; }
        public int ProtocolType { get; set; }
        public int PeripheralProtocol { get; set; }
        public bool IsJtDev { get; set; }
        public bool IsGpsDataFromThirdParty { get; set; }
        public string RelatedDevId { get; set; }
        public string Imei { get; set; }
        public string SimCard { get; set; }
        public string Remark { get; set; }
        /// <summary>1 online, 0 offline.</summary>
        public int IOnline { get; set; }
        /// <summary>Talk-back state of the device in the intercom group list.</summary>
        public bool IsTalking { get; set; }
        public string TalkDes { get; set; }
        public int VehicleIcon { get; set; }
        public int VehicleStatus { get; set; }
        public string PlateColor { get; set; }
        public string VehicleBrand { get; set; }
        public string VehicleCompany { get; set; }
        public string VehicleType { get; set; }
        public string VehicleUse { get; set; }
        public int Jt808VehicleType { get; set; }
        public string FactoryType { get; set; }
        public int ChannelNum { get; set; }
        /// <summary>Channel names, indexed by channel.</summary>
        public string[] Channels { get; set; }
        /// <summary>Bit mask of the enabled channels.</summary>
        public uint? ChannelEnable { get; set; }
        /// <summary>Bit mask of the privacy channels.</summary>
        public uint? PrivacyChannels { get; set; }
        public int DevChnType { get; set; }
        public int IoNum { get; set; }
        public string[] IoNames { get; set; }
        public string[] IoExtentNames { get; set; }
        public int TempSensorNum { get; set; }
        public string[] TempSensorNames { get; set; }
        public int HumiditySensorNum { get; set; }
        public string[] HumiditySensorNames { get; set; }
        public int DiskType { get; set; }
        public int DiskExtInfo { get; set; }
        public bool SupportDiskTypeSearch { get; set; }
        public int RecSearchCmdVer { get; set; }
        public int DrivingRecorderVersion { get; set; }
        public int SupportIvms { get; set; }
        public bool SupportTts { get; set; }
        public bool SupportFuelSensor { get; set; }
        public bool SupportFuelControl { get; set; }
        public bool SupportElectricControl { get; set; }
        public bool SupportAiVt { get; set; }
        public int HasVt { get; set; }
        public bool AlreadyOilVt { get; set; }
        public int AdasFactorty { get; set; }
        public int DsmFactory { get; set; }
        public int BsdSetParamVer { get; set; }
        public int Bsdrfposition { get; set; }
        public int Bsdrrposition { get; set; }
        public int PayEnable { get; set; }
        public int cPayPeriod { get; set; }
        public int cPayMonth { get; set; }
        public int cPayDelayDay { get; set; }
        public uint uiPayBegin { get; set; }
        public uint due_date { get; set; }
        public string OndutyDriver { get; set; }
        public string DriverPhone { get; set; }
        public string szTel { get; set; }
        public string szDriverLicenseNumED { get; set; }
        public uint uDriverID { get; set; }
        public List<DriverData> Drivers { get; set; }
        /// <summary>0 not matched, 1 matched, 2 failed.</summary>
        public int IsDriverMatch { get; set; }
        public string DriverMatchResult { get; set; }
        public ExVehicleGpsModel ExtVehiGps { get; set; }
        public string TimeGPS { get; set; }
        public string Spd { get; set; }
        public string LiCheng { get; set; }
        public uint YouLiang { get; set; }
        public string Location { get; set; }
        /// <summary>Longitude text.</summary>
        public string nJingDu { get; set; }
        /// <summary>Latitude text.</summary>
        public string nWeiDu { get; set; }
        public ushort usDirection { get; set; }
        /// <summary>Status text shown for the vehicle.</summary>
        public string GPSStatu { get; set; }
        public string AccStatus { get; set; }
        /// <summary>Alarm texts currently active on the device.</summary>
        public string AlarmInfo { get; set; }
        public string KeywordAlarmInfo { get; set; }
        public string SatelliteInfo { get; set; }
        public string TemperatureInfo { get; set; }
        public string ElectricityStatus { get; set; }
        public string ObdWorkStatus { get; set; }
        public string MapVehicleStatus { get; set; }
        public string MapOBDStatus { get; set; }
        public string MapTpmsStatus { get; set; }
        public uint? NoRecordingAlarmFlag { get; set; }
        public uint VideoLostFlag { get; set; }
        public int LogisticsAlarm { get; set; }
        public string LogisticsAlarmInfo { get; set; }
        public string LogisticsLockSn { get; set; }
        public int nLockStatus { get; set; }
        public string LockStatus { get; set; }
        public bool HasGetObuInfo { get; set; }
    }
}
