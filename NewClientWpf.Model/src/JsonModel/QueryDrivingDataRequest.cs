/*
 * Request bodies for querying recorded driving data and history files. QueryDrivingDataRequest
 * targets one device with a data type and a time window. Query2021DrivingDataRequest targets
 * several semicolon-separated devices with a list of per-file-type conditions.
 * QueryCollectHistoryRequest asks for history files by type over a time range. The time windows
 * use QueryTimeCondition, which adds a result limit, or QueryHistoryTimeCondition, which has only
 * a start and an end.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
    public class QueryDrivingDataRequest : RequestBaseModel
    {
        /// <summary>
        /// 单一ID
        /// </summary>
        [JsonProperty("devIdno")]
        public string DevId { get; set; }

        /// <summary>
        /// DataType goes out as a bare int, and this class places no range on it.
        /// </summary>
        [JsonProperty("dataType")]
        public int DataType { get; set; }

        [JsonProperty("data")]
        public QueryTimeCondition TimeCondition { get; set; }
    }

    public class Query2021DrivingDataRequest : RequestBaseModel
    {
        /// <summary>
        /// Starts with an empty item list so callers can add conditions directly; if none are
        /// added, the request is sent with "item": [].
        /// </summary>
        public Query2021DrivingDataRequest()
        {
            QueryConditionItems = new List<Query2021Condition>();
        }

        /// <summary>
        /// 多个ID之间用英文分号隔开
        /// </summary>
        [JsonProperty("devIdnos")]
        public string DevIds { get; set; }

        [JsonProperty("item")]
        public List<Query2021Condition> QueryConditionItems { get; set; }
    }

    /// <summary>
    /// 历史文件查询请求
    /// </summary>
    public class QueryCollectHistoryRequest : RequestBaseModel
    {
        /// <summary>
        /// 多个ID之间用英文分号隔开
        /// </summary>
        [JsonProperty("devIdnos")]
        public string DevIds { get; set; }

        /// <summary>
        /// 文件类型(0视频，1照片，2远程录音, 多个之间用英文分号隔开)
        /// </summary>
        [JsonProperty("fileTypes")]
        public string FileType { get; set; }

        /// <summary>
        /// 时间条件
        /// </summary>
        [JsonProperty("timeRange")]
        public QueryHistoryTimeCondition TimeCondition { get; set; }
    }

    /// <summary>
    /// Each condition pairs one FileType with its own time window, so one request can ask for
    /// several data kinds over different ranges.
    /// </summary>
    public class Query2021Condition
    {
        /// <summary>
        /// FileType扩展功能
        /// 0视频照片，
        /// 1状态数据，2驾驶员身份信息，
        /// 3定位上报数据不带车速，
        /// 4定位上报数据，
        /// 5北斗数据
        /// 6定位高级数据,
        /// 7高速数据,
        /// 8FM偏移数据,
        /// 9FM曲线数据，
        /// 10速度范围，case 11：FM曲线数据范围
        /// </summary>
        [JsonProperty("fileType")]
        public int FileType { get; set; }

        [JsonProperty("timeRange")]
        public QueryTimeCondition TimeCondition { get; set; }
    }

    /// <summary>
    /// Times are plain strings, with no format or start-before-end check here; MaxCount stays 0 if
    /// never set.
    /// </summary>
    public class QueryTimeCondition
    {
        [JsonProperty("startTime")]
        public string StartTime { get; set; }

        [JsonProperty("endTime")]
        public string EndTime { get; set; }

        /// <summary>
        /// 最大返回数据条数
        /// </summary>
        [JsonProperty("maxCount")]
        public int MaxCount { get; set; }
    }

    /// <summary>
    /// Uses the same start and end keys as QueryTimeCondition but has no "maxCount", so its JSON
    /// never carries a limit.
    /// </summary>
    public class QueryHistoryTimeCondition
    {
        [JsonProperty("startTime")]
        public string StartTime { get; set; }

        [JsonProperty("endTime")]
        public string EndTime { get; set; }
    }
}
