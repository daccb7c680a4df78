/*
 * Holds eight integer calibration values as four x/y pairs numbered 0 to 3, each under a JSON key
 * fixed by its JsonProperty attribute. Every setter passes a lambda naming the property, the
 * backing field by reference and the new value to ModelBase.RaisePropertyChanged, so storing and
 * change handling go through that one base method. Nothing here checks ranges or how the four
 * pairs relate to each other.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Modules.Device.Model.AiParamConfig
{
    public class AisleOvercrowdingCalibrationModel : ModelBase{
            private int _ob_calibration_x0;
            /// <summary>
            /// Newtonsoft uses the JsonProperty string as the key, not the C# name, so renaming the
            /// property keeps the serialized format while editing this string changes it.
            /// </summary>
            [JsonProperty("ob_calibration_x0")]
            public int ob_calibration_x0
            {
                // The lambda and the ref field must both name this property; when the block is
                // copied for another pair, the key string, property, field and lambda all have to
                // be renamed together.
                set { this.RaisePropertyChanged<int>(() => ob_calibration_x0, ref _ob_calibration_x0, value); }
                get { return _ob_calibration_x0; }
            }
        
            /// <summary>
            /// Each y value pairs with the x value of the same number, so ob_calibration_x0 and
            /// ob_calibration_y0 form pair 0.
            /// </summary>
            private int _ob_calibration_y0;
            [JsonProperty("ob_calibration_y0")]
            public int ob_calibration_y0
            {
                set { this.RaisePropertyChanged<int>(() => ob_calibration_y0, ref _ob_calibration_y0, value); }
                get { return _ob_calibration_y0; }
            }
        
            private int _ob_calibration_x1;
            [JsonProperty("ob_calibration_x1")]
            public int ob_calibration_x1
            {
                set { this.RaisePropertyChanged<int>(() => ob_calibration_x1, ref _ob_calibration_x1, value); }
                get { return _ob_calibration_x1; }
            }
        
            private int _ob_calibration_y1;
            [JsonProperty("ob_calibration_y1")]
            public int ob_calibration_y1
            {
                set { this.RaisePropertyChanged<int>(() => ob_calibration_y1, ref _ob_calibration_y1, value); }
                get { return _ob_calibration_y1; }
            }
        
            private int _ob_calibration_x2;
            [JsonProperty("ob_calibration_x2")]
            public int ob_calibration_x2
            {
                set { this.RaisePropertyChanged<int>(() => ob_calibration_x2, ref _ob_calibration_x2, value); }
                get { return _ob_calibration_x2; }
            }
        
            private int _ob_calibration_y2;
            [JsonProperty("ob_calibration_y2")]
            public int ob_calibration_y2
            {
                set { this.RaisePropertyChanged<int>(() => ob_calibration_y2, ref _ob_calibration_y2, value); }
                get { return _ob_calibration_y2; }
            }
        
            private int _ob_calibration_x3;
            [JsonProperty("ob_calibration_x3")]
            public int ob_calibration_x3
            {
                set { this.RaisePropertyChanged<int>(() => ob_calibration_x3, ref _ob_calibration_x3, value); }
                get { return _ob_calibration_x3; }
            }
        
            /// <summary>
            /// A key missing from the JSON leaves its field at the int default of 0, which cannot
            /// be told apart from a value that really was 0.
            /// </summary>
            private int _ob_calibration_y3;
            [JsonProperty("ob_calibration_y3")]
            public int ob_calibration_y3
            {
                set { this.RaisePropertyChanged<int>(() => ob_calibration_y3, ref _ob_calibration_y3, value); }
                get { return _ob_calibration_y3; }
            }
        

    }
}
