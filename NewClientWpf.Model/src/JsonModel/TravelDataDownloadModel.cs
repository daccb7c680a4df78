/*
 * Reply shapes for recorder data reads. Each TravelDataDownTypeNResultModel wraps a
 * TravelDataDownTypeNDate payload under "data". The same envelope sits beside it in every model:
 * device id, device name, message, originating command, plate number and status, all strings. The
 * payloads differ by type: 0 carries a driver licence number, 1 the recorder's real time, 2 real
 * time with total mileage, and 3 current time with a pulse coefficient. Each payload also echoes a
 * numeric dataType. DataVehicleInfo lives here too and is the payload SetVehicleInfo sends.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// Type 0 payload; its dataType is read as an int, while the envelope status beside it is a
    /// string.
    /// </summary>
    public class TravelDataDownType0Date
    {
        [JsonProperty("dataType")]
        public int dataType { get; set; }
        [JsonProperty("driverLicenceNumber")]
        public string driverLicenceNumber { get; set; }
    }
    /// <summary>
    /// The envelope fields are not shared through a base class, so any change to the envelope has
    /// to be repeated in all four result models.
    /// </summary>
    public class TravelDataDownType0ResultModel
    {
        [JsonProperty("data")]
        public TravelDataDownType0Date data { get; set; }
        [JsonProperty("devIDNO")]
        public string devIDNO { get; set; }
        [JsonProperty("device")]
        public string device { get; set; }
        [JsonProperty("message")]
        public string message { get; set; }
        [JsonProperty("orginalCmd")]
        public string orginalCmd { get; set; }
        [JsonProperty("plateIdNo")]
        public string plateIdNo { get; set; }
        [JsonProperty("status")]
        public string status { get; set; }
    }
    public class TravelDataDownType1Date
    {
        [JsonProperty("dataType")]
        public int dataType { get; set; }
        [JsonProperty("realTime")]
        public string realTime { get; set; }
    }
    public class TravelDataDownType1ResultModel
    {
        [JsonProperty("data")]
        public TravelDataDownType1Date data { get; set; }
        [JsonProperty("devIDNO")]
        public string devIDNO { get; set; }
        [JsonProperty("device")]
        public string device { get; set; }
        [JsonProperty("message")]
        public string message { get; set; }
        [JsonProperty("orginalCmd")]
        public string orginalCmd { get; set; }
        [JsonProperty("plateIdNo")]
        public string plateIdNo { get; set; }
        [JsonProperty("status")]
        public string status { get; set; }
    }
    public class TravelDataDownType2Date
    {
        [JsonProperty("dataType")]
        public int dataType { get; set; }
        [JsonProperty("realTime")]
        public string realTime { get; set; }
        [JsonProperty("totalMileage")]
        public string totalMileage { get; set; }
    }
    public class TravelDataDownType2ResultModel
    {
        [JsonProperty("data")]
        public TravelDataDownType2Date data { get; set; }
        [JsonProperty("devIDNO")]
        public string devIDNO { get; set; }
        [JsonProperty("device")]
        public string device { get; set; }
        [JsonProperty("message")]
        public string message { get; set; }
        [JsonProperty("orginalCmd")]
        public string orginalCmd { get; set; }
        [JsonProperty("plateIdNo")]
        public string plateIdNo { get; set; }
        [JsonProperty("status")]
        public string status { get; set; }
    }
    /// <summary>
    /// Type 3 names its time field currentTime rather than realTime, and keeps pulseCoefficient as
    /// a string.
    /// </summary>
    public class TravelDataDownType3Date
    {
        [JsonProperty("currentTime")]
        public string currentTime { get; set; }
        [JsonProperty("dataType")]
        public int dataType { get; set; }
        [JsonProperty("pulseCoefficient")]
        public string pulseCoefficient { get; set; }
    }
    public class TravelDataDownType3ResultModel
    {
        [JsonProperty("data")]
        public TravelDataDownType3Date data { get; set; }
        [JsonProperty("devIDNO")]
        public string devIDNO { get; set; }
        [JsonProperty("device")]
        public string device { get; set; }
        [JsonProperty("message")]
        public string message { get; set; }
        [JsonProperty("orginalCmd")]
        public string orginalCmd { get; set; }
        [JsonProperty("plateIdNo")]
        public string plateIdNo { get; set; }
        [JsonProperty("status")]
        public string status { get; set; }
    }

    /// <summary>
    /// Vehicle identity payload; PlateType is a string property, so its value goes out as JSON
    /// text.
    /// </summary>
    public class DataVehicleInfo
    {
        [JsonProperty("vehicleCode")]
        public string VehicleCode { get; set; }

        [JsonProperty("plateIdNo")]
        public string PlateIdNo { get; set; }

        /// <summary>
        /// 车牌类型，参见《机动车号牌》（GA 36-2014）中8.1.3  USHORT类型
        /// </summary>
        [JsonProperty("plateType")]
        public string PlateType { get; set; }
    }
}
