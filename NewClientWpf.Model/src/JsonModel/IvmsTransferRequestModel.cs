/*
 * Models parameter transfer with the IVMS device. The get and set requests wrap device ids and a
 * "block" object that names the command and connection type, and the response returns the block as
 * one string. The get and set blocks differ only in the set block's extra data string.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// Params holds the block text exactly as returned, and this class does no parsing of its
    /// content.
    /// </summary>
    public class IvmsParamTransferResponseModel : NewClientWpf.Infrastructure.ResponseBaseModel
    {
        /// <summary>
        /// 头尾80固定，58为定位终端终端类型
        /// 长度:23*2------------------------------45*2
        /// 数据格式:80580101000000FF0003C000004B00387C80
        /// 字符串转义:8080290101000000FF0003C000004B00387C8081
        /// </summary>
        [JsonProperty("block")]
        public string Params { get; set; }
    }

    public class IvmsTranferGetRequestModel : RequestBaseModel
    {
        [JsonProperty("devIdnos")]
        public string DevIds { get; set; }
        [JsonProperty("block")]
        public IvmsBlockGet DataBlock { get; set; }
    }
    public class IvmsTranferSetRequestModel : RequestBaseModel
    {
        [JsonProperty("devIdnos")]
        public string DevIds { get; set; }
        [JsonProperty("block")]
        public IvmsBlockSet DataBlock { get; set; }
    }
    public class IvmsBlockGet
    {
        /// <summary>
        /// 在线状态
        /// </summary>
        [JsonProperty("connectedType")]
        public int ConnectedType { get; set; }
        /// <summary>
        /// 获取/设置消息
        /// </summary>
        [JsonProperty("cmd")]
        public string Cmd { get; set; }

    }
    public class IvmsBlockSet
    {
        /// <summary>
        /// 在线状态
        /// </summary>
        [JsonProperty("connectedType")]
        public int ConnectedType { get; set; }
        /// <summary>
        /// 获取/设置消息
        /// </summary>
        [JsonProperty("cmd")]
        public string Cmd { get; set; }
        /// <summary>
        /// The JSON key is literally "string", and only the set block carries it.
        /// </summary>
        [JsonProperty("string")]
        public string BlockData { get; set; }

    }
}
