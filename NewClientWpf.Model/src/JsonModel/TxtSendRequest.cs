/*
 * Request body for sending a text message to devices; the C# names differ from the JSON keys, so
 * for example SendTextFlag goes out as textFlag.
 */
using NewClientWpf.Infrastructure.CommonStructs;
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel   
{
    public class TxtSendRequest : RequestBaseModel
    {
        [JsonProperty("devIdnos")]
        public string DevIds { get; set; }//设备ID
        [JsonProperty("textFlag")]
        public int SendTextFlag { get; set; }//紧急标志
        [JsonProperty("textType")]
        public int SendTextType { get; set; } //文字消息类型
        [JsonProperty("content")]
        public string TxtContent { get; set; } //文字消息内容
    }
}
