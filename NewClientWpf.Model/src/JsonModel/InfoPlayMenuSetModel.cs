using Newtonsoft.Json;
using System.Collections.Generic;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// 设置信息点播菜单
    /// </summary>
    public class InfoPlayMenuSetModel : RequestBaseModel
    {
        /// <summary>
        /// 设备IDNO
        /// </summary>
        [JsonProperty("devIdnos")]
        public string DevIdnos { get; set; }

        /// <summary>
        /// 操作,删除 = 10,更新 = 48
        /// </summary>
        [JsonProperty("operType")]
        public int OperType { get; set; }

        /// <summary>
        /// 菜单
        /// </summary>
        [JsonProperty("menus")]
        public List<InfoPlayMenuItem> Menus { get; set; }
    }
}
