using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
	/// <summary>
	/// Shared position data for alarm pushes, extending PushResultModel.
	/// </summary>
	public class AlarmBaseModel : PushResultModel
	{
		/// <summary>
		/// 基本信息
		/// </summary>
		[JsonProperty("loc")]
		public LocModel Location
		{
			// Null when the push carries no "loc" key; callers read Location only after checking
			// it.
			get;
			set;
		}

		/// <summary>
		/// 海拔
		/// </summary>
		[JsonProperty("altitude")]
		public int Altitude
		{
			get;
			set;
		}

		/// <summary>
		/// 速度 单位KM/H
		/// </summary>
		[JsonProperty("speed")]
		public double Speed
		{
			get;
			set;
		}

		/// <summary>
		/// 方向 单位度
		/// </summary>
		[JsonProperty("angle")]
		public int Angle
		{
			get;
			set;
		}

		/// <summary>
		/// 里程
		/// </summary>
		[JsonProperty("mileage")]
		public double Mileage
		{
			get;
			set;
		}

		/// <summary>
		/// 油量
		/// </summary>
		[JsonProperty("fuel")]
		public double Fuel
		{
			get;
			set;
		}

		/// <summary>
		/// 计价器显示里程
		/// </summary>
		[JsonProperty("odometerReadings")]
		public double OdoMeterReadings
		{
			get;
			set;
		}
	}

	/// <summary>
	/// [BB_LOC_S]
	/// </summary>
	public class DevAlarmStatusModel
	{
		/// <summary>
		/// 开启：true 关闭：false
		/// </summary>
		[JsonProperty("accOn")]
		public bool AccOn
		{
			get;
			set;
		}

		/// <summary>
		/// 有效：true 无效：false
		/// </summary>
		[JsonProperty("gNSSValid")]
		public bool GnssValid
		{
			get;
			set;
		}

		/// <summary>
		/// 载客/营运订单中：true 非载客/营运订单：false
		/// </summary>
		[JsonProperty("inService")]
		public bool InService
		{
			get;
			set;
		}

		/// <summary>
		/// 加密：true 未加密：false
		/// </summary>
		[JsonProperty("latLngEncrypted")]
		public bool LatLngEncrypted
		{
			get;
			set;
		}

		/// <summary>
		/// 正常：true 欠油：false
		/// </summary>
		[JsonProperty("fuelNormal")]
		public bool FuelNormal
		{
			get;
			set;
		}

		/// <summary>
		/// 正常：true 断电：false
		/// </summary>
		[JsonProperty("electricNormal")]
		public bool ElectricNormal
		{
			get;
			set;
		}

		/// <summary>
		/// 锁定：true 未锁定：false
		/// </summary>
		[JsonProperty("doorLocked")]
		public bool DoorLocked
		{
			get;
			set;
		}
	}

	/// <summary>
	/// Base for alarm pushes; each subclass adds its own "data" shape under the same key.
	/// </summary>
	public class DevAlarmBaseModel
	{
		/// <summary>
		/// 报警类型
		/// </summary>
		[JsonProperty("type")]
		public int AlarmType
		{
			get;
			set;
		}

		/// <summary>
		/// 报警开始还是结束 0：报警结束 1：报警开始
		/// </summary>
		[JsonProperty("isAlarmBegin")]
		public int IsAlarmBegin
		{
			get;
			set;
		}
	}

	/// <summary>
	/// 报警队列消息
	/// </summary>
	public class DevCommonAlarmConfirmModel : DevAlarmBaseModel
	{
		[JsonProperty("data")]
		public DevAlarmConfirmModel Data
		{
			get;
			set;
		}
	}

	public class DevAlarmConfirmModel
	{
		/// <summary>
		/// The key is "alarmSN" with capital SN, unlike "sn" in the confirm request.
		/// </summary>
		[JsonProperty("alarmSN")]
		public uint AlarmSn
		{
			get;
			set;
		}
	}

	/// <summary>
	/// 超速报警
	/// </summary>
	public class DevOverSpeedAlarmModel : DevAlarmBaseModel
	{
		[JsonProperty("data")]
		public DevOverSpeedAlarmDataModel Data
		{
			get;
			set;
		}
	}

	/// <summary>
	/// Over-speed data gives the fence but no alarm sequence number, unlike the fence and overtime
	/// data.
	/// </summary>
	public class DevOverSpeedAlarmDataModel
	{
		/// <summary>
		/// 电子围栏类型
		/// </summary>
		[JsonProperty("fenceType")]
		public int FenceType
		{
			get;
			set;
		}

		/// <summary>
		/// 电子围栏id
		/// </summary>
		[JsonProperty("fenceID")]
		public uint FenceId
		{
			get;
			set;
		}
	}

	/// <summary>
	/// 越界报警
	/// </summary>
	public class DevFenceAlarmModel : DevAlarmBaseModel
	{
		[JsonProperty("data")]
		public DevFenceAlarmDataModel Data
		{
			get;
			set;
		}
	}

	public class DevFenceAlarmDataModel
	{
		[JsonProperty("alarmSN")]
		public uint AlarmSn
		{
			get;
			set;
		}

		/// <summary>
		/// 电子围栏类型
		/// </summary>
		[JsonProperty("fenceType")]
		public int FenceType
		{
			get;
			set;
		}

		/// <summary>
		/// 电子围栏id
		/// </summary>
		[JsonProperty("fenceID")]
		public uint FenceId
		{
			get;
			set;
		}

		/// <summary>
		/// 进围栏 1; 出围栏 0
		/// </summary>
		[JsonProperty("isEntering")]
		public int IsEntering
		{
			get;
			set;
		}
	}

	/// <summary>
	/// 驾驶超时报警
	/// </summary>
	public class DevDriveOvertimeAlarmModel : DevAlarmBaseModel
	{
		[JsonProperty("data")]
		public DevDriveOvertimeAlarmDataModel Data
		{
			get;
			set;
		}
	}

	public class DevDriveOvertimeAlarmDataModel
	{
		[JsonProperty("alarmSN")]
		public uint AlarmSn
		{
			get;
			set;
		}

		/// <summary>
		/// 路段Id
		/// </summary>
		[JsonProperty("roadID")]
		public int RoadId
		{
			get;
			set;
		}

		/// <summary>
		/// 持续时间
		/// </summary>
		[JsonProperty("duration")]
		public int Duration
		{
			get;
			set;
		}

		/// <summary>
		/// 持续时间超过配置的最长连续驾驶时间
		/// </summary>
		[JsonProperty("isOverTime")]
		public bool IsOverTime
		{
			get;
			set;
		}
	}
}
