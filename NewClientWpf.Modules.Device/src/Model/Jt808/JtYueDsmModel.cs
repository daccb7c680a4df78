/*
 * Holds driver-monitoring alarm and capture settings as integer properties, each backed by a
 * private field and written through the inherited Set helper. General settings come first: the
 * global threshold speed, volume, active photo strategy and intervals, resolutions, and two enable
 * values. Per-behaviour groups follow, each pairing a threshold speed with video record time,
 * photo count and photo interval values. The constructor seeds defaults for the general settings
 * and for the PDrive, Phone, Smoking, AbsentMinde and AbnormalDrive groups. The CameraOcclusion,
 * NoSeatbelt, Infraredblockfailure, DoubleOfhandle and PlayPhone properties are never assigned
 * there and start at the int default of 0.
 */
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.Model.Jt808
{
	/// <summary>
	/// Deriving from ObservableBase gives every property access to the same Set helper, so all
	/// writes, including the constructor defaults, go through one path.
	/// </summary>
	public class JtYueDsmModel : ObservableBase
	{
		/// <summary>
		/// Defaults to 30 in the constructor, which is lower than the 50 given to each
		/// per-behaviour threshold speed that the constructor sets.
		/// </summary>
		private int _alarmJudgeThresholdSpeed;
		/// <summary>
		/// 报警判定阈值车速
		/// </summary>
		public int AlarmJudgeThresholdSpeed
		{
			get => _alarmJudgeThresholdSpeed;
			// Set receives a lambda naming the property, the backing field by reference and the
			// new value. A new property should follow the same three-part shape so it is handled
			// like the others.
			set => Set(() => AlarmJudgeThresholdSpeed, ref _alarmJudgeThresholdSpeed, value);
		}

		/// <summary>
		/// Plain int with no range check here; the constructor starts it at 6.
		/// </summary>
		private int _alarmPromptVolume;
		/// <summary>
		/// 报警提示音音量
		/// </summary>
		public int AlarmPromptVolume
		{
			get => _alarmPromptVolume;
			set => Set(() => AlarmPromptVolume, ref _alarmPromptVolume, value);
		}

		/// <summary>
		/// Stored as an integer code rather than an enum, so the allowed values are not limited by
		/// this class; the constructor default is 0.
		/// </summary>
		private int _activeTakePhotoStrategy;
		/// <summary>
		/// 主动抓拍策略
		/// </summary>
		public int ActiveTakePhotoStrategy
		{
			get => _activeTakePhotoStrategy;
			set => Set(() => ActiveTakePhotoStrategy, ref _activeTakePhotoStrategy, value);
		}

		/// <summary>
		/// Defaults to 60, and the existing unit note marks it as seconds. It sits alongside
		/// ActiveTakePhotoDistance, which has its own separate value.
		/// </summary>
		private int _activeTakePhotoTimeInterval;
		/// <summary>
		/// 主动抓拍时间间隔(s)
		/// </summary>
		public int ActiveTakePhotoTimeInterval
		{
			get => _activeTakePhotoTimeInterval;
			set => Set(() => ActiveTakePhotoTimeInterval, ref _activeTakePhotoTimeInterval, value);
		}

		/// <summary>
		/// Defaults to 200, in metres per the unit note; nothing in this class ties it to the time
		/// interval above.
		/// </summary>
		private int _activeTakePhotoDistance;
		/// <summary>
		/// 主动抓拍距离间隔(m)
		/// </summary>
		public int ActiveTakePhotoDistance
		{
			get => _activeTakePhotoDistance;
			set => Set(() => ActiveTakePhotoDistance, ref _activeTakePhotoDistance, value);
		}

		/// <summary>
		/// Pairs with ActiveTakePhotoPerTimeInterval; the constructor gives 3 shots per burst.
		/// </summary>
		private int _activeTakePhotoCountPerTimes;
		/// <summary>
		/// 每次连拍张数
		/// </summary>
		public int ActiveTakePhotoCountPerTimes
		{
			get => _activeTakePhotoCountPerTimes;
			set => Set(() => ActiveTakePhotoCountPerTimes, ref _activeTakePhotoCountPerTimes, value);
		}

		/// <summary>
		/// Defaults to 2. With the default burst of 3 shots, there are two gaps of this length
		/// between them, so the last shot falls 4 units after the first.
		/// </summary>
		private int _activeTakePhotoPerTimeInterval;
		/// <summary>
		/// 每次连拍时间间隔
		/// </summary>
		public int ActiveTakePhotoPerTimeInterval
		{
			get => _activeTakePhotoPerTimeInterval;
			set => Set(() => ActiveTakePhotoPerTimeInterval, ref _activeTakePhotoPerTimeInterval, value);
		}

		/// <summary>
		/// Integer code defaulting to 1; no mapping to an actual resolution is defined in this
		/// class.
		/// </summary>
		private int _takePhotoResolution;
		/// <summary>
		/// 拍照分辨率
		/// </summary>
		public int TakePhotoResolution
		{
			get => _takePhotoResolution;
			set => Set(() => TakePhotoResolution, ref _takePhotoResolution, value);
		}

		/// <summary>
		/// Same integer-code form as TakePhotoResolution, also defaulting to 1.
		/// </summary>
		private int _videoRecordResolution;
		/// <summary>
		/// 视频录制分辨率
		/// </summary>
		public int VideoRecordResolution
		{
			get => _videoRecordResolution;
			set => Set(() => VideoRecordResolution, ref _videoRecordResolution, value);
		}

		/// <summary>
		/// Unlike the int settings, this is a uint, so all 32 bits can be stored without a sign.
		/// The constructor default 0xFFFFF equals 1,048,575, with bits 0 to 19 set and the top 12
		/// bits clear.
		/// </summary>
		private uint _alarmEnabled;
		/// <summary>
		/// 报警使能
		/// </summary>
		public uint AlarmEnabled
		{
			get => _alarmEnabled;
			set => Set(() => AlarmEnabled, ref _alarmEnabled, value);
		}

		/// <summary>
		/// Also a uint. The constructor default of 3 sets only bits 0 and 1.
		/// </summary>
		private uint _eventEnabled;
		/// <summary>
		/// 事件使能
		/// </summary>
		public uint EventEnabled
		{
			get => _eventEnabled;
			set => Set(() => EventEnabled, ref _eventEnabled, value);
		}
		/// <summary>
		/// This is separate from SmokingAlarmTakePhotoTimeIntervalForDriverFace further down; it
		/// defaults to 180, while that one defaults to 2.
		/// </summary>
		private int _smokingAlarmTimeInterval;
		/// <summary>
		/// 抽烟报警判断时间间隔
		/// </summary>
		public int SmokingAlarmTimeInterval
		{
			get => _smokingAlarmTimeInterval;
			set => Set(() => SmokingAlarmTimeInterval, ref _smokingAlarmTimeInterval, value);
		}

		/// <summary>
		/// Defaults to 120 and is separate from PhoneAlarmTakePhotoTimeIntervalForDriverFace, which
		/// defaults to 2.
		/// </summary>
		private int _phoneAlarmJudgeTimeInterval;
		/// <summary>
		/// 接打电话判断时间间隔
		/// </summary>
		public int PhoneAlarmJudgeTimeInterval
		{
			get => _phoneAlarmJudgeTimeInterval;
			set => Set(() => PhoneAlarmJudgeTimeInterval, ref _phoneAlarmJudgeTimeInterval, value);
		}

		/// <summary>
		/// Starts the PDrive group. Each behaviour group that the constructor seeds gets 50 for
		/// threshold speed, 5 for record time, 3 for photo count and 2 for photo interval.
		/// </summary>
		private int _pDriveAlarmThresholdLevelSpeed;
		/// <summary>
		/// 疲劳驾驶报警判定阈值等级－速度
		/// </summary>
		public int PDriveAlarmThresholdLevelSpeed
		{
			get => _pDriveAlarmThresholdLevelSpeed;
			set => Set(() => PDriveAlarmThresholdLevelSpeed, ref _pDriveAlarmThresholdLevelSpeed, value);
		}

		/// <summary>
		/// A single int that serves both the after and before record time named in the comment; the
		/// class keeps no separate before and after values.
		/// </summary>
		private int _pDriveAlarmRecordTimeAfterBefore;
		/// <summary>
		/// 疲劳驾驶报警录像时间后/前(s)
		/// </summary>
		public int PDriveAlarmRecordTimeAfterBefore
		{
			get => _pDriveAlarmRecordTimeAfterBefore;
			set => Set(() => PDriveAlarmRecordTimeAfterBefore, ref _pDriveAlarmRecordTimeAfterBefore, value);
		}

		private int _pDriveAlarmTakePhotoCount;
		/// <summary>
		/// 疲劳驾驶报警抓拍张数
		/// </summary>
		public int PDriveAlarmTakePhotoCount
		{
			get => _pDriveAlarmTakePhotoCount;
			set => Set(() => PDriveAlarmTakePhotoCount, ref _pDriveAlarmTakePhotoCount, value);
		}

		private int _pDriveAlarmTakePhotoTimeInterval;
		/// <summary>
		/// 疲劳驾驶报警抓拍时间间隔
		/// </summary>
		public int PDriveAlarmTakePhotoTimeInterval
		{
			get => _pDriveAlarmTakePhotoTimeInterval;
			set => Set(() => PDriveAlarmTakePhotoTimeInterval, ref _pDriveAlarmTakePhotoTimeInterval, value);
		}

		/// <summary>
		/// The Phone group follows the same four-value layout as PDrive, but its photo properties
		/// carry a ForDriverFace suffix.
		/// </summary>
		private int _phoneAlarmThresholdLevelSpeed;
		/// <summary>
		/// 接打电话报警判定阈值等级－速度
		/// </summary>
		public int PhoneAlarmThresholdLevelSpeed
		{
			get => _phoneAlarmThresholdLevelSpeed;
			set => Set(() => PhoneAlarmThresholdLevelSpeed, ref _phoneAlarmThresholdLevelSpeed, value);
		}

		private int _phoneAlarmRecordTimeAfterBefore;
		/// <summary>
		/// 接打电话报警录像时间后/前(s)
		/// </summary>
		public int PhoneAlarmRecordTimeAfterBefore
		{
			get => _phoneAlarmRecordTimeAfterBefore;
			set => Set(() => PhoneAlarmRecordTimeAfterBefore, ref _phoneAlarmRecordTimeAfterBefore, value);
		}

		private int _phoneAlarmTakePhotoCountForDriverFace;
		/// <summary>
		/// 接打电话报警抓驾驶员脸照张数
		/// </summary>
		public int PhoneAlarmTakePhotoCountForDriverFace
		{
			get => _phoneAlarmTakePhotoCountForDriverFace;
			set => Set(() => PhoneAlarmTakePhotoCountForDriverFace, ref _phoneAlarmTakePhotoCountForDriverFace, value);
		}

		private int _phoneAlarmTakePhotoTimeIntervalForDriverFace;
		/// <summary>
		/// 接打电话报警抓驾驶员脸照时间间隔
		/// </summary>
		public int PhoneAlarmTakePhotoTimeIntervalForDriverFace
		{
			get => _phoneAlarmTakePhotoTimeIntervalForDriverFace;
			set => Set(() => PhoneAlarmTakePhotoTimeIntervalForDriverFace, ref _phoneAlarmTakePhotoTimeIntervalForDriverFace, value);
		}

		/// <summary>
		/// The Smoking group mirrors the Phone group's naming, including the ForDriverFace photo
		/// properties, and gets the same 50/5/3/2 defaults.
		/// </summary>
		private int _smokingAlarmThresholdLevelSpeed;
		/// <summary>
		/// 抽烟报警判定阈值等级－速度
		/// </summary>
		public int SmokingAlarmThresholdLevelSpeed
		{
			get => _smokingAlarmThresholdLevelSpeed;
			set => Set(() => SmokingAlarmThresholdLevelSpeed, ref _smokingAlarmThresholdLevelSpeed, value);
		}

		private int _smokingAlarmRecordTimeAfterBefore;
		/// <summary>
		/// 抽烟报警录像时间后/前(s)
		/// </summary>
		public int SmokingAlarmRecordTimeAfterBefore
		{
			get => _smokingAlarmRecordTimeAfterBefore;
			set => Set(() => SmokingAlarmRecordTimeAfterBefore, ref _smokingAlarmRecordTimeAfterBefore, value);
		}

		private int _smokingAlarmTakePhotoCountForDriverFace;
		/// <summary>
		/// 抽烟报警抓驾驶员脸照张数
		/// </summary>
		public int SmokingAlarmTakePhotoCountForDriverFace
		{
			get => _smokingAlarmTakePhotoCountForDriverFace;
			set => Set(() => SmokingAlarmTakePhotoCountForDriverFace, ref _smokingAlarmTakePhotoCountForDriverFace, value);
		}

		private int _smokingAlarmTakePhotoTimeIntervalForDriverFace;
		/// <summary>
		/// 抽烟报警抓驾驶员脸照时间间隔
		/// </summary>
		public int SmokingAlarmTakePhotoTimeIntervalForDriverFace
		{
			get => _smokingAlarmTakePhotoTimeIntervalForDriverFace;
			set => Set(() => SmokingAlarmTakePhotoTimeIntervalForDriverFace, ref _smokingAlarmTakePhotoTimeIntervalForDriverFace, value);
		}

		/// <summary>
		/// Starts the AbsentMinde group, which uses the PDrive naming with plain TakePhotoCount and
		/// TakePhotoTimeInterval.
		/// </summary>
		private int _absentMindeAlarmThresholdLevelSpeed;
		/// <summary>
		/// 分心驾驶报警判定阈值等级－速度
		/// </summary>
		public int AbsentMindeAlarmThresholdLevelSpeed
		{
			get => _absentMindeAlarmThresholdLevelSpeed;
			set => Set(() => AbsentMindeAlarmThresholdLevelSpeed, ref _absentMindeAlarmThresholdLevelSpeed, value);
		}

		private int _absentMindeAlarmRecordTimeAfterBefore;
		/// <summary>
		/// 分心驾驶报警录像时间后/前(s)
		/// </summary>
		public int AbsentMindeAlarmRecordTimeAfterBefore
		{
			get => _absentMindeAlarmRecordTimeAfterBefore;
			set => Set(() => AbsentMindeAlarmRecordTimeAfterBefore, ref _absentMindeAlarmRecordTimeAfterBefore, value);
		}

		private int _absentMindeAlarmTakePhotoCount;
		/// <summary>
		/// 分心驾驶报警抓拍张数
		/// </summary>
		public int AbsentMindeAlarmTakePhotoCount
		{
			get => _absentMindeAlarmTakePhotoCount;
			set => Set(() => AbsentMindeAlarmTakePhotoCount, ref _absentMindeAlarmTakePhotoCount, value);
		}

		/// <summary>
		/// Backs the AbsentMinde photo interval. The constructor sets it to 2, matching the
		/// interval defaults of the other seeded groups.
		/// </summary>
		private int _absentMindeAlarmTakePhotoTimeInterval;
		/// <summary>
		/// Partner of AbsentMindeAlarmTakePhotoCount. Together, the defaults give 3 photos 2 units
		/// apart.
		/// </summary>
		public int AbsentMindeAlarmTakePhotoTimeInterval
		{
			get => _absentMindeAlarmTakePhotoTimeInterval;
			set => Set(() => AbsentMindeAlarmTakePhotoTimeInterval, ref _absentMindeAlarmTakePhotoTimeInterval, value);
		}

		/// <summary>
		/// The AbnormalDrive group uses RecordTime instead of RecordTimeAfterBefore, and it adds an
		/// IdentityRecognition value not found in other groups.
		/// </summary>
		private int _abnormalDriveThresholdLevelSpeed;
		/// <summary>
		/// 异常驾驶报警判定阈值等级－速度
		/// </summary>
		public int AbnormalDriveThresholdLevelSpeed
		{
			get => _abnormalDriveThresholdLevelSpeed;
			set => Set(() => AbnormalDriveThresholdLevelSpeed, ref _abnormalDriveThresholdLevelSpeed, value);
		}

		private int _abnormalDriveRecordTime;
		/// <summary>
		/// 禁止驾驶行为报警视频录制时间
		/// </summary>
		public int AbnormalDriveRecordTime
		{
			get => _abnormalDriveRecordTime;
			set => Set(() => AbnormalDriveRecordTime, ref _abnormalDriveRecordTime, value);
		}

		private int _abnormalDriveTakePhotoCount;
		/// <summary>
		/// 禁止驾驶行为报警抓拍张数
		/// </summary>
		public int AbnormalDriveTakePhotoCount
		{
			get => _abnormalDriveTakePhotoCount;
			set => Set(() => AbnormalDriveTakePhotoCount, ref _abnormalDriveTakePhotoCount, value);
		}

		private int _abnormalDriveTakePhotoTimeInterval;
		/// <summary>
		/// 禁止驾驶行为报警抓拍时间间隔
		/// </summary>
		public int AbnormalDriveTakePhotoTimeInterval
		{
			get => _abnormalDriveTakePhotoTimeInterval;
			set => Set(() => AbnormalDriveTakePhotoTimeInterval, ref _abnormalDriveTakePhotoTimeInterval, value);
		}

		/// <summary>
		/// Integer flag-like value that the constructor sets to 1. It is the last property the
		/// constructor assigns.
		/// </summary>
		private int _abnormalDriveIdentityRecognition;
		/// <summary>
		/// 状态时进行驾驶员身认识别
		/// </summary>
		public int AbnormalDriveIdentityRecognition
		{
			get => _abnormalDriveIdentityRecognition;
			set => Set(() => AbnormalDriveIdentityRecognition, ref _abnormalDriveIdentityRecognition, value);
		}

		/// <summary>
		/// CameraOcclusion has only a threshold speed, with no record or photo properties. It is
		/// not set in the constructor, so it reads 0 until assigned.
		/// </summary>
		private int _cameraOcclusionAlarmThresholdLevelSpeed;
		/// <summary>
		/// 摄像头遮挡报警判定阈值等级－速度
		/// </summary>
		public int CameraOcclusionAlarmThresholdLevelSpeed
		{
			get => _cameraOcclusionAlarmThresholdLevelSpeed;
			set => Set(() => CameraOcclusionAlarmThresholdLevelSpeed, ref _cameraOcclusionAlarmThresholdLevelSpeed, value);
		}

		/// <summary>
		/// Starts the NoSeatbelt group, which uses the RecordTime naming of AbnormalDrive. None of
		/// its four values are set by the constructor, so all start at 0.
		/// </summary>
		private int _noSeatbeltAlarmThresholdLevelSpeed;
		/// <summary>
		/// 安全带监测报警判定阈值等级－速度
		/// </summary>
		public int NoSeatbeltAlarmThresholdLevelSpeed
		{
			get => _noSeatbeltAlarmThresholdLevelSpeed;
			set => Set(() => NoSeatbeltAlarmThresholdLevelSpeed, ref _noSeatbeltAlarmThresholdLevelSpeed, value);
		}

		private int _noSeatbeltAlarmRecordTime;
		/// <summary>
		/// 安全带监测报警视频录制时间
		/// </summary>
		public int NoSeatbeltAlarmRecordTime
		{
			get => _noSeatbeltAlarmRecordTime;
			set => Set(() => NoSeatbeltAlarmRecordTime, ref _noSeatbeltAlarmRecordTime, value);
		}

		private int _noSeatbeltAlarmTakePhotoCount;
		/// <summary>
		/// 安全带监测报警抓拍张数
		/// </summary>
		public int NoSeatbeltAlarmTakePhotoCount
		{
			get => _noSeatbeltAlarmTakePhotoCount;
			set => Set(() => NoSeatbeltAlarmTakePhotoCount, ref _noSeatbeltAlarmTakePhotoCount, value);
		}

		private int _noSeatbeltAlarmTakePhotoTimeInterval;
		/// <summary>
		/// 安全带监测报警抓拍时间间隔
		/// </summary>
		public int NoSeatbeltAlarmTakePhotoTimeInterval
		{
			get => _noSeatbeltAlarmTakePhotoTimeInterval;
			set => Set(() => NoSeatbeltAlarmTakePhotoTimeInterval, ref _noSeatbeltAlarmTakePhotoTimeInterval, value);
		}

		/// <summary>
		/// The Infraredblockfailure group has the same four-value shape as NoSeatbelt and is
		/// likewise left at 0 by the constructor.
		/// </summary>
		private int _infraredblockfailureAlarmThresholdLevelSpeed;
		/// <summary>
		/// 红外阻断报警判定阈值等级－速度
		/// </summary>
		public int InfraredblockfailureAlarmThresholdLevelSpeed
		{
			get => _infraredblockfailureAlarmThresholdLevelSpeed;
			set => Set(() => InfraredblockfailureAlarmThresholdLevelSpeed, ref _infraredblockfailureAlarmThresholdLevelSpeed, value);
		}

		private int _infraredblockfailureAlarmRecordTime;
		/// <summary>
		/// 红外阻断报警视频录制时间
		/// </summary>
		public int InfraredblockfailureAlarmRecordTime
		{
			get => _infraredblockfailureAlarmRecordTime;
			set => Set(() => InfraredblockfailureAlarmRecordTime, ref _infraredblockfailureAlarmRecordTime, value);
		}

		private int _infraredblockfailureAlarmTakePhotoCount;
		/// <summary>
		/// 红外阻断报警抓拍张数
		/// </summary>
		public int InfraredblockfailureAlarmTakePhotoCount
		{
			get => _infraredblockfailureAlarmTakePhotoCount;
			set => Set(() => InfraredblockfailureAlarmTakePhotoCount, ref _infraredblockfailureAlarmTakePhotoCount, value);
		}

		private int _infraredblockfailureAlarmTakePhotoTimeInterval;
		/// <summary>
		/// 红外阻断报警抓拍时间间隔
		/// </summary>
		public int InfraredblockfailureAlarmTakePhotoTimeInterval
		{
			get => _infraredblockfailureAlarmTakePhotoTimeInterval;
			set => Set(() => InfraredblockfailureAlarmTakePhotoTimeInterval, ref _infraredblockfailureAlarmTakePhotoTimeInterval, value);
		}

		/// <summary>
		/// The DoubleOfhandle group also keeps 0 in all four values until a caller sets them.
		/// </summary>
		private int _doubleOfhandleAlarmThresholdLevelSpeed;
		/// <summary>
		/// 双手脱离监测报警判定阈值等级－速度
		/// </summary>
		public int DoubleOfhandleAlarmThresholdLevelSpeed
		{
			get => _doubleOfhandleAlarmThresholdLevelSpeed;
			set => Set(() => DoubleOfhandleAlarmThresholdLevelSpeed, ref _doubleOfhandleAlarmThresholdLevelSpeed, value);
		}

		private int _doubleOfhandleAlarmRecordTime;
		/// <summary>
		/// 双手脱离监测报警视频录制时间
		/// </summary>
		public int DoubleOfhandleAlarmRecordTime
		{
			get => _doubleOfhandleAlarmRecordTime;
			set => Set(() => DoubleOfhandleAlarmRecordTime, ref _doubleOfhandleAlarmRecordTime, value);
		}

		private int _doubleOfhandleAlarmTakePhotoCount;
		/// <summary>
		/// 双手脱离监测报警抓拍张数
		/// </summary>
		public int DoubleOfhandleAlarmTakePhotoCount
		{
			get => _doubleOfhandleAlarmTakePhotoCount;
			set => Set(() => DoubleOfhandleAlarmTakePhotoCount, ref _doubleOfhandleAlarmTakePhotoCount, value);
		}

		private int _doubleOfhandleAlarmTakePhotoTimeInterval;
		/// <summary>
		/// 双手脱离监测报警抓拍时间间隔
		/// </summary>
		public int DoubleOfhandleAlarmTakePhotoTimeInterval
		{
			get => _doubleOfhandleAlarmTakePhotoTimeInterval;
			set => Set(() => DoubleOfhandleAlarmTakePhotoTimeInterval, ref _doubleOfhandleAlarmTakePhotoTimeInterval, value);
		}

		/// <summary>
		/// The PlayPhone group is the last group in the class and, like the four groups before it,
		/// receives no constructor defaults.
		/// </summary>
		private int _playPhoneAlarmThresholdLevelSpeed;
		/// <summary>
		/// 玩手机报警判定阈值等级－速度
		/// </summary>
		public int PlayPhoneAlarmThresholdLevelSpeed
		{
			get => _playPhoneAlarmThresholdLevelSpeed;
			set => Set(() => PlayPhoneAlarmThresholdLevelSpeed, ref _playPhoneAlarmThresholdLevelSpeed, value);
		}

		private int _playPhoneAlarmRecordTime;
		/// <summary>
		/// 玩手机报警视频录制时间
		/// </summary>
		public int PlayPhoneAlarmRecordTime
		{
			get => _playPhoneAlarmRecordTime;
			set => Set(() => PlayPhoneAlarmRecordTime, ref _playPhoneAlarmRecordTime, value);
		}

		private int _playPhoneAlarmTakePhotoCount;
		/// <summary>
		/// 玩手机报警抓拍张数
		/// </summary>
		public int PlayPhoneAlarmTakePhotoCount
		{
			get => _playPhoneAlarmTakePhotoCount;
			set => Set(() => PlayPhoneAlarmTakePhotoCount, ref _playPhoneAlarmTakePhotoCount, value);
		}

		private int _playPhoneAlarmTakePhotoTimeInterval;
		/// <summary>
		/// 玩手机报警抓拍时间间隔
		/// </summary>
		public int PlayPhoneAlarmTakePhotoTimeInterval
		{
			get => _playPhoneAlarmTakePhotoTimeInterval;
			set => Set(() => PlayPhoneAlarmTakePhotoTimeInterval, ref _playPhoneAlarmTakePhotoTimeInterval, value);
		}

		/// <summary>
		/// Defaults are assigned through the properties, not the fields, so each one passes through
		/// Set. Since no property reads another, the order of assignment does not change the
		/// result.
		/// </summary>
		public JtYueDsmModel()
		{
			AlarmJudgeThresholdSpeed = 30;
			AlarmPromptVolume = 6;
			ActiveTakePhotoStrategy = 0;
			ActiveTakePhotoTimeInterval = 60;
			ActiveTakePhotoDistance = 200;
			ActiveTakePhotoCountPerTimes = 3;
			ActiveTakePhotoPerTimeInterval = 2;
			TakePhotoResolution = 1;
			VideoRecordResolution = 1;
			// 0xFFFFF is 2^20 − 1. Raising or lowering this default changes how many low bits
			// start set.
			AlarmEnabled = 0xFFFFF;
			EventEnabled = 3;
			SmokingAlarmTimeInterval = 180;
			PhoneAlarmJudgeTimeInterval = 120;
			PDriveAlarmThresholdLevelSpeed = 50;
			PDriveAlarmRecordTimeAfterBefore = 5;
			PDriveAlarmTakePhotoCount = 3;
			PDriveAlarmTakePhotoTimeInterval = 2;
			PhoneAlarmThresholdLevelSpeed = 50;
			PhoneAlarmRecordTimeAfterBefore = 5;
			PhoneAlarmTakePhotoCountForDriverFace = 3;
			PhoneAlarmTakePhotoTimeIntervalForDriverFace = 2;
			SmokingAlarmThresholdLevelSpeed = 50;
			SmokingAlarmRecordTimeAfterBefore = 5;
			SmokingAlarmTakePhotoCountForDriverFace = 3;
			SmokingAlarmTakePhotoTimeIntervalForDriverFace = 2;
			AbsentMindeAlarmThresholdLevelSpeed = 50;
			AbsentMindeAlarmRecordTimeAfterBefore = 5;
			AbsentMindeAlarmTakePhotoCount = 3;
			AbsentMindeAlarmTakePhotoTimeInterval = 2;
			AbnormalDriveThresholdLevelSpeed = 50;
			AbnormalDriveRecordTime = 5;
			AbnormalDriveTakePhotoCount = 3;
			AbnormalDriveTakePhotoTimeInterval = 2;
			// The constructor stops here, so every property declared after
			// AbnormalDriveIdentityRecognition keeps its int default of 0.
			AbnormalDriveIdentityRecognition = 1;
		}
	}
}
