using Newtonsoft.Json;

namespace NewClientWpf.Modules.Device.Model
{
    /// <summary>
    /// Terminal hardware group of the extended parameters, named as the query reply names it.
    /// </summary>
    public class HardwareManagerParams
    {
        [JsonProperty("screenIntensity")]
        public int ScreenIntensity { get; set; }

        [JsonProperty("speakerVolume")]
        public int SpeakerVolume { get; set; }

        [JsonProperty("screenAutoBreakTime")]
        public int ScreenAutoBreakTime { get; set; }

        [JsonProperty("screenSwitch")]
        public int ScreenSwitch { get; set; }

        [JsonProperty("mobileCommunicationSwitch")]
        public int MobileCommunicationSwitch { get; set; }

        [JsonProperty("positionSwitch")]
        public int PositionSwitch { get; set; }

        [JsonProperty("cameraSwitch")]
        public int CameraSwitch { get; set; }
    }
}
