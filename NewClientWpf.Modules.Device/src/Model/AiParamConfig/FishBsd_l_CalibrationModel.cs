/*
 * Holds the _fish_l counterpart of the _fish_b values: 24 integer properties that Newtonsoft.Json
 * maps to JSON keys spelled exactly like the properties. They form four groups by name: x0, x1, y0
 * and y1 with _def, the same four without it, and eight bsd_alt_y and eight bsd_alt_x values. No
 * property reads or changes another. Each getter returns its own field, and each setter sends the
 * field by ref to RaisePropertyChanged from ModelBase, which alone decides how the new value is
 * stored.
 */
namespace NewClientWpf.Modules.Device.Model.AiParamConfig
{
    /// <summary>
    /// Stands apart from FishBsd_b_CalibrationModel with its own fields and keys, so the two
    /// classes hold separate values and changing one never touches the other.
    /// </summary>
    public class FishBsd_l_CalibrationModel:ModelBase
    {
        /// <summary>
        /// The int fields start at 0 and nothing here assigns another start value, so a key absent
        /// from the incoming JSON leaves 0 in place rather than keeping an earlier value from
        /// another source.
        /// </summary>
        private int _bsd_calibration_x0_def_fish_l;
        /// <summary>
        /// Newtonsoft matches this exact key to the property, so the string and the C# name must be
        /// edited together if both are meant to change.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("bsd_calibration_x0_def_fish_l")]
        public int bsd_calibration_x0_def_fish_l
        {
            get { return _bsd_calibration_x0_def_fish_l; }
            // No direct assignment happens here; the field goes by ref into RaisePropertyChanged
            // with the new value, and the lambda lets the compiler check the property name.
            set { RaisePropertyChanged(() => bsd_calibration_x0_def_fish_l, ref _bsd_calibration_x0_def_fish_l, value); }
        }

        /// <summary>
        /// Unlike the _b class, the _def group here is declared x0, x1, y0, y1, the same order as
        /// the group without _def; keys are matched by name on reading, so the order only matters
        /// to a reader of this code.
        /// </summary>
        private int _bsd_calibration_x1_def_fish_l;
        [Newtonsoft.Json.JsonProperty("bsd_calibration_x1_def_fish_l")]
        public int bsd_calibration_x1_def_fish_l
        {
            get { return _bsd_calibration_x1_def_fish_l; }
            set { RaisePropertyChanged(() => bsd_calibration_x1_def_fish_l, ref _bsd_calibration_x1_def_fish_l, value); }
        }

        private int _bsd_calibration_y0_def_fish_l;
        [Newtonsoft.Json.JsonProperty("bsd_calibration_y0_def_fish_l")]
        public int bsd_calibration_y0_def_fish_l
        {
            get { return _bsd_calibration_y0_def_fish_l; }
            set { RaisePropertyChanged(() => bsd_calibration_y0_def_fish_l, ref _bsd_calibration_y0_def_fish_l, value); }
        }

        private int _bsd_calibration_y1_def_fish_l;
        [Newtonsoft.Json.JsonProperty("bsd_calibration_y1_def_fish_l")]
        public int bsd_calibration_y1_def_fish_l
        {
            get { return _bsd_calibration_y1_def_fish_l; }
            set { RaisePropertyChanged(() => bsd_calibration_y1_def_fish_l, ref _bsd_calibration_y1_def_fish_l, value); }
        }

        /// <summary>
        /// The four keys without _def are held in their own fields, so a value here and its _def
        /// partner can differ and neither is copied from the other.
        /// </summary>
        private int _bsd_calibration_x0_fish_l;
        [Newtonsoft.Json.JsonProperty("bsd_calibration_x0_fish_l")]
        public int bsd_calibration_x0_fish_l
        {
            get { return _bsd_calibration_x0_fish_l; }
            set { RaisePropertyChanged(() => bsd_calibration_x0_fish_l, ref _bsd_calibration_x0_fish_l, value); }
        }

        private int _bsd_calibration_x1_fish_l;
        [Newtonsoft.Json.JsonProperty("bsd_calibration_x1_fish_l")]
        public int bsd_calibration_x1_fish_l
        {
            get { return _bsd_calibration_x1_fish_l; }
            set { RaisePropertyChanged(() => bsd_calibration_x1_fish_l, ref _bsd_calibration_x1_fish_l, value); }
        }

        private int _bsd_calibration_y0_fish_l;
        [Newtonsoft.Json.JsonProperty("bsd_calibration_y0_fish_l")]
        public int bsd_calibration_y0_fish_l
        {
            get { return _bsd_calibration_y0_fish_l; }
            set { RaisePropertyChanged(() => bsd_calibration_y0_fish_l, ref _bsd_calibration_y0_fish_l, value); }
        }

        private int _bsd_calibration_y1_fish_l;
        [Newtonsoft.Json.JsonProperty("bsd_calibration_y1_fish_l")]
        public int bsd_calibration_y1_fish_l
        {
            get { return _bsd_calibration_y1_fish_l; }
            set { RaisePropertyChanged(() => bsd_calibration_y1_fish_l, ref _bsd_calibration_y1_fish_l, value); }
        }

        /// <summary>
        /// bsd_alt_y1 to bsd_alt_y8 are declared before the x run, and no code here requires all
        /// eight to be present or keeps them in any order.
        /// </summary>
        private int _bsd_alt_y1_fish_l;
        [Newtonsoft.Json.JsonProperty("bsd_alt_y1_fish_l")]
        public int bsd_alt_y1_fish_l
        {
            get { return _bsd_alt_y1_fish_l; }
            set { RaisePropertyChanged(() => bsd_alt_y1_fish_l, ref _bsd_alt_y1_fish_l, value); }
        }

        private int _bsd_alt_y2_fish_l;
        [Newtonsoft.Json.JsonProperty("bsd_alt_y2_fish_l")]
        public int bsd_alt_y2_fish_l
        {
            get { return _bsd_alt_y2_fish_l; }
            set { RaisePropertyChanged(() => bsd_alt_y2_fish_l, ref _bsd_alt_y2_fish_l, value); }
        }

        private int _bsd_alt_y3_fish_l;
        [Newtonsoft.Json.JsonProperty("bsd_alt_y3_fish_l")]
        public int bsd_alt_y3_fish_l
        {
            get { return _bsd_alt_y3_fish_l; }
            set { RaisePropertyChanged(() => bsd_alt_y3_fish_l, ref _bsd_alt_y3_fish_l, value); }
        }

        private int _bsd_alt_y4_fish_l;
        [Newtonsoft.Json.JsonProperty("bsd_alt_y4_fish_l")]
        public int bsd_alt_y4_fish_l
        {
            get { return _bsd_alt_y4_fish_l; }
            set { RaisePropertyChanged(() => bsd_alt_y4_fish_l, ref _bsd_alt_y4_fish_l, value); }
        }

        private int _bsd_alt_y5_fish_l;
        /// <summary>
        /// Every int value, negative ones included, is kept as received; a JSON number too large or
        /// too small for an int cannot be stored in these fields.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("bsd_alt_y5_fish_l")]
        public int bsd_alt_y5_fish_l
        {
            get { return _bsd_alt_y5_fish_l; }
            set { RaisePropertyChanged(() => bsd_alt_y5_fish_l, ref _bsd_alt_y5_fish_l, value); }
        }

        private int _bsd_alt_y6_fish_l;
        [Newtonsoft.Json.JsonProperty("bsd_alt_y6_fish_l")]
        public int bsd_alt_y6_fish_l
        {
            get { return _bsd_alt_y6_fish_l; }
            set { RaisePropertyChanged(() => bsd_alt_y6_fish_l, ref _bsd_alt_y6_fish_l, value); }
        }

        private int _bsd_alt_y7_fish_l;
        [Newtonsoft.Json.JsonProperty("bsd_alt_y7_fish_l")]
        public int bsd_alt_y7_fish_l
        {
            get { return _bsd_alt_y7_fish_l; }
            set { RaisePropertyChanged(() => bsd_alt_y7_fish_l, ref _bsd_alt_y7_fish_l, value); }
        }

        private int _bsd_alt_y8_fish_l;
        [Newtonsoft.Json.JsonProperty("bsd_alt_y8_fish_l")]
        public int bsd_alt_y8_fish_l
        {
            get { return _bsd_alt_y8_fish_l; }
            set { RaisePropertyChanged(() => bsd_alt_y8_fish_l, ref _bsd_alt_y8_fish_l, value); }
        }

        /// <summary>
        /// bsd_alt_x1 begins the run of eight x values; an x and the y with the same digit are
        /// separate ints that no code here ties together.
        /// </summary>
        private int _bsd_alt_x1_fish_l;
        [Newtonsoft.Json.JsonProperty("bsd_alt_x1_fish_l")]
        public int bsd_alt_x1_fish_l
        {
            get { return _bsd_alt_x1_fish_l; }
            set { RaisePropertyChanged(() => bsd_alt_x1_fish_l, ref _bsd_alt_x1_fish_l, value); }
        }

        private int _bsd_alt_x2_fish_l;
        [Newtonsoft.Json.JsonProperty("bsd_alt_x2_fish_l")]
        public int bsd_alt_x2_fish_l
        {
            get { return _bsd_alt_x2_fish_l; }
            set { RaisePropertyChanged(() => bsd_alt_x2_fish_l, ref _bsd_alt_x2_fish_l, value); }
        }

        private int _bsd_alt_x3_fish_l;
        [Newtonsoft.Json.JsonProperty("bsd_alt_x3_fish_l")]
        public int bsd_alt_x3_fish_l
        {
            get { return _bsd_alt_x3_fish_l; }
            set { RaisePropertyChanged(() => bsd_alt_x3_fish_l, ref _bsd_alt_x3_fish_l, value); }
        }

        private int _bsd_alt_x4_fish_l;
        [Newtonsoft.Json.JsonProperty("bsd_alt_x4_fish_l")]
        public int bsd_alt_x4_fish_l
        {
            get { return _bsd_alt_x4_fish_l; }
            set { RaisePropertyChanged(() => bsd_alt_x4_fish_l, ref _bsd_alt_x4_fish_l, value); }
        }

        private int _bsd_alt_x5_fish_l;
        [Newtonsoft.Json.JsonProperty("bsd_alt_x5_fish_l")]
        public int bsd_alt_x5_fish_l
        {
            get { return _bsd_alt_x5_fish_l; }
            set { RaisePropertyChanged(() => bsd_alt_x5_fish_l, ref _bsd_alt_x5_fish_l, value); }
        }

        private int _bsd_alt_x6_fish_l;
        [Newtonsoft.Json.JsonProperty("bsd_alt_x6_fish_l")]
        public int bsd_alt_x6_fish_l
        {
            get { return _bsd_alt_x6_fish_l; }
            set { RaisePropertyChanged(() => bsd_alt_x6_fish_l, ref _bsd_alt_x6_fish_l, value); }
        }

        private int _bsd_alt_x7_fish_l;
        [Newtonsoft.Json.JsonProperty("bsd_alt_x7_fish_l")]
        public int bsd_alt_x7_fish_l
        {
            get { return _bsd_alt_x7_fish_l; }
            set { RaisePropertyChanged(() => bsd_alt_x7_fish_l, ref _bsd_alt_x7_fish_l, value); }
        }

        /// <summary>
        /// bsd_alt_x8 closes the class, so adding a ninth x and y means new fields, properties and
        /// keys here and the matching _fish_b properties if both are kept alike.
        /// </summary>
        private int _bsd_alt_x8_fish_l;
        [Newtonsoft.Json.JsonProperty("bsd_alt_x8_fish_l")]
        public int bsd_alt_x8_fish_l
        {
            get { return _bsd_alt_x8_fish_l; }
            set { RaisePropertyChanged(() => bsd_alt_x8_fish_l, ref _bsd_alt_x8_fish_l, value); }
        }
    }
}
