/*
 * JSON requests and replies for opening and muting devices within an intercom group. Each reply
 * adds an intercom ID and returns device IDs under "data", and both replies share the DevData
 * shape.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
    public class OpenDevicesModel : TalkBackRequestBaseModel
    {
        [JsonProperty("groupid")]
        public int Groupid { get; set; }
        [JsonProperty("devidnos")]
        public string Devidnos { get; set; }
    }

    public class OpenDevicesResultModel : TalkBackResultModel
    {
        [JsonProperty("intercomid")]
        public int Intercomid { get; set; }
        [JsonProperty("data")]
        public DevData Data { get; set; }
        /// <summary>
        /// Creating Data here keeps it non-null when a reply omits "data", so callers can read
        /// Data.Devidnos without a null check on Data.
        /// </summary>
        public OpenDevicesResultModel()
        {
            Data=new DevData();
        }
    }

    public class DevData
    {
        [JsonProperty("devidnos")]
        public string Devidnos { get; set; }
    }

    public class MutedevicesModel : TalkBackRequestBaseModel
    {
        [JsonProperty("groupid")]
        public int Groupid { get; set; }
        /// <summary>
        /// Opertype is an int code sent as it is; its values are not defined in this class.
        /// </summary>
        [JsonProperty("opertype")]
        public int Opertype { get; set; }
        [JsonProperty("devidnos")]
        public string Devidnos { get; set; }
    }

    public class MutedevicesResultModel : TalkBackResultModel
    {
        [JsonProperty("intercomid")]
        public int Intercomid { get; set; }
        [JsonProperty("data")]
        public DevData Data { get; set; }

        public MutedevicesResultModel()
        {
            Data=new DevData();
        }
    }
}
