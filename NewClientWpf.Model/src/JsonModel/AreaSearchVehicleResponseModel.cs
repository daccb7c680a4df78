/*
 * Area vehicle search reply whose "data" array holds only device ID strings, with a "totalRecord"
 * count.
 */
using System.Collections.Generic;
using NewClientWpf.Infrastructure;
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    //区域查询返回文件定义
    public class AreaSearchVehicleResponseModel : ResponseBaseModel
    {
        [JsonProperty("totalRecord")]
        public int TotalRecord { get; set; }

        [JsonProperty("data")]
        public List<string> DevIds { get; set; }
    }
}
