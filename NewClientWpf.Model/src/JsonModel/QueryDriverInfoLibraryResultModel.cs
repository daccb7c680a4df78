/*
 * Reads the server's answer to a driver library query: a flag, a message, the total, the current
 * page and a list of DriverInfoLibraryItem records. The constructor creates an empty Data list, so
 * a reply without a data key still yields an empty list instead of null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// 从服务端查询司机身份信息库返回实体
    /// </summary>
    public class QueryDriverInfoLibraryResultModel
    {
        public QueryDriverInfoLibraryResultModel()
        {
            Data = new List<DriverInfoLibraryItem>();
        }
        /// <summary>
        /// Count holds the boolean read from the status key, not a number of records; Total carries
        /// the record total.
        /// </summary>
        [JsonProperty("status")]
        public bool Count { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("total")]
        public int Total { get; set; }

        [JsonProperty("curPage")]
        public int CurPage { get; set; }

        [JsonProperty("data")]
        public List<DriverInfoLibraryItem> Data { get; set; }
    }

    /// <summary>
    /// 司机身份信息库实体item
    /// </summary>
    public class DriverInfoLibraryItem
    {
        /// <summary>
        /// Items are copied as received: both photo URLs, the licence fields driverCode and
        /// drLicenseNum, and the numeric codes keep what was sent, with no checking or conversion.
        /// </summary>
        [JsonProperty("faceId")]
        public string faceId { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("certificate")]
        public string certificate { get; set; }

        /// <summary>
        /// 协议号，1：HTTP，2：FTP
        /// </summary>
        [JsonProperty("protocal")]
        public int Protocal { get; set; }

        /// <summary>
        /// 驾驶证号
        /// </summary>
        [JsonProperty("driverCode")]
        public string DriverCode { get; set; }

        /// <summary>
        /// 照片地址1
        /// </summary>
        [JsonProperty("faceHttpUrl")]
        public string FaceHttpUrl { get; set; }

        /// <summary>
        /// 司机姓名
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Tel is a string, so leading zeros and symbols in phone numbers survive.
        /// </summary>
        [JsonProperty("tel")]
        public string Tel { get; set; }

        /// <summary>
        /// 照片地址2
        /// </summary>
        [JsonProperty("faceFtpUrl")]
        public string FaceFtpUrl { get; set; }

        /// <summary>
        /// 1：终端采集，2：服务器加，3：外设
        /// </summary>
        [JsonProperty("faceSource")]
        public int FaceSource { get; set; }

        /// <summary>
        /// 驾驶证号
        /// </summary>
        [JsonProperty("drLicenseNum")]
        public string DrLicenseNum { get; set; }

        /// <summary>
        /// 公司名称
        /// </summary>
        [JsonProperty("company")]
        public string CompanyName { get; set; }
    }

}
