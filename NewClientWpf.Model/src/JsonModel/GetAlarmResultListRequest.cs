/*
 * Defines two paged alarm query requests on RequestBaseModel. The general form filters by device
 * list, main and sub type, level, date range and a string result. The normal-alarm form drops sub
 * type and level and sends result as a number, so one writes "result":"0" and the other
 * "result":0.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{


    public class GetAlarmResultListRequest : RequestBaseModel
    {
        /// <summary>
        /// 设备Id列表，生产环境禁止此项传空
        /// </summary>
        [JsonProperty("devIdnos")]
        public string DevIds { get; set; }

        /// <summary>
        /// 主报警类型
        /// </summary>
        [JsonProperty("mainType")]
        public int MainType { get; set; }

        /// <summary>
        /// 子报警类型
        /// </summary>
        [JsonProperty("subType")]
        public int SubType { get; set; }

        /// <summary>
        /// 报警等级,0x00-等级1(低)  0x01-等级2(一般)  0x02-等级3(较高)  0x03-等级4(高)
        /// </summary>
        [JsonProperty("level")]
        public int AlarmLevel { get; set; }

        /// <summary>
        /// 开始日期
        /// </summary>
        [JsonProperty("startDate")]
        public string StartDate { get; set; }

        /// <summary>
        /// EndDate is a string like StartDate; no format is checked here, so whatever text is set
        /// is sent as is.
        /// </summary>
        [JsonProperty("endDate")]
        public string EndDate { get; set; }

        /// <summary>
        /// 报警处理状态
        /// </summary>
        [JsonProperty("result")]
        public string HandleStatus { get; set; }

        /// <summary>
        /// PageIndex and PageCount go out under page and count; when the caller sets neither, both
        /// are sent as 0.
        /// </summary>
        [JsonProperty("page")]
        public int PageIndex { get; set; }

        [JsonProperty("count")]
        public int PageCount { get; set; }
    }

    /// <summary>
    /// 普通报警查询
    /// </summary>
    public class GetNormalAlarmResultListRequest : RequestBaseModel
    {
        /// <summary>
        /// 设备Id列表，生产环境禁止此项传空
        /// </summary>
        [JsonProperty("devIdnos")]
        public string DevIds { get; set; }

        /// <summary>
        /// 主报警类型
        /// </summary>
        [JsonProperty("mainType")]
        public int MainType { get; set; }

        /// <summary>
        /// 开始日期
        /// </summary>
        [JsonProperty("startDate")]
        public string StartDate { get; set; }

        [JsonProperty("endDate")]
        public string EndDate { get; set; }

        /// <summary>
        /// 报警处理状态
        /// </summary>
        [JsonProperty("result")]
        public int HandleStatus { get; set; }

        /// <summary>
        /// Uses the same paging keys as GetAlarmResultListRequest, so both requests page the same
        /// way on the wire.
        /// </summary>
        [JsonProperty("page")]
        public int PageIndex { get; set; }

        [JsonProperty("count")]
        public int PageCount { get; set; }
    }
}
