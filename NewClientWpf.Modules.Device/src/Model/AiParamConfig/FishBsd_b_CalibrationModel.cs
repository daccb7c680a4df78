/*
 * Holds one flat set of integer values that Newtonsoft.Json reads from and writes to JSON, one key
 * per property, each key spelled exactly as its property. The 24 properties fall into four groups
 * by name: x0, y0, x1 and y1 with _def, the same four without it, eight bsd_alt_y values and eight
 * bsd_alt_x values. No property reads or changes another. Each getter returns its own private
 * field, and each setter passes that field by ref to RaisePropertyChanged from ModelBase, so every
 * stored value goes through that base method.
 */
namespace NewClientWpf.Modules.Device.Model.AiParamConfig
{
    /// <summary>
    /// Derives only from ModelBase and shares no code with FishBsd_l_CalibrationModel, which
    /// repeats this shape with _fish_l keys, so a property added or renamed here has no counterpart
    /// there until it is changed by hand.
    /// </summary>
    public class FishBsd_b_CalibrationModel:ModelBase
    {
        /// <summary>
        /// Every backing field is an int that nothing in this class initializes, so a key missing
        /// from the JSON being read leaves its property at 0, and serializing a fresh instance
        /// writes 0 for every key.
        /// </summary>
        private int _bsd_calibration_x0_def_fish_b;
        /// <summary>
        /// The string in JsonProperty fixes the wire key, so renaming the C# property alone keeps
        /// this key, while editing the string changes what is read and written.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("bsd_calibration_x0_def_fish_b")]
        public int bsd_calibration_x0_def_fish_b
        {
            get { return _bsd_calibration_x0_def_fish_b; }
            // The setter never assigns the field itself; it hands over the field by ref with the
            // new value, so the getter sees a change only if RaisePropertyChanged writes through
            // that ref. The lambda names the property in code rather than as a string, so a rename
            // keeps the call in step.
            set { RaisePropertyChanged(() => bsd_calibration_x0_def_fish_b, ref _bsd_calibration_x0_def_fish_b, value); }
        }

        /// <summary>
        /// The _def group is declared x0, y0, x1, y1, while the group without _def is declared x0,
        /// x1, y0, y1; reading matches keys by name, so this order does not affect which property
        /// gets which value.
        /// </summary>
        private int _bsd_calibration_y0_def_fish_b;
        [Newtonsoft.Json.JsonProperty("bsd_calibration_y0_def_fish_b")]
        public int bsd_calibration_y0_def_fish_b
        {
            get { return _bsd_calibration_y0_def_fish_b; }
            set { RaisePropertyChanged(() => bsd_calibration_y0_def_fish_b, ref _bsd_calibration_y0_def_fish_b, value); }
        }

        private int _bsd_calibration_x1_def_fish_b;
        [Newtonsoft.Json.JsonProperty("bsd_calibration_x1_def_fish_b")]
        public int bsd_calibration_x1_def_fish_b
        {
            get { return _bsd_calibration_x1_def_fish_b; }
            set { RaisePropertyChanged(() => bsd_calibration_x1_def_fish_b, ref _bsd_calibration_x1_def_fish_b, value); }
        }

        private int _bsd_calibration_y1_def_fish_b;
        [Newtonsoft.Json.JsonProperty("bsd_calibration_y1_def_fish_b")]
        public int bsd_calibration_y1_def_fish_b
        {
            get { return _bsd_calibration_y1_def_fish_b; }
            set { RaisePropertyChanged(() => bsd_calibration_y1_def_fish_b, ref _bsd_calibration_y1_def_fish_b, value); }
        }

        /// <summary>
        /// These four keys lack _def and are values apart from the four above, so setting one
        /// leaves its _def partner unchanged.
        /// </summary>
        private int _bsd_calibration_x0_fish_b;
        [Newtonsoft.Json.JsonProperty("bsd_calibration_x0_fish_b")]
        public int bsd_calibration_x0_fish_b
        {
            get { return _bsd_calibration_x0_fish_b; }
            set { RaisePropertyChanged(() => bsd_calibration_x0_fish_b, ref _bsd_calibration_x0_fish_b, value); }
        }

        private int _bsd_calibration_x1_fish_b;
        [Newtonsoft.Json.JsonProperty("bsd_calibration_x1_fish_b")]
        public int bsd_calibration_x1_fish_b
        {
            get { return _bsd_calibration_x1_fish_b; }
            set { RaisePropertyChanged(() => bsd_calibration_x1_fish_b, ref _bsd_calibration_x1_fish_b, value); }
        }

        private int _bsd_calibration_y0_fish_b;
        [Newtonsoft.Json.JsonProperty("bsd_calibration_y0_fish_b")]
        public int bsd_calibration_y0_fish_b
        {
            get { return _bsd_calibration_y0_fish_b; }
            set { RaisePropertyChanged(() => bsd_calibration_y0_fish_b, ref _bsd_calibration_y0_fish_b, value); }
        }

        private int _bsd_calibration_y1_fish_b;
        [Newtonsoft.Json.JsonProperty("bsd_calibration_y1_fish_b")]
        public int bsd_calibration_y1_fish_b
        {
            get { return _bsd_calibration_y1_fish_b; }
            set { RaisePropertyChanged(() => bsd_calibration_y1_fish_b, ref _bsd_calibration_y1_fish_b, value); }
        }

        /// <summary>
        /// bsd_alt_y1 to bsd_alt_y8 come first and bsd_alt_x1 to bsd_alt_x8 after them, and no code
        /// here checks that they are set together, ordered, or in any range.
        /// </summary>
        private int _bsd_alt_y1_fish_b;
        [Newtonsoft.Json.JsonProperty("bsd_alt_y1_fish_b")]
        public int bsd_alt_y1_fish_b
        {
            get { return _bsd_alt_y1_fish_b; }
            set { RaisePropertyChanged(() => bsd_alt_y1_fish_b, ref _bsd_alt_y1_fish_b, value); }
        }

        private int _bsd_alt_y2_fish_b;
        [Newtonsoft.Json.JsonProperty("bsd_alt_y2_fish_b")]
        public int bsd_alt_y2_fish_b
        {
            get { return _bsd_alt_y2_fish_b; }
            set { RaisePropertyChanged(() => bsd_alt_y2_fish_b, ref _bsd_alt_y2_fish_b, value); }
        }

        private int _bsd_alt_y3_fish_b;
        [Newtonsoft.Json.JsonProperty("bsd_alt_y3_fish_b")]
        public int bsd_alt_y3_fish_b
        {
            get { return _bsd_alt_y3_fish_b; }
            set { RaisePropertyChanged(() => bsd_alt_y3_fish_b, ref _bsd_alt_y3_fish_b, value); }
        }

        private int _bsd_alt_y4_fish_b;
        [Newtonsoft.Json.JsonProperty("bsd_alt_y4_fish_b")]
        public int bsd_alt_y4_fish_b
        {
            get { return _bsd_alt_y4_fish_b; }
            set { RaisePropertyChanged(() => bsd_alt_y4_fish_b, ref _bsd_alt_y4_fish_b, value); }
        }

        /// <summary>
        /// Any int from int.MinValue to int.MaxValue is stored as given; a JSON number outside that
        /// range cannot be held in these fields.
        /// </summary>
        private int _bsd_alt_y5_fish_b;
        [Newtonsoft.Json.JsonProperty("bsd_alt_y5_fish_b")]
        public int bsd_alt_y5_fish_b
        {
            get { return _bsd_alt_y5_fish_b; }
            set { RaisePropertyChanged(() => bsd_alt_y5_fish_b, ref _bsd_alt_y5_fish_b, value); }
        }

        private int _bsd_alt_y6_fish_b;
        [Newtonsoft.Json.JsonProperty("bsd_alt_y6_fish_b")]
        public int bsd_alt_y6_fish_b
        {
            get { return _bsd_alt_y6_fish_b; }
            set { RaisePropertyChanged(() => bsd_alt_y6_fish_b, ref _bsd_alt_y6_fish_b, value); }
        }

        private int _bsd_alt_y7_fish_b;
        [Newtonsoft.Json.JsonProperty("bsd_alt_y7_fish_b")]
        public int bsd_alt_y7_fish_b
        {
            get { return _bsd_alt_y7_fish_b; }
            set { RaisePropertyChanged(() => bsd_alt_y7_fish_b, ref _bsd_alt_y7_fish_b, value); }
        }

        private int _bsd_alt_y8_fish_b;
        [Newtonsoft.Json.JsonProperty("bsd_alt_y8_fish_b")]
        public int bsd_alt_y8_fish_b
        {
            get { return _bsd_alt_y8_fish_b; }
            set { RaisePropertyChanged(() => bsd_alt_y8_fish_b, ref _bsd_alt_y8_fish_b, value); }
        }

        /// <summary>
        /// bsd_alt_x1 opens the run of eight x values, built with the same key pattern as the y
        /// run; the x and y with the same digit are two independent ints.
        /// </summary>
        private int _bsd_alt_x1_fish_b;
        [Newtonsoft.Json.JsonProperty("bsd_alt_x1_fish_b")]
        public int bsd_alt_x1_fish_b
        {
            get { return _bsd_alt_x1_fish_b; }
            set { RaisePropertyChanged(() => bsd_alt_x1_fish_b, ref _bsd_alt_x1_fish_b, value); }
        }
        private int _bsd_alt_x2_fish_b;
        [Newtonsoft.Json.JsonProperty("bsd_alt_x2_fish_b")]
        public int bsd_alt_x2_fish_b
        {
            get { return _bsd_alt_x2_fish_b; }
            set { RaisePropertyChanged(() => bsd_alt_x2_fish_b, ref _bsd_alt_x2_fish_b, value); }
        }

        private int _bsd_alt_x3_fish_b;
        [Newtonsoft.Json.JsonProperty("bsd_alt_x3_fish_b")]
        public int bsd_alt_x3_fish_b
        {
            get { return _bsd_alt_x3_fish_b; }
            set { RaisePropertyChanged(() => bsd_alt_x3_fish_b, ref _bsd_alt_x3_fish_b, value); }
        }

        private int _bsd_alt_x4_fish_b;
        [Newtonsoft.Json.JsonProperty("bsd_alt_x4_fish_b")]
        public int bsd_alt_x4_fish_b
        {
            get { return _bsd_alt_x4_fish_b; }
            set { RaisePropertyChanged(() => bsd_alt_x4_fish_b, ref _bsd_alt_x4_fish_b, value); }
        }

        private int _bsd_alt_x5_fish_b;
        [Newtonsoft.Json.JsonProperty("bsd_alt_x5_fish_b")]
        public int bsd_alt_x5_fish_b
        {
            get { return _bsd_alt_x5_fish_b; }
            set { RaisePropertyChanged(() => bsd_alt_x5_fish_b, ref _bsd_alt_x5_fish_b, value); }
        }

        private int _bsd_alt_x6_fish_b;
        [Newtonsoft.Json.JsonProperty("bsd_alt_x6_fish_b")]
        public int bsd_alt_x6_fish_b
        {
            get { return _bsd_alt_x6_fish_b; }
            set { RaisePropertyChanged(() => bsd_alt_x6_fish_b, ref _bsd_alt_x6_fish_b, value); }
        }

        private int _bsd_alt_x7_fish_b;
        [Newtonsoft.Json.JsonProperty("bsd_alt_x7_fish_b")]
        public int bsd_alt_x7_fish_b
        {
            get { return _bsd_alt_x7_fish_b; }
            set { RaisePropertyChanged(() => bsd_alt_x7_fish_b, ref _bsd_alt_x7_fish_b, value); }
        }

        /// <summary>
        /// bsd_alt_x8 is the last of the 24 properties, so a ninth x and y would need new fields,
        /// properties and JsonProperty keys here, and again in the _fish_l class to keep the two
        /// alike.
        /// </summary>
        private int _bsd_alt_x8_fish_b;
        [Newtonsoft.Json.JsonProperty("bsd_alt_x8_fish_b")]
        public int bsd_alt_x8_fish_b
        {
            get { return _bsd_alt_x8_fish_b; }
            set { RaisePropertyChanged(() => bsd_alt_x8_fish_b, ref _bsd_alt_x8_fish_b, value); }
        }
    }
}
