/*
 * Decides which alarm types are shielded and builds the tree of shieldable alarm groups. The
 * shield set AlarmShieldKeys is filled from the Shield entry of app.ini, then replaced by the
 * user's shield list downloaded from the server. IsAlarmShield tests codes against it, mapping
 * JT/T 808 alarm bits through a static table first. The group tree is read from a local XML file,
 * or built from a server JSON download and cached for ReadAlarmShieldSettingFromJson. Each server
 * download opens a native handle, registers a callback kept in a static field and starts. On
 * failure or end, the callback closes the handle on the UI thread.
 */
using log4net;
using CommonServiceLocator;
using Newtonsoft.Json;
using NewClientWpf.Apis;
using NewClientWpf.Data;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util.Extensions;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace NewClientWpf.Util
{
    public class AlarmType_Start_End
    {
        /// <summary>
        /// 告警类型范围--起始
        /// </summary>
        public int Start { get; set; }

        /// <summary>
        /// 告警类型范围--结束
        /// </summary>
        public int End { get; set; }

        /// <summary>
        /// Start起始位置是否有报警。
        /// </summary>
        public bool StartHasExe { get; set; }
    }

    public partial class AlarmShieldHelper
    {
        /// <summary>
        /// Values the native download callbacks pass as nType: 1 for a data record, 2 for a failed
        /// download, 3 for the end of the stream.
        /// </summary>
        private const int DownDataTypeData = 1;
        private const int DownDataTypeFailed = 2;
        private const int DownDataTypeEnd = 3;

        /// <summary>
        /// Maps a JT/T 808 alarm bit to the device alarm type code stored in AlarmShieldKeys. The
        /// static constructor fills it once, and several bits may share one code, as 29 and 30 both
        /// give 219.
        /// </summary>
        private static Dictionary<int, int> _jt808ToAlarmTypes = new Dictionary<int, int>();
        /// <summary>
        /// Shielded alarm type codes as decimal strings. It stays null until ReadAlarmShieldSetting
        /// creates it. IsAlarmShield and the end of the user shield download both use it without a
        /// null check, so that method has to run first.
        /// </summary>
        public static HashSet<string> AlarmShieldKeys { get; private set; }

        /// <summary>
        /// The JT/T 808 table is built once, when the helper is first used.
        /// </summary>
        static AlarmShieldHelper()
        {
            InitJt808AlarmTypes();
        }


        /// <summary>
        /// Reads AlarmShield.xml from the program folder. Each child of the AlarmTypes root becomes
        /// a group node, and each of its children an item node whose DataValue is the id attribute;
        /// missing attributes give null. Returns null when the file can't be loaded or parsed (the
        /// error is logged) or has no AlarmTypes root. The outer Select is not materialized, so
        /// group nodes and their names are created anew each time the result is enumerated.
        /// </summary>
        public static IEnumerable<AlarmShieldNode> ReadAlarmShieldSettingFromXml()
        {
            IEnumerable<AlarmShieldNode> alarmGroups = null;
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AlarmShield.xml");
            try
            {
                var groups = XDocument.Load(file).Element("AlarmTypes");
                if (groups != null)
                {
                    alarmGroups = groups.Elements().Select(item => new AlarmShieldNode
                    {
                        NodeName = ResourceHelper.FindKey(item.Attribute("key")?.Value),
                        NodeType = NodeTypeEnum.Group,
                        NodeIcon = "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/group.bmp",
                        IsExpanded = true,
                        IsJt = item.Attribute("isjt")?.Value,
                        IsActiveSafeAlarm = item.Attribute("isActiveSafe")?.Value,
                        ChildNodes = item.Elements().Select(alarm => new AlarmShieldNode
                        {
                            NodeName = ResourceHelper.FindKey(alarm.Attribute("key")?.Value),
                            NodeType = NodeTypeEnum.Item,
                            NodeIcon = "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/root.bmp",
                            DataValue = alarm.Attribute("id")?.Value
                        }).ToList()
                    });
                }
            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug($"read alarm shield config file failed.error message:{ex.Message},stacktrace:\r\n{ex.StackTrace}");
            }
            return alarmGroups;
        }

        /// <summary>
        /// Group tree built by LoadAlarmShieldsFromJson from the server download. It stays null
        /// until a download parses, and a later failed parse leaves the last good tree in place.
        /// </summary>
        private static IEnumerable<AlarmShieldNode> _alarmShieldStructure = null;

        /// <summary>
        /// Never returns null: until a server config has parsed, callers get an empty list.
        /// </summary>
        public static IEnumerable<AlarmShieldNode> ReadAlarmShieldSettingFromJson()
        {
            return _alarmShieldStructure ?? new List<AlarmShieldNode>();
        }

        /// <summary>
        /// Builds the shield structure from the server's group config: a list, at the root or in
        /// the first array of the root object, of {"groupId": n, "alarmTypes": [codes]}. Each
        /// group becomes a group node named by GetAlarmShieldGroupDesc, its codes item nodes
        /// named by GetGlobalAlarmTypeDesc.
        /// </summary>
        private static void LoadAlarmShieldsFromJson(string jsonStr)
        {
            try
            {
                // Example: for {"groups":[{"groupId":1,"alarmTypes":[2,49]}]} the root is an
                // object, so the first property holding an array is used. That gives one group
                // node with two item nodes whose DataValue is "2" and "49".
                var root = Newtonsoft.Json.Linq.JToken.Parse(jsonStr);
                var items = root as Newtonsoft.Json.Linq.JArray ??
                            root.Children<Newtonsoft.Json.Linq.JProperty>().Select(p => p.Value).OfType<Newtonsoft.Json.Linq.JArray>().FirstOrDefault();
                // With no array at the root or among its properties, the previous tree is kept;
                // array entries that aren't objects are skipped below by OfType.
                if (items == null) return;
                // The ToList calls build the whole tree now, inside the try, so a failing name
                // lookup or token conversion is logged here rather than surfacing when the UI
                // enumerates the nodes. An alarmTypes token that comes back null gives a group
                // with no children.
                _alarmShieldStructure = items.OfType<Newtonsoft.Json.Linq.JObject>().Select(group => new AlarmShieldNode
                {
                    NodeName = GetAlarmShieldGroupDesc(group.GetToken<uint>("$.groupId")),
                    NodeType = NodeTypeEnum.Group,
                    NodeIcon = "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/group.bmp",
                    IsExpanded = true,
                    ChildNodes = (group.GetToken<List<int>>("$.alarmTypes") ?? new List<int>()).Select(alarmType => new AlarmShieldNode
                    {
                        NodeName = GetGlobalAlarmTypeDesc(alarmType),
                        NodeType = NodeTypeEnum.Item,
                        NodeIcon = "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/root.bmp",
                        DataValue = alarmType.ToString()
                    }).ToList()
                }).ToList();
            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug($"parse alarm shield group config failed: {ex.Message}");
            }
        }

        /// <summary>
        /// Replaces the contents of AlarmShieldKeys with the comma-separated Shield value of the
        /// ALARM section in app.ini, creating the set on first call. Example: "2,49,2" gives the
        /// set {"2","49"}.
        /// </summary>
        public static void ReadAlarmShieldSetting()
        {
            string iniFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "app.ini");
            var keys = IniFileHelper.ReadIniData("ALARM", "Shield", string.Empty, iniFile).Split(',');
            if (AlarmShieldKeys == null)
            {
                AlarmShieldKeys = new HashSet<string>();
            }
            AlarmShieldKeys.Clear();
            foreach (var key in keys)
            {
                if (!AlarmShieldKeys.Contains(key))
                {
                    AlarmShieldKeys.Add(key);
                }
            }
        }

        /// <summary>
        /// Item names use the same description lookup VehicleStatusHelper gives device alarm types.
        /// </summary>
        private static string GetGlobalAlarmTypeDesc(int alarmType)
        {
            return VehicleStatusHelper.GetIvmsAlarmTypeDesc(alarmType);
        }

        /// <summary>
        /// Known group ids map to fixed resource keys. Other ids fall back to the key "0x" plus the
        /// id in at least two upper-case hex digits; so do 15 to 17, which leave the name null, and
        /// any id whose lookup returns null or empty. For example, 15 gives "0x0F" and 300 gives
        /// "0x12C".
        /// </summary>
        private static string GetAlarmShieldGroupDesc(uint groupId)
        {
            string groupName = null;
            switch (groupId)
            {
                case 1:
                    groupName = ResourceHelper.FindKey("0x10000");
                    break;
                case 2:
                    groupName = ResourceHelper.FindKey("0x10010");
                    break;
                case 3:
                    groupName = ResourceHelper.FindKey("0x10020");
                    break;
                case 4:
                    groupName = ResourceHelper.FindKey("0x10030");
                    break;
                case 5:
                    groupName = ResourceHelper.FindKey("0x10040");
                    break;
                case 6:
                    groupName = ResourceHelper.FindKey("0x10046");
                    break;
                case 8:
                    groupName = ResourceHelper.FindKey("0x10070");
                    break;
                case 100:
                    groupName = ResourceHelper.FindKey("0x10050");
                    break;
                case 7:
                    groupName = ResourceHelper.FindKey("0x10080");
                    break;
                case 11:
                    groupName = ResourceHelper.FindKey("0x10090");
                    break;
                case 9:
                    groupName = ResourceHelper.FindKey("0x10061");
                    break;
                case 12:
                    groupName = ResourceHelper.FindKey("0x12100");
                    break;
                case 13:
                    groupName = ResourceHelper.FindKey("0x12200");
                    break;
                case 14:
                    groupName = ResourceHelper.FindKey("0x12300");
                    break;
                case 10:
                    groupName = ResourceHelper.FindKey("0x12400");
                    break;
                case 18:
                    groupName = ResourceHelper.FindKey("0x7000");
                    break;
                case 15:
                    break;
                case 16:
                    break;
                case 17:
                    break;
            }
            if (string.IsNullOrEmpty(groupName))
            {
                groupName = ResourceHelper.FindKey("0x" + groupId.ToString("X2"));
            }
            return groupName;
        }

        /// <summary>
        /// Native handle of the group config download: 0 means no download is open, and
        /// ReleaseAlarmShieldDownJsonInfo sets it back to 0.
        /// </summary>
        private static int _alarmShieldHandle = 0;
        /// <summary>
        /// Fills the JT/T 808 table. The static constructor already calls it, and Dictionary.Add
        /// throws on a key already present, so a second call fails on its first entry.
        /// </summary>
        public static void InitJt808AlarmTypes()
        {
            _jt808ToAlarmTypes.Add(0, 2);
            _jt808ToAlarmTypes.Add(1, 200);
            _jt808ToAlarmTypes.Add(2, 49);
            _jt808ToAlarmTypes.Add(3, 201);
            _jt808ToAlarmTypes.Add(4, 202);
            _jt808ToAlarmTypes.Add(5, 203);
            _jt808ToAlarmTypes.Add(6, 204);
            _jt808ToAlarmTypes.Add(7, 205);
            _jt808ToAlarmTypes.Add(8, 206);
            _jt808ToAlarmTypes.Add(9, 207);
            _jt808ToAlarmTypes.Add(10, 208);
            _jt808ToAlarmTypes.Add(11, 209);
            _jt808ToAlarmTypes.Add(13, 114);
            _jt808ToAlarmTypes.Add(18, 210);
            _jt808ToAlarmTypes.Add(20, 211);
            _jt808ToAlarmTypes.Add(21, 212);
            _jt808ToAlarmTypes.Add(22, 213);
            _jt808ToAlarmTypes.Add(23, 214);
            _jt808ToAlarmTypes.Add(24, 215);
            _jt808ToAlarmTypes.Add(25, 216);
            _jt808ToAlarmTypes.Add(26, 217);
            _jt808ToAlarmTypes.Add(28, 218);
            //疲劳驾驶
            _jt808ToAlarmTypes.Add(29, 219);
            _jt808ToAlarmTypes.Add(30, 219);
            //陀螺仪使用异常
            _jt808ToAlarmTypes.Add(36, 228);
            //超速预警
            _jt808ToAlarmTypes.Add(38, 229);
            //工作疲劳告警
            _jt808ToAlarmTypes.Add(35, 230);
            //工作疲劳预警
            _jt808ToAlarmTypes.Add(34, 231);
            //车速预警
            _jt808ToAlarmTypes.Add(32, 4);
            _jt808ToAlarmTypes.Add(33, 5);
            //外接电源关闭
            _jt808ToAlarmTypes.Add(19, 14);
            _jt808ToAlarmTypes.Add(15, 220);
            _jt808ToAlarmTypes.Add(16, 221);
            _jt808ToAlarmTypes.Add(17, 222);

            //主动安全预警
            _jt808ToAlarmTypes.Add(239, 239);
            //主动安全预警解除
            _jt808ToAlarmTypes.Add(289, 289);

            //超速开始
            _jt808ToAlarmTypes.Add(238, 238);
            //超速结束
            _jt808ToAlarmTypes.Add(288, 288);

        }

        /// <summary>
        /// The device alarm code of a JT/T 808 alarm bit, by the table above.
        /// </summary>
        internal static bool TryGetIvmsAlarmType(int jt808AlarmBit, out int alarmType)
        {
            return _jt808ToAlarmTypes.TryGetValue(jt808AlarmBit, out alarmType);
        }

        /// <summary>
        /// Native handle of the user shield download; 0 when none is open.
        /// </summary>
        private static int _userAlarmShieldHandle = 0;
        /// <summary>
        /// With isJt set, alarmType is a JT/T 808 alarm bit translated through the table first. Bit
        /// 2 becomes code 49, so it is shielded when "49" is in the set, while a bit absent from
        /// the table, such as 12, is never shielded. Otherwise the code itself is looked up as a
        /// decimal string.
        /// </summary>
        public static bool IsAlarmShield(int alarmType, bool isJt = false)
        {
            if (isJt)
            {
                int ivmsAlarmType;
                if (_jt808ToAlarmTypes.TryGetValue(alarmType, out ivmsAlarmType) &&
                    AlarmShieldKeys.Contains(ivmsAlarmType.ToString()))
                {
                    return true;
                }
            }
            else
            {
                if (AlarmShieldKeys.Contains(alarmType.ToString()))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Starts the group config download. Nothing further happens if opening fails, and a failed
        /// start closes the handle again; the result arrives later through OnAlarmShieldJsonDownCb.
        /// </summary>
        public static void StartGetAlarmShieldCfg()
        {
            //从服务器请求告警屏蔽设置
            CommonHelper.Info("begin get alarm shield group from server");
            int retCode = NetApi.NETCLIENT_JsonOpenDown(ref _alarmShieldHandle, 6, 118, 119);
            if (retCode == 0)
            {
                // The delegate is created once and kept in a static field, so the garbage
                // collector can't reclaim it while native code still holds the callback pointer.
                if (_alarmShieldFunJsonCb == null)
                {
                    _alarmShieldFunJsonCb = new NetApi.FUNDownJsonCB(OnAlarmShieldJsonDownCb);
                }
                NetApi.NETCLIENT_JsonRegDownExCB(_alarmShieldHandle, _jt808ToAlarmTypes.GetHandle(), _alarmShieldFunJsonCb);

                retCode = NetApi.NETCLIENT_JsonStartDown(_alarmShieldHandle);
                if (retCode != 0)
                {
                    ReleaseAlarmShieldDownJsonInfo();
                }
            }
        }

        private static NetApi.FUNDownJsonCB _alarmShieldFunJsonCb = null;
        /// <summary>
        /// Each non-empty data record is parsed as a full group config, so a later record that
        /// parses replaces the tree built from an earlier one. Failure and end both close the
        /// download.
        /// </summary>
        private static void OnAlarmShieldJsonDownCb(int nType, IntPtr pData, int nDataLen, IntPtr pUsr)
        {
            if (DownDataTypeData == nType)
            {
                if (nDataLen == 0) return;

                var jsonStr = CommonHelper.GetStringFromBytes(CommonHelper.ReadBytesFromPtr(pData, nDataLen));
                CommonHelper.Info("server alarm shield group cfg:\r\n" + jsonStr);
                LoadAlarmShieldsFromJson(jsonStr);
            }
            else if (DownDataTypeFailed == nType)
            {
                CommonHelper.Info("failed get alarm shield group from server");
                ReleaseAlarmShieldDownJsonInfo();
            }
            else if (DownDataTypeEnd == nType)
            {
                CommonHelper.Info("end get alarm shield group from server");
                ReleaseAlarmShieldDownJsonInfo();
            }
        }

        /// <summary>
        /// Unregisters the callback, stops and closes the download on the UI thread, then zeroes
        /// the handle. The zero check is made when the action is queued, while the action reads the
        /// handle field when it runs.
        /// </summary>
        private static void ReleaseAlarmShieldDownJsonInfo()
        {
            if (_alarmShieldHandle != 0)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(new Action(() =>
                {
                    NetApi.NETCLIENT_JsonRegDownCB(_alarmShieldHandle, _jt808ToAlarmTypes.GetHandle(), (NetApi.FUNDownStatusCB)null);
                    NetApi.NETCLIENT_JsonStopDown(_alarmShieldHandle);
                    NetApi.NETCLIENT_JsonCloseDown(_alarmShieldHandle);
                    _alarmShieldHandle = 0;
                }));
            }
        }


        /// <summary>
        /// Alarm type codes, as decimal strings, collected from the user shield download. The list
        /// is cleared at the start of each download and may hold duplicates.
        /// </summary>
        private static List<string> _userAlarmShields = new List<string>();
        /// <summary>
        /// Starts downloading the user's shield list. Records arrive through
        /// OnUserAlarmShieldDownCb, and only the end of the stream updates AlarmShieldKeys.
        /// </summary>
        public static void ReadUserAlarmShieldSettingFromServer()
        {
            _userAlarmShields.Clear();
            CommonHelper.Info("begin read user alarm shield setting from server");
            int retCode = NetApi.NETCLIENT_DEVOpenArmShieldDown(ref _userAlarmShieldHandle);
            if (retCode == 0)
            {
                if (_userAlarmShieldDownCb == null)
                {
                    _userAlarmShieldDownCb = new NetApi.FUNDownArmShieldCB(OnUserAlarmShieldDownCb);
                }
                NetApi.NETCLIENT_DEVRegArmShieldDownCB(_userAlarmShieldHandle, _jt808ToAlarmTypes.GetHandle(), _userAlarmShieldDownCb);
                NetApi.NETCLIENT_DEVStartArmShieldDown(_userAlarmShieldHandle);
            }
            else
            {
                CommonHelper.Info("failed to read user alarm shield setting from server");
            }
        }

        private static NetApi.FUNDownArmShieldCB _userAlarmShieldDownCb = null;

        /// <summary>
        /// Each data record is read as one GPSAlarmShield_S, and its nAlarmType is appended. At the
        /// end the collected codes replace AlarmShieldKeys, dropping the app.ini values, and the
        /// distinct list is published through UserAlarmShieldLoadCompletedEvent before the handle
        /// is released. For example, records 5, 5, 14 give the set {"5","14"} and the list
        /// ["5","14"]. A failed download leaves AlarmShieldKeys unchanged.
        /// </summary>
        private static void OnUserAlarmShieldDownCb(int nType, IntPtr pData, IntPtr pUsr)
        {
            if (nType == DownDataTypeData)
            {
                var userAlarmShield = pData.IntPtrToStruct<GPSAlarmShield_S>();
                _userAlarmShields.Add(userAlarmShield.nAlarmType.ToString());
            }
            else if (nType == DownDataTypeFailed)
            {
                CommonHelper.Info("failed to read user alarm shield setting from server");
                ReleaseUserAlarmShield();
            }
            else if (nType == DownDataTypeEnd)
            {
                CommonHelper.Info($"end reading user alarm shield setting from server: {_userAlarmShields.Distinct().ToList().JoinTogether(',')}");

                var eventAgg = ServiceLocator.Current.GetInstance<IEventAggregator>();
                AlarmShieldKeys.Clear();
                _userAlarmShields.ForEach(a =>
                {
                    AlarmShieldKeys.Add(a);
                });
                eventAgg.GetEvent<UserAlarmShieldLoadCompletedEvent>().Publish(_userAlarmShields.Distinct().ToList());
                ReleaseUserAlarmShield();
            }
        }

        /// <summary>
        /// Stops and closes the user shield download on the UI thread and zeroes its handle. The
        /// zero check runs inside the queued action, so a second queued release does nothing.
        /// </summary>
        private static void ReleaseUserAlarmShield()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(new Action(() =>
            {
                if (_userAlarmShieldHandle != 0)
                {
                    NetApi.NETCLIENT_DEVStopArmShieldDown(_userAlarmShieldHandle);
                    NetApi.NETCLIENT_DEVCloseArmShieldDown(_userAlarmShieldHandle);
                    _userAlarmShieldHandle = 0;
                }

            }));
        }
    }
}
