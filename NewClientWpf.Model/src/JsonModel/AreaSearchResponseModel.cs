/*
 * Describes the reply to an area search in the shape Newtonsoft.Json reads: the base response
 * fields, a record count, and a list of per-vehicle items. Each item holds a device ID, the time
 * and coordinates of entering and leaving the area, and the plate colour and number. Coordinates
 * here are doubles, unlike the alarm models, which carry integers scaled by 1000000.
 */
using System.Collections.Generic;
using NewClientWpf.Infrastructure;
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    //区域查询返回文件定义
    public class AreaSearchResponseModel : ResponseBaseModel
    {
        /// <summary>
        /// Count reported by the server under "totalRecord"; it is kept apart from the list, so
        /// nothing here makes it equal Datas.Count.
        /// </summary>
        [JsonProperty("totalRecord")]
        public int TotalRecord { get; set; }

        /// <summary>
        /// Filled from the JSON "data" array; if that key is missing the list stays null, so check
        /// it before iterating.
        /// </summary>
        [JsonProperty("data")]
        public List<AreaSearchResponseDataItemModel> Datas { get; set; }
    }

    //返回的单个数据项定义
    public class AreaSearchResponseDataItemModel
    {
        /// <summary>
        /// 车辆设备ID编号
        /// </summary>
        [JsonProperty("devIdno")]
        public string DevIdNo { get; set; }

        /// <summary>
        /// 进入的时间
        /// </summary>
        [JsonProperty("enterTime")]
        public string EnterTime { get; set; }

        /// <summary>
        /// 进入的经度
        /// </summary>
        [JsonProperty("enterLng")]
        public double EnterLng { get; set; }

        /// <summary>
        /// 进入的纬度
        /// </summary>
        [JsonProperty("enterLat")]
        public double EnterLat { get; set; }

        /// <summary>
        /// 离开的时间
        /// </summary>
        [JsonProperty("leaveTime")]
        public string LeaveTime { get; set; }

        /// <summary>
        /// 离开的经度
        /// </summary>
        [JsonProperty("leaveLng")]
        public double LeaveLng { get; set; }

        /// <summary>
        /// 离开的纬度
        /// </summary>
        [JsonProperty("leaveLat")]
        public double LeaveLat { get; set; }

        /// <summary>
        /// 车牌颜色：0-蓝色，1-黄色，2-黑色，3-白色，0xff-未知
        /// </summary>
        [JsonProperty("plateColor")]
        public int PlateColor { get; set; }

        /// <summary>
        /// 车牌号
        /// </summary>
        [JsonProperty("plateIdNo")]
        public string PlateNo { get; set; }
    }
}
