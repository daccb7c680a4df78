using System.Collections.Generic;
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    //TPMS报警
    public class SuBiaoTpmsDataModel : CommonPeripheralDataModel
    {
        /// <summary>
        /// 设备ID
        /// </summary>
        [JsonProperty("1")]
        public string DevId { get; set; }

        /// <summary>
        /// 报警ID
        /// </summary>
        [JsonProperty("2")]
        public uint AlarmId { get; set; }

        /// <summary>
        /// 报警类型 见附录：报警类型枚举
        /// </summary>
        [JsonProperty("3")]
        public int AlarmType { get; set; }

        /// <summary>
        /// 告警级别信息 0:未知;1:一级;2:二级;3:三级
        /// </summary>
        [JsonProperty("4")]
        public int AlarmLevel { get; set; }

        /// <summary>
        /// 速度，单位：1/10公里每小时(km/h)
        /// </summary>
        [JsonProperty("5")]
        public int Speed { get; set; }

        /// <summary>
        /// 海拔高度，单位为米（m）
        /// </summary>
        [JsonProperty("6")]
        public int Altitude { get; set; }

        /// <summary>
        /// 经度值，扩大了1000000倍
        /// </summary>
        [JsonProperty("8")]
        public int Longitude { get; set; }

        /// <summary>
        /// 纬度值，扩大了1000000倍
        /// </summary>
        [JsonProperty("7")]
        public int Latitude { get; set; }

        /// <summary>
        /// 告警【产生时间】，格式：YYYY-MM-DD hh:mm:ss
        /// </summary>
        [JsonProperty("9")]
        public string AlarmTime { get; set; }

        /// <summary>
        /// 车辆状态 见附录 车辆状态位描述
        /// </summary>
        [JsonProperty("10")]
        public int VehicleStatus { get; set; }

        /// <summary>
        /// 报警数据中心唯一识别ID
        /// </summary>
        [JsonProperty("11")]
        public string UniqueId { get; set; }

        #region 数组项
       
        /// <summary>
        /// alarmItem数组
        /// </summary>
        [JsonProperty("alarmItem")]
        public List<SuBiaoTireAlarmItemModel> Tires { get; set; }
        #endregion
    }
}
