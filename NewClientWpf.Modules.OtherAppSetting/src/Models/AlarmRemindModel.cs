/*
 * Adds three alarm-reminder settings to a KeyValueModel: an alarm type string and two on/off
 * flags. Each setter passes its property expression and backing field to the inherited Set call.
 */
using NewClientWpf.Model;

namespace NewClientWpf.Modules.OtherAppSetting.Models
{
	public class AlarmRemindModel : KeyValueModel
	{
		private bool _enableAlarmAudio;
		private string _alarmType;
		private bool _enableConfirmAlarm;

		public string AlarmType
		{
			get { return _alarmType; }
			set { Set(() => AlarmType, ref _alarmType, value); }
		}
		public bool EnableAlarmAudio
		{
			get { return _enableAlarmAudio; }
			set { Set(() => EnableAlarmAudio, ref _enableAlarmAudio, value); }
		}
		public bool EnableConfirmAlarm
		{
			get { return _enableConfirmAlarm; }
			set { Set(() => EnableConfirmAlarm, ref _enableConfirmAlarm, value); }
		}
	}
}
