using Newtonsoft.Json;

namespace NewClientWpf.Modules.Device.Model.AiParamConfig
{
    /// <summary>
    /// Driver-monitoring calibration of the JI7A-E camera: the two areas and the switch that turns
    /// the calibration on.
    /// </summary>
    public class DsmCalibrationModelJI7A : DsmCalibrationModel
    {
        private int _yz_dsm_calibration_enable;
        [JsonProperty("yz_dsm_calibration_enable")]
        public int yz_dsm_calibration_enable
        {
            get { return _yz_dsm_calibration_enable; }
            set { RaisePropertyChanged(() => yz_dsm_calibration_enable, ref _yz_dsm_calibration_enable, value); }
        }
    }
}
