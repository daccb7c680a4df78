/*
 * Reads a driver identity report from a device: similarity scores, a face id, the picture format
 * and URL, and a position nested under pos. CyroBexSendDriverInfoRequest sends a face URL and
 * certificate for one device. Loc and LocPostion give the wire shape pos: { loc: { lng, lat } }.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
    public class ReportDriverInfoResultModel
    {
        /// <summary>
        /// Creates Location, and Loc creates LocPos, so Location.LocPos.Lng can be read without
        /// null checks when pos is absent; both coordinates then stay 0.
        /// </summary>
        public ReportDriverInfoResultModel()
        {
            Location=new Loc();
        }

        [JsonProperty("dateTime")]
        public string DateTime { get; set; }

        [JsonProperty("event")]
        public string Event { get; set; }

        [JsonProperty("devIdno")]
        public string DevIdno { get; set; }

        /// <summary>
        /// 司机身份验证结果(0：添加司机身份数据成功，1：设置司机身份数据成功，2：服务器添加司机身份数据成功，3：司机身份认证通过)
        /// </summary>
        [JsonProperty("result")]
        public int result { get; set; }

        /// <summary>
        /// SimilarDegree and SimilarDegreeThreshold are ints read as sent; no comparison happens
        /// here.
        /// </summary>
        [JsonProperty("similarDegreeThreshold")]
        public int SimilarDegreeThreshold { get; set; }

        [JsonProperty("similarDegree")]
        public int SimilarDegree { get; set; }

        /// <summary>
        /// 0：其它无法判别，1：与底图比对，2：与数据中心比对
        /// </summary>
        [JsonProperty("similarType")]
        public int similarType { get; set; }

        [JsonProperty("faceId")]
        public string FaceId { get; set; }

        [JsonProperty("pos")]
        public Loc Location { get; set; }

        /// <summary>
        /// 0:JPEG/JPG,1:png,2:BMP
        /// </summary>
        [JsonProperty("picFormat")]
        public int PicFormat { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; }
    }

    public class CyroBexSendDriverInfoRequest : RequestBaseModel
    {
        [JsonProperty("devIdno")]
        public string DevId { get; set; }

        [JsonProperty("faceHttpUrl")]
        public string FaceHttpUrl { get; set; }

        [JsonProperty("certificate")]
        public string Certificate { get; set; }
    }

    public class Loc
    {
        /// <summary>
        /// A public field, not a property; Newtonsoft still maps it to the key loc through the
        /// JsonProperty attribute.
        /// </summary>
        [JsonProperty("loc")]
        public LocPostion LocPos;
        public Loc()
        {
            LocPos=new LocPostion();
        }
    }

    public class LocPostion
    {
 
        [JsonProperty("lng")]
        public double Lng { get; set; }

        [JsonProperty("lat")]
        public double Lat { get; set; }
    }
}
