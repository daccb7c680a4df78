/*
 * Parameter set covering picture settings, sound pickup limits, image quality and phone numbers.
 * Every key here also appears in Jt808ParamModel with the same C# type, so JSON written from one
 * fills the matching members of the other, and Newtonsoft by default skips keys with no matching
 * member. Nothing is validated; the ranges in the comments are not enforced by the int and uint
 * types.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// T-BOX的参数集合。
    /// </summary>
    public class TalkMonitorParamModel
    {
        /// <summary>
        /// 亮度(0-255)
        /// </summary>
        [JsonProperty("brightness")]
        public int Brightness { get; set; }

        /// <summary>
        /// Chroma, saturation and contrast have no stated range, and as ints they also accept
        /// negative values.
        /// </summary>
        [JsonProperty("chroma")]
        public int Chroma { get; set; }

        [JsonProperty("saturation")]
        public int Saturation { get; set; }

        [JsonProperty("contrast")]
        public int Contrast { get; set; }

        /// <summary>
        /// 设备拾音策略( 单次拾音按照时间拾音 0或者1， 0：关闭（车载终端监听使用的是单次拾音方式，电话监听使用的是持续拾音） ，1 ： 开启)
        /// 
        /// 包含驾驶员报警，终端温度超阀值，设备电压低，GNSS模块故障等报警信息(报警时让设备拾音)
        /// </summary>
        [JsonProperty("devicePickUpStrategy")]
        public int DevicePickUpStrategy { get; set; }

        /// <summary>
        /// 最大累计单次拾音时长
        /// </summary>
        [JsonProperty("maxTalkLengthPerMonth")]
        public uint MaxTalkLengthPerMonth { get; set; }

        /// <summary>
        /// 单次最大拾音时长
        /// </summary>
        [JsonProperty("maxTalkLengthPerTime")]
        public uint MaxTalkLengthPerTime { get; set; }

        /// <summary>
        /// 图像/视频质量(1-10, 质量系数 1 为图像压缩系数最小，最优质量)
        /// </summary>
        [JsonProperty("imageOrVideoQuality")]
        public uint ImageOrVideoQuality { get; set; }

        /// <summary>
        /// 平台电话
        /// </summary>
        [JsonProperty("platformPhoneNumber")]
        public string PlatformPhoneNumber { get; set; }

        /// <summary>
        /// 平台短信
        /// </summary>
        [JsonProperty("platformSmsPhoneNumber")]
        public string PlatformSmsPhoneNumber { get; set; }

        /// <summary>
        /// 特权短信
        /// </summary>
        [JsonProperty("privilegeSmsPhoneNumber")]
        public string PrivilegeSmsPhoneNumber { get; set; }

        /// <summary>
        /// 监控电话
        /// </summary>
        [JsonProperty("monitoringPhoneNumber")]
        public string MonitoringPhoneNumber { get; set; }

        /// <summary>
        /// 接收设备短信的手机号
        /// </summary>
        [JsonProperty("receiveDeviceSmsPhoneNumber")]
        public string ReceiveDeviceSmsPhoneNumber { get; set; }

        /// <summary>
        /// 恢复出厂设置手机号
        /// </summary>
        [JsonProperty("resetPhoneNumber")]
        public string ResetPhoneNumber { get; set; }

        /// <summary>
        /// 重启手机号
        /// </summary>
        [JsonProperty("retartPhoneNumber")]
        public string RestartPhoneNumber { get; set; }
    }
}
