using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// dataType 1 returns mileage; the reply shape is ExerciseRequestDataModel.
    /// </summary>
    public class ExerciseDataModel : RequestBaseModel
    {
        [JsonProperty("devIdnos")]
        public string DevIdnos { get; set; }

        /// <summary>
        /// 数据类型 1:总里程数据获取  2:驾驶证号查询
        /// </summary>
        [JsonProperty("dataType")]
        public int DataType { get; set; }
    }

    /// <summary>
    /// 当dataType为1时 返回此数据类型
    /// </summary>
    public class ExerciseDataTtem
    {
        /// <summary>
        /// 数据类型 1:总里程数据获取  2:驾驶证号查询
        /// </summary>
        [JsonProperty("dataType")]
        public int DataType { get; set; }

        /// <summary>
        /// 驾驶证号查询 为空
        /// </summary>
        [JsonProperty("driverLicenceNumber")]
        public string DriverLicenceNumber { get; set; }

        /// <summary>
        /// 数据实时性 1:实时数据  0：日志数据  只有总里程数据获取 才用此字段
        /// </summary>
        [JsonProperty("realTime")]
        public string RealTime { get; set; }

        /// <summary>
        /// 总里程
        /// </summary>
        [JsonProperty("totalMileage")]
        public double TotalMileage { get; set; }
    }

    /// <summary>
    /// Wraps ExerciseDataTtem in the common result envelope; Data is null when absent.
    /// </summary>
    public class ExerciseRequestDataModel : CommonResultModel
    {
        [JsonProperty("data")]
        public ExerciseDataTtem Data { get; set; }
    }
}
