/*
 * Groups two child calibration objects under the JSON keys adas_factory_16 and adas_factory_19,
 * each passed through ModelBase.RaisePropertyChanged when set.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Modules.Device.Model.AiParamConfig
{
    public class AdasCalibrationModel : ModelBase{
            private adas_factory_16 _adas_factory_16;
            [JsonProperty("adas_factory_16")]
            public adas_factory_16 adas_factory_16
            {
                set { this.RaisePropertyChanged(()=>this.adas_factory_16,ref _adas_factory_16,value); }
                get { return _adas_factory_16; }
            }
        
            private adas_factory_19 _adas_factory_19;
            [JsonProperty("adas_factory_19")]
            public adas_factory_19 adas_factory_19
            {
                set { this.RaisePropertyChanged(()=>this.adas_factory_19,ref _adas_factory_19,value); }
                get { return _adas_factory_19; }
            }
        

        /// <summary>
        /// Both children are created here so a fresh instance never holds null, and a JSON document
        /// that omits one key leaves this empty object in place with all its values at zero.
        /// </summary>
        public AdasCalibrationModel()
        {
            this.adas_factory_16 = new adas_factory_16();
            this.adas_factory_19 = new adas_factory_19();
        }
    }
}
