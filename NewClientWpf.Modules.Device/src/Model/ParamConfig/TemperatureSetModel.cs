/*
 * Parses one [TemperatureSet] configuration text into a list of temperature alarm sensors and
 * writes them back out. The string LoadParams splits the text into three segments. The in-cabin
 * keys come before the first "HDD", the disk keys run up to the first "Ext", and the external keys
 * follow. Each segment goes to its own TemperatureAlarmModel, which gets its aliases and
 * alarm-type choices before loading. Sensors are kept in TempSensors in the order in-cabin, disk,
 * then external 1 to n, and FormatParams and IsDataChanged both walk that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NewClientWpf.Modules.Device.Interface;
using NewClientWpf.Util;
using NewClientWpf.Model;
using System.Xml;

namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// 温度告警设置
    /// </summary>
    public class TemperatureSetModel : ModelBase, IOperateParams
    {
        /// <summary>
        /// Set by the first string LoadParams call; later calls return at once, so TempSensors is
        /// never filled twice and a second configuration text is ignored.
        /// </summary>
        private bool _hasLoaded; // 是否已经加载过参数

        public TemperatureSetModel()
        {
            // Starts empty so FormatParams and IsDataChanged work before any load, giving only the
            // header line and false.
            TempSensors = new List<TemperatureAlarmModel>();
        }

        /// <summary>
        /// 传感器列表
        /// </summary>
        public List<TemperatureAlarmModel> TempSensors { get; set; }
        /// <summary>
        /// 通过获取的参数格式
        /// </summary>
        public bool IsJtDev { get; set; }

        public void LoadParams(XmlNode doc)
        {

        }

        /// <summary>
        /// [TemperatureSet]
        /// TemperatureLowAlarm01=1,-55,alarm,true,true,8,5,true,0,true,0,true,0,true,0,true
        /// TemperatureLowAlarm02=1,-55,alarm,true,true,8,5,true,0,true,0,true,0,true,0,true
        /// HDDTemperatureLowAlarm01=0,0,alarm,true,true,8,5,false,0,false,0,false,0,false,0,false
        /// HDDTemperatureAlarm=1,85,alarm,true,true,8,5,true,0,true,0,true,0,true,0,true
        /// ExtTemperatureCnt=15,ExtTemperatureLowAlarm01=0,401,alarm,true,true,8,5,false,0,false,0,false,0,false,0,false
        /// </summary>
        public void LoadParams(string cfgStr)
        {
            if (_hasLoaded)
            {
                return;
            }
            _hasLoaded = true;

            // 车内温度告警
            var tempModel = new TemperatureAlarmModel
            {
                SensorName = ResourceHelper.FindKey("MdvrTemp"),
                UnitAlias = "",
                LowAlarmAlias = "Low",
                HightAlarmAlias = "High",
                LowAlarmTypeDataSource = new List<KeyValueModel>()
                {
                    new KeyValueModel {Name = ResourceHelper.FindKey("AlarmAlarmType"), Value = "1"},
                    new KeyValueModel {Name = ResourceHelper.FindKey("EventAlarmType"), Value = "0"}
                },
                HighAlarmTypeDataSource = new List<KeyValueModel>()
                {
                    new KeyValueModel {Name = ResourceHelper.FindKey("AlarmAlarmType"), Value = "1"},
                    new KeyValueModel {Name = ResourceHelper.FindKey("EventAlarmType"), Value = "0"}
                }
            };
            // Everything before the first "HDD" belongs to the in-cabin sensor; the -1 drops the
            // comma that separates it from the disk keys. If the text has no "HDD", the whole
            // text belongs to the in-cabin sensor.
            var hddIndex = cfgStr.IndexOf("HDD", StringComparison.Ordinal);
            var keyValue = hddIndex == -1 ? cfgStr : cfgStr.Substring(0, hddIndex - 1);
            tempModel.LoadParams(keyValue);
            TempSensors.Add(tempModel);

            // Drops the in-cabin segment and its trailing comma, so with the sample above cfgStr
            // now starts at "HDDTemperatureLowAlarm01="; when no "HDD" was found keyValue is the
            // whole text and cfgStr becomes empty.
            cfgStr = cfgStr.Length > keyValue.Length ? cfgStr.Substring(keyValue.Length + 1) : string.Empty;
            // 磁盘温度
            var diskTempModel = new TemperatureAlarmModel
            {
                SensorName = ResourceHelper.FindKey("DiskTemp"),
                UnitAlias = "HDD",
                LowAlarmAlias = "HDDLow",
                HightAlarmAlias = "HDD",
                LowAlarmTypeDataSource = new List<KeyValueModel>()
                {
                    new KeyValueModel {Name = ResourceHelper.FindKey("AlarmAlarmType"), Value = "0"},
                    new KeyValueModel {Name = ResourceHelper.FindKey("EventAlarmType"), Value = "1"}
                },
                HighAlarmTypeDataSource = new List<KeyValueModel>()
                {
                    new KeyValueModel {Name = ResourceHelper.FindKey("AlarmAlarmType"), Value = "1"},
                    new KeyValueModel {Name = ResourceHelper.FindKey("EventAlarmType"), Value = "0"}
                }
            };

            // The disk segment ends at the comma before the first "Ext"; without "Ext" it is the
            // whole remainder, which may be empty, and the disk sensor is still added.
            var index = cfgStr.IndexOf("Ext", StringComparison.Ordinal);
            var diskTempStr = cfgStr;
            if (index == -1)
            {
                diskTempStr = cfgStr.Substring(0);
            }
            else
            {
                diskTempStr = cfgStr.Substring(0, index - 1);
            }
            diskTempModel.LoadParams(diskTempStr);
            TempSensors.Add(diskTempModel);

            // 外部温度
            var extCntIndex = cfgStr.IndexOf("ExtTemperatureCnt", StringComparison.Ordinal);
            // No external sensors are created unless the count key is present and followed by a
            // comma.
            if (extCntIndex == -1) return;
            var extCntLastIndex = cfgStr.IndexOf(",", extCntIndex, StringComparison.Ordinal);
            if (extCntLastIndex == -1) return;

            // Starts just past the comma ending the disk segment, at the first "Ext"; in the
            // sample it begins "ExtTemperatureCnt=15,ExtTemperatureLowAlarm01=". Every external
            // sensor receives this same text, and only their aliases differ.
            string extStr = cfgStr.Substring(diskTempStr.Length + 1);
            // Cuts the text from the count key up to its comma, "ExtTemperatureCnt=15", and splits
            // it into name and value.
            var res = cfgStr.Substring(extCntIndex, extCntLastIndex - extCntIndex).Split('=');
            if (res.Length != 2) return;
            int cnt;
            // If the value is not a number cnt stays 0, and a zero or negative count adds no
            // sensors; "15" gives sensors 1 to 15.
            int.TryParse(res[1].Trim(), out cnt);
            for (var i = 1; i <= cnt; i++)
            {
                // Sensor i carries its number in every alias, for example i = 3 gives unit "Ext3"
                // and low alias "Ext3Low".
                var extTempModel = new TemperatureAlarmModel
                {
                    SensorName = string.Format("{0} {1}", ResourceHelper.FindKey("ExtTemp"), i),
                    UnitAlias = string.Format("Ext{0}", i),
                    LowAlarmAlias = string.Format("Ext{0}Low", i),
                    HightAlarmAlias = string.Format("Ext{0}", i),
                    LowAlarmTypeDataSource = new List<KeyValueModel>()
                    {
                        new KeyValueModel {Name = ResourceHelper.FindKey("AlarmAlarmType"), Value = "1"},
                        new KeyValueModel {Name = ResourceHelper.FindKey("EventAlarmType"), Value = "0"}
                    },
                    HighAlarmTypeDataSource = new List<KeyValueModel>()
                    {
                        new KeyValueModel {Name = ResourceHelper.FindKey("AlarmAlarmType"), Value = "1"},
                        new KeyValueModel {Name = ResourceHelper.FindKey("EventAlarmType"), Value = "0"}
                    }
                };
                extTempModel.LoadParams(extStr);
                TempSensors.Add(extTempModel);
            }
        }

        public string FormatParams(bool saveAllParams = false)
        {
            var sb = new StringBuilder();
            // AppendLine puts the section header on its own line; sensor outputs follow on one
            // line, joined by commas, in TempSensors order.
            sb.AppendLine("[TemperatureSet]");
            TempSensors.ForEach(s =>
            {
                string alarmCfg = s.FormatParams(saveAllParams);
                // Sensors that return nothing are skipped, so no empty fields appear between
                // commas.
                if (!string.IsNullOrEmpty(alarmCfg))
                {
                    sb.Append(alarmCfg);
                    sb.Append(",");
                }
            });
            // Trim removes the comma left after the last sensor; if every sensor returned nothing,
            // only the header line remains.
            return sb.ToString().Trim(',');
        }

        public bool IsDataChanged()
        {
            // True when at least one sensor reports a change; Count asks every sensor rather than
            // stopping at the first.
            return TempSensors.Count(a => a.IsDataChanged()) > 0;
        }
    }
}
