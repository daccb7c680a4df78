/*
 * Turns pushed alarm JSON from vehicle peripherals into list entries, status updates and prompts,
 * all through one shared instance. Each OnReceived handler deserializes its payload, stops when
 * the payload section or (usually) the device is missing, adjusts the position and publishes an
 * AddVehicleAlarmEvent whose content text comes from private builders that join non-empty parts
 * with commas. Most handlers also derive a numeric alarm key, which drives a shield check, the
 * security status store, the alarm-link helper and the confirm window and sound lists. Alarms
 * reported with state 0 are timestamped, and a dispatcher timer resets each one to normal if it is
 * not reported again within the configured timeout.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Threading;
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Model.ModelV2;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Events;

namespace NewClientWpf.Modules.MapMonitor
{
    /// <summary>
    /// Reached only through Instance because the constructor is private, so ServiceLocator must
    /// already hold the event aggregator, the settings service and AppGlobalData when code first
    /// touches this class.
    /// </summary>
    public class AlarmMonitorHelper
    {
        /// <summary>
        /// Resolved once in the constructor and used for every list, popup, window and tyre-status
        /// event this class publishes.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;
        private readonly IAppSettingService _appSettingService;
        /// <summary>
        /// Read here only for EnableCriticalAlarmVideoWindow in the attachment-upload path.
        /// </summary>
        private readonly AppGlobalData _appGlobalData;

        /// <summary>
        /// Created and started in the constructor with a 5-second interval. A DispatcherTimer
        /// raises Tick on the dispatcher of the thread that created it, so that thread must run a
        /// dispatcher for state-0 alarms to expire at all.
        /// </summary>
        private DispatcherTimer _noStateAlarmTimer;

        /// <summary>
        /// Maps device id to (alarm key as a decimal string, time it was last reported with state
        /// 0). AddInvalidAlarm writes it, the timer tick prunes it, and a device entry is removed
        /// once its inner dictionary is empty. Example: ADAS alarm type 1 is stored under "25601",
        /// which is 0x6401.
        /// </summary>
        private readonly ConcurrentDictionary<string, Dictionary<string, DateTime>> _noStateAlarms =
            new ConcurrentDictionary<string, Dictionary<string, DateTime>>();

        /// <summary>
        /// Milliseconds an unrefreshed state-0 alarm survives; the constructor may replace it from
        /// configuration. The timer only checks every 5 s, so with the default the reset lands
        /// between 15 and 20 s after the last report.
        /// </summary>
        private int _noStateAlarmTimeoutInterval = 15000;

        private AlarmMonitorHelper()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _appSettingService = ServiceLocator.Current.GetInstance<IAppSettingService>();
            _appGlobalData = ServiceLocator.Current.GetInstance<AppGlobalData>();

            int value;
            // CONFIG/NO_STATE_ALARM_TIMEOUT overrides the timeout. When the setting is absent the
            // default "15000" is parsed, and a non-numeric value fails TryParse and leaves the
            // field at 15000. A zero or negative value makes every stored entry expire on the next
            // tick.
            if (int.TryParse(_appSettingService.GetAppSetting("CONFIG", "NO_STATE_ALARM_TIMEOUT", "15000"), out value))
            {
                _noStateAlarmTimeoutInterval = value;
            }

            // Normal priority shares the dispatcher with other queued work, so 5 seconds is the
            // earliest a tick runs, not an exact period.
            _noStateAlarmTimer = new DispatcherTimer(DispatcherPriority.Normal);
            _noStateAlarmTimer.Interval = TimeSpan.FromSeconds(5);
            _noStateAlarmTimer.Tick += _noStateAlarmTimer_Tick;
            _noStateAlarmTimer.Start();
        }

        /// <summary>
        /// Scans every device's state-0 alarms and resets the ones older than the timeout by
        /// reporting flag 0 to DeviceAlarmManager, then prunes them. Any exception is logged and
        /// swallowed, so it never escapes into the dispatcher.
        /// </summary>
        private void _noStateAlarmTimer_Tick(object sender, EventArgs e)
        {
            lock (_noStateAlarms)
            {
                try
                {
                    // Copies the entries into a list first, so the later TryRemove calls run
                    // outside the enumeration that produced them.
                    var tmp = new List<KeyValuePair<string, Dictionary<string, DateTime>>>();
                    foreach (var dict in _noStateAlarms)
                    {
                        tmp.Add(dict);
                    }
                    tmp.ForEach(alarm =>
                    {
                        var alarmTypes = new List<string>();
                        foreach (var pair in alarm.Value)
                        {
                            // The comparison is strictly greater. With a 15000 ms timeout, a tick
                            // that measures exactly 15000 ms keeps the entry, and one that
                            // measures 20000 ms resets it.
                            if ((DateTime.Now - pair.Value).TotalMilliseconds > _noStateAlarmTimeoutInterval)
                            {
                                // Expired keys are only collected here. Removing them inside this
                                // foreach would modify the Dictionary while it is being
                                // enumerated, which throws.
                                alarmTypes.Add(pair.Key);

                                // n.b. 通知安全驾驶状态面板显示为正常
                                DeviceAlarmManager.Instance.AddOrUpdateSecurityAlarmStatus(alarm.Key, pair.Key, string.Empty, 0);

                                CommonHelper.LogDebug("reset no state alarm: devId(" + alarm.Key + "),alarmType(" + pair.Key + ")");
                            }
                        }
                        // Runs after the scan of this device's dictionary has finished, for the
                        // reason given above.
                        alarmTypes.ForEach(alarmType => alarm.Value.Remove(alarmType));

                        // Drops a device once it has no pending state-0 alarms, so the outer map
                        // only holds devices with live entries. AddInvalidAlarm recreates the
                        // device entry on its next state-0 report.
                        if (alarm.Value.Count == 0)
                        {
                            Dictionary<string, DateTime> dict;
                            _noStateAlarms.TryRemove(alarm.Key, out dict);
                        }
                    });
                }
                catch (Exception ex)
                {
                    CommonHelper.Info(ex.Message + ",stack trace:\r\n" + ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// Stops the expiry of state-0 alarms. Entries already stored stay in the map, and nothing
        /// in this class starts the timer again.
        /// </summary>
        public void StopNoStateAlarmTimer()
        {
            _noStateAlarmTimer.Stop();
        }

        /// <summary>
        /// Built when the type is initialized, which runs the constructor. Service resolution, the
        /// config read and the timer start all happen on whichever thread first touches the class.
        /// </summary>
        public static readonly AlarmMonitorHelper Instance = new AlarmMonitorHelper();

        /// <summary>
        /// Handles ADAS alarms through the full pipeline: shield check, list entry, state-0
        /// tracking, security status, alarm-link start or end, then an optional confirm window and
        /// sound.
        /// </summary>
        public void OnReceivedAdasAlarm(string jsonStr)
        {
            var alarm = JsonHelper.DeserializeJsonToObject<AdasAlarmPushModel>(jsonStr);
            // A null deserialization result or a missing Adas section ends the call before
            // anything is published.
            if (alarm?.Adas == null) return;

            var device = DeviceManager.Instance.GetDevice(alarm.DevId);
            // Alarms for devices unknown to DeviceManager are dropped the same way, so each
            // published entry can use the device name.
            if (device == null) return;

            // n.b. 报警屏蔽
            var alarmType = 0x6400 + alarm.Adas.AlarmType;
            // The key adds the ADAS type to 0x6400. For example, type 3 gives 0x6403 = 25603. The
            // same key is used for shielding, RemindAlarms and AudioRemindAlarms, and as a decimal
            // string in the status store. A shielded alarm returns before anything is published.
            if (alarmType.IsAlarmShield(false)) return;

            var alarmState = CommonHelper.GetCommonAlarmState(alarm.Adas.AlarmState);
            // States 0 and 1 are shown with detail and give flag 1 (active), while any state above
            // 1 gives flag 0. So state 2 gives showView false and flag 0, and state 0 gives
            // showView true and flag 1 and is also timestamped by AddInvalidAlarm.
            var showView = alarm.Adas.AlarmState == 1 || alarm.Adas.AlarmState == 0;
            var alarmFlag = alarm.Adas.AlarmState > 1 ? 0 : 1;

            // Lat and Lnt are cast to int and adjusted together with the vehicle State. Item1 is
            // latitude and Item2 longitude, and the same pair feeds the list entry, the
            // six-decimal Lat_lng text and the confirm window.
            var adjustedLatLng = CommonHelper.GetAdjustLatLng((int)alarm.Adas.Lat, (int)alarm.Adas.Lnt, alarm.Adas.State);
            var lat = adjustedLatLng.Item1;
            var lng = adjustedLatLng.Item2;

            // 添加到车辆报警列表
            _eventAggregator.GetEvent<AddVehicleAlarmEvent>().Publish
                (new AddVehicleAlarmEventParam
                {
                    DevId = alarm.DevId,
                    DevName = device.DevName,
                    AlarmTime = alarm.Adas.AlarmTime,
                    Location = CommonHelper.GetDefaultLocation(lat, lng),
                    Lat_lng = string.Format("{0:f6},{1:f6}", lat, lng),
                    Latitude = lat,
                    Longitude = lng,
                    AlarmType = PeripheralAlarmHelper.GetAdasAlarmTypeDesc(alarm.Adas.AlarmType) + " " + alarmState,
                    AlarmContent = showView ? GetAdasAlarmContent(device, alarm.Adas) : "",
                    AlarmId = alarm.Adas.AlarmId
                });

            // n.b. 车辆报警状态
            AddInvalidAlarm(alarm.DevId, alarmType.ToString(), alarm.Adas.AlarmState);
            // Runs after AddInvalidAlarm, so a state-0 report is both timestamped for expiry and
            // marked active (flag 1) now. The timer later reports flag 0 for the same device and
            // key.
            DeviceAlarmManager.Instance.AddOrUpdateSecurityAlarmStatus(alarm.DevId, alarmType.ToString(), string.Empty, alarmFlag);

            // n.b. 报警生成危险事件(需联动终端则在得到终端是否为危险事件的回复后生成危险事件，其他则不需要等待其他操作)
            if (alarmFlag == 1)
                AlarmLinkHelper.Instance.DoSecurityAlarmLink(alarm.DevId, alarmType, alarm.Adas.AlarmTime.ToDateTime());
            else
                AlarmLinkHelper.Instance.DoSecurityAlarmLinkEnd(alarm.DevId, alarmType, alarm.Adas.AlarmTime.ToDateTime());

            // The confirm window and the sound only fire for states 0 and 1, and only for keys
            // listed in DeviceAlarmManager's remind sets, so clearing reports stay silent.
            if (showView)
            {
                // 需要实时提示报警
                if (DeviceAlarmManager.Instance.RemindAlarms.Contains(alarmType))
                {
                    // Passes the raw ADAS type as the device alarm type and ModuleType.Adas as the
                    // main type. The offset key is used only for the list lookups just above.
                    ShowConfirmAlarm(device, alarm.Adas.AlarmId, (int)ModuleType.Adas, alarm.Adas.AlarmType, lat, lng,
                        alarm.Adas.AlarmTime, PeripheralAlarmHelper.GetAdasAlarmTypeDesc(alarm.Adas.AlarmType),
                        GetAdasAlarmContent(device, alarm.Adas));
                }
                // 需要报警音提示
                if (DeviceAlarmManager.Instance.AudioRemindAlarms.Contains(alarmType))
                {
                    AlarmSoundHelper.Instance.PlaySound();
                }
            }
        }
        /// <summary>
        /// Raises the confirm-alarm window and adds an unsolved-alarm entry only when the user
        /// holds both XML permissions and confirm mode is enabled. Otherwise it does nothing. The
        /// entry is flagged IsActiveSafeAlarm, and its serial number is fixed at 0.
        /// </summary>
        private void ShowConfirmAlarm(DeviceModel vehicle, UInt32 alarmId, int mainType, int alarmType, double lat, double lng, string alarmTime, string alarmTypeDesc, string alarmContent)
        {

            if (UserPrivilegeManager.Instance.HasXmlPermission("config.shanDongCalnoBex")
  && (UserPrivilegeManager.Instance.HasXmlPermission("notify.confirmAlarm")
               //车辆需要开启报警确认
                && DeviceAlarmManager.Instance.EnableConfirmAlarm))
            {
                // The window event carries only an empty string. The alarm data travels in the
                // AddUnsolvedAlarmEvent published next.
                _eventAggregator.GetEvent<ShowConfirmAlarmWindowEvent>().Publish(string.Empty);
                //到待处理报警信息
                _eventAggregator.GetEvent<AddUnsolvedAlarmEvent>().Publish
                    (new AddVehicleAlarmEventParam
                    {
                        //车辆名称
                        DevName = vehicle.DevName,
                        DevId = vehicle.DevID,
                        //报警类型
                        AlarmType = alarmTypeDesc,
                        //报警时间
                        AlarmTime = alarmTime,
                        //报警内容
                        AlarmContent = alarmContent,
                        //报警地址
                        Location = CommonHelper.GetDefaultLocation(lat, lng),
                        //主报警类型
                        MainType = mainType,
                        IsActiveSafeAlarm = true,
                        //报警类型
                        DevAlarmType = alarmType,
                        //经纬度
                        Lat_lng = string.Format("{0:f6},{1:f6}", lat, lng),
                        Latitude = lat,
                        Longitude = lng,
                        //报警Id
                        AlarmId = alarmId,
                        //报警流水号无
                        AlarmSn = 0,
                    });
            }
        }
        /// <summary>
        /// Follows the ADAS pipeline with base 0x6500, so DSM type 1 gives key 25857. An alarm link
        /// is started only when alarmFlag is 1, and no link-end call is made here.
        /// </summary>
        public void OnReceivedDsmAlarm(string jsonStr)
        {
            var alarm = JsonHelper.DeserializeJsonToObject<DsmAlarmPushModel>(jsonStr);
            if (alarm?.Dsm == null) return;

            var device = DeviceManager.Instance.GetDevice(alarm.DevId);
            if (device == null) return;

            // n.b. 报警屏蔽
            var alarmType = 0x6500 + alarm.Dsm.AlarmType;
            if (alarmType.IsAlarmShield(false)) return;

            var alarmState = CommonHelper.GetCommonAlarmState(alarm.Dsm.AlarmState);
            var showView = alarm.Dsm.AlarmState == 1 || alarm.Dsm.AlarmState == 0;
            var alarmFlag = alarm.Dsm.AlarmState > 1 ? 0 : 1;

            var adjustedLatLng = CommonHelper.GetAdjustLatLng((int)alarm.Dsm.Lat, (int)alarm.Dsm.Lnt, alarm.Dsm.State);
            var lat = adjustedLatLng.Item1;
            var lng = adjustedLatLng.Item2;

            // 添加到车辆报警列表
            _eventAggregator.GetEvent<AddVehicleAlarmEvent>().Publish
                (new AddVehicleAlarmEventParam
                {
                    //车辆Id
                    DevId = alarm.DevId,
                    //车辆名称
                    DevName = device.DevName,
                    //报警时间
                    AlarmTime = alarm.Dsm.AlarmTime,
                    //报警地址
                    Location = CommonHelper.GetDefaultLocation(lat, lng),
                    //经纬度
                    Lat_lng = string.Format("{0:f6},{1:f6}", lat, lng),
                    Latitude = lat,
                    Longitude = lng,
                    //报警类型
                    AlarmType = PeripheralAlarmHelper.GetDsmAlarmTypeDesc(alarm.Dsm.AlarmType) + " " + alarmState,
                    //报警内容
                    AlarmContent = showView ? GetDsmAlarmContent(device, alarm.Dsm) : "",
                    //报警Id
                    AlarmId = alarm.Dsm.AlarmId
                });

            // n.b. 车辆报警状态
            AddInvalidAlarm(alarm.DevId, alarmType.ToString(), alarm.Dsm.AlarmState);
            DeviceAlarmManager.Instance.AddOrUpdateSecurityAlarmStatus(alarm.DevId, alarmType.ToString(), string.Empty, alarmFlag);

            // n.b. 报警生成危险事件(需联动终端则在得到终端是否为危险事件的回复后生成危险事件，其他则不需要等待其他操作)
            if (alarmFlag == 1)
                AlarmLinkHelper.Instance.DoSecurityAlarmLink(alarm.DevId, alarmType, alarm.Dsm.AlarmTime.ToDateTime());

            if (showView)
            {
                // 需要实时提示报警
                if (DeviceAlarmManager.Instance.RemindAlarms.Contains(alarmType))
                {
                    ShowConfirmAlarm(device, alarm.Dsm.AlarmId, (int)ModuleType.Dsm, alarm.Dsm.AlarmType, lat, lng,
                        alarm.Dsm.AlarmTime, PeripheralAlarmHelper.GetDsmAlarmTypeDesc(alarm.Dsm.AlarmType),
                        GetDsmAlarmContent(device, alarm.Dsm));
                }
                // 需要报警音提示
                if (DeviceAlarmManager.Instance.AudioRemindAlarms.Contains(alarmType))
                {
                    AlarmSoundHelper.Instance.PlaySound();
                }
            }
        }

        /// <summary>
        /// Follows the same pattern with base 0x6700, so type 2 gives 26370. The security status
        /// update is the last state step: no alarm link is started or ended for these alarms.
        /// </summary>
        public void OnReceivedBsdAlarm(string jsonStr)
        {
            var alarm = JsonHelper.DeserializeJsonToObject<BsdAlarmPushModel>(jsonStr);
            if (alarm?.Bsd == null) return;

            var device = DeviceManager.Instance.GetDevice(alarm.DevId);
            if (device == null) return;

            // n.b. 报警屏蔽
            var alarmType = 0x6700 + alarm.Bsd.AlarmType;
            if (alarmType.IsAlarmShield(false)) return;

            var alarmState = CommonHelper.GetCommonAlarmState(alarm.Bsd.AlarmState);
            var showView = alarm.Bsd.AlarmState == 1 || alarm.Bsd.AlarmState == 0;
            var alarmFlag = alarm.Bsd.AlarmState > 1 ? 0 : 1;

            var adjustedLatLng = CommonHelper.GetAdjustLatLng((int)alarm.Bsd.Lat, (int)alarm.Bsd.Lnt, alarm.Bsd.State);
            var lat = adjustedLatLng.Item1;
            var lng = adjustedLatLng.Item2;

            // 添加到车辆报警列表
            _eventAggregator.GetEvent<AddVehicleAlarmEvent>().Publish
                (new AddVehicleAlarmEventParam
                {
                    //车辆Id
                    DevId = alarm.DevId,
                    //车辆名称
                    DevName = device.DevName,
                    //报警时间
                    AlarmTime = alarm.Bsd.AlarmTime,
                    //报警地址
                    Location = CommonHelper.GetDefaultLocation(lat, lng),
                    //经纬度
                    Lat_lng = string.Format("{0:f6},{1:f6}", lat, lng),
                    Latitude = lat,
                    Longitude = lng,
                    //报警类型
                    AlarmType = PeripheralAlarmHelper.GetBsdAlarmTypeDesc(alarm.Bsd.AlarmType) + " " + alarmState,
                    //报警内容
                    AlarmContent = showView ? GetBsdAlarmContent(device, alarm.Bsd) : "",
                    //报警Id
                    AlarmId = alarm.Bsd.AlarmId
                });

            // n.b. 车辆报警状态
            AddInvalidAlarm(alarm.DevId, alarmType.ToString(), alarm.Bsd.AlarmState);
            DeviceAlarmManager.Instance.AddOrUpdateSecurityAlarmStatus(alarm.DevId, alarmType.ToString(), string.Empty, alarmFlag);

            if (showView)
            {
                // 需要实时提示报警
                if (DeviceAlarmManager.Instance.RemindAlarms.Contains(alarmType))
                {
                    ShowConfirmAlarm(device, alarm.Bsd.AlarmId, (int)ModuleType.Bsd, alarm.Bsd.AlarmType, lat, lng,
                        alarm.Bsd.AlarmTime, PeripheralAlarmHelper.GetBsdAlarmTypeDesc(alarm.Bsd.AlarmType),
                            GetBsdAlarmContent(device, alarm.Bsd));
                }
                // 需要报警音提示
                if (DeviceAlarmManager.Instance.AudioRemindAlarms.Contains(alarmType))
                {
                    AlarmSoundHelper.Instance.PlaySound();
                }
            }
        }


        /// <summary>
        /// Keyword alarms have no shield check, no state-0 tracking and no security status. They
        /// only add a list entry, whose name comes from KeywordLibManager, and store a summary on
        /// the device.
        /// </summary>
        public void OnReceivedKeywordAlarm(string jsonStr)
        {
            var alarm = JsonHelper.DeserializeJsonToObject<KeywordAlarmPushModel>(jsonStr);
            if (alarm?.Keyword == null) return;

            var device = DeviceManager.Instance.GetDevice(alarm.DevId);
            if (device == null) return;

            var alarmState = CommonHelper.GetCommonAlarmState(alarm.Keyword.AlarmState);
            var showView = alarm.Keyword.AlarmState == 1 || alarm.Keyword.AlarmState == 0;

            var adjustedLatLng = CommonHelper.GetAdjustLatLng((int)alarm.Keyword.Lat, (int)alarm.Keyword.Lnt, alarm.Keyword.State);
            var lat = adjustedLatLng.Item1;
            var lng = adjustedLatLng.Item2;

            // 添加到车辆报警列表
            _eventAggregator.GetEvent<AddVehicleAlarmEvent>().Publish
                (new AddVehicleAlarmEventParam
                {
                    //车辆Id
                    DevId = alarm.DevId,
                    //车辆名称
                    DevName = device.DevName,
                    //报警时间
                    AlarmTime = alarm.Keyword.AlarmTime,
                    //报警地址
                    Location = CommonHelper.GetDefaultLocation(lat, lng),
                    //经纬度
                    Lat_lng = string.Format("{0:f6},{1:f6}", lat, lng),
                    Latitude = lat,
                    Longitude = lng,
                    //报警类型
                    AlarmType = KeywordLibManager.Instance.GetAlarmName(alarm.Keyword.AlarmType) + " " + alarmState,
                    //报警内容
                    AlarmContent = showView ? GetKeywordAlarmContent(device, alarm.Keyword) : "",
                    //报警Id
                    AlarmId = alarm.Keyword.AlarmId
                });

            // Decodes the whole Base64 ExtraInfo with code page 936 and puts it in parentheses
            // after the alarm name. For a 128-byte payload this holds both halves that
            // GetKeywordAlarmContent shows under separate labels.
            device.KeywordAlarmInfo = KeywordLibManager.Instance.GetAlarmName(alarm.Keyword.AlarmType) + "(" +
                                      Encoding.GetEncoding(936).GetString(Convert.FromBase64String(alarm.Keyword.ExtraInfo)) + ")";
        }

        /// <summary>
        /// GNSS alarms have no shield check and no alarm link. Their state text comes from
        /// GetGnssAlarmState instead of the common mapping.
        /// </summary>
        public void OnReceivedGnssAlarm(string jsonStr)
        {
            var alarm = JsonHelper.DeserializeJsonToObject<GnssAlarmPushModel>(jsonStr);
            if (alarm?.Gnss == null) return;

            var device = DeviceManager.Instance.GetDevice(alarm.DevId);
            if (device == null) return;

            var alarmState = CommonHelper.GetGnssAlarmState(alarm.Gnss.AlarmState);
            // States 0, 1 and 3 are shown, and only state 2 gives flag 0. So state 3 stays active
            // here, while the common handlers would clear it.
            var showView = alarm.Gnss.AlarmState == 1 || alarm.Gnss.AlarmState == 0 || alarm.Gnss.AlarmState == 3;
            var alarmFlag = alarm.Gnss.AlarmState == 2 ? 0 : 1;
            
            var adjustedLatLng = CommonHelper.GetAdjustLatLng((int)alarm.Gnss.Lat, (int)alarm.Gnss.Lnt, alarm.Gnss.State);
            var lat = adjustedLatLng.Item1;
            var lng = adjustedLatLng.Item2;

            // 添加到车辆报警列表
            _eventAggregator.GetEvent<AddVehicleAlarmEvent>().Publish
                (new AddVehicleAlarmEventParam
                {
                    //车辆Id
                    DevId = alarm.DevId,
                    //车辆名称
                    DevName = device.DevName,
                    //报警时间
                    AlarmTime = alarm.Gnss.AlarmTime,
                    //报警地址
                    Location = CommonHelper.GetDefaultLocation(lat, lng),
                    //经纬度
                    Lat_lng = string.Format("{0:f6},{1:f6}", lat, lng),
                    Latitude = lat,
                    Longitude = lng,
                    //报警类型
                    AlarmType = PeripheralAlarmHelper.GetGnssAlarmTypeDesc(alarm.Gnss.AlarmType) + " " + alarmState,
                    //报警内容
                    AlarmContent = showView ? GetGnssAlarmContent(device, alarm.Gnss) : "",
                    //报警Id
                    AlarmId = alarm.Gnss.AlarmId
                });

            // n.b. 车辆报警状态
            var alarmType = 0x7100 + alarm.Gnss.AlarmType;
            // The key is computed only after the list entry, with base 0x7100, so type 1 gives
            // 28929. State 0 is tracked for expiry like the other handlers.
            AddInvalidAlarm(alarm.DevId, alarmType.ToString(), alarm.Gnss.AlarmState);
            // Unlike the other handlers, this one passes a text to the status store: the
            // over-speed summary. It is built for every GNSS type, not only for type 1 as in the
            // list content.
            var speedAlarm = GetGnssSpeedAlarm(alarm.Gnss);
            DeviceAlarmManager.Instance.AddOrUpdateSecurityAlarmStatus(alarm.DevId, alarmType.ToString(), speedAlarm, alarmFlag);
        }

        /// <summary>
        /// Uses base 0x7000, so type 5 gives 28677. Shielded alarms are dropped, content is shown
        /// for states 0 and 1, and active states start an alarm link. No confirm window or sound is
        /// raised.
        /// </summary>
        public void OnReceivedFiercelyDrivingAlarm(string jsonStr)
        {
            var alarm = JsonHelper.DeserializeJsonToObject<FiercelyDrivingAlarmPushModel>(jsonStr);
            if (alarm?.FiercelyDriving == null) return;

            var device = DeviceManager.Instance.GetDevice(alarm.DevId);
            if (device == null) return;

            // n.b. 报警屏蔽
            var alarmType = 0x7000 + alarm.FiercelyDriving.AlarmType;
            if (alarmType.IsAlarmShield(false)) return;

            var alarmState = CommonHelper.GetCommonAlarmState(alarm.FiercelyDriving.AlarmState);
            var showView = alarm.FiercelyDriving.AlarmState == 1 || alarm.FiercelyDriving.AlarmState == 0;
            var alarmFlag = alarm.FiercelyDriving.AlarmState > 1 ? 0 : 1;

            var adjustedLatLng = CommonHelper.GetAdjustLatLng((int)alarm.FiercelyDriving.Lat, (int)alarm.FiercelyDriving.Lnt, alarm.FiercelyDriving.State);
            var lat = adjustedLatLng.Item1;
            var lng = adjustedLatLng.Item2;

            // 添加到车辆报警列表
            _eventAggregator.GetEvent<AddVehicleAlarmEvent>().Publish
                (new AddVehicleAlarmEventParam
                {
                    //车辆Id
                    DevId = alarm.DevId,
                    //车辆名称
                    DevName = device.DevName,
                    //报警时间
                    AlarmTime = alarm.FiercelyDriving.AlarmTime,
                    //报警地址
                    Location = CommonHelper.GetDefaultLocation(lat, lng),
                    //经纬度
                    Lat_lng = string.Format("{0:f6},{1:f6}", lat, lng),
                    Latitude = lat,
                    Longitude = lng,
                    //报警类型
                    AlarmType = PeripheralAlarmHelper.GetFiercelyDriveAlarmTypeDesc(alarm.FiercelyDriving.AlarmType) + " " + alarmState,
                    //报警内容
                    AlarmContent = showView ? GetFiercelyDrivingAlarmContent(device, alarm.FiercelyDriving) : "",
                    //报警Id
                    AlarmId = alarm.FiercelyDriving.AlarmId
                });

            // n.b. 车辆报警状态
            AddInvalidAlarm(alarm.DevId, alarmType.ToString(), alarm.FiercelyDriving.AlarmState);
            DeviceAlarmManager.Instance.AddOrUpdateSecurityAlarmStatus(alarm.DevId, alarmType.ToString(), string.Empty, alarmFlag);

            // n.b. 报警生成危险事件(需联动终端则在得到终端是否为危险事件的回复后生成危险事件，其他则不需要等待其他操作)
            if (alarmFlag == 1)
                AlarmLinkHelper.Instance.DoSecurityAlarmLink(alarm.DevId, alarmType, alarm.FiercelyDriving.AlarmTime.ToDateTime());
        }

        /// <summary>
        /// Has no shield check. The key uses base 0x6800 and is computed after the list entry, then
        /// used for state-0 tracking, the status store and the alarm link.
        /// </summary>
        public void OnReceivedVehicleMonitorAlarm(string jsonStr)
        {
            var alarm = JsonHelper.DeserializeJsonToObject<VehicleMonitorAlarmPushModel>(jsonStr);
            if (alarm?.Monitor == null) return;

            var device = DeviceManager.Instance.GetDevice(alarm.DevId);
            if (device == null) return;

            var alarmState = CommonHelper.GetCommonAlarmState(alarm.Monitor.AlarmState);
            bool showView = alarm.Monitor.AlarmState == 1 || alarm.Monitor.AlarmState == 0;
            var alarmFlag = alarm.Monitor.AlarmState > 1 ? 0 : 1;

            var adjustedLatLng = CommonHelper.GetAdjustLatLng((int)alarm.Monitor.Lat, (int)alarm.Monitor.Lnt, alarm.Monitor.State);
            var lat = adjustedLatLng.Item1;
            var lng = adjustedLatLng.Item2;

            // 添加到车辆报警列表
            _eventAggregator.GetEvent<AddVehicleAlarmEvent>().Publish
                (new AddVehicleAlarmEventParam
                {
                    //车辆Id
                    DevId = alarm.DevId,
                    //车辆名称
                    DevName = device.DevName,
                    //报警时间
                    AlarmTime = alarm.Monitor.AlarmTime,
                    //报警地址
                    Location = CommonHelper.GetDefaultLocation(lat, lng),
                    //经纬度
                    Lat_lng = string.Format("{0:f6},{1:f6}", lat, lng),
                    Latitude = lat,
                    Longitude = lng,
                    //报警类型
                    AlarmType = PeripheralAlarmHelper.GetMonitorAlarmTypeDesc(alarm.Monitor.AlarmType) + " " + alarmState,
                    //报警内容
                    AlarmContent = showView ? GetMonitorAlarmContent(device, alarm.Monitor) : "",
                    //报警Id
                    AlarmId = alarm.Monitor.AlarmId
                });

            // n.b. 车辆报警状态
            var alarmType = 0x6800 + alarm.Monitor.AlarmType;
            AddInvalidAlarm(alarm.DevId, alarmType.ToString(), alarm.Monitor.AlarmState);
            DeviceAlarmManager.Instance.AddOrUpdateSecurityAlarmStatus(alarm.DevId, alarmType.ToString(), string.Empty, alarmFlag);

            // n.b. 报警生成危险事件(需联动终端则在得到终端是否为危险事件的回复后生成危险事件，其他则不需要等待其他操作)
            if (alarmFlag == 1)
                AlarmLinkHelper.Instance.DoSecurityAlarmLink(alarm.DevId, alarmType, alarm.Monitor.AlarmTime.ToDateTime());
        }

        /// <summary>
        /// Face-recognition alarms only add a list entry: no key, status or link. The content is
        /// filled whatever the alarm state, and the type text is the resource string followed
        /// directly by the state text.
        /// </summary>
        public void OnReceivedFaceAlarm(string jsonStr)
        {
            var alarm = JsonHelper.DeserializeJsonToObject<FaceRecognitionAlarmPushModel>(jsonStr);
            if (alarm?.FaceRecognition == null) return;

            var device = DeviceManager.Instance.GetDevice(alarm.DevId);
            if (device == null) return;

            var alarmState = CommonHelper.GetCommonAlarmState(alarm.FaceRecognition.AlarmState);

            var adjustedLatLng = CommonHelper.GetAdjustLatLng((int)alarm.FaceRecognition.Lat, (int)alarm.FaceRecognition.Lnt, alarm.FaceRecognition.State);
            var lat = adjustedLatLng.Item1;
            var lng = adjustedLatLng.Item2;

            // 添加到车辆报警列表
            _eventAggregator.GetEvent<AddVehicleAlarmEvent>().Publish
                (new AddVehicleAlarmEventParam
                {
                    //车辆Id
                    DevId = alarm.DevId,
                    //车辆名称
                    DevName = device.DevName,
                    //报警时间
                    AlarmTime = alarm.FaceRecognition.AlarmTime,
                    //报警地址
                    Location = CommonHelper.GetDefaultLocation(lat, lng),
                    //经纬度
                    Lat_lng = string.Format("{0:f6},{1:f6}", lat, lng),
                    Latitude = lat,
                    Longitude = lng,
                    //报警类型
                    AlarmType = ResourceHelper.FindKey("MainTypeFaceRecognition") + alarmState,
                    //报警内容
                    AlarmContent = GetFaceRecognitionAlarmContent(alarm.FaceRecognition),
                    //报警Id
                    AlarmId = alarm.FaceRecognition.AlarmId
                });
        }

        /// <summary>
        /// Illegal-report alarms also only add a list entry. The content is built before publishing
        /// and does not depend on the alarm state.
        /// </summary>
        public void OnReceivedIoAlarm(string jsonStr)
        {
            var alarm = JsonHelper.DeserializeJsonToObject<IllagalReportAlarmPushModel>(jsonStr);
            if (alarm?.IllagalReportData == null) return;

            var device = DeviceManager.Instance.GetDevice(alarm.DevId);
            if (device == null) return;

            var alarmState = CommonHelper.GetCommonAlarmState(alarm.IllagalReportData.AlarmState);

            var adjustedLatLng = CommonHelper.GetAdjustLatLng((int)alarm.IllagalReportData.Lat, (int)alarm.IllagalReportData.Lnt, alarm.IllagalReportData.State);
            var lat = adjustedLatLng.Item1;
            var lng = adjustedLatLng.Item2;

            var alarmContent = GetIllegalReportAlarmContent(alarm.IllagalReportData, device);

            // add to device alarm list
            _eventAggregator.GetEvent<AddVehicleAlarmEvent>().Publish
                (new AddVehicleAlarmEventParam
                {
                    //车辆Id
                    DevId = alarm.DevId,
                    //车辆名称
                    DevName = device.DevName,
                    //报警时间
                    AlarmTime = alarm.IllagalReportData.AlarmTime,
                    //报警地址
                    Location = CommonHelper.GetDefaultLocation(lat, lng),
                    //经纬度
                    Lat_lng = string.Format("{0:f6},{1:f6}", lat, lng),
                    Latitude = lat,
                    Longitude = lng,
                    //报警类型
                    AlarmType = PeripheralAlarmHelper.GetIllagalReportAlarmType(alarm.IllagalReportData.AlarmType) + alarmState,
                    //报警内容
                    AlarmContent = alarmContent,
                    //报警Id
                    AlarmId = alarm.IllagalReportData.AlarmId
                });
        }

        /// <summary>
        /// Publishes the tyre status and tyre alarm summaries for the device before the list entry.
        /// The list shows the alarm summary only for states 0 and 1.
        /// </summary>
        public void OnReceivedSuBiaoTpmsAlarm(string jsonStr)
        {
            var alarm = JsonHelper.DeserializeJsonToObject<SuBiaoTpmsStatusPushModel>(jsonStr);
            if (alarm?.Tpms == null) return;

            var device = DeviceManager.Instance.GetDevice(alarm.DevId);
            if (device == null) return;

            var alarmState = CommonHelper.GetCommonAlarmState(alarm.Tpms.AlarmState);
            bool showView = alarm.Tpms.AlarmState == 1 || alarm.Tpms.AlarmState == 0;

            var adjustedLatLng = CommonHelper.GetAdjustLatLng((int)alarm.Tpms.Lat, (int)alarm.Tpms.Lnt, alarm.Tpms.State);
            var lat = adjustedLatLng.Item1;
            var lng = adjustedLatLng.Item2;

            // Computed once and reused for both the tyre-status event and the list content.
            var devTpmsAlarm = PeripheralAlarmHelper.GetSuBiaoTpmsAlarmInfo(alarm.Tpms.Alarms);
            // n.b. report tpms status
            _eventAggregator.GetEvent<ReportTpmsStatusEvent>().Publish(
                new ReportDevTpmsInfoModel {
                    DevId = alarm.DevId,
                    DevTpmsStatus = PeripheralAlarmHelper.GetSuBiaoTpmsStatusInfo(alarm.Tpms.Alarms),
                    DevTpmsAlarmStatus = devTpmsAlarm,
                });

            // add to device alarm list
            _eventAggregator.GetEvent<AddVehicleAlarmEvent>().Publish
                (new AddVehicleAlarmEventParam
                {
                    //车辆Id
                    DevId = alarm.DevId,
                    //车辆名称
                    DevName = device.DevName,
                    //报警时间
                    AlarmTime = alarm.Tpms.AlarmTime,
                    //报警地址
                    Location = CommonHelper.GetDefaultLocation(lat, lng),
                    //经纬度
                    Lat_lng = string.Format("{0:f6},{1:f6}", lat, lng),
                    Latitude = lat,
                    Longitude = lng,
                    //报警类型
                    AlarmType = ResourceHelper.FindKey("TpmsAlarm") + " " + alarmState,
                    //报警内容
                    AlarmContent = showView ? devTpmsAlarm : "",
                    //报警Id
                    AlarmId = alarm.Tpms.AlarmId
                });
        }

        /// <summary>
        /// Does not look the device up. It uses the payload's VehicleNo as the name, resolves the
        /// address from the unadjusted Lat/Lnt, and always raises a popup, with no permission or
        /// remind-list check.
        /// </summary>
        public void OnReceivedTpmsAlarm(string jsonStr)
        {
            var alarm = JsonHelper.DeserializeJsonToObject<TpmsAlarmPushModel>(jsonStr);
            if (alarm == null || alarm.Tpms == null) return;

            var content = GetTpmsAlarmContent(alarm.Tpms);
            var tpmsInfo = PeripheralAlarmHelper.GetTpmsAlarmTypeDesc(alarm.Tpms.AlarmType);
            
            _eventAggregator.GetEvent<AddVehicleAlarmEvent>().Publish
                (new AddVehicleAlarmEventParam
                {
                    //车辆Id
                    DevId = alarm.DevId,
                    //车辆名称
                    DevName = alarm.VehicleNo,
                    //报警时间
                    AlarmTime = alarm.Tpms.AlarmTime,
                    //报警地址
                    Location = PositionToAddressHelper.GetAddress(alarm.Tpms.Lat, alarm.Tpms.Lnt),
                    //报警类型
                    AlarmType = tpmsInfo,
                    //报警内容
                    AlarmContent = content
                });

            // The popup shows the tyre content, or the type text when the content is empty, for
            // example when AlarmDesc is missing or does not have five parts.
            DoAlarmRemind(alarm.DevId, alarm.VehicleNo, alarm.Tpms.AlarmTime, tpmsInfo, content);
        }

        /// <summary>
        /// Handles alarms whose main type comes in the payload. GetActiveSafeAlarmExtraInfo returns
        /// a tuple: Item1 is appended to the type text and Item2 goes into the content. There is no
        /// shield check and no showView gate, so the content is always built.
        /// </summary>
        public void OnReceivedActiveSafeAlarm(string jsonStr)
        {
            var alarm = JsonHelper.DeserializeJsonToObject<ActiveSafeAlarmPushModel>(jsonStr);
            if (alarm?.ActiveSafe == null) return;

            var device = DeviceManager.Instance.GetDevice(alarm.DevId);
            if (device == null) return;

            var extendInfo = PeripheralAlarmHelper.GetActiveSafeAlarmExtraInfo(alarm.ActiveSafe.MainType, alarm.ActiveSafe.AlarmType, alarm.ActiveSafe.ExtInfo);

            // Here only states above 2 clear the alarm. State 2 still gives flag 1, whereas the
            // common handlers give flag 0 for it.
            var alarmFlag = alarm.ActiveSafe.AlarmState > 2 ? 0 : 1;

            var adjustedLatLng = CommonHelper.GetAdjustLatLng((int)alarm.ActiveSafe.Lat, (int)alarm.ActiveSafe.Lnt, alarm.ActiveSafe.State);
            var lat = adjustedLatLng.Item1;
            var lng = adjustedLatLng.Item2;

            // add to device alarm list
            _eventAggregator.GetEvent<AddVehicleAlarmEvent>().Publish
                (new AddVehicleAlarmEventParam
                {
                    //车辆Id
                    DevId = alarm.DevId,
                    //车辆名称
                    DevName = device.DevName,
                    //报警时间
                    AlarmTime = alarm.ActiveSafe.AlarmTime,
                    //报警地址
                    Location = CommonHelper.GetDefaultLocation(lat, lng),
                    //经纬度
                    Lat_lng = string.Format("{0:f6},{1:f6}", lat, lng),
                    Latitude = lat,
                    Longitude = lng,
                    //报警类型
                    AlarmType = PeripheralAlarmHelper.GetPeripheralAlarmTypeDesc(alarm.ActiveSafe.MainType, alarm.ActiveSafe.AlarmType) + " " + extendInfo.Item1,
                    //报警内容
                    AlarmContent = GetActiveSafeAlarmContent(device, alarm.ActiveSafe, extendInfo.Item2),
                    //报警Id
                    AlarmId = alarm.ActiveSafe.AlarmId
                });

            // n.b. 车辆报警状态
            var alarmType = (alarm.ActiveSafe.MainType << 12) + alarm.ActiveSafe.AlarmType;
            // The key shifts the main type left by 12 bits and adds the sub type, so main 203 and
            // type 2 give 203*4096+2 = 831490. Only main type 203 is tracked for state-0 expiry,
            // while every main type updates the status store.
            if (alarm.ActiveSafe.MainType == 203)
            {
                AddInvalidAlarm(alarm.DevId, alarmType.ToString(), alarm.ActiveSafe.AlarmState);
            }
            DeviceAlarmManager.Instance.AddOrUpdateSecurityAlarmStatus(alarm.DevId, alarmType.ToString(), string.Empty, alarmFlag);

            // n.b. 报警生成危险事件(需联动终端则在得到终端是否为危险事件的回复后生成危险事件，其他则不需要等待其他操作)
            if (alarmFlag == 1)
                AlarmLinkHelper.Instance.DoSecurityAlarmLink(alarm.DevId, alarmType, alarm.ActiveSafe.AlarmTime.ToDateTime());
        }

        /// <summary>
        /// Reports an uploaded attachment. A list entry is always published. Then, for main types
        /// other than 201 and only when Flag is 1, it builds a detail model, may raise a popup and
        /// may open a critical-alarm video window. The device is looked up late and may be null, in
        /// which case driver and phone stay null.
        /// </summary>
        public void OnReceivedAttachmentUploadCompleted(string jsonStr)
        {
            var alarm = JsonHelper.DeserializeJsonToObject<AttachmentNotifyAlarmPushModel>(jsonStr);
            if (alarm?.AttachmentNotifyData == null) return;

            CommonHelper.GetAlarmState(alarm.AttachmentNotifyData.AlarmState);

            // Lat and Lnt go in without an int cast, and VehicleStatus serves as the state. The
            // adjusted pair feeds the list entry and the model's Lat and Lng.
            var adjustedLatLng = CommonHelper.GetAdjustLatLng(alarm.AttachmentNotifyData.Lat, alarm.AttachmentNotifyData.Lnt, alarm.AttachmentNotifyData.VehicleStatus);
            var lat = adjustedLatLng.Item1;
            var lng = adjustedLatLng.Item2;

            // Main type 201 gets the single-argument content (upload text, speed, altitude) and
            // returns right after publishing, so it never gets a popup or window even when Flag is
            // 1.
            if (alarm.Type == 201)
            {
                _eventAggregator.GetEvent<AddVehicleAlarmEvent>().Publish
               (new AddVehicleAlarmEventParam
               {
                   //车辆Id
                   DevId = alarm.DevId,
                   url = alarm.AttachmentNotifyData.Url,
                   flag = alarm.Flag,
                   //车辆名称
                   DevName = alarm.VehicleNo,
                   //报警时间
                   AlarmTime = alarm.AttachmentNotifyData.AlarmTime,
                   //报警地址
                   Location = CommonHelper.GetDefaultLocation(lat, lng),
                   //经纬度
                   Lat_lng = string.Format("{0:f6},{1:f6}", lat, lng),
                   Latitude = lat,
                   Longitude = lng,
                   //报警类型
                   AlarmType = ResourceHelper.FindKey("UploadSuccess"),
                   //报警内容
                   AlarmContent = GetAttachmentNotifyContent(alarm.AttachmentNotifyData),
                   //报警Id
                   AlarmId = alarm.AttachmentNotifyData.AlarmId
               });
                return;
            }
            else
            {
                _eventAggregator.GetEvent<AddVehicleAlarmEvent>().Publish
               (new AddVehicleAlarmEventParam
               {
                   //车辆Id
                   DevId = alarm.DevId,
                   url = alarm.AttachmentNotifyData.Url,
                   flag = alarm.Flag,
                   //车辆名称
                   DevName = alarm.VehicleNo,
                   //报警时间
                   AlarmTime = alarm.AttachmentNotifyData.AlarmTime,
                   //报警地址
                   Location = CommonHelper.GetDefaultLocation(lat, lng),
                   //经纬度
                   Lat_lng = string.Format("{0:f6},{1:f6}", lat, lng),
                   Latitude = lat,
                   Longitude = lng,
                   //报警类型
                   AlarmType = ResourceHelper.FindKey("UploadSuccess"),
                   //报警内容
                   AlarmContent = GetAttachmentNotifyContent(alarm.Type, alarm.AttachmentNotifyData),
                   //报警Id
                   AlarmId = alarm.AttachmentNotifyData.AlarmId
               });
            }

            // Item1 is the type description for the popup, and Item2 is the key matched against
            // RemindAlarms. It is computed before the Flag check but used only inside it.
            var alarmTypeData = GetAttachmentNotifyAlarmTypeInfo(alarm.Type, alarm.AttachmentNotifyData);
            
            if (alarm.Flag == 1)//有标志时弹窗，其他一律不弹窗
            {
                var device = DeviceManager.Instance.GetDevice(alarm.DevId);

                // Checks that AlarmTime parses as a date. When it does not, the list entry has
                // already gone out, but no model, popup or window follows, and the later
                // Convert.ToDateTime calls on the same text cannot throw.
                try
                {
                    Convert.ToDateTime(alarm.AttachmentNotifyData.AlarmTime);
                }
                catch (Exception)
                {
                    return;
                }

                var peripheralAlarm = new PeripheralAlarmModel
                {
                    DevId = alarm.DevId,
                    DevName = alarm.VehicleNo,
                    DriverName = device?.OndutyDriver,
                    Tel = device?.szTel,
                    AlarmTime = Convert.ToDateTime(alarm.AttachmentNotifyData.AlarmTime),
                    AttachmentUrl = alarm.AttachmentNotifyData.ZipUrl,
                    Speed = CommonHelper.GetSpeedWithUnit(alarm.AttachmentNotifyData.VehicleSpeed),
                    Altitude = $"{alarm.AttachmentNotifyData.VehicleAltitude}m",
                    AlarmId = alarm.AttachmentNotifyData.AlarmId,
                    UniqueId = alarm.AttachmentNotifyData.UniqueId,
                    ProcessId = alarm.AttachmentNotifyData.ProcessId,
                    MainType = alarm.Type,
                    SrcAlarmType = alarm.AttachmentNotifyData.AlarmType,
                    Level = alarm.AttachmentNotifyData.AlarmLevel
                };
                // When BitGet reports 1 at position 11 or 12 of VehicleStatus, the payload's
                // latitude or longitude is negated in place. A positive value then becomes its
                // negative.
                peripheralAlarm.IsSouthLat = BitHelper.BitGet(11, alarm.AttachmentNotifyData.VehicleStatus) == 1;
                peripheralAlarm.IsWestLng = BitHelper.BitGet(12, alarm.AttachmentNotifyData.VehicleStatus) == 1;
                alarm.AttachmentNotifyData.Lat = peripheralAlarm.IsSouthLat
                    ? -alarm.AttachmentNotifyData.Lat
                    : alarm.AttachmentNotifyData.Lat;
                alarm.AttachmentNotifyData.Lnt = peripheralAlarm.IsWestLng
                    ? -alarm.AttachmentNotifyData.Lnt
                    : alarm.AttachmentNotifyData.Lnt;
                // Lat_lng and Location use these signed, unformatted payload values, while Lat and
                // Lng below keep the adjusted pair from earlier, so the model carries both forms.
                peripheralAlarm.Lat_lng = $"{alarm.AttachmentNotifyData.Lat},{alarm.AttachmentNotifyData.Lnt}";
                peripheralAlarm.Location = CommonHelper.GetDefaultLocation(alarm.AttachmentNotifyData.Lat, alarm.AttachmentNotifyData.Lnt);
                peripheralAlarm.Lat = lat;
                peripheralAlarm.Lng = lng;
                peripheralAlarm.AlarmLevel = PeripheralAlarmHelper.GetAlarmLevelDesc(alarm.AttachmentNotifyData.AlarmLevel);
                peripheralAlarm.AlarmType = PeripheralAlarmHelper.GetPeripheralAlarmTypeDesc(alarm.Type, alarm.AttachmentNotifyData.AlarmType);
                peripheralAlarm.AlarmTypeId = (uint)alarm.Type;
                // Uses the same bit positions (0 to 5 and 10) as GetVehicleStatus, but stores each
                // result in its own field instead of a joined string.
                peripheralAlarm.AccStatus = PeripheralAlarmHelper.GetAccStatus(PeripheralAlarmHelper.GetVehicleStatusDesc(alarm.AttachmentNotifyData.VehicleStatus, 0));
                peripheralAlarm.LeftTurnStatus = PeripheralAlarmHelper.GetLeftTurnStatus(PeripheralAlarmHelper.GetVehicleStatusDesc(alarm.AttachmentNotifyData.VehicleStatus, 1));
                peripheralAlarm.RightTurnStatus = PeripheralAlarmHelper.GetRightTurnStatus(PeripheralAlarmHelper.GetVehicleStatusDesc(alarm.AttachmentNotifyData.VehicleStatus, 2));
                peripheralAlarm.WiperStatus = PeripheralAlarmHelper.GetWiperStatus(PeripheralAlarmHelper.GetVehicleStatusDesc(alarm.AttachmentNotifyData.VehicleStatus, 3));
                peripheralAlarm.BrakeStatus = PeripheralAlarmHelper.GetBrakeStatus(PeripheralAlarmHelper.GetVehicleStatusDesc(alarm.AttachmentNotifyData.VehicleStatus, 4));
                peripheralAlarm.CardStatus = PeripheralAlarmHelper.GetCardStatus(PeripheralAlarmHelper.GetVehicleStatusDesc(alarm.AttachmentNotifyData.VehicleStatus, 5));
                peripheralAlarm.GpsStatus = PeripheralAlarmHelper.GetGpsStatus(PeripheralAlarmHelper.GetVehicleStatusDesc(alarm.AttachmentNotifyData.VehicleStatus, 10));

                // Published before any popup decision, so subscribers see every Flag-1 upload
                // whatever the user's permissions.
                _eventAggregator.GetEvent<AttachmentUploadSuccessEvent>().Publish(peripheralAlarm);

                // With the shanDongCalnoBex permission, the popup shows only for alarm types in
                // RemindAlarms. Without it, the popup always shows.
                if (UserPrivilegeManager.Instance.HasXmlPermission("config.shanDongCalnoBex"))
                {
                    // For ADAS, DSM and BSD, Item2 uses the same offset keys as the live handlers,
                    // so one RemindAlarms entry covers both paths. Other main types are looked up
                    // by their raw type.
                    if (DeviceAlarmManager.Instance.RemindAlarms.Contains(alarmTypeData.Item2))
                    {
                        // The callback republishes the same model as a detail-window event when
                        // the popup's view command runs.
                        DoAlarmAnalyseRemind(alarm.VehicleNo, alarm.Type, alarmTypeData.Item1, alarm.AttachmentNotifyData.AlarmTime,
                         () =>
                         {
                             _eventAggregator.GetEvent<ShowAlarmAnalyseWindowEvent>().Publish(peripheralAlarm);
                         }, true);
                    }
                }
                else
                {
                    DoAlarmAnalyseRemind(alarm.VehicleNo, alarm.Type, alarmTypeData.Item1, alarm.AttachmentNotifyData.AlarmTime,
                     () =>
                     {
                         _eventAggregator.GetEvent<ShowAlarmAnalyseWindowEvent>().Publish(peripheralAlarm);
                     }, true);
                }

                // The video-window event is published from a thread-pool task, so this method
                // returns without waiting for that publish.
                if (_appGlobalData.EnableCriticalAlarmVideoWindow)
                {
                    Task.Run(() =>
                    {
                        _eventAggregator.GetEvent<ShowCriticalAlarmVideoWindowEvent>().Publish(peripheralAlarm);
                    });
                }
            }
        }

        /// <summary>
        /// Uses GetGnssAlarmState for the state text but the common flag rule, and has no shield
        /// check. The key uses base 0x7200, so type 1 gives 29185.
        /// </summary>
        public void OnReceivedWeightAlarm(string jsonStr)
        {
            var alarm = JsonHelper.DeserializeJsonToObject<WeightLimitAlarmPushModel>(jsonStr);
            if (alarm?.WeightLimit == null) return;

            var device = DeviceManager.Instance.GetDevice(alarm.DevId);
            if (device == null) return;

            var alarmState = CommonHelper.GetGnssAlarmState(alarm.WeightLimit.AlarmState);
            var showView = alarm.WeightLimit.AlarmState == 1 || alarm.WeightLimit.AlarmState == 0;
            var alarmFlag = alarm.WeightLimit.AlarmState > 1 ? 0 : 1;

            var adjustedLatLng = CommonHelper.GetAdjustLatLng((int)alarm.WeightLimit.Lat, (int)alarm.WeightLimit.Lnt, alarm.WeightLimit.State);
            var lat = adjustedLatLng.Item1;
            var lng = adjustedLatLng.Item2;

            // 添加到车辆报警列表
            _eventAggregator.GetEvent<AddVehicleAlarmEvent>().Publish
                (new AddVehicleAlarmEventParam
                {
                    //车辆Id
                    DevId = alarm.DevId,
                    //车辆名称
                    DevName = device.DevName,
                    //报警时间
                    AlarmTime = alarm.WeightLimit.AlarmTime,
                    //报警地址
                    Location = CommonHelper.GetDefaultLocation(lat, lng),
                    //经纬度
                    Lat_lng = string.Format("{0:f6},{1:f6}", lat, lng),
                    Latitude = lat,
                    Longitude = lng,
                    //报警类型
                    AlarmType = PeripheralAlarmHelper.GetWeightLimitAlarmTypeDesc(alarm.WeightLimit.AlarmType) + " " + alarmState,
                    //报警内容
                    AlarmContent = showView ? GetWeightLimitAlarmContent(device, alarm.WeightLimit) : "",
                    //报警Id
                    AlarmId = alarm.WeightLimit.AlarmId
                });

            // n.b. 车辆报警状态
            var alarmType = 0x7200 + alarm.WeightLimit.AlarmType;
            AddInvalidAlarm(alarm.DevId, alarmType.ToString(), alarm.WeightLimit.AlarmState);
            DeviceAlarmManager.Instance.AddOrUpdateSecurityAlarmStatus(alarm.DevId, alarmType.ToString(), string.Empty, alarmFlag);

            // n.b. 报警生成危险事件(需联动终端则在得到终端是否为危险事件的回复后生成危险事件，其他则不需要等待其他操作)
            if (alarmFlag == 1)
                AlarmLinkHelper.Instance.DoSecurityAlarmLink(alarm.DevId, alarmType, alarm.WeightLimit.AlarmTime.ToDateTime());
        }

        /// <summary>
        /// Mirrors the weight handler with base 0x7300, so type 1 gives 29441.
        /// </summary>
        public void OnReceivedHeightAlarm(string jsonStr)
        {
            var alarm = JsonHelper.DeserializeJsonToObject<HeightLimitAlarmPushModel>(jsonStr);
            if (alarm?.HeightLimit == null) return;

            var device = DeviceManager.Instance.GetDevice(alarm.DevId);
            if (device == null) return;

            var alarmState = CommonHelper.GetGnssAlarmState(alarm.HeightLimit.AlarmState);
            var showView = alarm.HeightLimit.AlarmState == 1 || alarm.HeightLimit.AlarmState == 0;
            var alarmFlag = alarm.HeightLimit.AlarmState > 1 ? 0 : 1;

            var adjustedLatLng = CommonHelper.GetAdjustLatLng((int)alarm.HeightLimit.Lat, (int)alarm.HeightLimit.Lnt, alarm.HeightLimit.State);
            var lat = adjustedLatLng.Item1;
            var lng = adjustedLatLng.Item2;

            // 添加到车辆报警列表
            _eventAggregator.GetEvent<AddVehicleAlarmEvent>().Publish
                (new AddVehicleAlarmEventParam
                {
                    //车辆Id
                    DevId = alarm.DevId,
                    //车辆名称
                    DevName = device.DevName,
                    //报警时间
                    AlarmTime = alarm.HeightLimit.AlarmTime,
                    //报警地址
                    Location = CommonHelper.GetDefaultLocation(lat, lng),
                    //经纬度
                    Lat_lng = string.Format("{0:f6},{1:f6}", lat, lng),
                    Latitude = lat,
                    Longitude = lng,
                    //报警类型
                    AlarmType = PeripheralAlarmHelper.GetHeightLimitAlarmTypeDesc(alarm.HeightLimit.AlarmType) + " " + alarmState,
                    //报警内容
                    AlarmContent = showView ? GetHeightLimitAlarmContent(device, alarm.HeightLimit) : "",
                    //报警Id
                    AlarmId = alarm.HeightLimit.AlarmId
                });

            // n.b. 车辆报警状态
            var alarmType = 0x7300 + alarm.HeightLimit.AlarmType;
            AddInvalidAlarm(alarm.DevId, alarmType.ToString(), alarm.HeightLimit.AlarmState);
            DeviceAlarmManager.Instance.AddOrUpdateSecurityAlarmStatus(alarm.DevId, alarmType.ToString(), string.Empty, alarmFlag);

            // n.b. 报警生成危险事件(需联动终端则在得到终端是否为危险事件的回复后生成危险事件，其他则不需要等待其他操作)
            if (alarmFlag == 1)
                AlarmLinkHelper.Instance.DoSecurityAlarmLink(alarm.DevId, alarmType, alarm.HeightLimit.AlarmTime.ToDateTime());
        }

        /// <summary>
        /// Records or refreshes the time a state-0 alarm was seen, keyed by device and alarm key.
        /// Any other state, or an empty device id, is ignored, so only state-0 alarms are ever
        /// reset by the timer.
        /// </summary>
        private void AddInvalidAlarm(string devId, string alarmType, int alarmState)
        {
            if (string.IsNullOrEmpty(devId)) return;

            if (alarmState != 0) return;

            CommonHelper.LogDebug("add no state alarm: devId(" + devId + "),alarmType(" + alarmType + ")");

            Dictionary<string, DateTime> dict;
            if (_noStateAlarms.TryGetValue(devId, out dict))
            {
                DateTime time;
                if (dict.TryGetValue(alarmType, out time))
                {
                    // Refreshing an existing key is what keeps a repeatedly reported state-0 alarm
                    // active past the timeout.
                    dict[alarmType] = DateTime.Now;
                }
                else
                {
                    dict.Add(alarmType, DateTime.Now);
                }
            }
            else
            {
                _noStateAlarms.TryAdd(devId, new Dictionary<string, DateTime> { { alarmType, DateTime.Now } });
            }
        }

        /// <summary>
        /// Builds the detail text in a fixed order: level, attachment count, deviation type,
        /// lane-marker type, then vehicle status. Parts that resolve to empty strings are left out.
        /// </summary>
        private string GetAdasAlarmContent(DeviceModel device, AdasAlarmParams adas)
        {
            var content = new List<string>();

            // 报警等级
            AddAlarmStatus(PeripheralAlarmHelper.GetAlarmLevelDesc(adas.AlarmLevel), content);

            // 附件数量
            AddAlarmStatus($"{ResourceHelper.FindKey("AttachmentNum")}({adas.AttachFileNum})", content);

            // 偏离类型
            AddAlarmStatus(PeripheralAlarmHelper.GetDeviateTypeDesc(adas.OffsetType), content);

            // 路面标识
            AddAlarmStatus(PeripheralAlarmHelper.GetLaneMarkerTypeDesc(adas.RoadSignType), content);

            // 车辆状态
            GetVehicleStatus(device, adas.State, content);

            return content.JoinTogether(',');
        }

        /// <summary>
        /// Uses the ADAS layout without the deviation and marker parts. The fatigue level is added
        /// only for DSM type 1.
        /// </summary>
        private string GetDsmAlarmContent(DeviceModel device, DsmAlarmParams dsm)
        {
            var content = new List<string>();

            // 报警等级
            AddAlarmStatus(PeripheralAlarmHelper.GetAlarmLevelDesc(dsm.AlarmLevel), content);

            // 附件数量
            AddAlarmStatus($"{ResourceHelper.FindKey("AttachmentNum")}({dsm.AttachFileNum})", content);

            // n.b. 只有疲劳告警才有疲劳等级
            if (dsm.AlarmType == 1)
            {
                AddAlarmStatus($"{ResourceHelper.FindKey("EvidenceQueryFatigueLevelColHeader")}:{PeripheralAlarmHelper.GetFatigueLevelDesc(dsm.FatiguedStrength)}", content);
            }

            // 车辆状态
            GetVehicleStatus(device, dsm.State, content);

            return content.JoinTogether(',');
        }

        /// <summary>
        /// The extra info is added directly rather than through AddAlarmStatus, so it is kept even
        /// when empty. Main type 203 gets no vehicle status.
        /// </summary>
        private string GetActiveSafeAlarmContent(DeviceModel device, ActiveSafeAlarmParams activeSafe, string extendInfo)
        {
            var content = new List<string>();

            // 报警等级
            AddAlarmStatus(PeripheralAlarmHelper.GetAlarmLevelDesc(activeSafe.AlarmLevel), content);

            // 附件数量
            AddAlarmStatus($"{ResourceHelper.FindKey("AttachmentNum")}({activeSafe.AttachFileNum})", content);

            content.Add(extendInfo);
            // n.b. 疲劳驾驶没有车辆状态
            if (activeSafe.MainType != 203)
            {
                GetVehicleStatus(device, activeSafe.State, content);
            }

            return content.JoinTogether(',');
        }

        /// <summary>
        /// Shows the attachment count followed by the vehicle status. BSD alarms use the same
        /// layout below.
        /// </summary>
        private string GetMonitorAlarmContent(DeviceModel device, VehicleMonitorAlarmParams monitor)
        {
            var content = new List<string>();

            // 附件数量
            AddAlarmStatus($"{ResourceHelper.FindKey("AttachmentNum")}({monitor.AttachFileNum})", content);

            // 车辆状态
            GetVehicleStatus(device, monitor.State, content);

            return content.JoinTogether(',');
        }

        private string GetBsdAlarmContent(DeviceModel device, BsdAlarmParams bsd)
        {
            var content = new List<string>();

            // 附件数量
            AddAlarmStatus($"{ResourceHelper.FindKey("AttachmentNum")}({bsd.AttachFileNum})", content);

            // 车辆状态
            GetVehicleStatus(device, bsd.State, content);

            return content.JoinTogether(',');
        }

        /// <summary>
        /// The keyword and recognition result are shown only when ExtraInfo decodes to exactly 128
        /// bytes. Bytes 0 to 63 are the keyword and bytes 64 to 127 the result, each converted with
        /// code page 936. Any other length leaves only the count and vehicle status.
        /// </summary>
        private string GetKeywordAlarmContent(DeviceModel device, KeywordAlarmParams keyword)
        {
            var content = new List<string>();

            // 附件数量
            AddAlarmStatus($"{ResourceHelper.FindKey("AttachmentNum")}({keyword.AttachFileNum})", content);

            // 车辆状态
            GetVehicleStatus(device, keyword.State, content);

            // 关键词
            var extraInfo = Convert.FromBase64String(keyword.ExtraInfo);
            if (extraInfo.Length == 128)
            {
                content.Add($"{ResourceHelper.FindKey("KeyWordColHeader")}:{extraInfo.Take(64).ToArray().BytesToString(Encoding.GetEncoding(936))}");
                content.Add($"{ResourceHelper.FindKey("SpeechRecognizeResult")}:{extraInfo.Skip(64).Take(64).ToArray().BytesToString(Encoding.GetEncoding(936))}");
            }
            return content.JoinTogether(',');
        }

        /// <summary>
        /// Type 1 adds the over-speed summary and type 4 the covered camera channel. Other types
        /// get only the attachment count and vehicle status.
        /// </summary>
        private string GetGnssAlarmContent(DeviceModel device, GnssAlarmParams gnss)
        {
            var content = new List<string>();

            // 附件数量
            AddAlarmStatus($"{ResourceHelper.FindKey("AttachmentNum")}({gnss.AttachFileNum})", content);

            // n.b. 速度预警需要显示的信息
            if (gnss.AlarmType == 1)
            {
                AddAlarmStatus(GetGnssSpeedAlarm(gnss), content);
            }
            // n.b. 摄像头遮挡也显示的信息
            else if (gnss.AlarmType == 4)
            {
                AddAlarmStatus(GetGnssCameraCoveredAlarm(gnss), content);
            }

            // 车辆状态
            GetVehicleStatus(device, gnss.State, content);

            return content.JoinTogether(',');
        }

        /// <summary>
        /// The threshold text comes from GetFiercelyDrivingAlarm and is dropped when empty, which
        /// happens for types outside 1 to 7.
        /// </summary>
        private string GetFiercelyDrivingAlarmContent(DeviceModel device, FiercelyDrivingAlarmParams fiercelyDriving)
        {
            var content = new List<string>();

            // 附件数量
            AddAlarmStatus($"{ResourceHelper.FindKey("AttachmentNum")}({fiercelyDriving.AttachFileNum})", content);

            AddAlarmStatus(GetFiercelyDrivingAlarm(fiercelyDriving), content);

            // 车辆状态
            GetVehicleStatus(device, fiercelyDriving.State, content);

            return content.JoinTogether(',');
        }

        private string GetWeightLimitAlarmContent(DeviceModel device, WeightLimitAlarmParams weightLimit)
        {
            var content = new List<string>();

            // 附件数量
            AddAlarmStatus($"{ResourceHelper.FindKey("AttachmentNum")}({weightLimit.AttachFileNum})", content);

            AddAlarmStatus(GetWeightLimitAlarm(weightLimit), content);

            // 车辆状态
            GetVehicleStatus(device, weightLimit.State, content);

            return content.JoinTogether(',');
        }

        /// <summary>
        /// Reads two 16-bit values in network order from the Base64 ExtInfo: current weight, then
        /// limit. Each raw value is multiplied by 10 and divided by 1000, so raw 2500 (bytes 09 C4)
        /// gives 25.0t. Type 1 labels the limit as the vehicle limit and type 2 as the road limit;
        /// other types leave the limit empty. An empty ExtInfo returns an empty string, which the
        /// caller skips.
        /// </summary>
        private string GetWeightLimitAlarm(WeightLimitAlarmParams weightLimit)
        {
            var content = new List<string>();
            if (string.IsNullOrEmpty(weightLimit.ExtInfo)) return string.Empty;

            using (var stream = new MemoryStream(Convert.FromBase64String(weightLimit.ExtInfo)))
            using (var reader = new BinaryReader(stream))
            {
                // BinaryReader reads little-endian. NetworkToHostOrder swaps the bytes back on a
                // little-endian host, so the first byte is the high byte.
                var current = IPAddress.NetworkToHostOrder(reader.ReadInt16()) * 10 / 1000.0f;
                content.Add($"{ResourceHelper.FindKey("Jt808WeightCurrent")}:{current:F1}t");

                var limit = IPAddress.NetworkToHostOrder(reader.ReadInt16()) * 10 / 1000.0f;
                string limitContent = string.Empty;
                if (weightLimit.AlarmType == 1)
                {
                    limitContent = $"{ResourceHelper.FindKey("Jt808WeightVehicleLimit")}:{limit:F1}t";
                }
                else if (weightLimit.AlarmType == 2)
                {
                    limitContent = $"{ResourceHelper.FindKey("Jt808WeightRoadLimit")}:{limit:F1}t";
                }
                content.Add(limitContent);
            }
            return content.JoinTogether(',');
        }

        private string GetHeightLimitAlarmContent(DeviceModel device, HeightLimitAlarmParams heightLimit)
        {
            var content = new List<string>();

            // 附件数量
            AddAlarmStatus($"{ResourceHelper.FindKey("AttachmentNum")}({heightLimit.AttachFileNum})", content);

            AddAlarmStatus(GetHeightLimitAlarm(heightLimit), content);

            // 车辆状态
            GetVehicleStatus(device, heightLimit.State, content);

            return content.JoinTogether(',');
        }

        /// <summary>
        /// Uses the same two fields as the weight text but divides by 1000 only, so raw 4000 (bytes
        /// 0F A0) gives 4.0m. Only type 1 gets a labelled limit.
        /// </summary>
        private string GetHeightLimitAlarm(HeightLimitAlarmParams heightLimit)
        {
            var content = new List<string>();
            if (string.IsNullOrEmpty(heightLimit.ExtInfo)) return string.Empty;

            using (var stream = new MemoryStream(Convert.FromBase64String(heightLimit.ExtInfo)))
            using (var reader = new BinaryReader(stream))
            {
                var current = IPAddress.NetworkToHostOrder(reader.ReadInt16()) / 1000.0f;
                content.Add($"{ResourceHelper.FindKey("Jt808HeightCurrent")}:{current:F1}m");

                var limit = IPAddress.NetworkToHostOrder(reader.ReadInt16()) / 1000.0f;
                string limitContent = string.Empty;
                if (heightLimit.AlarmType == 1)
                {
                    limitContent = $"{ResourceHelper.FindKey("Jt808HeightLimit")}:{limit:F1}m";
                }
                content.Add(limitContent);
            }
            return content.JoinTogether(',');
        }

        /// <summary>
        /// Types 1 to 3 show the time threshold and AlarmThreshold1 as the acceleration threshold.
        /// Types 4 to 7 show the time threshold, AlarmThreshold1 as a speed with unit, and
        /// AlarmThreshold2 in RPM. Any other type returns an empty string.
        /// </summary>
        private string GetFiercelyDrivingAlarm(FiercelyDrivingAlarmParams fiercelyDriving)
        {
            string alarmStatus = string.Empty;
            if (fiercelyDriving.AlarmType >= 1 && fiercelyDriving.AlarmType <= 3)
            {
                alarmStatus= $"{ResourceHelper.FindKey("EvidenceQueryTimeThresholdColHeader")}:{fiercelyDriving.TimeThreshold}s," +
                    $"{ResourceHelper.FindKey("EvidenceQueryGravityAccelerateThresholdColHeader")}:{fiercelyDriving.AlarmThreshold1}";
            }
            else if (fiercelyDriving.AlarmType >= 4 && fiercelyDriving.AlarmType <= 7)
            {
                alarmStatus = $"{ResourceHelper.FindKey("EvidenceQueryTimeThresholdColHeader")}:{fiercelyDriving.TimeThreshold}s," +
                    $"{ResourceHelper.FindKey("EvidenceQueryAlarmSpeedThresholdColHeader")}:{CommonHelper.GetSpeedWithUnit(fiercelyDriving.AlarmThreshold1)}," +
                    $"{ResourceHelper.FindKey("EvidenceQueryAlarmEngineSpeedThresholdColHeader")}:{fiercelyDriving.AlarmThreshold2}RPM";
            }
            return alarmStatus;
        }

        /// <summary>
        /// Returns "kind(device limit,road limit)", with the over-speed kind first and both limits
        /// formatted with a speed unit. The same text is passed to the status store for every GNSS
        /// alarm.
        /// </summary>
        private string GetGnssSpeedAlarm(GnssAlarmParams gnss)
        {
            var content = new List<string>();

            // 进入出去
            var type = PeripheralAlarmHelper.GetGnssOverspeedTypeDesc(gnss.OverSpeedType);

            var info1 = $"{ResourceHelper.FindKey("EvidenceQueryDevOverspeedLimitColHeader")}:{CommonHelper.GetSpeedWithUnit(gnss.DevMaxSpeed)}";
            var info2 = $"{ResourceHelper.FindKey("EvidenceQueryRoadOverspeedLimitColHeader")}:{CommonHelper.GetSpeedWithUnit(gnss.SpeedLimitSpan)}";
            content.Add(info1);
            content.Add(info2);

            return $"{type}({content.JoinTogether(',')})";
        }

        /// <summary>
        /// Takes the covered camera channel from OverSpeedType, the same payload field the speed
        /// summary reads as an over-speed kind.
        /// </summary>
        private string GetGnssCameraCoveredAlarm(GnssAlarmParams gnss)
        {
            var content = new List<string>();

            var channelInfo = PeripheralAlarmHelper.GetGnssCameraCoveredChannel(gnss.OverSpeedType);
            content.Add(channelInfo);

            return content.JoinTogether(',');
        }

        /// <summary>
        /// AlarmDesc must split on ';' into exactly five parts, otherwise the result is empty. The
        /// tyre part (index 1) always comes first. Types 233 and 236 then add part 3 as sent, type
        /// 234 adds part 2 times 0.1 with "(V)", and type 237 adds part 4 with ℃. Example:
        /// "0;FL;350;60;0" with type 234 gives the tyre text and "35(V)".
        /// </summary>
        private string GetTpmsAlarmContent(TpmsAlarmParams tpms)
        {
            if (tpms?.AlarmDesc == null) return string.Empty;
            var tpmsAlarm = tpms.AlarmDesc.Split(';');
            // n.b. 5个部分，分别为：状态；轮胎位置；气压；温度；漏气率
            if (tpmsAlarm.Length != 5) return string.Empty;
            var infos = new List<string>();

            var tireName = $"{ResourceHelper.FindKey("Jt808TpmsAlarmTireName")}:{tpmsAlarm[1]}";
            AddAlarmStatus(tireName, infos);
            if (tpms.AlarmType == 233 || tpms.AlarmType == 236)
            {
                AddAlarmStatus(tpmsAlarm[3], infos);
            }
            else if (tpms.AlarmType == 234)
            {
                // A part that is not an integer leaves the value at 0 instead of failing, so a bad
                // field shows as "0(V)".
                int.TryParse(tpmsAlarm[2], out int pressure);
                AddAlarmStatus($"{pressure * 0.1}(V)", infos);
            }
            else if (tpms.AlarmType == 237)
            {
                int.TryParse(tpmsAlarm[4], out int temperature);
                AddAlarmStatus($"{temperature}(℃)", infos);
            }
            return infos.JoinTogether(',');
        }

        /// <summary>
        /// Type 149 reads the first four bytes of ExtInfo as a little-endian UInt32, with no byte
        /// swap unlike the weight and height fields, and lets VehicleStatusHelper describe it for
        /// the device. An empty ExtInfo returns an empty string. All other types show speed and
        /// altitude.
        /// </summary>
        private string GetIllegalReportAlarmContent(IllagalReportParams data, DeviceModel device)
        {
            var content = new List<string>();
            if (data.AlarmType == 149)//视频报警
            {
                if (string.IsNullOrEmpty(data.ExtInfo)) return string.Empty;

                using (var stream = new MemoryStream(Convert.FromBase64String(data.ExtInfo)))
                using (var reader = new BinaryReader(stream))
                {
                    var current = reader.ReadUInt32();
                    var status = VehicleStatusHelper.Get1076VideoAlarm(current, device);
                    content.Add(status);
                }
            }
            else
            {
                var speed = $"{ResourceHelper.FindKey("EvidenceAnalyseSpeed")}:{CommonHelper.GetSpeedWithUnit(data.VehicleSpeed)}";
                AddAlarmStatus(speed, content);

                var altitude = $"{ResourceHelper.FindKey("Jt808_RollCall_Altitude")}{data.VehicleAltitude}{ResourceHelper.FindKey("MarderRadiusUnitHeader")}";
                AddAlarmStatus(altitude, content);
            }

            return content.JoinTogether(',');
        }

        /// <summary>
        /// Builds the parts in this order: recognition kind, attachment count, match rate, name,
        /// identity number, gender. Each part is formatted by PeripheralAlarmHelper, and empty
        /// parts are skipped.
        /// </summary>
        private string GetFaceRecognitionAlarmContent(FaceRecognitionParams face)
        {
            var content = new List<string>();

            // 是人脸识别还是面部表情分析
            var alarmType = $"{ResourceHelper.FindKey("FaceRecognitionAlarmType")}:{PeripheralAlarmHelper.GetFaceRecognitionAlarmType(face.AlarmType)}";
            AddAlarmStatus(alarmType, content);

            // 相关附件个数
            AddAlarmStatus($"{ResourceHelper.FindKey("AttachmentNum")}({face.AttachFileNum})", content);

            // 相似度
            var rate = PeripheralAlarmHelper.GetFaceRecognitionMatchingRate(face.MatchRate);
            AddAlarmStatus(rate, content);

            // 姓名
            var name = PeripheralAlarmHelper.GetFaceRecognitionName(face.Name);
            AddAlarmStatus(name, content);

            // 身份证号
            var identity = PeripheralAlarmHelper.GetFaceRecognitionIdentityId(face.IdentityId);
            AddAlarmStatus(identity, content);

            // 性别
            var gender = PeripheralAlarmHelper.GetFaceRecognitionGenderType(face.Gender);
            AddAlarmStatus(gender, content);

            return content.JoinTogether(',');
        }

        /// <summary>
        /// Used only for main type 201: the upload text with the illegal-report type description,
        /// then speed and altitude.
        /// </summary>
        private string GetAttachmentNotifyContent(AttachmentNotifyParams data)
        {
            var content = new List<string>();

            var alarmType = $"{ResourceHelper.FindKey("UploadSuccess")}:{PeripheralAlarmHelper.GetIllagalReportAlarmType(data.AlarmType)}";
            AddAlarmStatus(alarmType, content);

            var alarmSpeed = $"{ResourceHelper.FindKey("EvidenceAnalyseSpeed")}:{CommonHelper.GetSpeedWithUnit(data.VehicleSpeed)}";
            AddAlarmStatus(alarmSpeed, content);

            var alarmAltitude = $"{ResourceHelper.FindKey("Jt808_RollCall_Altitude")}{data.VehicleAltitude}{ResourceHelper.FindKey("MarderRadiusUnitHeader")}";
            AddAlarmStatus(alarmAltitude, content);

            return content.JoinTogether(',');
        }

        /// <summary>
        /// Builds a single part holding the type description, the raw alarm time text and the
        /// level, so the commas inside it come from this format and not from JoinTogether.
        /// </summary>
        private string GetAttachmentNotifyContent(int mainType, AttachmentNotifyParams data)
        {
            var content = new List<string>();

            var alarmType = $"{ResourceHelper.FindKey("UploadSuccess")}:" +
                $"{PeripheralAlarmHelper.GetPeripheralAlarmTypeDesc(mainType, data.AlarmType)}," +
                $"{data.AlarmTime}," +
                $"{PeripheralAlarmHelper.GetAlarmLevelDesc(data.AlarmLevel)}";
            AddAlarmStatus(alarmType, content);
            
            return content.JoinTogether(',');
        }

        /// <summary>
        /// Builds and publishes an alarm popup. When the caller asks for a view button and alarm
        /// details are supported, listed modules get the button only with their permission, and
        /// unlisted modules keep the caller's value. With a callback, the popup gets the view
        /// command and an upload suffix, and is shown only when HasPermission("700",
        /// "notify.attachment") passes. Without a callback, it is always shown.
        /// </summary>
        private void DoAlarmAnalyseRemind(string devName, int mainType,string alarmTypeInfo, string alarmTime, Action viewDetail = null, bool showViewBtn = false)
        {
            if (showViewBtn && UserPrivilegeManager.Instance.SupportAlarmDetail)
            {
                if (mainType == (int)ModuleType.Adas)//高级辅助驾驶系统报警
                {
                    showViewBtn = UserPrivilegeManager.Instance.HasPermission("5401");
                }
                else if (mainType == (int)ModuleType.Dsm)//驾驶员状态监控系统报警
                {
                    showViewBtn = UserPrivilegeManager.Instance.HasPermission("5501");
                }
                else if (mainType == (int)ModuleType.Bsd)//盲区监测系统报警
                {
                    showViewBtn = UserPrivilegeManager.Instance.HasPermission("8501");
                }
                else if (mainType == (int)ModuleType.IllegalReporting)
                {
                    showViewBtn = UserPrivilegeManager.Instance.HasPermission("8801");
                }
                else if (mainType == (int)ModuleType.FaceRecognition)
                {
                    showViewBtn = UserPrivilegeManager.Instance.HasPermission("4801");
                }
                else if (mainType == (int)ModuleType.FiercelyDrive)
                {
                    showViewBtn = UserPrivilegeManager.Instance.HasPermission("8701");
                }
            }

            // The alarm time is parsed again and formatted as yyyy-MM-dd HH:mm:ss. In the
            // attachment path the same text was already checked to parse.
            var vm = new SimplePopupDialogViewModel
            {
                Title = devName + alarmTypeInfo,
                Message = $"{devName} {Convert.ToDateTime(alarmTime):yyyy-MM-dd HH:mm:ss} {alarmTypeInfo}",
                IsAlarm = true,
                ShowViewBtn = showViewBtn,
            };
            if (viewDetail != null)
            {
                vm.ViewAlarmDetailCommand = new Prism.Commands.DelegateCommand(viewDetail);
                vm.Message = vm.Message + "," + ResourceHelper.FindKey("UploadSuccess");
            }
            var popupModel = new PopupWindowModel
            {
                Vm = vm,
                WindowType = PopupWindowType.RegularClose,
            };

            if (viewDetail != null)
            {
                if (UserPrivilegeManager.Instance.HasPermission("700", "notify.attachment"))
                {
                    _eventAggregator.GetEvent<ShowPopupEvent>().Publish(popupModel);
                }
            }
            else
            {
                _eventAggregator.GetEvent<ShowPopupEvent>().Publish(popupModel);
            }
        }

        /// <summary>
        /// Shows a plain popup with no view button that stays open until closed. AlarmId carries
        /// the device id, and the message uses the content, or the type text when the content is
        /// null or empty.
        /// </summary>
        private void DoAlarmRemind(string devId,string devPlateNo,string alarmTime,string alarmTypeInfo,string alarmContent = null)
        {
            //安全风险消警报警提醒修改 报警内容
            var content = string.IsNullOrEmpty(alarmContent) ? alarmTypeInfo : alarmContent;

            var vm = new SimplePopupDialogViewModel
            {
                Title = devPlateNo + "_" + alarmTypeInfo,
                Message = $"{devPlateNo} {Convert.ToDateTime(alarmTime):yyyy-MM-dd HH:mm:ss} {content}",
                IsAlarm = true,
                ShowViewBtn = false,
                AutoClosed = false,
                AlarmId = devId
            };
            _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel
            {
                Vm = vm,
                WindowType = PopupWindowType.RegularClose,
            });
        }

        /// <summary>
        /// Maps an attachment's main type to a description and a remind key. ADAS, DSM and BSD add
        /// the same bases as their live handlers (DSM type 1 gives 0x6501 = 25857). The other
        /// listed modules use the raw type, and an unlisted module returns an empty description
        /// with the raw type.
        /// </summary>
        private Tuple<string, int> GetAttachmentNotifyAlarmTypeInfo(int mainType, AttachmentNotifyParams data)
        {
            var type = string.Empty;
            var peripheralAlarmType = data.AlarmType;
            if (mainType == (int)ModuleType.Adas)
            {
                type = PeripheralAlarmHelper.GetAdasAlarmTypeDesc(data.AlarmType);
                peripheralAlarmType = data.AlarmType + 0x6400;
            }
            else if (mainType == (int)ModuleType.Dsm)
            {
                type = PeripheralAlarmHelper.GetDsmAlarmTypeDesc(data.AlarmType);
                peripheralAlarmType = data.AlarmType + 0x6500;
            }
            else if (mainType == (int)ModuleType.IllegalReporting)
            {
                type = PeripheralAlarmHelper.GetIllagalReportAlarmType(data.AlarmType);
            }
            else if (mainType == (int)ModuleType.FaceRecognition)
            {
                type = PeripheralAlarmHelper.GetFaceRecognitionAlarmType(data.AlarmType);
            }
            else if (mainType == (int)ModuleType.Bsd)
            {
                type = PeripheralAlarmHelper.GetBsdAlarmTypeDesc(data.AlarmType);
                peripheralAlarmType = data.AlarmType + 0x6700;
            }
            else if (mainType == (int)ModuleType.Gnss)
            {
                type = PeripheralAlarmHelper.GetGnssAlarmTypeDesc(data.AlarmType);
            }
            else if (mainType == (int)ModuleType.Monitor)
            {
                type = PeripheralAlarmHelper.GetMonitorAlarmTypeDesc(data.AlarmType);
            }
            else if (mainType == (int)ModuleType.Jt808)
            {
                type = PeripheralAlarmHelper.GetJt808AlarmTypeDesc(data.AlarmType);
            }
            return Tuple.Create(type, peripheralAlarmType);
        }

        /// <summary>
        /// Appends the vehicle status texts for bit positions 0 to 5 and 10 of state, in that
        /// order. Nothing is added for a null device or one whose PeripheralProtocol is 13, and
        /// empty texts are skipped.
        /// </summary>
        private void GetVehicleStatus(DeviceModel device, int state, List<string> alarmStatus)
        {
            if (device == null || device.PeripheralProtocol == 13) return;

            var stateAcc = PeripheralAlarmHelper.GetAccStatus(PeripheralAlarmHelper.GetVehicleStatusDesc(state, 0));
            AddAlarmStatus(stateAcc, alarmStatus);

            var leftTurn = PeripheralAlarmHelper.GetLeftTurnStatus(PeripheralAlarmHelper.GetVehicleStatusDesc(state, 1));
            AddAlarmStatus(leftTurn, alarmStatus);

            var rightTurn = PeripheralAlarmHelper.GetRightTurnStatus(PeripheralAlarmHelper.GetVehicleStatusDesc(state, 2));
            AddAlarmStatus(rightTurn, alarmStatus);

            var wiper = PeripheralAlarmHelper.GetWiperStatus(PeripheralAlarmHelper.GetVehicleStatusDesc(state, 3));
            AddAlarmStatus(wiper, alarmStatus);

            var brake = PeripheralAlarmHelper.GetBrakeStatus(PeripheralAlarmHelper.GetVehicleStatusDesc(state, 4));
            AddAlarmStatus(brake, alarmStatus);

            var card = PeripheralAlarmHelper.GetCardStatus(PeripheralAlarmHelper.GetVehicleStatusDesc(state, 5));
            AddAlarmStatus(card, alarmStatus);

            var gps = PeripheralAlarmHelper.GetGpsStatus(PeripheralAlarmHelper.GetVehicleStatusDesc(state, 10));
            AddAlarmStatus(gps, alarmStatus);
        }

        /// <summary>
        /// Shared filter for the content builders: null or empty parts passed through here are
        /// never added to the list.
        /// </summary>
        private void AddAlarmStatus(string status, List<string> dest)
        {
            if (string.IsNullOrEmpty(status)) return;

            dest.Add(status);
        }
    }
}
