using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Util;

namespace NewClientWpf.Service
{
    /// <summary>
    /// The alarms each vehicle has at present, keyed by device id and alarm type (its number as
    /// text), each with the text it is shown with: the device status alarms of the GPS stream, the
    /// JT/T 808 alarms the device reports (and those of a running report-now), the platform alarms
    /// and the active-safety alarms. The alarm texts of a vehicle are joined with commas.
    /// </summary>
    public class DeviceAlarmManager
    {
        public static readonly DeviceAlarmManager Instance = new DeviceAlarmManager();

        private readonly ConcurrentDictionary<string, ConcurrentDictionary<string, string>> _devAlarms = new ConcurrentDictionary<string, ConcurrentDictionary<string, string>>();
        private readonly ConcurrentDictionary<string, ConcurrentDictionary<string, string>> _jtDevAlarms = new ConcurrentDictionary<string, ConcurrentDictionary<string, string>>();
        private readonly ConcurrentDictionary<string, ConcurrentDictionary<string, string>> _jtReportAlarms = new ConcurrentDictionary<string, ConcurrentDictionary<string, string>>();
        private readonly ConcurrentDictionary<string, ConcurrentDictionary<string, string>> _jtPlatformAlarms = new ConcurrentDictionary<string, ConcurrentDictionary<string, string>>();
        private readonly ConcurrentDictionary<string, ConcurrentDictionary<string, string>> _securityAlarms = new ConcurrentDictionary<string, ConcurrentDictionary<string, string>>();

        private DeviceAlarmManager()
        {
        }

        /// <summary>
        /// Alarm types (active-safety codes) that open the confirm window when they arrive.
        /// </summary>
        public List<int> RemindAlarms { get; } = new List<int>();

        /// <summary>
        /// Alarm types that play the alarm sound when they arrive.
        /// </summary>
        public List<int> AudioRemindAlarms { get; } = new List<int>();

        public bool EnableConfirmAlarm { get; set; }

        /// <summary>
        /// Called when a device list has been loaded: the alarms of the previous list are dropped
        /// and the remind settings are read from app.ini (ALARM/REMIND_ALARMS and
        /// ALARM/AUDIO_REMIND_ALARMS, comma-separated alarm types; ALARM/ENABLE_CONFIRM_ALARM, "1"
        /// for on).
        /// </summary>
        public void Initialize()
        {
            _devAlarms.Clear();
            _jtDevAlarms.Clear();
            _jtReportAlarms.Clear();
            _jtPlatformAlarms.Clear();
            _securityAlarms.Clear();

            var settings = ServiceLocator.Current.GetInstance<IAppSettingService>();
            ReadAlarmTypes(settings.GetAppSetting("ALARM", "REMIND_ALARMS", ""), RemindAlarms);
            ReadAlarmTypes(settings.GetAppSetting("ALARM", "AUDIO_REMIND_ALARMS", ""), AudioRemindAlarms);
            EnableConfirmAlarm = settings.GetAppSetting("ALARM", "ENABLE_CONFIRM_ALARM", "0") == "1";
        }

        private static void ReadAlarmTypes(string setting, List<int> alarmTypes)
        {
            alarmTypes.Clear();
            foreach (var type in setting.Split(','))
            {
                if (int.TryParse(type.Trim(), out int alarmType))
                {
                    alarmTypes.Add(alarmType);
                }
            }
        }

        /// <summary>
        /// Sets the status text of a device status alarm; an empty text means the alarm is over.
        /// </summary>
        public void AddOrUpdateDevAlarmStatus(string devId, string alarmType, string alarmDesc = "")
        {
            Update(_devAlarms, devId, alarmType, alarmDesc, !string.IsNullOrEmpty(alarmDesc));
        }

        /// <summary>
        /// isAdd true marks the JT/T 808 alarm as present, false as over; an empty text shows the
        /// alarm type's name.
        /// </summary>
        public void AddOrUpdateJtDevAlarmStatus(string devId, string alarmType, string alarmDesc, bool isAdd)
        {
            Update(_jtDevAlarms, devId, alarmType, isAdd ? DescOrName(alarmType, alarmDesc) : null, isAdd);
        }

        /// <summary>
        /// The alarms that a report-now carries; they last until the report ends.
        /// </summary>
        public void AddOrUpdateJtDevReportAlarmStatus(string devId, string alarmType, string alarmDesc, bool isAdd)
        {
            Update(_jtReportAlarms, devId, alarmType, isAdd ? DescOrName(alarmType, alarmDesc) : null, isAdd);
        }

        public void AddOrUpdateJtDevPlatformAlarmStatus(string devId, string alarmType, string alarmDesc, bool isAdd)
        {
            Update(_jtPlatformAlarms, devId, alarmType,
                isAdd && string.IsNullOrEmpty(alarmDesc) && int.TryParse(alarmType, out int type) ? CommonHelper.GetPlatformAlarmTypeDesc(type, 0) : alarmDesc, isAdd);
        }

        /// <summary>
        /// alarmFlag 1 marks the active-safety alarm as started, any other value as ended.
        /// </summary>
        public void AddOrUpdateSecurityAlarmStatus(string devId, string alarmType, string alarmDesc, int alarmFlag)
        {
            Update(_securityAlarms, devId, alarmType,
                alarmFlag == 1 && string.IsNullOrEmpty(alarmDesc) && int.TryParse(alarmType, out int type) ? PeripheralAlarmHelper.GetPeripheralAlarmTypeDesc(type) : alarmDesc, alarmFlag == 1);
        }

        /// <summary>
        /// Drops the reported JT/T 808 alarms of the device before a status push sets them anew.
        /// </summary>
        public void ClearJtDevAlarms(string devId)
        {
            _jtDevAlarms.TryRemove(devId ?? string.Empty, out _);
        }

        public void ClearJtDevReportAlarms(string devId)
        {
            _jtReportAlarms.TryRemove(devId ?? string.Empty, out _);
        }

        public string GetJtDevAlarmStatus(string devId)
        {
            return Join(devId, _jtDevAlarms);
        }

        public string GetJtDevPlatformAlarmStatus(string devId)
        {
            return Join(devId, _jtPlatformAlarms);
        }

        /// <summary>
        /// All the alarms of a JT/T 808 vehicle: those the device reports, those of a running
        /// report-now, the platform and the active-safety alarms.
        /// </summary>
        public string GetJtVehicleAlarmInfo(string devId)
        {
            return Join(devId, _jtDevAlarms, _jtReportAlarms, _jtPlatformAlarms, _securityAlarms);
        }

        /// <summary>
        /// The text of one alarm of the vehicle, empty when the vehicle does not have it; isJtDev
        /// looks among the JT/T 808 alarms, otherwise among the device status alarms.
        /// </summary>
        public string GetJtVehicleAlarmInfoByType(string devId, string alarmType, bool isJtDev)
        {
            var sources = isJtDev ? new[] { _jtDevAlarms, _jtReportAlarms, _jtPlatformAlarms } : new[] { _devAlarms };
            foreach (var source in sources)
            {
                if (devId != null && source.TryGetValue(devId, out var alarms) && alarms.TryGetValue(alarmType, out var desc))
                {
                    return desc;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// The alarms of a vehicle that is not a JT/T 808 one: its device status and active-safety
        /// alarms. The state is not read; a null device has none.
        /// </summary>
        public string GetVehicleAlarmInfo(VehicleStateModel state, DeviceModel device)
        {
            return device == null ? string.Empty : Join(device.DevID, _devAlarms, _securityAlarms);
        }

        private static string DescOrName(string alarmType, string alarmDesc)
        {
            return string.IsNullOrEmpty(alarmDesc) && int.TryParse(alarmType, out int type) ? CommonHelper.GetJt808AlarmType(type) : alarmDesc;
        }

        private static void Update(ConcurrentDictionary<string, ConcurrentDictionary<string, string>> source, string devId,
            string alarmType, string alarmDesc, bool isAdd)
        {
            if (string.IsNullOrEmpty(devId) || string.IsNullOrEmpty(alarmType))
            {
                return;
            }

            var alarms = source.GetOrAdd(devId, _ => new ConcurrentDictionary<string, string>());
            if (isAdd)
            {
                alarms[alarmType] = alarmDesc ?? string.Empty;
            }
            else
            {
                alarms.TryRemove(alarmType, out _);
            }
        }

        private static string Join(string devId, params ConcurrentDictionary<string, ConcurrentDictionary<string, string>>[] sources)
        {
            if (string.IsNullOrEmpty(devId))
            {
                return string.Empty;
            }

            var texts = new List<string>();
            foreach (var source in sources)
            {
                if (source.TryGetValue(devId, out var alarms))
                {
                    texts.AddRange(alarms.Values.Where(d => !string.IsNullOrEmpty(d)));
                }
            }

            return string.Join(",", texts.Distinct());
        }
    }
}
