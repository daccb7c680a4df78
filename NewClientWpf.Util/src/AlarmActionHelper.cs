/*
 * Holds alarm-action settings in memory, one map per device plus one map of defaults, both keyed
 * by alarm-type strings such as "2,52", and persists them with BinaryFormatter as list files under
 * per-user folders. InitAlarmActionDir must run first, because every load and save uses the paths
 * it builds. Settings from the old client are imported by reading fixed-size structs from binary
 * files, widening the older struct layout, expanding each device record into one model per alarm
 * kind, and adding only keys not already present. Two public bitmasks control sound and text
 * reminders for each alarm type.
 */
using NewClientWpf.Data;
using NewClientWpf.Model;
using NewClientWpf.Util.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;

namespace NewClientWpf.Util
{
    /// <summary>
    /// 报警联动
    /// </summary>
    public class AlarmActionHelper
    {
        /// <summary>
        /// Single shared instance. The private constructor builds the alarm-type tables once, so
        /// every caller works on the same dictionaries and masks.
        /// </summary>
        public static readonly AlarmActionHelper Instance = new AlarmActionHelper();
        /// <summary>
        /// Maps a device id to an alarm-type key, and that key to its settings. The inner key is
        /// the full type string, for example "2,52", not a number. The old-file importers,
        /// LoadAlarmAction, UpdateAlarmAction and the lazy getter all add to this map, and
        /// SaveAlarmAction flattens it into one list.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, AlarmActionSerializeModel>> _alarmActions = new Dictionary<string, Dictionary<string, AlarmActionSerializeModel>>();

        /// <summary>
        /// Settings for each alarm-type key that apply to any device. GetAlarmActionByDevId copies
        /// an entry from here when a device has none for that type.
        /// </summary>
        private readonly Dictionary<string, AlarmActionSerializeModel> _defaultAlarmActions = new Dictionary<string, AlarmActionSerializeModel>();
        /// <summary>
        /// All six paths stay empty until InitAlarmActionDir runs. The old paths are read only as a
        /// fallback; the new paths are read first and are the only ones written.
        /// </summary>
        private string _alarmActionDefaultFilePath = string.Empty; //旧文件
        private string _alarmActionDefaultNewFilePath = string.Empty; //新文件
        private string _alarmActionFileDir = string.Empty; //旧文件目录
        private string _alarmActionNewFileDir = string.Empty; //新文件目录
        private string _alarmActionFilePath = string.Empty; //旧文件
        private string _alarmActionNewFilePath = string.Empty; //新文件
        /// <summary>
        /// Each entry is either a "start,end" pair or a single number. InitAlarmTypeDict and the
        /// default seeding in LoadDefaultAlarmAction both walk this list.
        /// </summary>
        private readonly List<string> _alarmTypes; //报警类型
        /// <summary>
        /// Maps the first number of each entry to the entry's full string, for example 2 to "2,52",
        /// so the int overload of GetAlarmActionByDevId can find the string key.
        /// </summary>
        private readonly Dictionary<int, string> _alarmTypeDict = new Dictionary<int, string>();
        /// <summary>
        /// Bitmask read by CanAlarmRemindSound. Bit n enables type n for n below 32, and bits 32
        /// and 33 stand for types 238 and 239. This class only reads it.
        /// </summary>
        public long AlarmRemindSound;
        /// <summary>
        /// Same layout as AlarmRemindSound, read by CanAlarmRemindText.
        /// </summary>
        public long AlarmRemindText;
        /// <summary>
        /// Holds one item for each two-number entry of _alarmTypes, with Start and End parsed from
        /// it. GetAlarmTypeByAnalrEnd searches it by End.
        /// </summary>
        public List<AlarmType_Start_End> LsAlarmStartEndInfo = new List<AlarmType_Start_End>();

        private AlarmActionHelper()
        {
            // Single-number entries such as 16 or 25601 produce a key in _alarmTypeDict but no
            // start/end record. Every first number must be unique, because InitAlarmTypeDict adds
            // them with Dictionary.Add, which throws on a duplicate key.
            _alarmTypes = new List<string> { "2,52", "3,53", "4,54", "6,56", "9,59", "10,60", "11,61", "14,64", "15,65", 16.ToString(), 66.ToString(), "18,68", "20,70", "21,71", "22,72", "23,73", "24,74", "25,75", "26,76", "41,91", "42,92", "43,93", "44,94", "46,86", "47,87", "27,77", "28,78", "29,79", "30,80", "31,81", "32,82", "33,83", "34,84", "49,99", "155,156", "157,158", "159,160", "162,163", "166,167", "168,169", "170,171", "200,250", "201,251", "202,252", "203,253", "204,254", "205,255", "206,256", "207,257", "208,258", "209,259", "210,260", "211,261", "212,262", "213,263", "214,264", "215,265", "216,266", "217,267", "218,268", "219,269", "228,278", "229,279", "230,280", 25601.ToString(), 25602.ToString(), 25603.ToString(), 25604.ToString(), 25605.ToString(), 25606.ToString(), 25607.ToString(), 25608.ToString(), 25609.ToString(), 25616.ToString(), 25617.ToString(), 25618.ToString(), 25619.ToString(), 25620.ToString(), 25621.ToString(), 25622.ToString(), 25623.ToString(), 25624.ToString(), 25625.ToString(), 25631.ToString(), 25632.ToString(), 25633.ToString(), 25634.ToString(), 25635.ToString(), 25857.ToString(), 25859.ToString(), 25858.ToString(), 25860.ToString(), 25861.ToString(), 25862.ToString(), 25863.ToString(), 25872.ToString(), 25873.ToString(), 25874.ToString(), 25875.ToString(), 25871.ToString(), 25877.ToString(), 25878.ToString(), 25879.ToString(), 25880.ToString(), 25938.ToString(), 25939.ToString(), 25940.ToString(), 25941.ToString(), 25942.ToString(), 25943.ToString(), 25944.ToString(), 25945.ToString(), 25952.ToString(), 25953.ToString(),25881.ToString(), 25882.ToString(), 25883.ToString(), 59904.ToString() };

            // Must follow the list assignment, because it reads _alarmTypes.
            InitAlarmTypeDict();
        }

        /// <summary>
        ///     报警语音播放
        /// </summary>
        public bool CanAlarmRemindSound(int alarmType)
        {
            // Only types below 32 map straight onto a bit index. 239 uses bit 33, 238 uses bit 32,
            // and any other type from 32 up returns false. Example: type 5 checks bit 5, type 238
            // checks bit 32, and type 100 gives false.
            if (alarmType >= 32)
            {
                if (alarmType == 239)
                {
                    return BitHelper.BitGet(33, AlarmRemindSound);
                }
                return alarmType == 238 && BitHelper.BitGet(32, AlarmRemindSound);
            }
            return BitHelper.BitGet(alarmType, AlarmRemindSound);
        }

        /// <summary>
        ///     报警文字播放
        /// </summary>
        public bool CanAlarmRemindText(int alarmType)
        {
            // Same mapping as CanAlarmRemindSound, applied to the text mask instead.
            if (alarmType >= 32)
            {
                if (alarmType == 239)
                {
                    return BitHelper.BitGet(33, AlarmRemindText);
                }
                return alarmType == 238 && BitHelper.BitGet(32, AlarmRemindText);
            }
            return BitHelper.BitGet(alarmType, AlarmRemindText);
        }

        /// <summary>
        ///     初始化报警联动目录
        /// </summary>
        public void InitAlarmActionDir()
        {
            // Folder names join the current user's name and the server IP, so each user and server
            // pair gets its own settings. CurrentUser must be set before this runs.
            var dirName = UserHelper.Instance.CurrentUser.UserName + "_" + UserHelper.Instance.CurrentUser.ServerIp;
            var dirNewName = UserHelper.Instance.CurrentUser.UserName + "_" + UserHelper.Instance.CurrentUser.ServerIp + "_new";
            // The old folder sits under the application's base directory. The new one sits under
            // the roaming application-data folder with a "_new" suffix. Both end in an AlarmAction
            // subfolder.
            _alarmActionFileDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.Combine(dirName, "AlarmAction"));
            var appFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            _alarmActionNewFileDir = Path.Combine(appFolder, "cmsv6", Path.Combine(dirNewName, "AlarmAction"));
            // Both folders use the same two file names: action_ex for per-device settings and
            // default_action_ex for defaults.
            _alarmActionFilePath = Path.Combine(_alarmActionFileDir, "action_ex");
            _alarmActionNewFilePath = Path.Combine(_alarmActionNewFileDir, "action_ex");
            _alarmActionDefaultFilePath = Path.Combine(_alarmActionFileDir, "default_action_ex");
            _alarmActionDefaultNewFilePath = Path.Combine(_alarmActionNewFileDir, "default_action_ex");
        }

        /// <summary>
        ///     初始化报警字典
        /// </summary>
        private void InitAlarmTypeDict()
        {
            _alarmTypes.ForEach(alarmType =>
            {
                // Split always returns at least one part, so types[0] exists. It is parsed as an
                // unsigned 16-bit value, so each first number must be at most 65535 or Convert
                // throws.
                var types = alarmType.Split(',');
                if (types.Length == 0) return;
                // The stored value is the whole entry, so key 2 gets "2,52" and key 16 gets "16".
                _alarmTypeDict.Add(Convert.ToUInt16(types[0]), alarmType);
                // Only pairs go on to build a start/end record, and StartHasExe starts false for
                // each.
                if (types.Length != 2) return;
                AlarmType_Start_End info = new AlarmType_Start_End();
                info.Start = Convert.ToUInt16(types[0]);
                info.End = Convert.ToUInt16(types[1]);
                info.StartHasExe = false;
                LsAlarmStartEndInfo.Add(info);
            });
        }

        /// <summary>
        ///     加载老客户端文件夹下的报警联动文件
        /// </summary>
        /// <param name="fileDir"></param>
        public void LoadOldClientAlarmActionFile(string fileDir, Dictionary<int, string> devs)
        {
            // A missing folder means nothing to import, and entries already in the dictionaries
            // stay as they are.
            if (!Directory.Exists(fileDir)) return;
            var files = Directory.GetFiles(fileDir);
            if (files == null) return;
            // Files are dispatched by name without extension, and any other name is ignored.
            // AddAlarmAction and AddDefaultAlarmAction keep the first record for a key. So when
            // action_ex and action (or default_ex and default) hold the same device and type,
            // whichever file GetFiles lists first wins, and anything loaded earlier beats both.
            files.ToList().ForEach(file =>
            {
                var fileName = Path.GetFileNameWithoutExtension(file);
                // string.Equals here is ordinal and case-sensitive, so only the exact lower-case
                // names are recognised.
                if (fileName.Equals("action_ex"))
                {
                    LoadOldAlarmActionExFile(devs, file);
                    return;
                }
                if (fileName.Equals("action"))
                {
                    LoadOldAlarmActionFile(devs, file);
                    return;
                }
                if (fileName.Equals("default_ex"))
                {
                    LoadOldDefaultAlarmActionExFile(devs, file);
                    return;
                }
                if (fileName.Equals("default"))
                {
                    LoadOldDefaultAlarmActionFile(devs, file);
                }
            });
        }

        //加载老客户端的action_ex文件
        private void LoadOldAlarmActionExFile(Dictionary<int, string> devs, string filePath)
        {
            // Reads the file as back-to-back DevArmActionEx_S records, then adds one per-device
            // entry for each alarm kind.
            var alarmActions = new List<DevArmActionEx_S>();
            using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                fileStream.Seek(0, SeekOrigin.Begin);
                var binReader = new BinaryReader(fileStream);
                //计算一结构体的大小
                var structSize = Marshal.SizeOf(typeof(DevArmActionEx_S));
                // Each pass reads one struct's worth of bytes. A shorter tail makes Marshal.Copy
                // throw, because it asks the smaller array for structSize bytes. The catch then
                // stops the loop, so a trailing partial record is dropped and the records already
                // read are kept.
                while (fileStream.Position != fileStream.Length)
                {
                    var bytes = binReader.ReadBytes(structSize);
                    // Unmanaged buffer for one record. It is freed in finally on every pass,
                    // including the pass that breaks out.
                    var structPtr = Marshal.AllocHGlobal(structSize);
                    try
                    {
                        Marshal.Copy(bytes, 0, structPtr, structSize);
                        // PtrToStructure lays the bytes out according to the struct's marshaling
                        // attributes, so the file must match that layout byte for byte.
                        var alarmAction = (DevArmActionEx_S)Marshal.PtrToStructure(structPtr, typeof(DevArmActionEx_S));
                        alarmActions.Add(alarmAction);
                    }
                    catch (Exception)
                    {
                        break;
                    }
                    finally
                    {
                        Marshal.FreeHGlobal(structPtr);
                    }
                }
            }
            // Conversion runs after the stream is closed, and only for devices listed in devs.
            ConvertToAlarmActions(devs, alarmActions, AddAlarmAction);
        }

        //加载老客户端的action文件
        private void LoadOldAlarmActionFile(Dictionary<int, string> devs, string filePath)
        {
            // Same loop as LoadOldAlarmActionExFile, but for the older DevArmAction_S layout. Each
            // record is widened with ConverToDevAlarmActionEx, so both formats end up in one list
            // type.
            var alarmActions = new List<DevArmActionEx_S>();
            using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                fileStream.Seek(0, SeekOrigin.Begin);
                var binReader = new BinaryReader(fileStream);
                //计算一结构体的大小
                var structSize = Marshal.SizeOf(typeof(DevArmAction_S));
                while (fileStream.Position != fileStream.Length)
                {
                    // The read step is the older struct's size, so each read starts on a record
                    // boundary of this format.
                    var bytes = binReader.ReadBytes(structSize);
                    var structPtr = Marshal.AllocHGlobal(structSize);
                    try
                    {
                        Marshal.Copy(bytes, 0, structPtr, structSize);
                        var alarmAction = (DevArmAction_S)Marshal.PtrToStructure(structPtr, typeof(DevArmAction_S));
                        alarmActions.Add(ConverToDevAlarmActionEx(alarmAction));
                    }
                    catch (Exception)
                    {
                        break;
                    }
                    finally
                    {
                        Marshal.FreeHGlobal(structPtr);
                    }
                }
            }
            // Feeds the per-device dictionary, with first-come entries kept.
            ConvertToAlarmActions(devs, alarmActions, AddAlarmAction);
        }

        //加载老客户端的default_ex文件
        private void LoadOldDefaultAlarmActionExFile(Dictionary<int, string> devs, string filePath)
        {
            // Defaults file in the newer layout; records are read exactly as in
            // LoadOldAlarmActionExFile.
            var alarmActions = new List<DevArmActionEx_S>();
            using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                fileStream.Seek(0, SeekOrigin.Begin);
                var binReader = new BinaryReader(fileStream);
                //计算一结构体的大小
                var structSize = Marshal.SizeOf(typeof(DevArmActionEx_S));
                while (fileStream.Position != fileStream.Length)
                {
                    var bytes = binReader.ReadBytes(structSize);
                    var structPtr = Marshal.AllocHGlobal(structSize);
                    try
                    {
                        Marshal.Copy(bytes, 0, structPtr, structSize);
                        var alarmAction = (DevArmActionEx_S)Marshal.PtrToStructure(structPtr, typeof(DevArmActionEx_S));
                        alarmActions.Add(alarmAction);
                    }
                    catch (Exception)
                    {
                        break;
                    }
                    finally
                    {
                        Marshal.FreeHGlobal(structPtr);
                    }
                }
            }
            // Routed to AddDefaultAlarmAction, which keys by alarm type only. When several devices
            // carry the same type, the first record processed sets the default and the rest are
            // dropped.
            ConvertToAlarmActions(devs, alarmActions, AddDefaultAlarmAction);
        }

        //加载老客户端的default文件
        private void LoadOldDefaultAlarmActionFile(Dictionary<int, string> devs, string filePath)
        {
            // Defaults file in the older layout, widened record by record as in
            // LoadOldAlarmActionFile.
            var alarmActions = new List<DevArmActionEx_S>();
            using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                fileStream.Seek(0, SeekOrigin.Begin);
                var binReader = new BinaryReader(fileStream);
                //计算一结构体的大小
                var structSize = Marshal.SizeOf(typeof(DevArmAction_S));
                while (fileStream.Position != fileStream.Length)
                {
                    var bytes = binReader.ReadBytes(structSize);
                    var structPtr = Marshal.AllocHGlobal(structSize);
                    try
                    {
                        Marshal.Copy(bytes, 0, structPtr, structSize);
                        var alarmAction = (DevArmAction_S)Marshal.PtrToStructure(structPtr, typeof(DevArmAction_S));
                        alarmActions.Add(ConverToDevAlarmActionEx(alarmAction));
                    }
                    catch (Exception)
                    {
                        break;
                    }
                    finally
                    {
                        Marshal.FreeHGlobal(structPtr);
                    }
                }
            }
            // Same routing into the defaults map as LoadOldDefaultAlarmActionExFile.
            ConvertToAlarmActions(devs, alarmActions, AddDefaultAlarmAction);
        }

        //向altarmactions添加一个记录
        private void AddAlarmAction(AlarmActionSerializeModel act)
        {
            // Insert-only: an existing device and type entry is left untouched, so imported data
            // never overwrites settings already loaded.
            if (_alarmActions.ContainsKey(act.DevId))
            {
                if (!_alarmActions[act.DevId].ContainsKey(act.AlarmType))
                    _alarmActions[act.DevId].Add(act.AlarmType, act);
            }
            else
            {
                // A new device gets a fresh inner dictionary seeded with this one entry.
                var dic = new Dictionary<string, AlarmActionSerializeModel> { { act.AlarmType, act } };
                _alarmActions.Add(act.DevId, dic);
            }
        }

        private void AddDefaultAlarmAction(AlarmActionSerializeModel act)
        {
            // Keyed by alarm type alone; the record's DevId is kept as it was read.
            if (!_defaultAlarmActions.ContainsKey(act.AlarmType))
                _defaultAlarmActions.Add(act.AlarmType, act);
        }

        //拷贝到序列化的对象
        private void CopyToSerializeData(AlarmActionExModel src, AlarmActionSerializeModel dest)
        {
            dest.DevId = src.DevId;//设备
            // AlarmTypeEx, the "start,end" string built in ConvertDto, becomes the key-bearing
            // AlarmType. The numeric AlarmType is not copied.
            dest.AlarmType = src.AlarmTypeEx;//报警类型
            dest.SnapChannel = src.SnapChannel;
            dest.AlarmCount = src.AlarmCount;
            dest.AlarmLinkVideoEnable = src.AlarmLinkVideoEnable;
            dest.AlarmVideoAutoCloseEnable = src.AlarmVideoAutoCloseEnable;
            dest.AlarmVideoCloseSecond = src.AlarmVideoCloseSecond;
            dest.RecordVideoSecond = src.RecordVideoSecond;
            dest.AlarmWav = src.AlarmWav;
            dest.AudioAlarmEnable = src.AudioAlarmEnable;
            dest.Channel = src.Channel;
            dest.MapLockEnable = src.MapLockEnable;
            dest.RecordChannel = src.RecordChannel;
            dest.Reserve = src.Reserve;
            dest.SnapCount = src.SnapCount;
            dest.SnapTimeInterval = src.SnapTimeInterval;
            dest.SnapshotEnable = src.SnapshotEnable;
            dest.StreamType = src.StreamType;
            dest.VideoEnable = src.VideoEnable;
            // Raw flag bytes are copied alongside the booleans that ConvertDto already decoded
            // from them.
            dest.cSetBit = src.cSetBit;
            dest.cSetBitEx = src.cSetBitEx;
            dest.sReserve1 = src.sReserve1;
            dest.sReserve2 = src.sReserve2;
            dest.AudioAlarmEnable = src.AudioAlarmEnable;
            dest.DefendStartTime = src.DefendStartTime;
            dest.DefendEndTime = src.DefendEndTime;
            // The source field is TalkBack. ConvertDto does not set it, so imported records carry
            // whatever AlarmActionExModel starts with.
            dest.TalkBackEnable = src.TalkBack;
        }

        //报警动作转字典
        private void ConvertToAlarmActions(Dictionary<int, string> devs, List<DevArmActionEx_S> alarmActions, Action<AlarmActionSerializeModel> afterAction)
        {
            // Works in two passes. First each kept record expands into many models; then each
            // model is copied into a serializable one and handed to afterAction.
            var alarmExActions = new List<AlarmActionExModel>();
            alarmActions.ForEach(ar =>
            {
                // devs maps the old numeric device id to the string id used as a key. Records for
                // devices not in it are dropped, which also keeps the devs[ar.DevID] lookups below
                // from failing.
                if (!devs.ContainsKey(ar.DevID))
                {
                    return;
                }
                DevAlarmActionExToModel(devs, ar, alarmExActions);

            });
            alarmExActions.ForEach(a =>
            {
                var act = new AlarmActionSerializeModel();
                CopyToSerializeData(a, act);
                afterAction(act);
            });
        }

        //老客户端的每个devid的联动记录转模型
        private void DevAlarmActionExToModel(Dictionary<int, string> devs, DevArmActionEx_S ar, List<AlarmActionExModel> alarmExActions)
        {
            // TimeBeg and TimeEnd are treated as seconds from midnight and placed on today's date.
            // For example, 3600 and 7200 give 01:00 and 02:00 today. The same window applies to
            // every alarm kind in the record.
            TimeSpan tls = TimeSpan.FromSeconds(ar.TimeBeg);
            TimeSpan tle = TimeSpan.FromSeconds(ar.TimeEnd);
            DateTime ds = DateTime.Now.Date.Add(tls);
            DateTime de = DateTime.Now.Date.Add(tle);

            // Each ConvertDto call appends a model whether or not the struct entry holds any
            // settings, so each record yields one model per kind listed here.
            ConvertDto(ar.UrgencyButton, devs[ar.DevID], ds, de, (int)AlarmActionType.RESP_ALARM_URGENCY_BTN, alarmExActions);
            // User-defined slots 0 to 7 map onto RESP_ALARM_USER_DEFINE plus the index. Slots 8 to
            // 11 map onto RESP_ALARM_USER_DEFINE_9_12 plus the index minus 8; slot 9, for example,
            // gives RESP_ALARM_USER_DEFINE_9_12 + 1. Slots from 12 up are skipped.
            for (var i = 0; i < ar.UsrDefine.Length; i++)
            {
                if (i < 8)
                {
                    ConvertDto(ar.UsrDefine[i], devs[ar.DevID], ds, de, (int)AlarmActionType.RESP_ALARM_USER_DEFINE + i, alarmExActions);
                }
                else if (i >= 8 && i < 12)
                {
                    ConvertDto(ar.UsrDefine[i], devs[ar.DevID], ds, de, (int) AlarmActionType.RESP_ALARM_USER_DEFINE_9_12 + i - 8, alarmExActions);
                }
            }
            ConvertDto(ar.VideoLost, devs[ar.DevID], ds, de, (int)AlarmActionType.RESP_ALARM_VIDEO_LOST, alarmExActions);
            ConvertDto(ar.DoorOpenLawless, devs[ar.DevID], ds, de, (int)AlarmActionType.RESP_ALARM_LAWLESS_OPEN, alarmExActions);
            ConvertDto(ar.DiskError, devs[ar.DevID], ds, de, (int)AlarmActionType.RESP_ALARM_DISK_ERROR, alarmExActions);

            ConvertDto(ar.OverSpeed, devs[ar.DevID], ds, de, (int)AlarmActionType.RESP_ALARM_OVERSPEED, alarmExActions);

            ConvertDto(ar.VehicleParkTooLong, devs[ar.DevID], ds, de, (int)AlarmActionType.RESP_ALARM_PARK_TOO_LONG, alarmExActions);
            ConvertDto(ar.MotionDetect, devs[ar.DevID], ds, de, (int)AlarmActionType.RESP_ALARM_MOTION_DETECT, alarmExActions);
            ConvertDto(ar.MotionGpsSignalLoss, devs[ar.DevID], ds, de, (int)AlarmActionType.RESP_ALARM_GPS_LOSS, alarmExActions);
            ConvertDto(ar.Temperator, devs[ar.DevID], ds, de, (int)AlarmActionType.RESP_ALARM_HDDTEMPERATOR, alarmExActions);
            ConvertDto(ar.EnterFence, devs[ar.DevID], ds, de, (int)AlarmActionType.RESP_ALARM_INTO_AREA, alarmExActions);
            ConvertDto(ar.OutFence, devs[ar.DevID], ds, de, (int)AlarmActionType.RESP_ALARM_OUT_AREA, alarmExActions);
            ConvertDto(ar.InFenceOverSpeed, devs[ar.DevID], ds, de, (int)AlarmActionType.RESP_ALARM_IN_AREA_OVERSPEED, alarmExActions);
            ConvertDto(ar.InFenceLowSpeed, devs[ar.DevID], ds, de, (int)AlarmActionType.RESP_ALARM_IN_AREA_LOWSPEED, alarmExActions);
            ConvertDto(ar.InFenceStop, devs[ar.DevID], ds, de, (int)AlarmActionType.RESP_ALARM_IN_AREA_NO_STOP, alarmExActions);
            ConvertDto(ar.OutFenceStop, devs[ar.DevID], ds, de, (int)AlarmActionType.RESP_ALARM_OUT_AREA_NO_STOP, alarmExActions);
            ConvertDto(ar.Refuel, devs[ar.DevID], ds, de, (int)AlarmActionType.RESP_ALARM_REFUEL, alarmExActions);
            ConvertDto(ar.StillFuel, devs[ar.DevID], ds, de, (int)AlarmActionType.RESP_ALARM_LEAKAGE_FUEL, alarmExActions);
            ConvertDto(ar.Shake, devs[ar.DevID], ds, de, (int)AlarmActionType.RESP_ALARM_SHAKE, alarmExActions);
            ConvertDto(ar.Fatigue, devs[ar.DevID], ds, de, (int)AlarmActionType.RESP_ALARM_FATIGUE, alarmExActions);

            ConvertDto(ar.NightDriving, devs[ar.DevID], ds, de, (int)AlarmActionType.ALARM_PLATFORM_DRIVE_NIGHT, alarmExActions);
            ConvertDto(ar.Gathering, devs[ar.DevID], ds, de, (int)AlarmActionType.ALARM_PLATFORM_PEOPLE_GATHER, alarmExActions);

            ConvertDto(ar.USPCut, devs[ar.DevID], ds, de, (int)AlarmActionType.ALARM_USP_CUT, alarmExActions);
            ConvertDto(ar.HddHighTemp, devs[ar.DevID], ds, de, (int)AlarmActionType.ALARM_HDD_HIGH_TEMP, alarmExActions);
            ConvertDto(ar.BeBoOpen, devs[ar.DevID], ds, de, (int)AlarmActionType.ALARM_BE_BO_OPEN, alarmExActions);
            ConvertDto(ar.DiskDefect, devs[ar.DevID], ds, de, (int)AlarmActionType.ALARM_DISK_DEFECT, alarmExActions);
            ConvertDto(ar.SimLost, devs[ar.DevID], ds, de, (int)AlarmActionType.ALARM_SIM_LOSE, alarmExActions);


            ConvertDto(ar.AreaOverspeed, devs[ar.DevID], ds, de, (int)AlarmActionType.ALARM_GNSS_SPEEDING, alarmExActions);            
              
            ConvertDto(ar.Warning, devs[ar.DevID], ds, de, (int)AlarmActionType.ALARM_TIRED, alarmExActions);
            ConvertDto(ar.GnssWireMiss, devs[ar.DevID], ds, de, (int)AlarmActionType.ALARM_GNSS_MODEL_MISS ,alarmExActions);
            ConvertDto(ar.GnssWireShortage, devs[ar.DevID], ds, de, (int)AlarmActionType.ALARM_GNSS_MODEL_SHORTAGE, alarmExActions);
            ConvertDto(ar.VoltageLow, devs[ar.DevID], ds, de, (int)AlarmActionType.ALARM_TERMINAL_LOW_VOLTAGE, alarmExActions);
            ConvertDto(ar.PowerOff, devs[ar.DevID], ds, de, (int)AlarmActionType.ALARM_TERMINAL_POWER_OFF, alarmExActions);
            ConvertDto(ar.LCDErr, devs[ar.DevID], ds, de, (int)AlarmActionType.ALARM_LCD_ERR, alarmExActions);
            ConvertDto(ar.TTSModErr, devs[ar.DevID], ds, de, (int)AlarmActionType.ALARM_TTS_MOD_ERR, alarmExActions);
            ConvertDto(ar.CameraModErr, devs[ar.DevID], ds, de, (int)AlarmActionType.ALARM_CAMERA_MOD_ERR, alarmExActions);
            ConvertDto(ar.DirveTimeout, devs[ar.DevID], ds, de, (int)AlarmActionType.ALARM_DIRVE_TIMEOUT, alarmExActions);
            ConvertDto(ar.AreaInout, devs[ar.DevID], ds, de, (int)AlarmActionType.ALARM_AREA_INOUT, alarmExActions);
            ConvertDto(ar.LineInout, devs[ar.DevID], ds, de, (int)AlarmActionType.ALARM_LINE_INOUT, alarmExActions);
            ConvertDto(ar.LineDriveTimeout, devs[ar.DevID], ds, de, (int)AlarmActionType.ALARM_LINE_DIRVE_TIMEOUT, alarmExActions);
            ConvertDto(ar.LineDeviate, devs[ar.DevID], ds, de, (int)AlarmActionType.ALARM_LINE_DEVIATE, alarmExActions);
            ConvertDto(ar.VssErr, devs[ar.DevID], ds, de, (int)AlarmActionType.ALARM_VSS_ERR, alarmExActions);
            ConvertDto(ar.Stolen, devs[ar.DevID], ds, de, (int)AlarmActionType.ALARM_TERMINAL_STOLE, alarmExActions);
            ConvertDto(ar.MoveLawless, devs[ar.DevID], ds, de, (int)AlarmActionType.ALARM_TERMINAL_MOVED_LAWLESS, alarmExActions);
            ConvertDto(ar.Collision, devs[ar.DevID], ds, de, (int)AlarmActionType.ALARM_TERMINAL_COLLISION, alarmExActions);
            ConvertDto(ar.OverLoad, devs[ar.DevID], ds, de, (int)AlarmActionType.ALARM_TERMINAL_OVERLOAD, alarmExActions);
            ConvertDto(ar.OtherVideoFault, devs[ar.DevID], ds, de, (int)AlarmActionType.ALARM_OTHER_VIDEO_FAULT, alarmExActions);

            //CMS业务
            ConvertDto(ar.CmsAreaOverspeed, devs[ar.DevID], ds, de, (int)AlarmActionType.ALARM_CMS_AREA_OVERSPEED, alarmExActions);
            ConvertDto(ar.CmsAreaLowspeed, devs[ar.DevID], ds, de, (int)AlarmActionType.ALARM_CMS_AREA_LOWSPEED, alarmExActions);
            ConvertDto(ar.CmsAreaInout, devs[ar.DevID], ds, de, (int)AlarmActionType.ALARM_CMS_AREA_INOUT, alarmExActions);
            ConvertDto(ar.CmsAreaLineInout, devs[ar.DevID], ds, de, (int)AlarmActionType.ALARM_CMS_AREA_LINE_INOUT, alarmExActions);
            ConvertDto(ar.CmsOverspeed, devs[ar.DevID], ds, de, (int)AlarmActionType.ALARM_CMS_OVERSPEED, alarmExActions);
            ConvertDto(ar.CmsLowspeed, devs[ar.DevID], ds, de, (int)AlarmActionType.ALARM_CMS_LOWSPEED, alarmExActions);
            ConvertDto(ar.CmsFatigue, devs[ar.DevID], ds, de, (int)AlarmActionType.ALARM_CMS_FATIGUE, alarmExActions);
            ConvertDto(ar.CmsParkTooLong, devs[ar.DevID], ds, de, (int)AlarmActionType.ALARM_CMS_PARK_TOO_LONG, alarmExActions);
            ConvertDto(ar.CmsAreaPoint, devs[ar.DevID], ds, de, (int)AlarmActionType.ALARM_CMS_AREA_POINT, alarmExActions);
            ConvertDto(ar.CmsLineOverspeed, devs[ar.DevID], ds, de, (int)AlarmActionType.ALARM_CMS_LINE_OVERSPEED, alarmExActions);
            ConvertDto(ar.CmsLineLowspeed, devs[ar.DevID], ds, de, (int)AlarmActionType.ALARM_CMS_LINE_LOWSPEED, alarmExActions);

            //通道状态报警
            ConvertDto(ar.OnLine, devs[ar.DevID], ds, de, (int)AlarmActionType.RESP_ALARM_ONLINE, alarmExActions);
            ConvertDto(ar.OffLine, devs[ar.DevID], ds, de, (int)AlarmActionType.RESP_ALARM_OFFLINE, alarmExActions);
        }

        //转换数据
        private AlarmActionExModel ConvertDto(AlarmActionEx_S entity, string devId, DateTime start, DateTime end, int alarmType, List<AlarmActionExModel> alarms)
        {
            // AlarmTypeEx pairs the type with type+50, so a type of 2 gives "2,52". After
            // CopyToSerializeData this string becomes the dictionary key.
            var re = new AlarmActionExModel
            {
                DevId = devId,
                AlarmCount = entity.A_Count,
                AlarmType = alarmType,
                AlarmTypeEx = string.Format("{0},{1}", alarmType, alarmType+50),
                AlarmVideoCloseSecond = entity.A_VideoCloseSecond,
                RecordVideoSecond = entity.A_AlarmVideoCount,
                Channel = entity.V_Channel,
                RecordChannel = entity.R_Channel,
                Reserve = CommonHelper.GetStringFromBytes(entity.Reserve),
                SnapChannel = entity.C_Channel,
                SnapCount = entity.C_Count,
                SnapTimeInterval = entity.C_TimeInterval,
                StreamType = entity.V_Stream,
                cSetBit = entity.cSetBit,
                cSetBitEx = entity.cSetBitEx,
                sReserve1 = entity.sReserve1,
                sReserve2 = entity.sReserve2,
                DefendStartTime = start,
                DefendEndTime = end
            };
            // Path.Combine throws when the decoded name holds characters not allowed in a path.
            // The empty catch leaves AlarmWav unset instead of failing the whole import.
            try
            {
                re.AlarmWav = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AlarmWav", CommonHelper.GetStringFromBytes(entity.A_Wav));
            }
            catch (Exception)
            {
            }

            // cSetBit bits decode as follows: 0 video, 1 audio alarm, 3 map lock, 4 linked video,
            // 5 video auto-close, 6 snapshot. Bit 2 is not read here. Bits 0, 1, 3, 4 and 5 are
            // the positions ConvertToAlarmActionEx writes.
            re.VideoEnable = BitHelper.BitGet(0, re.cSetBit) > 0;
            re.AlarmVideoAutoCloseEnable = BitHelper.BitGet(5, re.cSetBit) > 0;
            re.AlarmLinkVideoEnable = BitHelper.BitGet(4, re.cSetBit) > 0;
            re.AudioAlarmEnable = BitHelper.BitGet(1, re.cSetBit) > 0;
            re.MapLockEnable = BitHelper.BitGet(3, re.cSetBit) > 0;
            re.SnapshotEnable = BitHelper.BitGet(6, re.cSetBit) > 0;
            // The model is both appended to the caller's list and returned; callers in this class
            // use only the list.
            alarms.Add(re);
            return re;
        }

        //将AlarmAction_S转换为AlarmActionEx_S
        private AlarmActionEx_S ConvertToAlarmActionEx(AlarmAction_S alarm)
        {
            // Count and video timing fields carry over directly, and all other fields start at the
            // struct's defaults.
            var alarmEx = new AlarmActionEx_S
            {
                A_Type = alarm.A_Type,//报警类型
                A_Count = alarm.A_Count,//报警次数
                A_AlarmVideoCount = alarm.A_AlarmVideoCount,//报警联动录像时间长度
                A_VideoCloseSecond = alarm.A_VideoCloseSecond,
            };
            // The old format stores one channel number, while this field is a mask. Old channel n
            // is set as bit n-1 through BitHelper.BitSet, so channel 3 sets bit 2.
            alarmEx.V_Channel = BitHelper.BitSet(alarm.V_Channel - 1, alarmEx.V_Channel);//通道掩码
            // Copies exactly 32 bytes of the sound-file name, so both arrays must hold at least 32
            // bytes.
            Array.Copy(alarm.A_Wav, alarmEx.A_Wav, 32);//wav文件
            // Flags are collected in a BitArray built from the current cSetBit, then packed back.
            // Bits 0 to 5 follow the old V_Video, A_Audio, T_ShowTip, C_CenterMap, A_AlarmVideo
            // and A_VideoAutoClose fields, and any value above zero counts as on.
            var b = new BitArray(new[] { alarmEx.cSetBit });
            if (alarm.V_Video > 0)
            {
                b.Set(0, true);
            }
            if (alarm.A_Audio > 0)
            {
                b.Set(1, true);
            }
            if (alarm.T_ShowTip > 0)
            {

                b.Set(2, true);
            }
            if (alarm.C_CenterMap > 0)
            {
                b.Set(3, true);
            }
            if (alarm.A_AlarmVideo > 0)
            {
                b.Set(4, true);
            }
            if (alarm.A_VideoAutoClose > 0)
            {
                b.Set(5, true);
            }
            // (Length+7)/8 rounds the bit count up to whole bytes. Only the first byte is written
            // back; it holds bits 0 to 7, so bits 0 to 5 all survive.
            var setBits = new byte[(b.Length + 7) / 8];
            b.CopyTo(setBits, 0);
            alarmEx.cSetBit = setBits[0];
            return alarmEx;
        }

        //将DevArmAction_S转换为DevArmActionEx_S
        private DevArmActionEx_S ConverToDevAlarmActionEx(DevArmAction_S alarm)
        {
            // UsrDefine is sized 16 for the newer layout. Slots the old array does not fill stay
            // at their default.
            var alarmEx = new DevArmActionEx_S
            {
                DevID = alarm.DevID,
                Valid = alarm.Valid,
                TimeBeg = alarm.TimeBeg,
                TimeEnd = alarm.TimeEnd,
                UsrDefine = new AlarmActionEx_S[16],
            };
            for (var i = 0; i < alarm.UsrDefine.Length; i++)
            {
                alarmEx.UsrDefine[i] = ConvertToAlarmActionEx(alarm.UsrDefine[i]);
            }
            // Each named old entry is converted on its own through ConvertToAlarmActionEx.
            alarmEx.UrgencyButton = ConvertToAlarmActionEx(alarm.UrgencyButton);
            alarmEx.VideoLost = ConvertToAlarmActionEx(alarm.VideoLost);
            alarmEx.DoorOpenLawless = ConvertToAlarmActionEx(alarm.DoorOpenLawless);
            alarmEx.DiskError = ConvertToAlarmActionEx(alarm.DiskError);
            alarmEx.OverSpeed = ConvertToAlarmActionEx(alarm.OverSpeed);
            alarmEx.VehicleParkTooLong = ConvertToAlarmActionEx(alarm.VehicleParkTooLong);
            alarmEx.MotionDetect = ConvertToAlarmActionEx(alarm.MotionDetect);
            alarmEx.MotionGpsSignalLoss = ConvertToAlarmActionEx(alarm.MotionGpsSignalLoss);
            alarmEx.Temperator = ConvertToAlarmActionEx(alarm.Temperator);
            alarmEx.EnterFence = ConvertToAlarmActionEx(alarm.EnterFence);
            alarmEx.OutFence = ConvertToAlarmActionEx(alarm.OutFence);
            alarmEx.InFenceOverSpeed = ConvertToAlarmActionEx(alarm.InFenceOverSpeed);
            alarmEx.OutFenceOverSpeed = ConvertToAlarmActionEx(alarm.OutFenceOverSpeed);
            alarmEx.InFenceLowSpeed = ConvertToAlarmActionEx(alarm.InFenceLowSpeed);
            alarmEx.OutFenceLowSpeed = ConvertToAlarmActionEx(alarm.OutFenceLowSpeed);
            alarmEx.InFenceStop = ConvertToAlarmActionEx(alarm.InFenceStop);
            alarmEx.OutFenceStop = ConvertToAlarmActionEx(alarm.OutFenceStop);
            alarmEx.Refuel = ConvertToAlarmActionEx(alarm.Refuel);
            alarmEx.StillFuel = ConvertToAlarmActionEx(alarm.StillFuel);
            alarmEx.Shake = ConvertToAlarmActionEx(alarm.Shake);
            alarmEx.UrgencyButton5 = ConvertToAlarmActionEx(alarm.UrgencyButton5);
            alarmEx.Fatigue = ConvertToAlarmActionEx(alarm.Fatigue);
            alarmEx.NightDriving = ConvertToAlarmActionEx(alarm.NightDriving);
            alarmEx.Gathering = ConvertToAlarmActionEx(alarm.Gathering);
            alarmEx.USPCut = ConvertToAlarmActionEx(alarm.USPCut);
            alarmEx.HddHighTemp = ConvertToAlarmActionEx(alarm.HddHighTemp);
            alarmEx.BeBoOpen = ConvertToAlarmActionEx(alarm.BeBoOpen);
            alarmEx.DiskDefect = ConvertToAlarmActionEx(alarm.DiskDefect);
            alarmEx.SimLost = ConvertToAlarmActionEx(alarm.SimLost);
            alarmEx.OilAbnormal = ConvertToAlarmActionEx(alarm.OilAbnormal);
            return alarmEx;
        }

        /// <summary>
        ///     加载报警联动配置信息
        /// </summary>
        public bool LoadAlarmAction()
        {
            // The new file wins when present; otherwise the old location is tried. Having no file
            // at all counts as success with nothing loaded.
            var filePath = File.Exists(_alarmActionNewFilePath) ? _alarmActionNewFilePath : _alarmActionFilePath;
            if (!File.Exists(filePath)) return true;
            using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                try
                {
                    CommonHelper.LogDebug("******************************load alarm action*********************************");
                    var binforminatter = new BinaryFormatter();
                    // A file that does not hold a List<AlarmActionSerializeModel> yields null
                    // through as, so nothing merges and the method still returns true.
                    var alarmActions = binforminatter.Deserialize(fileStream) as List<AlarmActionSerializeModel>;
                    alarmActions?.ForEach(act =>
                    {
                        if (_alarmActions.ContainsKey(act.DevId))
                        {
                            // Existing entries are updated in place with MemberClone rather than
                            // replaced, so objects already handed out by the getters see the
                            // loaded values.
                            if (_alarmActions[act.DevId].ContainsKey(act.AlarmType))
                                _alarmActions[act.DevId][act.AlarmType].MemberClone(act);
                            else
                            {
                                _alarmActions[act.DevId].Add(act.AlarmType, act);
                            }
                        }
                        else
                        {
                            var dic = new Dictionary<string, AlarmActionSerializeModel> { { act.AlarmType, act } };
                            _alarmActions.Add(act.DevId, dic);
                        }
                    });
                    CommonHelper.LogDebug("********************************************************************");
                }
                catch (Exception ex)
                {
                    // Any exception is logged and reported as false. When the exception comes from
                    // Deserialize, nothing has been merged yet.
                    CommonHelper.LogDebug("load alarm action failed,error message: " + ex.Message);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        ///     加载全局报警联动信息
        /// </summary>
        public bool LoadDefaultAlarmAction()
        {
            // Same new-then-old path choice as LoadAlarmAction. A missing file returns true
            // without seeding any defaults.
            var filePath = File.Exists(_alarmActionDefaultNewFilePath) ? _alarmActionDefaultNewFilePath : _alarmActionDefaultFilePath;
            if (!File.Exists(filePath)) return true;
            using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                try
                {
                    var binforminatter = new BinaryFormatter();
                    var alarmActions = binforminatter.Deserialize(fileStream) as List<AlarmActionSerializeModel>;
                    //无数据初始化报警类型时间
                    if (alarmActions == null || !alarmActions.Any())
                    {
                        _alarmTypes.ForEach(alarmType =>
                        {
                            var defaultAlarmAction = new AlarmActionSerializeModel
                            {
                                DevId = "default",
                                AlarmType = alarmType,
                                RecordVideoSecond = 30,
                                AlarmCount = 3,
                                AlarmVideoCloseSecond = 30,
                                SnapCount = 3,
                                SnapTimeInterval = 5,
                                DefendStartTime = new DateTime(2018, 1, 1, 0, 0, 0),
                                DefendEndTime = new DateTime(2018, 1, 1, 23, 59, 59)
                            };
                            // Seeding uses Add, so none of these keys may already be in the map,
                            // or the catch returns false. ClearDefaultAlarmAction empties it
                            // beforehand.
                            _defaultAlarmActions.Add(alarmType, defaultAlarmAction);
                        });
                        return true;
                    }

                    //有数据
                    alarmActions.ForEach(act =>
                        {
                            // Stored defaults are updated in place with MemberClone. New types are
                            // added as the deserialized object itself.
                            if (_defaultAlarmActions.ContainsKey(act.AlarmType))
                                _defaultAlarmActions[act.AlarmType].MemberClone(act);
                            else
                            {
                                _defaultAlarmActions.Add(act.AlarmType, act);
                            }
                        });
                }
                catch (Exception ex)
                {
                    CommonHelper.LogDebug("LoadDefaultAlarmAction failed,error message: " + ex.Message);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Empties the defaults map so that a following LoadDefaultAlarmAction starts fresh.
        /// Objects already returned by GetDefaultAlarmActionByAlarmType are no longer held by the
        /// map.
        /// </summary>
        public void ClearDefaultAlarmAction()
        {
            _defaultAlarmActions.Clear();
        }

        /// <summary>
        ///     保存报警联动配置信息
        /// </summary>
        public bool SaveAlarmAction()
        {
            // Always writes to the new location, creating its folder first. After one save, loads
            // prefer this file over the old one.
            CommonHelper.LogDebug("alarmaction new file path:" + _alarmActionNewFilePath);
            if (!Directory.Exists(_alarmActionNewFileDir)) Directory.CreateDirectory(_alarmActionNewFileDir);
            // FileMode.Create truncates an existing file before serialization starts.
            using (var fileStream = new FileStream(_alarmActionNewFilePath, FileMode.Create, FileAccess.Write))
            {
                try
                {
                    var datas = new List<AlarmActionSerializeModel>();
                    CommonHelper.LogDebug("*********************************save alarm action*************************************");
                    // All devices' entries are flattened into one list. On loading, device and
                    // type are rebuilt from each entry's DevId and AlarmType, not from the
                    // dictionary keys.
                    _alarmActions.Values.ToList().ForEach(kv => datas.AddRange(kv.Values));
                    datas.ForEach(d => CommonHelper.LogDebug("devId:" + d.DevId + ",alarmType:" + d.AlarmType));
                    CommonHelper.LogDebug("*************************************************************************");
                    var binforminatter = new BinaryFormatter();
                    binforminatter.Serialize(fileStream, datas);
                }
                catch (Exception ex)
                {
                    CommonHelper.LogDebug("save alarm action failed,error message: " + ex.Message);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        ///     保存默认报警联动配置信息
        /// </summary>
        public bool SaveDefaultAlarmAction()
        {
            // Writes the defaults to the new location only, creating its folder first.
            if (!Directory.Exists(_alarmActionNewFileDir)) Directory.CreateDirectory(_alarmActionNewFileDir);
            using (var fileStream = new FileStream(_alarmActionDefaultNewFilePath, FileMode.Create, FileAccess.Write))
            {
                try
                {
                    var datas = new List<AlarmActionSerializeModel>();
                    datas.AddRange(_defaultAlarmActions.Values);
                    var binforminatter = new BinaryFormatter();
                    binforminatter.Serialize(fileStream, datas);
                }
                catch (Exception ex)
                {
                    CommonHelper.LogDebug("save default alarm action failed,error message: " + ex.Message);
                    return false;
                }
            }
            // Reloads right after writing, which copies the saved values back onto the same
            // objects with MemberClone. If the map was empty, the empty list written here makes
            // the reload seed the built-in defaults. The reload's result is ignored, so this
            // method returns true once the write succeeds.
            LoadDefaultAlarmAction();
            return true;
        }

        /// <summary>
        ///     更新报警联动配置信息
        /// </summary>
        /// <param name="devId"></param>
        /// <param name="alarmType"></param>
        /// <param name="data"></param>
        public void UpdateAlarmAction(string devId, string alarmType, AlarmActionSerializeModel data)
        {
            // A null or empty device or type is ignored silently.
            if (string.IsNullOrEmpty(devId) || string.IsNullOrEmpty(alarmType)) return;
            if (_alarmActions.ContainsKey(devId))
            {
                // The caller's object is never stored: its values are copied into the existing
                // entry or into a new object.
                if (_alarmActions[devId].ContainsKey(alarmType))
                    _alarmActions[devId][alarmType].MemberClone(data);
                else
                {
                    var aData = new AlarmActionSerializeModel();
                    aData.MemberClone(data);
                    _alarmActions[devId].Add(alarmType, aData);
                }
                // DevId is forced to the key, whatever data carried, because SaveAlarmAction and
                // LoadAlarmAction rebuild the map from DevId.
                _alarmActions[devId][alarmType].DevId = devId;
            }
            else
            {
                var aData = new AlarmActionSerializeModel();
                aData.MemberClone(data);
                aData.DevId = devId;
                var dic = new Dictionary<string, AlarmActionSerializeModel> { { alarmType, aData } };
                _alarmActions.Add(devId, dic);
            }
        }

        /// <summary>
        ///     更新默认报警联动配置信息
        /// </summary>
        /// <param name="alarmType"></param>
        /// <param name="data"></param>
        public void UpdateDefaultAlarmAction(string alarmType, AlarmActionSerializeModel data)
        {
            // A null or empty type, or null data, is ignored.
            if (string.IsNullOrEmpty(alarmType) || data == null) return;
            if (_defaultAlarmActions.ContainsKey(alarmType))
                _defaultAlarmActions[alarmType].MemberClone(data);
            else
            {
                // Unlike UpdateAlarmAction, a new type stores the caller's own object. The DevId
                // change below therefore also alters the caller's instance, and later edits to it
                // show up in the defaults.
                _defaultAlarmActions.Add(alarmType, data);
            }
            // "default" marks entries of the defaults map, matching the entries seeded in
            // LoadDefaultAlarmAction.
            _defaultAlarmActions[alarmType].DevId = "default";
        }

        /// <summary>
        ///     获取设备id的配置信息
        /// </summary>
        /// <param name="devId"></param>
        /// <param name="alarmType"></param>
        /// <returns></returns>
        public AlarmActionSerializeModel GetAlarmSavedActionByDevId(string devId, string alarmType)
        {
            // Lookup only: nothing is created, and null comes back when the device or the type is
            // absent. alarmType must not be null for a known device, since the dictionary lookup
            // throws on a null key.
            if (string.IsNullOrEmpty(devId)) return null;
            if (!_alarmActions.ContainsKey(devId)) return null;
            if (!_alarmActions[devId].ContainsKey(alarmType)) return null;
            return _alarmActions[devId][alarmType];
        }

        private int GetAlarmTypeByAnalrEnd(int endType)
        {
            // Finds the first start/end record whose End equals the given code, so 52 gives 2. A
            // result of 0 means no record has that end.
            AlarmType_Start_End t = LsAlarmStartEndInfo.FirstOrDefault(x => x.End == endType);
            if (t != null)
                return t.Start;
            return 0;
        }

        /// <summary>
        /// Returns true when the device has an entry whose type string contains "start,end" for
        /// this end code. startAlarm is set to the matching start, or to 0, only when the device is
        /// known.
        /// </summary>
        public bool HasAlarmActtionByAlarmEndType(string devId, int alarmEndType, ref int startAlarm)
        {
            if (string.IsNullOrEmpty(devId) || alarmEndType == 0) return false;
            if (_alarmActions.ContainsKey(devId))
            {
                int startType = GetAlarmTypeByAnalrEnd(alarmEndType);
                startAlarm = startType;
                foreach (var v in _alarmActions[devId].Values)
                {
                    // Substring test, not equality: end 52 builds "2,52", which matches the stored
                    // key "2,52". When no record ends with the code, the search text starts with
                    // "0,".
                    if (v.AlarmType.Contains(startType.ToString() + "," + alarmEndType.ToString()))
                        return true;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        ///     获取设备id的配置信息
        /// </summary>
        /// <param name="devId"></param>
        /// <param name="alarmType"></param>
        /// <returns></returns>
        public AlarmActionSerializeModel GetAlarmActionByDevId(string devId, string alarmType)
        {
            // Unlike GetAlarmSavedActionByDevId, this never returns null for a non-empty devId. A
            // missing entry is created, stored and returned, so a call alone makes
            // HasConfigAlarmLink true for that device.
            if (string.IsNullOrEmpty(devId)) return null;
            if (_alarmActions.ContainsKey(devId))
            {
                if (_alarmActions[devId].ContainsKey(alarmType))
                {
                    return _alarmActions[devId][alarmType];
                }
                else
                {
                    // A stored default is copied, not shared, and given this device's id.
                    if (_defaultAlarmActions.ContainsKey(alarmType))
                    {
                        var aData = new AlarmActionSerializeModel();
                        aData.MemberClone(_defaultAlarmActions[alarmType]);
                        aData.DevId = devId;
                        _alarmActions[devId].Add(alarmType, aData);
                        return aData;
                    }
                    else
                    {
                        // Without a default, the same built-in values as the seeding in
                        // LoadDefaultAlarmAction are used.
                        var aData = new AlarmActionSerializeModel()
                        {
                            DevId = devId,
                            AlarmType = alarmType,
                            RecordVideoSecond = 30,
                            AlarmCount = 3,
                            AlarmVideoCloseSecond = 30,
                            SnapCount = 3,
                            SnapTimeInterval = 5,
                            DefendStartTime = new DateTime(2018, 1, 1, 0, 0, 0),
                            DefendEndTime = new DateTime(2018, 1, 1, 23, 59, 59)
                        };
                        _alarmActions[devId].Add(alarmType, aData);
                        return aData;
                    }
                }
            }
            else
            {
                // An unknown device gets a new inner map holding just this entry.
                AlarmActionSerializeModel aData = null;
                if (_defaultAlarmActions.ContainsKey(alarmType))
                {
                    aData = new AlarmActionSerializeModel();
                    aData.MemberClone(_defaultAlarmActions[alarmType]);
                    aData.DevId = devId;

                }
                else
                {
                    aData = new AlarmActionSerializeModel()
                    {
                        DevId = devId,
                        AlarmType = alarmType,
                        RecordVideoSecond = 30,
                        AlarmCount = 3,
                        AlarmVideoCloseSecond = 30,
                        SnapCount = 3,
                        SnapTimeInterval = 5,
                        DefendStartTime = new DateTime(2018, 1, 1, 0, 0, 0),
                        DefendEndTime = new DateTime(2018, 1, 1, 23, 59, 59)
                    };
                }
                var dic = new Dictionary<string, AlarmActionSerializeModel> { { alarmType, aData } };
                _alarmActions.Add(devId, dic);
                return aData;
            }
        }

        /// <summary>
        ///     获取设备id的配置信息
        /// </summary>
        /// <param name="devId"></param>
        /// <param name="alarmType"></param>
        /// <returns></returns>
        public AlarmActionSerializeModel GetAlarmActionByDevId(string devId, int alarmType)
        {
            // The number is turned into its full key through _alarmTypeDict, so 2 becomes "2,52".
            // Only first numbers are keys, so an end code such as 52 or any unlisted number yields
            // null. This path uses the lookup-only getter, so nothing is created.
            if (_alarmTypeDict.ContainsKey(alarmType))
            {
                return GetAlarmSavedActionByDevId(devId, _alarmTypeDict[alarmType]);
            }
            return null;
        }

        /// <summary>
        ///     获取默认的配置信息
        /// </summary>
        /// <param name="alarmType"></param>
        /// <returns></returns>
        public AlarmActionSerializeModel GetDefaultAlarmActionByAlarmType(string alarmType)
        {
            // Returns the stored object itself, so changes made by the caller alter the default
            // directly.
            return alarmType != null && _defaultAlarmActions.ContainsKey(alarmType) ? _defaultAlarmActions[alarmType] : null;
        }

        /// <summary>
        /// 设备是否设置联动
        /// </summary>
        /// <param name="devId"></param>
        /// <returns></returns>
        public bool HasConfigAlarmLink(string devId)
        {
            // True once the device has any entry, including entries made on demand by
            // GetAlarmActionByDevId(string, string). devId must not be null, since the dictionary
            // lookup throws on a null key.
            return _alarmActions.ContainsKey(devId);
        }
    }
}
