/*
 * Carries the details of one analysed alarm for display: device, driver and passenger identity,
 * alarm classification, vehicle and lane measurements, vehicle signal states, and speech and
 * keyword results. It extends AddrDetailBaseModel. Every property here keeps its value in a
 * private field and writes it through this.Set with a lambda naming the property, so bindings can
 * follow each change. Nearly all values are kept as strings exactly as supplied, even
 * numeric-looking ones such as Speed, Altitude and Temperature; only AlarmTime, MainType and
 * MatchingRate are typed.
 */
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using System;

namespace NewClientWpf.Modules.EvidenceCenter.Model
{
    /// <summary>
    /// 报警分析报警模型
    /// </summary>
    public class AnalyseAlarmModel : AddrDetailBaseModel
    {
        /// <summary>
        /// One backing field per property; each is read and written only through its matching
        /// property and nowhere else in the class.
        /// </summary>
        private string _accStatus;
        private string _alarmLevel;
        private string _alarmSubType;
        /// <summary>
        /// _alarmTime is a DateTime, so an alarm whose time was never set reads as
        /// DateTime.MinValue rather than null.
        /// </summary>
        private DateTime _alarmTime;
        private string _alarmType;
        private string _altitude;
        private string _attachmentUrl;
        private string _brakeStatus;
        private string _cardStatus;
        private string _deviateType;
        private string _devId;
        private string _devName;       
        private string _driverName;
        private string _fatigueLevel;
        private string _frontPassbyDistance;
        private string _frontSpeed;
        private string _gender;
        private string _gpsStatus;
        private string _identityId;
        private string _laneMarkerData;
        private string _laneMarkerType;
        private string _leftTurnStatus;
        /// <summary>
        /// _mainType and _matchingRate are value types and read 0 until assigned, so a real zero
        /// cannot be told apart from an unset value.
        /// </summary>
        private int _mainType;
        private double _matchingRate;
        private string _name;
        private string _rightTurnStatus;
        private string _speed;
        private string _tel;
        private string _vehicleStatus;
        private string _wiperStatus;
        private string _qualification;
        private string _temperature;
        private string _threshold;
        private string _company;
        /// <summary>
        /// _PassengerName and _FaceId use a capitalised spelling unlike the other fields;
        /// PassengerName and FaceId are their only users.
        /// </summary>
        private string _PassengerName;
        private string _FaceId;
        private string _keyword;
        /// <summary>
        /// Backs SpeechRecognizeResult despite its own name.
        /// </summary>
        private string _speedRecognizeResult;

        /// <summary>
        /// Temperature and Threshold are stored as text with no unit or parsing; callers that
        /// compare them must convert both themselves.
        /// </summary>
        public string Temperature
        {
            get { return _temperature; }
            set { this.Set(() => this.Temperature, ref _temperature, value); }
        }

        public string Threshold
        {
            get { return _threshold; }
            set { this.Set(() => this.Threshold, ref _threshold, value); }
        }

        /// <summary>
        /// 设备ID
        /// </summary>
        public string DevId
        {
            // DevId and DevName are independent strings; setting one does not fill in the other.
            get { return _devId; }
            set { this.Set(() => this.DevId, ref _devId, value); }
        }
        /// <summary>
        /// 设备名称
        /// </summary>
        public string DevName
        {
            get { return _devName; }
            set { this.Set(() => this.DevName, ref _devName, value); }
        }
       
        /// <summary>
        /// 司机名称
        /// </summary>
        public string DriverName
        {
            // DriverName, Name and PassengerName are three separate fields, so filling one leaves
            // the others unchanged.
            get { return _driverName; }
            set { this.Set(() => this.DriverName, ref _driverName, value); }
        }

        /// <summary>
        /// 所属企业
        /// </summary>
        public string Company
        {
            get { return _company; }
            set { this.Set(() => this.Company, ref _company, value); }
        }

        /// <summary>
        /// 乘客姓名
        /// </summary>
        public string PassengerName
        {
            get { return _PassengerName; }
            set { this.Set(() => this.PassengerName, ref _PassengerName, value); }
        }

        /// <summary>
        /// 人脸ID
        /// </summary>
        public string FaceId
        {
            get { return _FaceId; }
            set { this.Set(() => this.FaceId, ref _FaceId, value); }
        }

        /// <summary>
        /// 手机
        /// </summary>
        public string Tel
        {
            get { return _tel; }
            set { this.Set(() => this.Tel, ref _tel, value); }
        }
        /// <summary>
        /// 报警类型
        /// </summary>
        public string AlarmType
        {
            // AlarmType, AlarmSubType and AlarmLevel are kept as strings, while the broader
            // MainType is an int; nothing in this class checks that they agree.
            get { return _alarmType; }
            set { this.Set(() => this.AlarmType, ref _alarmType, value); }
        }
        /// <summary>
        /// 报警子类型
        /// </summary>
        public string AlarmSubType
        {
            get { return _alarmSubType; }
            set { this.Set(() => this.AlarmSubType, ref _alarmSubType, value); }
        }
        /// <summary>
        /// 报警等级
        /// </summary>
        public string AlarmLevel
        {
            get { return _alarmLevel; }
            set { this.Set(() => this.AlarmLevel, ref _alarmLevel, value); }
        }
        /// <summary>
        /// 前车速度
        /// </summary>
        public string FrontSpeed
        {
            // FrontSpeed and FrontPassbyDistance are raw strings with no unit conversion applied
            // here.
            get { return _frontSpeed; }
            set { this.Set(() => this.FrontSpeed, ref _frontSpeed, value); }
        }
        /// <summary>
        /// 与前车距离(摄像机->车头)
        /// </summary>
        public string FrontPassbyDistance
        {
            get { return _frontPassbyDistance; }
            set { this.Set(() => this.FrontPassbyDistance, ref _frontPassbyDistance, value); }
        }
        /// <summary>
        /// 偏离类型
        /// </summary>
        public string DeviateType
        {
            get { return _deviateType; }
            set { this.Set(() => this.DeviateType, ref _deviateType, value); }
        }
        /// <summary>
        /// 车道线类型
        /// </summary>
        public string LaneMarkerType
        {
            // LaneMarkerType and LaneMarkerData are set independently, so a change to one goes
            // through Set only for that property.
            get { return _laneMarkerType; }
            set { this.Set(() => this.LaneMarkerType, ref _laneMarkerType, value); }
        }
        /// <summary>
        /// 自定义车道线类型
        /// </summary>
        public string LaneMarkerData
        {
            get { return _laneMarkerData; }
            set { this.Set(() => this.LaneMarkerData, ref _laneMarkerData, value); }
        }
        /// <summary>
        /// 速度
        /// </summary>
        public string Speed
        {
            // Speed and Altitude stay as text; a value such as "60" would need parsing before any
            // arithmetic.
            get { return _speed; }
            set { this.Set(() => this.Speed, ref _speed, value); }
        }
        /// <summary>
        /// 海拔
        /// </summary>
        public string Altitude
        {
            get { return _altitude; }
            set { this.Set(() => this.Altitude, ref _altitude, value); }
        }
        /// <summary>
        /// 报警时间
        /// </summary>
        public DateTime AlarmTime
        {
            // AlarmTime is the one DateTime property; formatting for display is left to whatever
            // binds to it.
            get { return _alarmTime; }
            set { this.Set(() => this.AlarmTime, ref _alarmTime, value); }
        }
        /// <summary>
        /// 车辆状态
        /// </summary>
        public string VehicleStatus
        {
            get { return _vehicleStatus; }
            set { this.Set(() => this.VehicleStatus, ref _vehicleStatus, value); }
        }
        /// <summary>
        /// 附件URL(如果为空则不上传其他状态值|数据为空)
        /// </summary>
        public string AttachmentUrl
        {
            // The model does not enforce the relation in the summary: other properties keep
            // whatever they were given whether AttachmentUrl is empty or not.
            get { return _attachmentUrl; }
            set { this.Set(() => this.AttachmentUrl, ref _attachmentUrl, value); }
        }
        /// <summary>
        /// 疲劳程度
        /// </summary>
        public string FatigueLevel
        {
            get { return _fatigueLevel; }
            set { this.Set(() => this.FatigueLevel, ref _fatigueLevel, value); }
        }
        /// <summary>
        /// ACC状态
        /// </summary>
        public string AccStatus
        {
            // AccStatus and the turn signal, wiper, brake, card and GPS states that follow are
            // each a separate string, with no shared enumeration or validation in this class.
            get { return _accStatus; }
            set { this.Set(() => this.AccStatus, ref _accStatus, value); }
        }
        /// <summary>
        /// 左转向灯状态
        /// </summary>
        public string LeftTurnStatus
        {
            get { return _leftTurnStatus; }
            set { this.Set(() => this.LeftTurnStatus, ref _leftTurnStatus, value); }
        }
        /// <summary>
        /// 右转向灯状态
        /// </summary>
        public string RightTurnStatus
        {
            get { return _rightTurnStatus; }
            set { this.Set(() => this.RightTurnStatus, ref _rightTurnStatus, value); }
        }
        /// <summary>
        /// 雨刷状态
        /// </summary>
        public string WiperStatus
        {
            get { return _wiperStatus; }
            set { this.Set(() => this.WiperStatus, ref _wiperStatus, value); }
        }
        /// <summary>
        /// 制动状态
        /// </summary>
        public string BrakeStatus
        {
            get { return _brakeStatus; }
            set { this.Set(() => this.BrakeStatus, ref _brakeStatus, value); }
        }
        /// <summary>
        /// 卡状态
        /// </summary>
        public string CardStatus
        {
            get { return _cardStatus; }
            set { this.Set(() => this.CardStatus, ref _cardStatus, value); }
        }
        /// <summary>
        /// GPS状态
        /// </summary>
        public string GpsStatus
        {
            get { return _gpsStatus; }
            set { this.Set(() => this.GpsStatus, ref _gpsStatus, value); }
        }

        /// <summary>
        /// 报警大类型
        /// </summary>
        public int MainType
        {
            // MainType is the numeric top-level category alongside the string AlarmType and
            // AlarmSubType, and it is the only int property here.
            get { return _mainType; }
            set { this.Set(() => this.MainType, ref _mainType, value); }
        }

        /// <summary>
        /// 姓名
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { this.Set(() => this.Name, ref _name, value); }
        }
        /// <summary>
        /// 性别
        /// </summary>
        public string Gender
        {
            // Gender and IdentityId are plain strings; no format check is made on the identity
            // number.
            get { return _gender; }
            set { this.Set(() => this.Gender, ref _gender, value); }
        }
        /// <summary>
        /// 身份证号
        /// </summary>
        public string IdentityId
        {
            get { return _identityId; }
            set { this.Set(() => this.IdentityId, ref _identityId, value); }
        }
         
        /// <summary>
        /// 甄别置信度
        /// </summary>
        public double MatchingRate
        {
            // MatchingRate is a double taken as given; no range such as 0 to 1 or 0 to 100 is
            // enforced.
            get { return _matchingRate; }
            set { this.Set(() => this.MatchingRate, ref _matchingRate, value); }
        }

        /// <summary>
        /// 身份鉴别设备（驾驶，路面）
        /// </summary>
        public string Qualification
        {
            // Qualification accepts any string; the two cases in its summary are not enforced
            // here.
            get { return _qualification; }
            set { this.Set(() => this.Qualification, ref _qualification, value); }
        }

        /// <summary>
        /// 关键词触发类型
        /// </summary>
        public string Keyword
        {
            // Keyword is set independently of SpeechRecognizeResult, so one may be filled while
            // the other stays null.
            get { return _keyword; }
            set { this.Set(() => this.Keyword, ref _keyword, value); }
        }

        /// <summary>
        /// 语音识别结果
        /// </summary>
        public string SpeechRecognizeResult
        {
            get { return _speedRecognizeResult; }
            set { this.Set(() => this.SpeechRecognizeResult, ref _speedRecognizeResult, value); }
        }
    }
}
