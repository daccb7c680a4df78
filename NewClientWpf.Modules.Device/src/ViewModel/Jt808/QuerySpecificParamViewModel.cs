/*
 * Lets a user tick JT808 parameters from a fixed catalogue, asks the net service for their current
 * values on one device, and lists each returned value with a unit and a readable description. Init
 * builds the catalogue, the unit Id lists and the value tables, and hooks every item's OnChecked
 * to CheckedId, which keeps ParamId and ParamIdDes in step with the ticks. QueryData sends ParamId
 * and DevId in a getSpecifiedParam request. Its callback parses the 808Param text into name/value
 * pairs, matches them to catalogue entries by Name, and adds result rows on the UI thread. Display
 * text comes from the value tables or from BitToDescription, which unpacks bit-packed values.
 */
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Util;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using NewClientWpf.PubStubEvents;


namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    /// <summary>
    /// 查询指定参数VM
    /// </summary>
    public class QuerySpecificParamViewModel : BaseDialogViewModel
    {
        /// <summary>
        /// Resolves both services from the global service locator and wires the query command. It
        /// then creates both collections before calling Init, because Init adds to
        /// LsSpecificParamData and subscribes to each item. Moving Init above the collection
        /// assignments would end in a null reference.
        /// </summary>
        public QuerySpecificParamViewModel()
        {
            // The aggregator is used only by ShowTip, so every user-facing message in this view
            // model goes out as a published event.
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            // Resolved once per view model instance and kept for every later query.
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            InitCommand();
            LsSpecificParamResult = new System.Collections.ObjectModel.ObservableCollection<NewClientWpf.Model.QuerySpecificParamResultModel>();
            LsSpecificParamData = new System.Collections.ObjectModel.ObservableCollection<NewClientWpf.Model.SpecificParamModel>();
            Init();
        }
        /// <summary>
        /// Catalogue of queryable parameters, filled once by Init. Each entry's Name must equal the
        /// key the server uses in its 808Param reply, because QueryData matches reply keys to
        /// entries by Name. Each Id is what CheckedId sends, and what the unit lists, the value
        /// tables and BitToDescription key on.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<NewClientWpf.Model.SpecificParamModel> LsSpecificParamData { get; set; }

        /// <summary>
        /// Read-only after construction; it carries the failure and validation tips published by
        /// ShowTip.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Carries the getSpecifiedParam request built in QueryData; the reply comes back through
        /// the callbacks passed to it.
        /// </summary>
        private readonly IJt808NetService _jt808NetService;

        /// <summary>
        /// 存储指定的参数结果
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<NewClientWpf.Model.QuerySpecificParamResultModel> LsSpecificParamResult { get; set; }


        private string _ParamId;

        /// <summary>
        /// Comma-joined Ids of the ticked entries, such as "1,6,85". It is written only by
        /// CheckedId and is empty when nothing is ticked, which QueryData treats as nothing to
        /// query.
        /// </summary>
        public string ParamId
        {
            get { return _ParamId; }
            set { Set(() => ParamId, ref _ParamId, value); }
        }

        private string _ParamIdDes;

        /// <summary>
        /// Localized names of the ticked entries, joined by commas in the same order as ParamId. It
        /// is for display only and is never sent.
        /// </summary>
        public string ParamIdDes
        {
            get { return _ParamIdDes; }
            set { Set(() => ParamIdDes, ref _ParamIdDes, value); }
        }

        /// <summary>
        /// Device identifier sent as DevIdno. QueryData sends whatever this holds when the command
        /// runs, so the owner must set it before querying.
        /// </summary>
        public string DevId { get; set; }

        /// <summary>
        /// Bound to QueryData by InitCommand. It has no CanExecute check, so the empty-selection
        /// guard lives inside QueryData.
        /// </summary>
        public ICommand QueryCommand { get; private set; }


        /// <summary>
        /// Ids whose displayed value gets a seconds suffix in QueryData. The unit lists below hold
        /// no Id in common, so a value gets at most one unit suffix.
        /// </summary>
        private List<int> lsSec = new List<int>();

        /// <summary>
        /// Ids shown with a milliseconds suffix: the two CAN channel collection intervals, 256 and
        /// 258.
        /// </summary>
        private List<int> lsMs = new List<int>();

        /// <summary>
        /// Ids shown with a metre suffix: the distance settings 44 to 47 and the fence radius 49.
        /// </summary>
        private List<int> lsMeter = new List<int>();

        private List<int> lsHundredMeter = new List<int>();

        /// <summary>
        /// Only Id 85, the maximum speed, gets the km/h suffix.
        /// </summary>
        private List<int> lsKmPerHour = new List<int>();

        /// <summary>
        /// Only Id 94 gets the degree suffix.
        /// </summary>
        private List<int> lsAngle = new List<int>();


        /// <summary>
        /// 参数值是通过json字典格式返回,需要枚举指定值
        /// </summary>
        private List<ItemKeyValue> LsItemKeyValue = new List<ItemKeyValue>();


        /// <summary>
        /// 初始化支持的列表
        /// </summary>
        private void Init()
        {
            #region LsSpecificParamData
            // Entries are added in ascending Id order. CheckedId walks this collection, so this
            // order decides the order of Ids in ParamId and of names in ParamIdDes, whatever order
            // the user ticks them in.
            LsSpecificParamData.Add(new SpecificParamModel() { Id = 1, Name = "heartBeat", ResourceKey = "Jt808DevInfoHeartBeat" });
            LsSpecificParamData.Add(new SpecificParamModel() { Id = 2, Name = "tcpAnswerTimeout", ResourceKey = "Jt808DevInfoTcpAnswerTimeout" });
            LsSpecificParamData.Add(new SpecificParamModel() { Id = 3, Name = "tcpRepeatCount", ResourceKey = "Jt808DevInfoTcpRepeatCount" });
            LsSpecificParamData.Add(new SpecificParamModel() { Id = 4, Name = "udpAnswerTimeout", ResourceKey = "Jt808DevInfoUdpAnswerTimeout" });
            LsSpecificParamData.Add(new SpecificParamModel() { Id = 5, Name = "udpRepeatCount", ResourceKey = "Jt808DevInfoUdpRepeatCount" });
            LsSpecificParamData.Add(new SpecificParamModel() { Id = 6, Name = "smsAnswerTimeout", ResourceKey = "Jt808DevInfoSmsAnswerTimeout" });
            LsSpecificParamData.Add(new SpecificParamModel() { Id = 7, Name = "smsRepeatCount", ResourceKey = "Jt808DevInfoSmsRepeatCount" });
            // The Ids jump from 7 to 16 here and skip values in several places further on, so
            // entries must be found by Id or Name, never by position in the collection.
            LsSpecificParamData.Add(new SpecificParamModel() { Id = 16, Name = "apn", ResourceKey = "Jt808ServerApn" });
            LsSpecificParamData.Add(new SpecificParamModel() { Id = 17, Name = "apnUser", ResourceKey = "Jt808ServerApnUser" });
            LsSpecificParamData.Add(new SpecificParamModel() { Id = 18, Name = "apnPassword", ResourceKey = "Jt808ServerApnPassword" });
            LsSpecificParamData.Add(new SpecificParamModel() { Id = 19, Name = "serverAddress", ResourceKey = "Jt808ServerApnServerAddress" });
            LsSpecificParamData.Add(new SpecificParamModel() { Id = 20, Name = "backupApn", ResourceKey = "Jt808ServerBackupApn" });
            LsSpecificParamData.Add(new SpecificParamModel() { Id = 21, Name = "backupApnUser", ResourceKey = "Jt808ServerBackupApnUser" });
            LsSpecificParamData.Add(new SpecificParamModel() { Id = 22, Name = "backupApnPassword", ResourceKey = "Jt808ServerBackupApnPassword" });
            LsSpecificParamData.Add(new SpecificParamModel() { Id = 23, Name = "backupServerAddress", ResourceKey = "Jt808ServerBackupApnServerAddress" });
            LsSpecificParamData.Add(new SpecificParamModel() { Id = 26, Name = "rtcICServerAddress", ResourceKey = "Jt808RtcICServerAddress" });
            LsSpecificParamData.Add(new SpecificParamModel() { Id = 27, Name = "rtcICServerTcpPort", ResourceKey = "Jt808RtcICServerTcpPort" });
            LsSpecificParamData.Add(new SpecificParamModel() { Id = 28, Name = "rtcICServerUdpPort", ResourceKey = "Jt808RtcICServerUdpPort" });
            LsSpecificParamData.Add(new SpecificParamModel() { Id = 29, Name = "rtcICBackupServerAddr", ResourceKey = "Jt808RtcICBackupServerAddr" });
            // Ids 32 and 33 have value tables in Init, so their raw numeric replies are also shown
            // as text.
            LsSpecificParamData.Add(new SpecificParamModel() { Id = 32, Name = "locationReportingStrategy", ResourceKey = "Jt808VehicleLocationReportingStrategy" });
            LsSpecificParamData.Add(new SpecificParamModel() { Id = 33, Name = "locationReportingBasis", ResourceKey = "Jt808VehicleLocationReportingBasis" });
            LsSpecificParamData
                .Add(new SpecificParamModel()
                {
                    Id = 34,
                    Name = "intervalWhenNotLoggedIn",
                    ResourceKey = "Jt808VehicleIntervalWhenNotLoggedIn"
                });
            LsSpecificParamData.Add(new SpecificParamModel()
            {
                Id = 35,
                Name = "slaveApn",
                ResourceKey = "Jt808ServerSlaveApn"
            });
            LsSpecificParamData.Add(new SpecificParamModel()
            {
                Id = 36,
                Name = "slaveApnUser",
                ResourceKey = "Jt808ServerSlaveApnUser"
            });
            LsSpecificParamData.Add(new SpecificParamModel()
            {
                Id = 37,
                Name = "slaveApnPassword",
                ResourceKey = "Jt808ServerSlaveApnPassword"
            });
            LsSpecificParamData.Add(new SpecificParamModel()
            {
                Id = 38,
                Name = "slaveServerAddress",
                ResourceKey = "Jt808VehicleSubserverBackupAddress"
            });
            LsSpecificParamData
                .Add(new SpecificParamModel()
                {
                    Id = 39,
                    Name = "intervalWhenSleep",
                    ResourceKey = "Jt808VehicleIntervalWhenSleep"
                });
            LsSpecificParamData
                .Add(new SpecificParamModel()
                {
                    Id = 40,
                    Name = "intervalWhenEmergence",
                    ResourceKey = "Jt808VehicleIntervalWhenEmergence"
                });
            LsSpecificParamData
                .Add(new SpecificParamModel()
                {
                    Id = 41,
                    Name = "intervalDefault",
                    ResourceKey = "Jt808VehicleIntervalDefault"
                });
            LsSpecificParamData
                .Add(new SpecificParamModel()
                {
                    Id = 44,
                    Name = "distanceDefault",
                    ResourceKey = "Jt808VehicleDistanceDefault"
                });
            LsSpecificParamData
                .Add(new SpecificParamModel()
                {
                    Id = 45,
                    Name = "distanceWhenNotLoggedIn",
                    ResourceKey = "Jt808VehicleDistanceWhenNotLoggedIn"
                });
            LsSpecificParamData
                .Add(new SpecificParamModel()
                {
                    Id = 46,
                    Name = "distanceWhenSleep",
                    ResourceKey = "Jt808VehicleDistanceWhenSleep"
                });
            LsSpecificParamData.Add(new SpecificParamModel()
            {
                Id = 47,
                Name = "distanceWhenEmergence",
                ResourceKey = "Jt808VehicleDistanceWhenEmergence"
            });
            LsSpecificParamData
                .Add(new SpecificParamModel()
                {
                    Id = 48,
                    Name = "inflectionPointAnglur",
                    ResourceKey = "Jt808VehicleInflectionPointAnglur"
                });
            LsSpecificParamData
                .Add(new SpecificParamModel()
                {
                    Id = 49,
                    Name = "fenceRadius",
                    ResourceKey = "Jt808AlarmFenceRadius"
                });
            // Id 50 is decoded by BitToDescription as a packed start and end time window rather
            // than shown as a plain number.
            LsSpecificParamData
                .Add(new SpecificParamModel()
                {
                    Id = 50,
                    Name = "illegalDriving",
                    ResourceKey = "Jt808AlarmIllegalDrivingIntervalHeader"
                });

            LsSpecificParamData
                .Add(new SpecificParamModel() { Id = 64, Name = "platformPhoneNumber", ResourceKey = "Jt808TalkPlatformPhoneNumber" });
            LsSpecificParamData
                .Add(new SpecificParamModel() { Id = 65, Name = "retartPhoneNumber", ResourceKey = "Jt808TalkRestartPhoneNumber" });
            LsSpecificParamData
                .Add(new SpecificParamModel() { Id = 66, Name = "resetPhoneNumber", ResourceKey = "Jt808TalkResetPhoneNumber" });
            LsSpecificParamData
                .Add(new SpecificParamModel()
                {
                    Id = 67,
                    Name = "platformSmsPhoneNumber",
                    ResourceKey = "Jt808TalkPlatformSmsPhoneNumber"
                });
            LsSpecificParamData.Add(new SpecificParamModel()
            {
                Id = 68,
                Name = "receiveDeviceSmsPhoneNumber",
                ResourceKey = "Jt808TalkReceiveDeviceSmsPhoneNumber"
            });
            // Id 69 has a value table with two keys, 0 and 4294967295, so only those two replies
            // get a description.
            LsSpecificParamData.Add(new SpecificParamModel()
            {
                Id = 69,
                Name = "devicePickUpStrategy",
                ResourceKey = "Jt808TalkDevicePickUp"
            });
            LsSpecificParamData
                .Add(new SpecificParamModel()
                {
                    Id = 70,
                    Name = "maxTalkLengthPerTime",
                    ResourceKey = "Jt808TalkMaxTalkLengthPerTime"
                });
            LsSpecificParamData
                .Add(new SpecificParamModel()
                {
                    Id = 71,
                    Name = "maxTalkLengthPerMonth",
                    ResourceKey = "Jt808TalkMaxTalkLengthPerMonth"
                });
            LsSpecificParamData
                .Add(new SpecificParamModel()
                {
                    Id = 72,
                    Name = "monitoringPhoneNumber",
                    ResourceKey = "Jt808TalkMonitoringPhoneNumber"
                });
            LsSpecificParamData.Add(new SpecificParamModel()
            {
                Id = 73,
                Name = "privilegeSmsPhoneNumber",
                ResourceKey = "Jt808TalkPrivilegeSmsPhoneNumber"
            });
            // Ids 80 to 84 are 32-bit masks; BitToDescription expands each bit into an alarm name
            // through GetAlarmByByte.
            LsSpecificParamData
                .Add(new SpecificParamModel()
                {
                    Id = 80,
                    Name = "alarmMask",
                    ResourceKey = "Jt808AlarmMask"
                });
            LsSpecificParamData
                .Add(new SpecificParamModel()
                {
                    Id = 81,
                    Name = "alarmSmsMask",
                    ResourceKey = "Jt808AlarmSmsMask"
                });
            LsSpecificParamData
                .Add(new SpecificParamModel()
                {
                    Id = 82,
                    Name = "alarmSnapshotMask",
                    ResourceKey = "Jt808AlarmSnapshotMask"
                });
            LsSpecificParamData.Add(new SpecificParamModel()
            {
                Id = 83,
                Name = "alarmSnapshotStorageMask",
                ResourceKey = "Jt808AlarmSnapshotStorageMask"
            });
            LsSpecificParamData
                .Add(new SpecificParamModel()
                {
                    Id = 84,
                    Name = "keyMask",
                    ResourceKey = "Jt808KeyMask"
                });

            LsSpecificParamData.Add(new SpecificParamModel()
            {
                Id = 85,
                Name = "maxSpeed",
                ResourceKey = "Jt808VehicleMaxSpeed"
            });
            LsSpecificParamData
                .Add(new SpecificParamModel()
                {
                    Id = 86,
                    Name = "overSpeedDuration",
                    ResourceKey = "Jt808VehicleOverSpeedDuration"
                });
            LsSpecificParamData
                .Add(new SpecificParamModel()
                {
                    Id = 87,
                    Name = "maxContinousDrivingTime",
                    ResourceKey = "Jt808VehicleMaxContinousDrivingTime"
                });
            LsSpecificParamData
                .Add(new SpecificParamModel()
                {
                    Id = 88,
                    Name = "maxDrivingTime",
                    ResourceKey = "Jt808VehicleMaxDrivingTime"
                });
            LsSpecificParamData
                .Add(new SpecificParamModel()
                {
                    Id = 89,
                    Name = "minRestTime",
                    ResourceKey = "Jt808VehicleMinRestTime"
                });
            LsSpecificParamData
                .Add(new SpecificParamModel()
                {
                    Id = 90,
                    Name = "maxParkingTime",
                    ResourceKey = "Jt808VehicleMaxParkingTime"
                });
            LsSpecificParamData.Add(new SpecificParamModel()
            {
                Id = 91,
                Name = "overSpeedWarnningDeviations",
                ResourceKey = "Jt808VehicleOverSpeedWarningDeviation"
            });
            LsSpecificParamData.Add(new SpecificParamModel()
            {
                Id = 92,
                Name = "fatigueDrivingWarnningDeviations",
                ResourceKey = "Jt808VehicleFatigueDrivingWarningDeviation"
            });

            // Id 93 is decoded by BitToDescription as two packed bytes. Id 94, added next, gets
            // only a degree suffix.
            LsSpecificParamData
                .Add(new SpecificParamModel()
                {
                    Id = 93,
                    Name = "collisionAlarmParamSet",
                    ResourceKey = "Jt808VehicleCollisionSetting"
                });
            LsSpecificParamData
                .Add(new SpecificParamModel()
                {
                    Id = 94,
                    Name = "rollAlarmParamSet",
                    ResourceKey = "Jt808VehicleRolloverSetting"
                });
            // Ids 100 and 101 are packed photo-control words with the same bit layout, unpacked by
            // BitToDescription.
            LsSpecificParamData.Add(new SpecificParamModel()
            {
                Id = 100,
                Name = "controlForTakePhotoOnTime",
                ResourceKey = "Jt808VehicleFixIntervalTakePhotoSetting"
            });
            LsSpecificParamData
                .Add(new SpecificParamModel()
                {
                    Id = 101,
                    Name = "controlForTakePhotoOnDistance",
                    ResourceKey = "Jt808VehicleFixDistanceTakePhotoSetting"
                });
            LsSpecificParamData
                .Add(new SpecificParamModel()
                {
                    Id = 112,
                    Name = "imageOrVideoQuality",
                    ResourceKey = "Jt808TalkImageOrVideoQuality"
                });
            LsSpecificParamData
                .Add(new SpecificParamModel()
                {
                    Id = 113,
                    Name = "brightness",
                    ResourceKey = "Jt808TalkBrightness"
                });
            LsSpecificParamData
                .Add(new SpecificParamModel()
                {
                    Id = 114,
                    Name = "contrast",
                    ResourceKey = "Jt808TalkContrast"
                });
            LsSpecificParamData
                .Add(new SpecificParamModel()
                {
                    Id = 115,
                    Name = "saturation",
                    ResourceKey = "Jt808TalkSaturation"
                });
            LsSpecificParamData
                .Add(new SpecificParamModel()
                {
                    Id = 116,
                    Name = "chroma",
                    ResourceKey = "Jt808TalkChroma"
                });

            LsSpecificParamData
                .Add(new SpecificParamModel() { Id = 128, Name = "odometerReadings", ResourceKey = "Jt808VehicleOdometerReadings" });
            LsSpecificParamData
                .Add(new SpecificParamModel()
                {
                    Id = 129,
                    Name = "provinceId",
                    ResourceKey = "Jt808DevInfoProvinceId"
                });
            LsSpecificParamData
                .Add(new SpecificParamModel() { Id = 130, Name = "cityId", ResourceKey = "Jt808DevInfoCityId" });
            LsSpecificParamData
                .Add(new SpecificParamModel()
                {
                    Id = 131,
                    Name = "plateNumber",
                    ResourceKey = "Jt808DevInfoPlateNumber"
                });
            LsSpecificParamData
                .Add(new SpecificParamModel()
                {
                    Id = 132,
                    Name = "plateColor",
                    ResourceKey = "Jt808DevInfoPlateColor"
                });

            // Id 144 is a small bit-flag set of positioning systems, decoded by BitToDescription.
            LsSpecificParamData
                .Add(new SpecificParamModel()
                {
                    Id = 144,
                    Name = "gnssLocationMode",
                    ResourceKey = "Jt808DevInfoGnssLocateMode"
                });
            // Id 145 has a value table that maps index replies to baud rates.
            LsSpecificParamData
                .Add(new SpecificParamModel()
                {
                    Id = 145,
                    Name = "gnssBaudRate",
                    ResourceKey = "Jt808GnssBaudRate"
                });
            LsSpecificParamData.Add(new SpecificParamModel()
            {
                Id = 146,
                Name = "gnssOutputFrequency",
                ResourceKey = "Jt808DevInfoGnssDataOutputFrequency"
            });
            LsSpecificParamData
                .Add(new SpecificParamModel()
                {
                    Id = 147,
                    Name = "gnssCollectionFrequency",
                    ResourceKey = "Jt808DevInfoGnssDataCollectFrequency"
                });
            LsSpecificParamData.Add(new SpecificParamModel()
            {
                Id = 148,
                Name = "gnssLocationDataUploadWay",
                ResourceKey = "Jt808DevInfoGnssDataUploadMode"
            });


            LsSpecificParamData.Add(new SpecificParamModel()
            {
                Id = 256,
                Name = "canChn1CollectionTimeSpan",
                ResourceKey = "Jt808DevInfoCanChn1CollectInterval"
            });
            LsSpecificParamData.Add(new SpecificParamModel()
            {
                Id = 257,
                Name = "canChn1UploadTimeSpan",
                ResourceKey = "Jt808DevInfoCanChn1UploadInterval"
            });
            LsSpecificParamData
                .Add(new SpecificParamModel()
                {
                    Id = 258,
                    Name = "canChn2CollectionTimeSpan",
                    ResourceKey = "Jt808DevInfoCanChn2CollectInterval"
                });
            LsSpecificParamData.Add(new SpecificParamModel()
            {
                Id = 259,
                Name = "canChn2UploadTimeSpan",
                ResourceKey = "Jt808DevInfoCanChn2UploadInterval"
            });
            // Id 272 is a 64-bit packed CAN setting, the only parameter parsed with
            // Convert.ToInt64 in BitToDescription.
            LsSpecificParamData
                .Add(new SpecificParamModel()
                {
                    Id = 272,
                    Name = "canSingleCollectionSet",
                    ResourceKey = "Jt808DevInfoCanIdSetting"
                });
            #endregion

            #region 字典赋值

            // Resolves each localized name once here and subscribes CheckedId to every item's
            // OnChecked, so any tick or untick rebuilds ParamId and ParamIdDes. Items added to
            // LsSpecificParamData after Init would be neither named nor subscribed.
            foreach (SpecificParamModel item in this.LsSpecificParamData)
            {
                // NameDes is what CheckedId joins into ParamIdDes. The result rows look the name
                // up again from ResourceKey instead.
                item.NameDes = ResourceHelper.FindKey(item.ResourceKey);
                item.OnChecked += CheckedId;
            }

            #region 特殊字典


            //秒
            lsSec.Add(1);
            lsSec.Add(2);
            lsSec.Add(4);
            lsSec.Add(6);
            //时间间隔单位
            lsSec.Add(39);
            lsSec.Add(40);
            lsSec.Add(41);
            //通话时长
            lsSec.Add(70);
            lsSec.Add(71);

            // These Ids cover the speed, driving, rest and parking durations and the fatigue
            // deviation. 257 and 259 are the CAN upload intervals.
            lsSec.Add(86);
            lsSec.Add(87);
            lsSec.Add(88);
            lsSec.Add(89);
            lsSec.Add(90);
            lsSec.Add(92);
            lsSec.Add(257);
            lsSec.Add(259);

            //米 
            lsMeter.Add(44);
            lsMeter.Add(45);
            lsMeter.Add(46);
            lsMeter.Add(47);
            lsMeter.Add(49);

            //角度
            lsAngle.Add(94);

            //毫秒
            lsMs.Add(256);
            // The CAN collection intervals are in milliseconds, while their upload counterparts
            // 257 and 259 are in the seconds list.
            lsMs.Add(258);

            //最高速度：单位“Km/h”
            lsKmPerHour.Add(85);
            //单位 100米
            lsHundredMeter.Add(128);



            //初始化Id编码关系
            var item32 = new ItemKeyValue();
            // Each ItemKeyValue maps a raw reply string to display text. QueryData compares the
            // key with the unsuffixed reply text, so keys must match the server's exact text form,
            // for example "0" and not "00".
            item32.Id = 32;
            item32.KeyValues.Add("0", ResourceHelper.FindKey("Jt808LocationReportStrategyFixTime"));
            item32.KeyValues.Add("1", ResourceHelper.FindKey("Jt808LocationReportStrategyFixDistance"));
            item32.KeyValues.Add("2", ResourceHelper.FindKey("Jt808LocationReportStrategyFixTimeAndDistance"));
            LsItemKeyValue.Add(item32);



            // Two-key table; a reply outside 0 and 1 gets no description.
            var item33 = new ItemKeyValue();
            item33.Id = 33;
            item33.KeyValues.Add("0", ResourceHelper.FindKey("Jt808LocationReportBasisAccStatus"));
            item33.KeyValues.Add("1", ResourceHelper.FindKey("Jt808LocationReportBasisLoginAccStatus"));
            LsItemKeyValue.Add(item33);



            var item69 = new ItemKeyValue();
            item69.Id = 69;
            item69.KeyValues.Add("0", ResourceHelper.FindKey("Jt808DevicePickUpStrategyAuto"));
            // 4294967295 is uint.MaxValue, that is, all 32 bits set. It is matched as text, so
            // only that exact decimal string hits this entry.
            item69.KeyValues.Add("4294967295", ResourceHelper.FindKey("Jt808DevicePickUpStrategyAccOn"));
            LsItemKeyValue.Add(item69);



            var item70 = new ItemKeyValue();
            item70.Id = 70;
            // Literal text rather than resource lookups, so unlike the tables above these
            // descriptions do not go through ResourceHelper.
            item70.KeyValues.Add("0", "不允许通话");
            item70.KeyValues.Add("4294967295", "不限制");
            LsItemKeyValue.Add(item70);


            // Same two keys as Id 70, for the monthly limit.
            var item71 = new ItemKeyValue();
            item71.Id = 71;
            item71.KeyValues.Add("0", "不允许通话");
            item71.KeyValues.Add("4294967295", "不限制");
            LsItemKeyValue.Add(item71);



            var item145 = new ItemKeyValue();
            item145.Id = 145;
            // Keys are indices into the baud rate list, so a reply of "2" shows the value "2" with
            // the description "19200". Id 145 is in no unit list, so the value itself stays bare.
            item145.KeyValues.Add("0", "4800");
            item145.KeyValues.Add("1", "9600");
            item145.KeyValues.Add("2", "19200");
            item145.KeyValues.Add("3", "38400");
            item145.KeyValues.Add("4", "57600");
            item145.KeyValues.Add("5", "115200");
            LsItemKeyValue.Add(item145);


            var item146 = new ItemKeyValue();
            item146.Id = 146;
            // A reply of "1" gets the description "1000ms". Id 146 is in no unit list, so the
            // value column shows just the index.
            item146.KeyValues.Add("0", "500ms");
            item146.KeyValues.Add("1", "1000ms");
            item146.KeyValues.Add("2", "2000ms");
            item146.KeyValues.Add("3", "3000ms");
            item146.KeyValues.Add("4", "4000ms");
            LsItemKeyValue.Add(item146);


            var item148 = new ItemKeyValue();
            item148.Id = 148;
            // The keys 0, 1, 2, 11, 12 and 13 are not contiguous, so a reply such as "3" matches
            // no entry and gets no table description.
            item148.KeyValues.Add("0", "本地存储不上传");
            item148.KeyValues.Add("1", "按时间间隔上传");
            item148.KeyValues.Add("2", "按距离间隔上传");
            item148.KeyValues.Add("11", "按累计时间上传");
            item148.KeyValues.Add("12", "按累计距离上传");
            item148.KeyValues.Add("13", "按累计条数上传");
            LsItemKeyValue.Add(item148);

            var item149 = new ItemKeyValue();
            item149.Id = 149;
            item149.KeyValues.Add("1", "秒");
            item149.KeyValues.Add("2", "米");
            item149.KeyValues.Add("11", "秒");
            item149.KeyValues.Add("12", "米");
            item149.KeyValues.Add("13", "条");
            LsItemKeyValue.Add(item149);

            // For Ids 256 to 259 only the zero value has a description. Any other value shows just
            // the number and its unit suffix.
            var item256 = new ItemKeyValue();
            item256.Id = 256;
            item256.KeyValues.Add("0", "不采集");
            LsItemKeyValue.Add(item256);

            var item257 = new ItemKeyValue();
            item257.Id = 257;
            item257.KeyValues.Add("0", "不上传");
            LsItemKeyValue.Add(item257);

            var item258 = new ItemKeyValue();
            item258.Id = 258;
            item258.KeyValues.Add("0", "不采集");
            LsItemKeyValue.Add(item258);


            var item259 = new ItemKeyValue();
            item259.Id = 259;
            item259.KeyValues.Add("0", "不上传");
            LsItemKeyValue.Add(item259);
            #endregion

            #endregion
        }

        /// <summary>
        /// 将指定的值按掩码处理得到文本描述
        /// </summary>
        /// <returns></returns>
        private string BitToDescription(int key, string val)
        {
            // Returns an empty string for any key without a branch here, and for key 50 when
            // conversion fails. QueryData keeps its table description in that case, so an empty
            // result means no override. Quotes are stripped again, so values still wrapped in
            // quotes are accepted.
            string resultValue = string.Empty;
            val = val.Replace("\"", "").Trim();
            //在时间段内
            if (key == 50)
            {
                // Only this branch catches conversion errors; the other branches let Convert
                // exceptions pass to the caller.
                try
                {
                    resultValue = val;
                    // BitConverter.GetBytes returns the bytes in machine order, which on
                    // little-endian hardware puts the lowest byte first. Reading up from the low
                    // byte gives start hour, start minute, end hour and end minute. For example,
                    // 393238 (0x00060016) gives h=22, m=0, eh=6 and em=0.
                    byte[] words = BitConverter.GetBytes(Convert.ToInt32(val));
                    int h = words[0];
                    int m = words[1];
                    int eh = words[2];
                    int em = words[3];
                    string dayDes = string.Empty;
                    // An end earlier than the start means the window crosses midnight, so the
                    // next-day marker goes in before the end time. With 22:00 to 06:00, eh < h
                    // holds. An equal start and end get no marker.
                    if (eh < h || (eh == h && em < m))
                    {
                        dayDes = "第二天";
                    }
                    string zhi = "到";
                    resultValue = string.Format("{0}-{1}:{2}{3}{4}{5}-{6}:{7}", h.ToString().PadLeft(2, '0'), (m / 60).ToString().PadLeft(2, '0'), (m % 60).ToString().PadLeft(2, '0'), zhi, dayDes, eh.ToString().PadLeft(2, '0'), (em / 60).ToString().PadLeft(2, '0'), (em % 60).ToString().PadLeft(2, '0'));
                }
                catch
                {
                    resultValue = string.Empty;
                }
            }
            //碰撞报警
            if (key == 93)
            {
                // This starts a new if chain, independent of the key 50 test. Key 50 fails every
                // test below, so its result survives. The low byte is the collision time and the
                // next byte the acceleration: 1290 (0x050A) gives time 10 and acceleration 5.
                short stateBits = Convert.ToInt16(val);
                string collisionParam = "碰撞时间(ms):";
                int collisionTime = stateBits & 0xFF;
                int collisionSpeed = (stateBits >> 8) & 0xFF;
                collisionParam += collisionTime;
                collisionParam += "碰撞加速度(0.1g):";
                collisionParam += collisionSpeed;
                resultValue = collisionParam;
            }
            else if (key == 80)
            {
                //报警屏蔽字 
                uint stateBits = Convert.ToUInt32(val);
                // Collects the names of clear bits with no heading. For example, 4294967294, where
                // only bit 0 is clear, yields the bit-0 alarm name followed by a comma.
                for (int i = 0; i < 32; i++)
                {
                    if (((stateBits >> i) & 1) == 0)
                    {
                        resultValue += GetAlarmByByte(i) + ",";
                    }
                }
            }
            else if (key == 81)
            {
                //报警发送文本(SMS)开关
                uint stateBits = Convert.ToUInt32(val);
                string temp = string.Empty;
                for (int i = 0; i < 32; i++)
                {
                    if (((stateBits >> i) & 1) == 0)
                    {
                        temp += GetAlarmByByte(i) + ",";
                    }
                }
                // When every bit is set, temp stays empty and no text is produced. QueryData then
                // falls back to its table lookup, and there is no table for 81.
                if (!string.IsNullOrEmpty(temp))
                {
                    resultValue = string.Format("{0}({1})", "报警发送文本SMS:", temp);
                }
            }
            else if (key == 82)
            {
                //报警时拍摄
                uint stateBits = Convert.ToUInt32(val);
                string temp = string.Empty;
                for (int i = 0; i < 32; i++)
                {
                    if (((stateBits >> i) & 1) == 0)
                    {
                        temp += GetAlarmByByte(i) + ",";
                    }
                }
                // As with 81, the heading and brackets are added only when at least one bit is
                // clear.
                if (!string.IsNullOrEmpty(temp))
                {
                    resultValue = string.Format("{0}({1})", "报警时拍摄:", temp);
                }
            }
            else if (key == 83)
            {

                //报警时拍摄存储    
                uint stateBits = Convert.ToUInt32(val);
                string temp = string.Empty;
                string temp1 = string.Empty;
                string tName = string.Empty;
                // Unlike 80 to 82, this splits the bits two ways: set bits go to the storage list
                // and clear bits to the upload list. Empty names are skipped, so bit 31, which has
                // no name, is left out of both.
                for (int i = 0; i < 32; i++)
                {
                    tName = GetAlarmByByte(i);
                    if (((stateBits >> i) & 1) == 1)
                    {
                        if (!string.IsNullOrEmpty(tName))
                        {
                            temp += tName + ",";

                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(tName))
                        {
                            temp1 += tName + ",";

                        }
                    }
                }
                // Length > 2 holds once one name and its comma have been added. Either part is
                // omitted when its list is empty, so the upload part can appear alone with its
                // leading space.
                if (temp.Length > 2)
                {
                    resultValue = string.Format("{0} [ {1} ]", "报警时拍摄存储:", temp);
                }
                if (temp1.Length > 2)
                {
                    resultValue += string.Format("{0} [ {1} ]", " 报警时拍摄上传:", temp1);
                }

            }
            else if (key == 84)
            {
                //关键标志
                uint stateBits = Convert.ToUInt32(val);
                string t1 = string.Empty;
                string t2 = string.Empty;
                string tName = string.Empty;
                // Same two-way split as key 83: set bits are listed as key alarms and clear bits
                // as non-key alarms, skipping empty names.
                for (int i = 0; i < 32; i++)
                {
                    tName = GetAlarmByByte(i);
                    if (((stateBits >> i) & 1) == 1)
                    {
                        if (!string.IsNullOrEmpty(tName))
                        {
                            t1 += tName + ",";

                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(tName))
                        {
                            t2 += tName + ",";

                        }
                    }
                }
                if (t1.Length > 2)
                {
                    resultValue = string.Format("{0}[{1}]", "关键报警:", t1);
                }
                if (t2.Length > 2)
                {
                    resultValue += string.Format("{0}[{1}]", "非关键报警:", t2);
                }
            }
            else if (key == 100)
            {
                string tt1 = "允许";
                string tt2 = "不允许";
                string tz1 = "拍摄通道{0}定时拍照:{1},";
                uint stateBits = Convert.ToUInt32(val);
                string zVal = string.Empty;
                // Bits 0-4 say whether channels 1-5 may take timed photos (1 = allowed); bits 8-12
                // choose storage (0) or upload (1) per channel; bit 16 picks seconds (0) or
                // minutes (1); bits 17-31 hold the interval. E.g. 1310721 (10 << 17 | 1) reads
                // channel 1 allowed, channels 2-5 not, all stored, unit seconds, interval 10.
                zVal = (stateBits & 1) == 1 ? tt1 : tt2;
                resultValue += string.Format(tz1, 1, zVal);
                zVal = ((stateBits >> 1) & 1) == 1 ? tt1 : tt2;
                resultValue += string.Format(tz1, 2, zVal);
                zVal = ((stateBits >> 2) & 1) == 1 ? tt1 : tt2;
                resultValue += string.Format(tz1, 3, zVal);
                zVal = ((stateBits >> 3) & 1) == 1 ? tt1 : tt2;
                resultValue += string.Format(tz1, 4, zVal);
                zVal = ((stateBits >> 4) & 1) == 1 ? tt1 : tt2;
                resultValue += string.Format(tz1, 5, zVal);

                // Note the inverted test here: a 0 bit selects the first text, unlike the
                // permission bits above, where 1 selects it.
                tt1 = "存储";
                tt2 = "上传";
                tz1 = " 拍摄通道{0}定时拍照存储:{1},";
                zVal = ((stateBits >> 8) & 1) == 0 ? tt1 : tt2;
                resultValue += string.Format(tz1, 1, zVal);
                zVal = ((stateBits >> 9) & 1) == 0 ? tt1 : tt2;
                resultValue += string.Format(tz1, 2, zVal);
                zVal = ((stateBits >> 10) & 1) == 0 ? tt1 : tt2;
                resultValue += string.Format(tz1, 3, zVal);
                zVal = ((stateBits >> 11) & 1) == 0 ? tt1 : tt2;
                resultValue += string.Format(tz1, 4, zVal);
                zVal = ((stateBits >> 12) & 1) == 0 ? tt1 : tt2;
                resultValue += string.Format(tz1, 5, zVal);

                tt1 = "秒";
                tt2 = "分";
                tz1 = "定时时间单位:{0}";
                zVal = ((stateBits >> 16) & 1) == 0 ? tt1 : tt2;
                resultValue += string.Format(tz1, zVal);

                tz1 = "定时时间间隔:{0}";
                // 0x7FFF keeps 15 bits, exactly the bits left above bit 16 in a 32-bit word, so
                // the interval ranges from 0 to 32767.
                uint f16 = (stateBits >> 17) & 0x7FFF;
                resultValue += string.Format(tz1, f16);
            }
            else if (key == 101)
            {

                string ccc1 = "允许";
                string ccc2 = "不允许";
                string ccc3 = "拍摄通道{0}定距拍照:{1},";
                uint stateBits = Convert.ToUInt32(val);
                string zVal = string.Empty;
                // Same layout as key 100, but the unit bit chooses metres (0) or kilometres (1),
                // and the interval is a distance.
                zVal = (stateBits & 1) == 1 ? ccc1 : ccc2;
                resultValue += string.Format(ccc3, 1, zVal);
                zVal = ((stateBits >> 1) & 1) == 1 ? ccc1 : ccc2;
                resultValue += string.Format(ccc3, 2, zVal);
                zVal = ((stateBits >> 2) & 1) == 1 ? ccc1 : ccc2;
                resultValue += string.Format(ccc3, 3, zVal);
                zVal = ((stateBits >> 3) & 1) == 1 ? ccc1 : ccc2;
                resultValue += string.Format(ccc3, 4, zVal);
                zVal = ((stateBits >> 4) & 1) == 1 ? ccc1 : ccc2;
                resultValue += string.Format(ccc3, 5, zVal);

                ccc1 = "存储";
                ccc2 = "上传";
                ccc3 = " 拍摄通道{0}定距拍照存储:{1},";
                zVal = ((stateBits >> 8) & 1) == 0 ? ccc1 : ccc2;
                resultValue += string.Format(ccc3, 1, zVal);
                zVal = ((stateBits >> 9) & 1) == 0 ? ccc1 : ccc2;
                resultValue += string.Format(ccc3, 2, zVal);
                zVal = ((stateBits >> 10) & 1) == 0 ? ccc1 : ccc2;
                resultValue += string.Format(ccc3, 3, zVal);
                zVal = ((stateBits >> 11) & 1) == 0 ? ccc1 : ccc2;
                resultValue += string.Format(ccc3, 4, zVal);
                zVal = ((stateBits >> 12) & 1) == 0 ? ccc1 : ccc2;
                resultValue += string.Format(ccc3, 5, zVal);

                ccc1 = "米";
                ccc2 = "千米";
                ccc3 = "定距距离单位:{0},";
                zVal = ((stateBits >> 16) & 1) == 0 ? ccc1 : ccc2;
                resultValue += string.Format(ccc3, zVal);

                ccc3 = "定距距离间隔:{0}";
                uint f16 = (stateBits >> 17) & 0x7FFF;
                resultValue += string.Format(ccc3, f16);
            }
            else if (key == 144)
            {
                // Convert.ToByte accepts 0-255. Bits 0-3 enable GPS, BeiDou, GLONASS and Galileo
                // in that order, so "3" reads GPS and BeiDou enabled and the other two disabled.
                // Bits 4-7 are not read.
                byte gpsModes = Convert.ToByte(val);
                string y1 = "启用";
                string y2 = "禁用";

                string d1 = "{0}GPS定位,";
                string d2 = "{0}北斗定位,";
                string d3 = "{0}GLONASS定位,";
                string d4 = "{0}Galileo定位,";
                string zd = string.Empty;
                zd = ((gpsModes & 1) == 1) ? y1 : y2;
                resultValue += string.Format(d1, zd);
                zd = (((gpsModes >> 1) & 1) == 1) ? y1 : y2;
                resultValue += string.Format(d2, zd);
                zd = (((gpsModes >> 2) & 1) == 1) ? y1 : y2;
                resultValue += string.Format(d3, zd);
                zd = (((gpsModes >> 3) & 1) == 1) ? y1 : y2;
                resultValue += string.Format(d4, zd);

            }
            else if (key == 272)
            {
                //CAN总线通道1：CAN采集设置
                long stateBits = Convert.ToInt64(val);
                // The upper 32 bits hold the collection interval, with 0 meaning not collected.
                // Bit 31 picks CAN2 (1) or CAN1 (0), bit 30 extended (1) or standard (0) frames,
                // and bit 29 interval value (1) or raw data (0). The low 29 bits are the bus ID.
                // E.g. 4296041038115 = 1000 << 32 | 1 << 30 | 291 reads interval 1000, CAN1,
                // extended, raw data, ID 291.
                long t1 = stateBits >> 32;
                if (t1 == 0)
                {
                    resultValue = "采集间隔: 不采集,";
                }
                else
                {
                    resultValue = string.Format("采集间隔:{0},", t1);
                }
                string y1 = "CAN通道:CAN2";
                string y2 = "CAN通道:CAN1";
                // The channel text has no trailing comma, so it runs straight into the frame-type
                // text that follows.
                string zz = ((stateBits >> 31) & 1) == 1 ? y1 : y2;
                resultValue += zz;

                y1 = "帧类型:扩展帧,";
                y2 = "帧类型:标准帧,";
                zz = ((stateBits >> 30) & 1) == 1 ? y1 : y2;
                resultValue += zz;

                y2 = "原始数据,";
                y1 = "采集区间值";
                // 0x1FFFFFFF masks the 29 ID bits below the three flag bits.
                string cs = "CAN总线ID:" + (stateBits & 0x1FFFFFFF);
                zz = (((stateBits >> 29) & 1) == 0) ? y2 : y1;
                resultValue = resultValue + zz + cs;
            }
            // Branches 80 to 84, 100, 101, 144 and 272 append to resultValue, which starts empty,
            // so each produces only its own text.
            return resultValue;
        }

        /// <summary>
        /// 将0开始第几位转换为报警名称
        /// </summary>
        /// <returns></returns>
        private string GetAlarmByByte(int byteIndex)
        {
            // Maps a bit position 0-30 to its alarm name. Position 31, or any other value, returns
            // an empty string, which the key 83 and 84 branches skip.
            string cc = string.Empty;
            switch (byteIndex)
            {
                case 0:
                    cc = "紧急报警";
                    break;
                case 1:
                    cc = "超速报警";
                    break;
                case 2:
                    cc = "疲劳驾驶报警";
                    break;
                case 3:
                    cc = "危险驾驶报警";
                    break;
                case 4:
                    cc = "GNSS模块发生故障报警";
                    break;
                case 5:
                    cc = "GNSS天线未接或被剪断报警";
                    break;
                case 6:
                    cc = "GNSS天线短路报警";
                    break;
                case 7:
                    cc = "终端主电源欠压报警";
                    break;
                case 8:
                    cc = "终端主电源掉电报警";
                    break;
                case 9:
                    cc = "终端LCD或显示器故障报警";
                    break;
                case 10:
                    cc = "TTS模块故障报警";
                    break;
                case 11:
                    cc = "摄像头故障报警";
                    break;
                case 12:
                    cc = "道路运输证IC卡模块故障报警";
                    break;
                case 13:
                    cc = "超速预警";
                    break;
                case 14:
                    cc = "疲劳驾驶预警";
                    break;
                case 15:
                    cc = "违规行驶报警";
                    break;
                case 16:
                    cc = "胎压预警";
                    break;
                case 17:
                    cc = "右转盲区异常报警";
                    break;
                case 18:
                    cc = "当天累计驾驶超时报警";
                    break;
                case 19:
                    cc = "超时停车报警";
                    break;
                case 20:
                    cc = "进出区域报警";
                    break;
                case 21:
                    cc = "进出线路报警";
                    break;
                case 22:
                    cc = "路段行驶时间不足/过长报警";
                    break;
                case 23:
                    cc = "线路偏移报警";
                    break;
                case 24:
                    cc = "车辆VSS故障";
                    break;
                case 25:
                    cc = "车辆油量异常报警";
                    break;
                case 26:
                    cc = "车辆被盗报警";
                    break;
                case 27:
                    cc = "车辆非法点火报警";
                    break;
                case 28:
                    cc = "车辆非法移位报警";
                    break;
                case 29:
                    cc = "碰撞侧翻报警";
                    break;
                case 30:
                    cc = "侧翻预警";
                    break;
            }
            return cc;
        }


        /// <summary>
        /// 初始化命令
        /// </summary>
        private void InitCommand()
        {
            // DelegateCommand is created without a canExecute delegate, so the command is always
            // enabled.
            this.QueryCommand = new DelegateCommand(QueryData);
        }


        /// <summary>
        /// 设备Id被选中事件
        /// 根据选择显示再排序对应的数据
        /// </summary>
        private void CheckedId()
        {
            // Rebuilds both strings from scratch on each tick change, walking the catalogue in its
            // stored order, so ticking Id 6 and then Id 1 still yields ParamId "1,6". The two
            // lists are filled together, so names and Ids stay position-aligned.
            List<string> lsDes = new List<string>();
            List<int> lsId = new List<int>();

            foreach (var item in LsSpecificParamData)
            {
                if (item.IsChecked)
                {
                    lsDes.Add(item.NameDes);
                    lsId.Add(item.Id);
                }
            }

            if (lsDes.Count > 0)
            {
                this.ParamIdDes = string.Join(",", lsDes.ToArray());
                this.ParamId = string.Join(",", lsId.ToArray());
            }
            else
            {
                // Setting empty strings, rather than leaving the old values, is what makes
                // QueryData refuse a query once everything is unticked.
                this.ParamIdDes = string.Empty;
                this.ParamId = string.Empty;
            }
        }


        /// <summary>
        /// 查询数据
        /// </summary>
        private void QueryData()
        {
            // The guard runs before the result list is cleared, so a refused query leaves the
            // earlier results on screen.
            if (string.IsNullOrEmpty(this.ParamId))
            {
                ShowTip(ResourceHelper.FindKey("请选择查询的参数"));
                return;
            }

            //先清空原有内容
            this.LsSpecificParamResult.Clear();
            // Results are cleared before the request is sent, so a failed or empty reply leaves
            // the list empty. ParamId goes out as the comma-joined Id list built by CheckedId.
            var jsonModel = new NewClientWpf.Model.JsonModel.QuerySpecificParamModel()
            {
                Cmd = "getSpecifiedParam",
                DevIdno = this.DevId,
                ParamId = this.ParamId
            };
            // The first callback receives the raw reply text. The second runs on failure and shows
            // the same tip as a non-zero status. The trailing 30000 is passed through to the
            // service unchanged.
            _jt808NetService.WebSocketRequest(jsonModel, (string jsonData) =>
            {
                var result = JsonHelper.DeserializeJsonToObject<QuerySpecificParamData>(jsonData);
                // Status 0 is success. Any other status, or a reply that deserializes to null,
                // shows the search-failed tip. A success with no 808 data shows nothing and no
                // tip.
                if (result != null && result.Status == 0)
                {
                    //{\"809Param\":null,\"808Param\":{\"heartBeat\":\"30\",\"smsRepeatCount\":\"4\",\"intervalWhenEmergence\":\"60\"}}",
                    if (result.data != null && result.data._808Param != null)
                    {
                        Dictionary<string, string> lsParams = new Dictionary<string, string>();
                        // The 808Param object is turned into text and parsed by hand: braces are
                        // dropped, the text is split on commas, and each piece is split on the
                        // quote-colon sequence. With {"heartBeat":"30","smsRepeatCount":"4"}, the
                        // pieces give heartBeat=30 and smsRepeatCount=4.
                        var str = result.data._808Param.ToString().Replace("{", "").Replace("}", "");
                        var data = str.Split(',');
                        foreach (var item in data)
                        {
                            var temp = "\":";
                            // Pieces without the quote-colon sequence are skipped, so only
                            // quoted-key pairs are read.
                            if (item.Contains(temp))
                            {
                                // Quotes are removed from both sides and surrounding spaces
                                // trimmed. A pair such as "x":null yields the text null as its
                                // value.
                                var name = item.Split(new string[] { temp }, StringSplitOptions.None)[0].Replace("\"", "").Trim();
                                var val = item.Split(new string[] { temp }, StringSplitOptions.None)[1].Trim().Replace("\"", String.Empty);
                                // A repeated key keeps its first value.
                                if (!lsParams.ContainsKey(name))
                                {
                                    lsParams.Add(name, val);
                                }
                            }

                        }

                        // Rows are added in the order the pairs were collected from the reply, not
                        // in catalogue or selection order.
                        if (lsParams.Count > 0)
                        {
                            foreach (KeyValuePair<string, string> item in lsParams)
                            {
                                // Reply keys are matched to catalogue entries by Name with an
                                // exact, case-sensitive comparison. Keys with no entry are dropped
                                // without a tip.
                                var mode = LsSpecificParamData.FirstOrDefault(x => x.Name == item.Key);
                                if (mode != null)
                                {
                                    // Dispatcher.Invoke runs the block synchronously on the UI
                                    // thread, where the ObservableCollection the view binds to
                                    // must be changed. One Invoke happens per matched parameter.
                                    Application.Current.Dispatcher.Invoke(() =>
                                    {
                                        var value = item.Value;
                                        // Unit suffixes go only on ParamValue. For heartBeat = 30,
                                        // the value becomes 30 followed by the seconds suffix.
                                        if (lsSec.Contains(mode.Id))
                                        {
                                            value += "秒";
                                        }

                                        if (lsMs.Contains(mode.Id))
                                        {
                                            value += "毫秒";
                                        }

                                        if (lsMeter.Contains(mode.Id))
                                        {
                                            value += "米";
                                        }


                                        if (lsAngle.Contains(mode.Id))
                                        {
                                            value += "度";
                                        }


                                        if (lsKmPerHour.Contains(mode.Id))
                                        {
                                            value += "Km/h";
                                        }


                                        // The table lookup and BitToDescription both use
                                        // item.Value, the unsuffixed text, so table keys such as
                                        // "0" still match after a suffix has been added to value.
                                        var itemKeyValue = LsItemKeyValue.Find(x => x.Id == mode.Id);
                                        //值显示
                                        var valueDes = string.Empty;
                                        if (itemKeyValue != null)
                                        {
                                            valueDes = itemKeyValue.KeyValues.FirstOrDefault(x => x.Key == item.Value).Value;
                                        }


                                        // A non-empty BitToDescription result replaces the table
                                        // text. The Ids with tables and the Ids with decoders do
                                        // not overlap, so each parameter gets at most one of them.
                                        var des = this.BitToDescription(mode.Id, item.Value);
                                        if (!string.IsNullOrEmpty(des))
                                        {
                                            valueDes = des;
                                        }

                                        // ParamName is looked up again from the resource key
                                        // rather than reusing NameDes. ParamId keeps the numeric
                                        // Id alongside the display text.
                                        this.LsSpecificParamResult.Add(new QuerySpecificParamResultModel()
                                        {
                                            ParamName = ResourceHelper.FindKey(mode.ResourceKey),
                                            ParamValue = value,
                                            ParamId = mode.Id,
                                            ParamValueDes = valueDes
                                        });
                                    });
                                }
                            }
                        }
                    }
                }
                else
                {
                    ShowTip(ResourceHelper.FindKey("SearchFailed"));
                }
            }, () =>
            {
                // Failure callback; from its signature it takes no reply text, so it can only show
                // the generic tip.
                ShowTip(ResourceHelper.FindKey("SearchFailed"));
            }, 30000);
        }


        /// <summary>
        /// 气泡提示
        /// </summary>	
        /// <param name="message">提示信息</param>	
        private void ShowTip(string message)
        {
            // Publishes a TipWindowViewModel carrying the message through the aggregator;
            // whichever subscriber handles ShowTipEvent shows it.
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel() { Message = message });
        }


    }


}
