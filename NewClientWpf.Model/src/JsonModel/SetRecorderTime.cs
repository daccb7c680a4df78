/*
 * Request and reply shapes for recorder data commands. TravelDataDownloadModel is the base of the
 * Set* requests and sends dataType as a JSON number. The four numbered variants derive straight
 * from RequestBaseModel and send dataType as a string. Each adds its own fields: driver code and
 * certificate number, vehicle identification and plate details, a record time, or a coefficient
 * with a record time. TravelDataDownloadModelResultModel reads back a status and a message, both
 * as strings.
 */
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Model.JsonModel;
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// Any class deriving from this gains devIdnos and an int dataType alongside whatever
    /// RequestBaseModel supplies.
    /// </summary>
    public class TravelDataDownloadModel : RequestBaseModel
    {
        [JsonProperty("devIdnos")]
        public string devIdnos { get; set; }

        [JsonProperty("dataType")]
        public int dataType { get; set; }
    }

    /// <summary>
    /// Not derived from TravelDataDownloadModel, so code typed against that base cannot take these
    /// variants.
    /// </summary>
    public class TravelDataDownloadModel_1 : RequestBaseModel
    {
        [JsonProperty("devIdnos")]
        public string devIdnos { get; set; }

        [JsonProperty("dataType")]
        public string dataType { get; set; }

        [JsonProperty("drivingCode")]
        public string drivingCode { get; set; }

        [JsonProperty("drivingCertificateNum")]
        public string drivingCertificateNum { get; set; }
    }

    public class TravelDataDownloadModel_2 : RequestBaseModel
    {
        [JsonProperty("devIdnos")]
        public string devIdnos { get; set; }

        [JsonProperty("dataType")]
        public string dataType { get; set; }

        [JsonProperty("vehicleRecognitionCode")]
        public string vehicleRecognitionCode { get; set; }

        [JsonProperty("plateNumber")]
        public string plateNumber { get; set; }

        [JsonProperty("plateNumberClassification")]
        public string plateNumberClassification { get; set; }
    }

    public class TravelDataDownloadModel_3 : RequestBaseModel
    {
        [JsonProperty("devIdnos")]
        public string devIdnos { get; set; }

        [JsonProperty("dataType")]
        public string dataType { get; set; }

        //设备时间
        [JsonProperty("recordTime")]
        public string recordTime { get; set; }
    }

    public class TravelDataDownloadModel_4 : RequestBaseModel
    {
        [JsonProperty("devIdnos")]
        public string devIdnos { get; set; }

        [JsonProperty("dataType")]
        public string dataType { get; set; }
        [JsonProperty("recordCoefficient")]
        public string recordCoefficient { get; set; }
        //设备时间
        [JsonProperty("recordTime")]
        public string recordTime { get; set; }
    }

    public class TravelDataDownloadModelResultModel
    {
        [JsonProperty("status")]
        public string status { get; set; }

        [JsonProperty("message")]
        public string message { get; set; }
    }
}
