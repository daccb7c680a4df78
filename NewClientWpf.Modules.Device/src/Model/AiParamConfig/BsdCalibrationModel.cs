/*
 * Holds one set of numeric parameters as bindable properties that Newtonsoft.Json reads from and
 * writes to a JSON object. Every property follows one pattern: a private backing field, a getter
 * that returns it, and a setter that passes the field by reference to RaisePropertyChanged from
 * ModelBase, along with a lambda naming the property. The values form groups: one double
 * threshold, four calibration bounds, eight numbered y and eight numbered x values, a parallel set
 * of those twenty ints with an _rf suffix, and a single bsd_factory integer. No code here checks
 * or relates one value to another.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Modules.Device.Model.AiParamConfig
{
    /// <summary>
    /// Newtonsoft.Json fills properties through their public setters, so every key present in a
    /// payload passes through RaisePropertyChanged on deserialization. Any key missing from the
    /// JSON leaves its backing field at the default, 0 for the ints and 0.0 for the threshold.
    /// </summary>
    public class BsdCalibrationModel : ModelBase
    {
        /// <summary>
        /// The only double in the class, since every other value is an int, so it alone keeps a
        /// fractional part through a JSON round trip.
        /// </summary>
        private double _bsd_detection_threshold;
        /// <summary>
        /// The attribute names the key to match the property, so the JSON key stays fixed even if
        /// the C# property is renamed. Editing the string here changes the key that is read and
        /// written instead.
        /// </summary>
        [JsonProperty("bsd_detection_threshold")]
        public double bsd_detection_threshold { get { return this._bsd_detection_threshold; } set { this.RaisePropertyChanged<double>((() => this.bsd_detection_threshold), ref this._bsd_detection_threshold, value); } }


        /// <summary>
        /// First of four calibration bounds: x0, x1, y0 and y1. The setters accept any int, so
        /// nothing here keeps x0 below x1 or y0 below y1, and a negative value is stored as given.
        /// </summary>
        private int _bsd_calibration_x0;
        [JsonProperty("bsd_calibration_x0")]
        public int bsd_calibration_x0 { get { return this._bsd_calibration_x0; } set { this.RaisePropertyChanged<int>((() => this.bsd_calibration_x0), ref this._bsd_calibration_x0, value); } }


        private int _bsd_calibration_x1;
        [JsonProperty("bsd_calibration_x1")]
        public int bsd_calibration_x1 { get { return this._bsd_calibration_x1; } set { this.RaisePropertyChanged<int>((() => this.bsd_calibration_x1), ref this._bsd_calibration_x1, value); } }


        private int _bsd_calibration_y0;
        [JsonProperty("bsd_calibration_y0")]
        public int bsd_calibration_y0 { get { return this._bsd_calibration_y0; } set { this.RaisePropertyChanged<int>((() => this.bsd_calibration_y0), ref this._bsd_calibration_y0, value); } }


        private int _bsd_calibration_y1;
        [JsonProperty("bsd_calibration_y1")]
        public int bsd_calibration_y1 { get { return this._bsd_calibration_y1; } set { this.RaisePropertyChanged<int>((() => this.bsd_calibration_y1), ref this._bsd_calibration_y1, value); } }


        /// <summary>
        /// Start of eight numbered y values, bsd_alt_y1 through bsd_alt_y8. They are separate
        /// fields rather than an array, so adding a ninth means a new field, property and JSON key.
        /// The _rf group below mirrors these eight names one for one.
        /// </summary>
        private int _bsd_alt_y1;
        [JsonProperty("bsd_alt_y1")]
        public int bsd_alt_y1 { get { return this._bsd_alt_y1; } set { this.RaisePropertyChanged<int>((() => this.bsd_alt_y1), ref this._bsd_alt_y1, value); } }


        private int _bsd_alt_y2;
        [JsonProperty("bsd_alt_y2")]
        public int bsd_alt_y2 { get { return this._bsd_alt_y2; } set { this.RaisePropertyChanged<int>((() => this.bsd_alt_y2), ref this._bsd_alt_y2, value); } }


        private int _bsd_alt_y3;
        [JsonProperty("bsd_alt_y3")]
        public int bsd_alt_y3 { get { return this._bsd_alt_y3; } set { this.RaisePropertyChanged<int>((() => this.bsd_alt_y3), ref this._bsd_alt_y3, value); } }


        private int _bsd_alt_y4;
        [JsonProperty("bsd_alt_y4")]
        public int bsd_alt_y4 { get { return this._bsd_alt_y4; } set { this.RaisePropertyChanged<int>((() => this.bsd_alt_y4), ref this._bsd_alt_y4, value); } }


        private int _bsd_alt_y5;
        [JsonProperty("bsd_alt_y5")]
        public int bsd_alt_y5 { get { return this._bsd_alt_y5; } set { this.RaisePropertyChanged<int>((() => this.bsd_alt_y5), ref this._bsd_alt_y5, value); } }


        private int _bsd_alt_y6;
        [JsonProperty("bsd_alt_y6")]
        public int bsd_alt_y6 { get { return this._bsd_alt_y6; } set { this.RaisePropertyChanged<int>((() => this.bsd_alt_y6), ref this._bsd_alt_y6, value); } }

        private int _bsd_alt_y7;
        [JsonProperty("bsd_alt_y7")]
        public int bsd_alt_y7 { get { return this._bsd_alt_y7; } set { this.RaisePropertyChanged<int>((() => this.bsd_alt_y7), ref this._bsd_alt_y7, value); } }


        private int _bsd_alt_y8;
        [JsonProperty("bsd_alt_y8")]
        public int bsd_alt_y8 { get { return this._bsd_alt_y8; } set { this.RaisePropertyChanged<int>((() => this.bsd_alt_y8), ref this._bsd_alt_y8, value); } }


        /// <summary>
        /// The eight x values use the same numbering, 1 to 8, as the y values above, while the
        /// calibration bounds count from 0. bsd_alt_x1 pairs with bsd_alt_y1 only by name, since
        /// nothing in the class links them.
        /// </summary>
        private int _bsd_alt_x1;
        [JsonProperty("bsd_alt_x1")]
        public int bsd_alt_x1 { get { return this._bsd_alt_x1; } set { this.RaisePropertyChanged<int>((() => this.bsd_alt_x1), ref this._bsd_alt_x1, value); } }


        private int _bsd_alt_x2;
        [JsonProperty("bsd_alt_x2")]
        public int bsd_alt_x2 { get { return this._bsd_alt_x2; } set { this.RaisePropertyChanged<int>((() => this.bsd_alt_x2), ref this._bsd_alt_x2, value); } }


        private int _bsd_alt_x3;
        [JsonProperty("bsd_alt_x3")]
        public int bsd_alt_x3 { get { return this._bsd_alt_x3; } set { this.RaisePropertyChanged<int>((() => this.bsd_alt_x3), ref this._bsd_alt_x3, value); } }


        private int _bsd_alt_x4;
        [JsonProperty("bsd_alt_x4")]
        public int bsd_alt_x4 { get { return this._bsd_alt_x4; } set { this.RaisePropertyChanged<int>((() => this.bsd_alt_x4), ref this._bsd_alt_x4, value); } }


        private int _bsd_alt_x5;
        [JsonProperty("bsd_alt_x5")]
        public int bsd_alt_x5 { get { return this._bsd_alt_x5; } set { this.RaisePropertyChanged<int>((() => this.bsd_alt_x5), ref this._bsd_alt_x5, value); } }


        private int _bsd_alt_x6;
        [JsonProperty("bsd_alt_x6")]
        public int bsd_alt_x6 { get { return this._bsd_alt_x6; } set { this.RaisePropertyChanged<int>((() => this.bsd_alt_x6), ref this._bsd_alt_x6, value); } }


        private int _bsd_alt_x7;
        [JsonProperty("bsd_alt_x7")]
        public int bsd_alt_x7 { get { return this._bsd_alt_x7; } set { this.RaisePropertyChanged<int>((() => this.bsd_alt_x7), ref this._bsd_alt_x7, value); } }


        private int _bsd_alt_x8;
        [JsonProperty("bsd_alt_x8")]
        public int bsd_alt_x8 { get { return this._bsd_alt_x8; } set { this.RaisePropertyChanged<int>((() => this.bsd_alt_x8), ref this._bsd_alt_x8, value); } }

        /// <summary>
        /// The _rf block repeats the calibration and alt names with an _rf suffix on both the
        /// property and the JSON key, giving twenty more ints that are stored and raised
        /// separately. Setting bsd_calibration_x0 never touches bsd_calibration_x0_rf, nor the
        /// reverse.
        /// </summary>
        private int _bsd_calibration_x0_rf;
        [JsonProperty("bsd_calibration_x0_rf")]
        public int bsd_calibration_x0_rf
        {
            // Written with a multi-line body but behaves like the one-line properties: the getter
            // reads the backing field directly with no conversion.
            get { return this._bsd_calibration_x0_rf; }
            // This setter never assigns the field itself; any change to it goes through the ref
            // argument. The lambda gives the helper the property as an expression rather than a
            // string literal, so renaming the property keeps the two in step.
            set { this.RaisePropertyChanged<int>((() => this.bsd_calibration_x0_rf), ref this._bsd_calibration_x0_rf, value); }
        }

        private int _bsd_calibration_x1_rf;
        [JsonProperty("bsd_calibration_x1_rf")]
        public int bsd_calibration_x1_rf
        {
            get { return this._bsd_calibration_x1_rf; }
            set { this.RaisePropertyChanged<int>((() => this.bsd_calibration_x1_rf), ref this._bsd_calibration_x1_rf, value); }
        }

        private int _bsd_calibration_y0_rf;
        [JsonProperty("bsd_calibration_y0_rf")]
        public int bsd_calibration_y0_rf
        {
            get { return this._bsd_calibration_y0_rf; }
            set { this.RaisePropertyChanged<int>((() => this.bsd_calibration_y0_rf), ref this._bsd_calibration_y0_rf, value); }
        }

        private int _bsd_calibration_y1_rf;
        [JsonProperty("bsd_calibration_y1_rf")]
        public int bsd_calibration_y1_rf
        {
            get { return this._bsd_calibration_y1_rf; }
            set { this.RaisePropertyChanged<int>((() => this.bsd_calibration_y1_rf), ref this._bsd_calibration_y1_rf, value); }
        }

        /// <summary>
        /// Eight y values with the _rf suffix, mirroring bsd_alt_y1 to bsd_alt_y8. Each JSON key
        /// carries the same suffix, so a payload holding only the plain keys leaves all of these at
        /// 0.
        /// </summary>
        private int _bsd_alt_y1_rf;
        [JsonProperty("bsd_alt_y1_rf")]
        public int bsd_alt_y1_rf { get { return this._bsd_alt_y1_rf; } set { this.RaisePropertyChanged<int>((() => this.bsd_alt_y1_rf), ref this._bsd_alt_y1_rf, value); } }


        private int _bsd_alt_y2_rf;
        [JsonProperty("bsd_alt_y2_rf")]
        public int bsd_alt_y2_rf { get { return this._bsd_alt_y2_rf; } set { this.RaisePropertyChanged<int>((() => this.bsd_alt_y2_rf), ref this._bsd_alt_y2_rf, value); } }


        private int _bsd_alt_y3_rf;
        [JsonProperty("bsd_alt_y3_rf")]
        public int bsd_alt_y3_rf { get { return this._bsd_alt_y3_rf; } set { this.RaisePropertyChanged<int>((() => this.bsd_alt_y3_rf), ref this._bsd_alt_y3_rf, value); } }


        private int _bsd_alt_y4_rf;
        [JsonProperty("bsd_alt_y4_rf")]
        public int bsd_alt_y4_rf { get { return this._bsd_alt_y4_rf; } set { this.RaisePropertyChanged<int>((() => this.bsd_alt_y4_rf), ref this._bsd_alt_y4_rf, value); } }


        private int _bsd_alt_y5_rf;
        [JsonProperty("bsd_alt_y5_rf")]
        public int bsd_alt_y5_rf { get { return this._bsd_alt_y5_rf; } set { this.RaisePropertyChanged<int>((() => this.bsd_alt_y5_rf), ref this._bsd_alt_y5_rf, value); } }


        private int _bsd_alt_y6_rf;
        [JsonProperty("bsd_alt_y6_rf")]
        public int bsd_alt_y6_rf { get { return this._bsd_alt_y6_rf; } set { this.RaisePropertyChanged<int>((() => this.bsd_alt_y6_rf), ref this._bsd_alt_y6_rf, value); } }

        private int _bsd_alt_y7_rf;
        [JsonProperty("bsd_alt_y7_rf")]
        public int bsd_alt_y7_rf { get { return this._bsd_alt_y7_rf; } set { this.RaisePropertyChanged<int>((() => this.bsd_alt_y7_rf), ref this._bsd_alt_y7_rf, value); } }


        private int _bsd_alt_y8_rf;
        [JsonProperty("bsd_alt_y8_rf")]
        public int bsd_alt_y8_rf { get { return this._bsd_alt_y8_rf; } set { this.RaisePropertyChanged<int>((() => this.bsd_alt_y8_rf), ref this._bsd_alt_y8_rf, value); } }


        /// <summary>
        /// Eight x values with the _rf suffix, matching bsd_alt_x1 to bsd_alt_x8. Like the rest
        /// they are public and read-write, so a caller can set any of them without affecting its
        /// plain counterpart.
        /// </summary>
        private int _bsd_alt_x1_rf;
        [JsonProperty("bsd_alt_x1_rf")]
        public int bsd_alt_x1_rf { get { return this._bsd_alt_x1_rf; } set { this.RaisePropertyChanged<int>((() => this.bsd_alt_x1_rf), ref this._bsd_alt_x1_rf, value); } }


        private int _bsd_alt_x2_rf;
        [JsonProperty("bsd_alt_x2_rf")]
        public int bsd_alt_x2_rf { get { return this._bsd_alt_x2_rf; } set { this.RaisePropertyChanged<int>((() => this.bsd_alt_x2_rf), ref this._bsd_alt_x2_rf, value); } }


        private int _bsd_alt_x3_rf;
        [JsonProperty("bsd_alt_x3_rf")]
        public int bsd_alt_x3_rf { get { return this._bsd_alt_x3_rf; } set { this.RaisePropertyChanged<int>((() => this.bsd_alt_x3_rf), ref this._bsd_alt_x3_rf, value); } }


        private int _bsd_alt_x4_rf;
        [JsonProperty("bsd_alt_x4_rf")]
        public int bsd_alt_x4_rf { get { return this._bsd_alt_x4_rf; } set { this.RaisePropertyChanged<int>((() => this.bsd_alt_x4_rf), ref this._bsd_alt_x4_rf, value); } }


        private int _bsd_alt_x5_rf;
        [JsonProperty("bsd_alt_x5_rf")]
        public int bsd_alt_x5_rf { get { return this._bsd_alt_x5_rf; } set { this.RaisePropertyChanged<int>((() => this.bsd_alt_x5_rf), ref this._bsd_alt_x5_rf, value); } }


        private int _bsd_alt_x6_rf;
        [JsonProperty("bsd_alt_x6_rf")]
        public int bsd_alt_x6_rf { get { return this._bsd_alt_x6_rf; } set { this.RaisePropertyChanged<int>((() => this.bsd_alt_x6_rf), ref this._bsd_alt_x6_rf, value); } }


        private int _bsd_alt_x7_rf;
        [JsonProperty("bsd_alt_x7_rf")]
        public int bsd_alt_x7_rf { get { return this._bsd_alt_x7_rf; } set { this.RaisePropertyChanged<int>((() => this.bsd_alt_x7_rf), ref this._bsd_alt_x7_rf, value); } }


        private int _bsd_alt_x8_rf;
        [JsonProperty("bsd_alt_x8_rf")]
        public int bsd_alt_x8_rf { get { return this._bsd_alt_x8_rf; } set { this.RaisePropertyChanged<int>((() => this.bsd_alt_x8_rf), ref this._bsd_alt_x8_rf, value); } }


        /// <summary>
        /// The only value outside the calibration and alt groups and the only one with no _rf twin.
        /// It is an int stored as given, and the class gives no meaning to any particular value.
        /// </summary>
        private int _bsd_factory;
        [JsonProperty("bsd_factory")]
        public int bsd_factory { get { return this._bsd_factory; } set { this.RaisePropertyChanged<int>((() => this.bsd_factory), ref this._bsd_factory, value); } }
    }
}
