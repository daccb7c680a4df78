/*
 * Request body for a face-recognition update aimed at one or more devices, named in a
 * comma-separated id string. It carries a certificate, a version string and a URL, each as plain
 * text.
 */
using NewClientWpf.Infrastructure.CommonStructs;
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    public class UpdatePortraitRequest : RequestBaseModel
    {
        /// <summary>
        ///设备ID编号,多个通过(,)分割
        /// </summary>
        [JsonProperty("devIdnos")]
        public string DevIds { get; set; }

        /// <summary>
        /// 人脸识别证书
        /// </summary>
        [JsonProperty("certificate")]
        public string Certificate { get; set; }

        /// <summary>
        /// 版本号
        /// </summary>
        [JsonProperty("version")]
        public string Version { get; set; }

        /// <summary>
        /// URL地址
        /// </summary>
        [JsonProperty("url")]
        public string Url { get; set; }
    }
}
