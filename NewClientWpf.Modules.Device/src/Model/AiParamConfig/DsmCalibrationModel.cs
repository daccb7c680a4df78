using Newtonsoft.Json;

namespace NewClientWpf.Modules.Device.Model.AiParamConfig
{
    /// <summary>
    /// Driver-monitoring calibration exchanged as JSON: the driver's area from (x0, y0) to
    /// (x1, y1) and the co-driver's area, in device pixels.
    /// </summary>
    public class DsmCalibrationModel : ModelBase
    {
        private int _dsm_calibration_x0;
        [JsonProperty("dsm_calibration_x0")]
        public int dsm_calibration_x0
        {
            get { return _dsm_calibration_x0; }
            set { RaisePropertyChanged(() => dsm_calibration_x0, ref _dsm_calibration_x0, value); }
        }

        private int _dsm_calibration_y0;
        [JsonProperty("dsm_calibration_y0")]
        public int dsm_calibration_y0
        {
            get { return _dsm_calibration_y0; }
            set { RaisePropertyChanged(() => dsm_calibration_y0, ref _dsm_calibration_y0, value); }
        }

        private int _dsm_calibration_x1;
        [JsonProperty("dsm_calibration_x1")]
        public int dsm_calibration_x1
        {
            get { return _dsm_calibration_x1; }
            set { RaisePropertyChanged(() => dsm_calibration_x1, ref _dsm_calibration_x1, value); }
        }

        private int _dsm_calibration_y1;
        [JsonProperty("dsm_calibration_y1")]
        public int dsm_calibration_y1
        {
            get { return _dsm_calibration_y1; }
            set { RaisePropertyChanged(() => dsm_calibration_y1, ref _dsm_calibration_y1, value); }
        }

        private int _dsm_calibration_copilot_x0;
        [JsonProperty("dsm_calibration_copilot_x0")]
        public int dsm_calibration_copilot_x0
        {
            get { return _dsm_calibration_copilot_x0; }
            set { RaisePropertyChanged(() => dsm_calibration_copilot_x0, ref _dsm_calibration_copilot_x0, value); }
        }

        private int _dsm_calibration_copilot_y0;
        [JsonProperty("dsm_calibration_copilot_y0")]
        public int dsm_calibration_copilot_y0
        {
            get { return _dsm_calibration_copilot_y0; }
            set { RaisePropertyChanged(() => dsm_calibration_copilot_y0, ref _dsm_calibration_copilot_y0, value); }
        }

        private int _dsm_calibration_copilot_x1;
        [JsonProperty("dsm_calibration_copilot_x1")]
        public int dsm_calibration_copilot_x1
        {
            get { return _dsm_calibration_copilot_x1; }
            set { RaisePropertyChanged(() => dsm_calibration_copilot_x1, ref _dsm_calibration_copilot_x1, value); }
        }

        private int _dsm_calibration_copilot_y1;
        [JsonProperty("dsm_calibration_copilot_y1")]
        public int dsm_calibration_copilot_y1
        {
            get { return _dsm_calibration_copilot_y1; }
            set { RaisePropertyChanged(() => dsm_calibration_copilot_y1, ref _dsm_calibration_copilot_y1, value); }
        }
    }
}
