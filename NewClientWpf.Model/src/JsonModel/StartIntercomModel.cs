/*
 * JSON request and reply for starting an intercom session: the request names a group and its
 * devices, and the reply returns device IDs under "data".
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
    public class StartIntercomModel : TalkBackRequestBaseModel
    {
        [JsonProperty("groupid")]
        public int Groupid { get; set; }
        /// <summary>
        /// 设备ID，如空、null则表示所有车。
        /// </summary>
        [JsonProperty("devidnos")]
        public string Devidnos { get; set; }
    }

    public class StartIntercomResultModel : TalkBackResultModel
    {
        [JsonProperty("data")]
        public DevItemsModel Data { get; set; }

        /// <summary>
        /// Data starts non-null, so a reply whose JSON lacks "data" still gives an empty object
        /// rather than null.
        /// </summary>
        public StartIntercomResultModel()
        {
            Data=new DevItemsModel();
        }
    }

    public class DevItemsModel
    {
        [JsonProperty("devidnos")]
        public string Devidnos { get; set; }
    }
}
