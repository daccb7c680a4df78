/*
 * Models the reply to a device parameter query: an envelope of device, vehicle, command and status
 * fields read from fixed JSON keys, plus a Data block. Each subclass adds one typed parameter
 * block, so a caller can deserialize into the specific subclass and still read the envelope
 * through the base type. The added blocks carry no JsonProperty attribute, so Newtonsoft binds
 * them by their C# property names, unlike the camel-case envelope keys. Data starts non-null,
 * while the subclass blocks start null and stay null when their key is absent.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    public class QueryJtParamResultModel
    {
        /// <summary>
        /// Creating Data up front means a reply without a "data" key still yields an empty
        /// JtParamsModel rather than null. Under Newtonsoft's default object creation handling the
        /// existing instance is filled in place, but an explicit "data": null replaces it with
        /// null.
        /// </summary>
        public QueryJtParamResultModel()
        {
            Data = new JtParamsModel();
        }
        [JsonProperty("data")]
        public JtParamsModel Data { get; set; }
        [JsonProperty("devIDNO")]
        public string DevId { get; set; }
        [JsonProperty("device")]
        public string Device { get; set; }
        [JsonProperty("plateIdNo")]
        public string VehicleNo { get; set; }
        /// <summary>
        /// Binding depends on the exact key spelling "orginalCmd". Renaming the C# property is
        /// harmless, but changing the key string would leave MsgType null.
        /// </summary>
        [JsonProperty("orginalCmd")]
        public string MsgType { get; set; }
        /// <summary>
        /// When "status" is missing, ErrorCode keeps the int default of 0, so a missing status
        /// reads the same as a reply whose status is 0.
        /// </summary>
        [JsonProperty("status")]
        public int ErrorCode { get; set; }
        [JsonProperty("message")]
        public string ErrorMsg { get; set; }
    }

    /// <summary>
    /// With default settings this block is read from a key matching "AdasParams" (matched
    /// case-insensitively), not from "data". A reply that carries the parameters only under "data"
    /// therefore leaves this property null.
    /// </summary>
    public class AdasJtParamResultModel : QueryJtParamResultModel
    {
        public AdasParamsModel AdasParams { get; set; }
    }

    public class JaltaRioAdasJtParamResultModel : QueryJtParamResultModel
    {
        public JaltaRioAdasParamsModel AdasParams { get; set; }
    }

    public class HuNanAdasJtParamResultModel : QueryJtParamResultModel
    {
        public HuNanAdasParamsModel AdasParams { get; set; }
    }

    public class YueAdasJtParamResultModel : QueryJtParamResultModel
    {
        public YueAdasParamsModel AdasParams { get; set; }
    }

    public class JingAdasJtParamResultModel : QueryJtParamResultModel
    {
        public JingAdasParamsModel AdasParams { get; set; }
    }

    public class JiAdasJtParamResultModel : QueryJtParamResultModel
    {
        public JiAdasParamsModel AdasParams { get; set; }
    }

    public class SiChuanAdasJtParamResultModel : QueryJtParamResultModel
    {
        public SiChuanAdasParamsModel AdasParams { get; set; }
    }

    public class TpmsJtParamResultModel : QueryJtParamResultModel
    {
        public TpmsParamsModel TpmsParams { get; set; }
    }

    public class BsdJtParamResultModel : QueryJtParamResultModel
    {
        public BsdParamsModel BsdParams { get; set; }
    }

    public class JingBsdJtParamResultModel : QueryJtParamResultModel
    {
        public JingBsdParamsModel BsdParams { get; set; }
    }

    /// <summary>
    /// Sibling subclasses reuse the names AdasParams, BsdParams and DsmParams with different types.
    /// These are unrelated properties, not overrides, so a reference of the base type cannot reach
    /// any of them.
    /// </summary>
    public class DsmJtParamResultModel : QueryJtParamResultModel
    {
        public DsmParamsModel DsmParams { get; set; }
    }

    public class JingDsmJtParamResultModel : QueryJtParamResultModel
    {
        public JingDsmParamsModel DsmParams { get; set; }
    }

    public class SiChuanDsmJtParamResultModel : QueryJtParamResultModel
    {
        public SiChuanDsmParamsModel DsmParams { get; set; }
    }

    public class YueDsmJtParamResultModel : QueryJtParamResultModel
    {
        public YueDsmParamsModel DsmParams { get; set; }
    }

    public class JiDsmJtParamResultModel : QueryJtParamResultModel
    {
        public JiDsmParamsModel DsmParams { get; set; }
    }

    public class GanDsmJtParamResultModel : QueryJtParamResultModel
    {
        public GanDsmParamsModel DsmParams { get; set; }
    }

    public class JaltaRioDsmJtParamResultModel : QueryJtParamResultModel
    {
        public JaltaRioDsmParamsModel DsmParams { get; set; }
    }

    public class HuNanDsmJtParamResultModel : QueryJtParamResultModel
    {
        public HuNanDsmParamsModel DsmParams { get; set; }
    }

    public class HuNanVehiMonitorJtParamResultModel : QueryJtParamResultModel
    {
        public HuNanVehiMonitorParamsModel VehiMonitorParams { get; set; }
    }

    public class HuNanDriverComparisonJtParamResultModel : QueryJtParamResultModel
    {
        public HuNanDriverComparisonParamsModel DriverComparisonParams { get; set; }
    }

    public class HuNanDriverSnapshotJtParamResultModel : QueryJtParamResultModel
    {
        public HuNanDriverSnapshotParamsModel DriverSnapshotParams { get; set; }
    }

    public class DriverIdentityJtParamResultModel : QueryJtParamResultModel
    {
        public DriverIdentityParamsModel DriverIdentityParams { get; set; }
    }

    public class VehicleStatusJtParamResultModel : QueryJtParamResultModel
    {
        public VehicleStatusParamsModel VehicleStatusParams { get; set; }
    }

    public class SiChuanIntenseDrivingJtParamResultModel : QueryJtParamResultModel
    {
        public SiChuanIntenseDrivingParamsModel IntenseDrivingParams { get; set; }
    }

    public class DrivingStatusJtParamResultModel : QueryJtParamResultModel
    {
        public DrivingStatusParamsModel DrivingStatusParams { get; set; }
    }
}
