using System.Collections.Generic;
using NewClientWpf.Infrastructure.CommonStructs;
using Newtonsoft.Json;

namespace NewClientWpf.Modules.Device.Model
{
    /// <summary>
    /// Saves the oil sensor calibration table and alarm threshold to the given devices ("a,b").
    /// </summary>
    public class AddOilCalibrationRequest : RequestBaseModel
    {
        [JsonProperty("devIds")]
        public string DevIds { get; set; }

        [JsonProperty("threshold")]
        public int Threshold { get; set; }

        [JsonProperty("calibration")]
        public List<CalibrationRecord> Calibrations { get; set; } = new List<CalibrationRecord>();
    }
}
