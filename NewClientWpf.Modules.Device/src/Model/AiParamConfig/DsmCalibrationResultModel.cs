using Newtonsoft.Json;

namespace NewClientWpf.Modules.Device.Model.AiParamConfig
{
    /// <summary>
    /// The device's answer to a driver-monitoring calibration: the head angles it measured, -999
    /// where it could not measure one.
    /// </summary>
    public class DsmCalibrationResultModel
    {
        [JsonProperty("dsm_calibration_pitch")]
        public double dsm_calibration_pitch { get; set; }

        [JsonProperty("dsm_calibration_roll")]
        public double dsm_calibration_roll { get; set; }

        [JsonProperty("dsm_calibration_yaw")]
        public double dsm_calibration_yaw { get; set; }
    }
}
