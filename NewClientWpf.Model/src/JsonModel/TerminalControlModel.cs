/*
 * JSON request that sends a control code with free-form data to a device, and the reply that
 * reports event, status, message, result and upgrade type.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// Data is typed object, so the serializer writes whatever value is assigned in its runtime
    /// shape.
    /// </summary>
    public class TerminalControlModel : RequestBaseModel
    {
        //设备ID   
        [JsonProperty("devIdnos")]
        public string DevIdnos { get; set; }
        //命令参数编号，见串口控制命令下控制参数定义。
        [JsonProperty("controlCode")]
        public int ControlCode { get; set; }
        //数据，视命令控制参数的不同而不同。
        [JsonProperty("data")]
        public object Data { get; set; }
    }

    public class TerminalUploadResult
    {
        [JsonProperty("event")]
        public string Event { get; set; }
        [JsonProperty("status")]
        public int Status { get; set; }
        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("result")]
        public int Result { get; set; }

        [JsonProperty("devIdno")]
        public string devIdno { get; set; }

        /// <summary>
        /// upgradeType is a public field rather than a property; Newtonsoft still maps it by the
        /// attribute.
        /// </summary>
        [JsonProperty("upgradeType")]
        public int upgradeType;
    }
}
