/*
 * Models driver library traffic with devices. SendDriverInfoLibraryModel carries a list of
 * DriverInfoLibraryItemSend entries, and DriverInfoLibraryItemSendResult reads the command reply.
 * DevReportDriverInfoLibraryProgressModel reads per-entry progress events, and
 * QueryDriverInfoLibraryFromDevModel asks a device for its stored entries. The send request starts
 * with an empty driverInfo list that the caller fills before serializing.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// 给设备自动添加查询司机身份信息库实体item
    /// </summary>
    public class DriverInfoLibraryItemSend
    {
        /// <summary>
        /// 照片唯一标识
        /// </summary>
        [JsonProperty("faceId")]
        public string faceId { get; set; }

        /// <summary>
        /// 身份证号码
        /// </summary>
        [JsonProperty("certificate")]
        public string certificate { get; set; }

        /// <summary>
        /// 照片协议，1：HTTP，2：FTP
        /// </summary>
        [JsonProperty("protocal")]
        public int protocal { get; set; }

        /// <summary>
        /// 照片url
        /// </summary>
        [JsonProperty("faceUrl")]
        public string faceUrl { get; set; }

        /// <summary>
        /// faceSource is sent as an int; DriverInfoLibraryItem uses the same key when the server
        /// returns entries.
        /// </summary>
        [JsonProperty("faceSource")]
        public int faceSource { get; set; }
    }

    /// <summary>
    /// Reads a device reply. orginalCmd must keep that spelling to match the JSON key, and status
    /// is an int here, unlike the string status in QueryDriverInfoLibraryFromDevResultModel.
    /// </summary>
    public class DriverInfoLibraryItemSendResult
    {
        [JsonProperty("devIDNO")]
        public string DevIDNO { get; set; }

        [JsonProperty("status")]
        public int status { get; set; }

        [JsonProperty("plateIdNo")]
        public string PlateIdNo { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("orginalCmd")]
        public string OrginalCmd { get; set; }
    }

    /// <summary>
    /// 给设备自动添加查询司机身份信息库
    /// </summary>
    public class SendDriverInfoLibraryModel : RequestBaseModel
    {
        /// <summary>
        /// Starts DriverInfo as an empty list, so callers can add entries directly, and an unfilled
        /// request serializes an empty array rather than null.
        /// </summary>
        public SendDriverInfoLibraryModel()
        {
            DriverInfo = new List<DriverInfoLibraryItemSend>();
        }
        /// <summary>
        /// devIdnos is a single string even though the key is plural; any joining of several ids is
        /// up to the caller.
        /// </summary>
        [JsonProperty("devIdnos")]
        public string DevIdnos { get; set; }

        [JsonProperty("operation")]
        public int Operation { get; set; }

        [JsonProperty("page")]
        public int Page { get; set; }

        [JsonProperty("count")]
        public int Count { get; set; }

        [JsonProperty("pictureAttr")]
        public int PictureAttr { get; set; }

        /// <summary>
        /// Each entry serializes as an object with the keys faceId, certificate, protocal, faceUrl
        /// and faceSource.
        /// </summary>
        [JsonProperty("driverInfo")]
        public List<DriverInfoLibraryItemSend> DriverInfo { get; set; }
    }

    /// <summary>
    /// 设备上报司机身份信息库进度通知
    /// </summary>
    public class DevReportDriverInfoLibraryProgressModel
    {
        /// <summary>
        /// 通知状态标识
        /// </summary>
        [JsonProperty("event")]
        public string Event { get; set; }

        /// <summary>
        /// 司机身份验证结果(0：添加司机身份数据成功，1：设置司机身份数据成功；
        /// 9：查找不到相应的司机，10：司机数据无效；11：司机身份标识重复)
        /// </summary>
        [JsonProperty("result")]
        public int Result { get; set; }

        /// <summary>
        /// 总数，主要用于设置时使用
        /// </summary>
        [JsonProperty("total")]
        public int Total { get; set; }

        /// <summary>
        /// 当前处理的数据索引，下标从1开始
        /// </summary>
        [JsonProperty("curIndex")]
        public int CurIndex { get; set; }

        /// <summary>
        /// 当前处理的faceId
        /// </summary>
        [JsonProperty("curFaceId")]
        public string CurFaceId { get; set; }

        /// <summary>
        /// 终端Id
        /// </summary>
        [JsonProperty("devIdno")]
        public string DevIdno { get; set; }

        /// <summary>
        /// 车辆唯一标识
        /// </summary>
        [JsonProperty("plateIdNo")]
        public string PlateIdNo { get; set; }
    }

    /// <summary>
    /// 给设备查询司机身份信息库请求model
    /// </summary>
    public class QueryDriverInfoLibraryFromDevModel : RequestBaseModel
    {
        /// <summary>
        /// Shares the pictureAttr key with QueryDriverInfoLibraryModel but has no paging or filter
        /// fields.
        /// </summary>
        [JsonProperty("devIdnos")]
        public string DevIdnos { get; set; }

        /// <summary>
        /// 1：某张图片，2：底图，3：身份证正面图，4：身份证反面图
        /// </summary>
        [JsonProperty("pictureAttr")]
        public int pictureAttr { get; set; }
    }
}
