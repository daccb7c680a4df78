/*
 * Holds one set of integer calibration values as a bindable model that Newtonsoft.Json can fill
 * from, or write to, a JSON object whose keys mostly end in _fish_f. Every value is a plain int
 * kept in a private field, and each setter passes that field by ref to the inherited
 * RaisePropertyChanged helper instead of assigning it directly. No property depends on another,
 * and there is no validation, range check or cross-field rule, so any int a caller or payload
 * supplies is kept as given. The values form a factory value, two groups of four calibration
 * coordinates, and eight numbered alt x and y entries.
 */
namespace NewClientWpf.Modules.Device.Model.AiParamConfig
{
    /// <summary>
    /// Derives from ModelBase for the RaisePropertyChanged helper that every setter calls; with no
    /// constructor, a new instance starts with every value at 0.
    /// </summary>
    public class FishBsd_f_CalibrationModel : ModelBase
    {
        /// <summary>
        /// Has no initializer, unlike the other fields, but an int field still starts at 0, so all
        /// values begin equal.
        /// </summary>
        private int _fish_bsd_factory;
        /// <summary>
        /// The string here, not the C# name, is the JSON key Newtonsoft reads and writes, so
        /// changing it breaks the exchange and renaming the property alone does not. The _r model
        /// uses the same key, so deserializing one payload into both classes sets this value in
        /// each.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("fish_bsd_factory")]
        public int fish_bsd_factory
        {
            get { return _fish_bsd_factory; }
            // The setter never writes the field itself: it hands the backing field by ref, with
            // the new value, to RaisePropertyChanged, so both the stored value and any
            // notification depend on that helper. The lambda names the property itself, so a
            // rename tool keeps the two in step.
            set { this.RaisePropertyChanged(() => fish_bsd_factory, ref _fish_bsd_factory, value); }
        }
        /// <summary>
        /// Starts the def group, declared here as x0, y0, x1, y1. Nothing ties x0 to x1 or y0 to
        /// y1, so x0 = 500 with x1 = 100 is stored unchanged.
        /// </summary>
        private int _bsd_calibration_x0_def_fish_f = 0;
        [Newtonsoft.Json.JsonProperty("bsd_calibration_x0_def_fish_f")]
        public int bsd_calibration_x0_def_fish_f
        {
            get { return _bsd_calibration_x0_def_fish_f; }
            set { this.RaisePropertyChanged(() => bsd_calibration_x0_def_fish_f, ref _bsd_calibration_x0_def_fish_f, value); }
        }
        private int _bsd_calibration_y0_def_fish_f = 0;
        [Newtonsoft.Json.JsonProperty("bsd_calibration_y0_def_fish_f")]
        public int bsd_calibration_y0_def_fish_f
        {
            get { return _bsd_calibration_y0_def_fish_f; }
            set { this.RaisePropertyChanged(() => bsd_calibration_y0_def_fish_f, ref _bsd_calibration_y0_def_fish_f, value); }
        }
        private int _bsd_calibration_x1_def_fish_f = 0;
        [Newtonsoft.Json.JsonProperty("bsd_calibration_x1_def_fish_f")]
        public int bsd_calibration_x1_def_fish_f
        {
            get { return _bsd_calibration_x1_def_fish_f; }
            set { this.RaisePropertyChanged(() => bsd_calibration_x1_def_fish_f, ref _bsd_calibration_x1_def_fish_f, value); }
        }
        private int _bsd_calibration_y1_def_fish_f = 0;
        [Newtonsoft.Json.JsonProperty("bsd_calibration_y1_def_fish_f")]
        public int bsd_calibration_y1_def_fish_f
        {
            get { return _bsd_calibration_y1_def_fish_f; }
            set { this.RaisePropertyChanged(() => bsd_calibration_y1_def_fish_f, ref _bsd_calibration_y1_def_fish_f, value); }
        }
        /// <summary>
        /// The group without def is declared x0, x1, y0, y1, unlike the def group, but this order
        /// does not affect reading JSON, because Newtonsoft matches keys by name.
        /// </summary>
        private int _bsd_calibration_x0_fish_f = 0;
        [Newtonsoft.Json.JsonProperty("bsd_calibration_x0_fish_f")]
        public int bsd_calibration_x0_fish_f
        {
            get { return _bsd_calibration_x0_fish_f; }
            set { this.RaisePropertyChanged(() => bsd_calibration_x0_fish_f, ref _bsd_calibration_x0_fish_f, value); }
        }
        private int _bsd_calibration_x1_fish_f = 0;
        [Newtonsoft.Json.JsonProperty("bsd_calibration_x1_fish_f")]
        public int bsd_calibration_x1_fish_f
        {
            get { return _bsd_calibration_x1_fish_f; }
            set { this.RaisePropertyChanged(() => bsd_calibration_x1_fish_f, ref _bsd_calibration_x1_fish_f, value); }
        }
        private int _bsd_calibration_y0_fish_f = 0;
        [Newtonsoft.Json.JsonProperty("bsd_calibration_y0_fish_f")]
        public int bsd_calibration_y0_fish_f
        {
            get { return _bsd_calibration_y0_fish_f; }
            set { this.RaisePropertyChanged(() => bsd_calibration_y0_fish_f, ref _bsd_calibration_y0_fish_f, value); }
        }
        private int _bsd_calibration_y1_fish_f = 0;
        [Newtonsoft.Json.JsonProperty("bsd_calibration_y1_fish_f")]
        public int bsd_calibration_y1_fish_f
        {
            get { return _bsd_calibration_y1_fish_f; }
            set { this.RaisePropertyChanged(() => bsd_calibration_y1_fish_f, ref _bsd_calibration_y1_fish_f, value); }
        }
        /// <summary>
        /// Alt values are numbered 1 to 8, first for y, then for x; each number is its own
        /// property, so code that needs entry 3 reads bsd_alt_x3_fish_f and bsd_alt_y3_fish_f
        /// separately.
        /// </summary>
        private int _bsd_alt_y1_fish_f = 0;
        [Newtonsoft.Json.JsonProperty("bsd_alt_y1_fish_f")]
        public int bsd_alt_y1_fish_f
        {
            get { return _bsd_alt_y1_fish_f; }
            // If the JSON omits a key such as bsd_alt_y1_fish_f, Newtonsoft does not call this
            // setter and the property keeps its prior value, which is 0 on a fresh instance; a
            // null value cannot go into an int and makes deserialization fail.
            set { this.RaisePropertyChanged(() => bsd_alt_y1_fish_f, ref _bsd_alt_y1_fish_f, value); }
        }
        private int _bsd_alt_y2_fish_f = 0;
        [Newtonsoft.Json.JsonProperty("bsd_alt_y2_fish_f")]
        public int bsd_alt_y2_fish_f
        {
            get { return _bsd_alt_y2_fish_f; }
            set { this.RaisePropertyChanged(() => bsd_alt_y2_fish_f, ref _bsd_alt_y2_fish_f, value); }
        }
        private int _bsd_alt_y3_fish_f = 0;
        [Newtonsoft.Json.JsonProperty("bsd_alt_y3_fish_f")]
        public int bsd_alt_y3_fish_f
        {
            get { return _bsd_alt_y3_fish_f; }
            set { this.RaisePropertyChanged(() => bsd_alt_y3_fish_f, ref _bsd_alt_y3_fish_f, value); }
        }
        private int _bsd_alt_y4_fish_f = 0;
        [Newtonsoft.Json.JsonProperty("bsd_alt_y4_fish_f")]
        public int bsd_alt_y4_fish_f
        {
            get { return _bsd_alt_y4_fish_f; }
            set { this.RaisePropertyChanged(() => bsd_alt_y4_fish_f, ref _bsd_alt_y4_fish_f, value); }
        }
        private int _bsd_alt_y5_fish_f = 0;
        [Newtonsoft.Json.JsonProperty("bsd_alt_y5_fish_f")]
        public int bsd_alt_y5_fish_f
        {
            get { return _bsd_alt_y5_fish_f; }
            set { this.RaisePropertyChanged(() => bsd_alt_y5_fish_f, ref _bsd_alt_y5_fish_f, value); }
        }
        private int _bsd_alt_y6_fish_f = 0;
        [Newtonsoft.Json.JsonProperty("bsd_alt_y6_fish_f")]
        public int bsd_alt_y6_fish_f
        {
            get { return _bsd_alt_y6_fish_f; }
            set { this.RaisePropertyChanged(() => bsd_alt_y6_fish_f, ref _bsd_alt_y6_fish_f, value); }
        }
        private int _bsd_alt_y7_fish_f = 0;
        [Newtonsoft.Json.JsonProperty("bsd_alt_y7_fish_f")]
        public int bsd_alt_y7_fish_f
        {
            get { return _bsd_alt_y7_fish_f; }
            set { this.RaisePropertyChanged(() => bsd_alt_y7_fish_f, ref _bsd_alt_y7_fish_f, value); }
        }
        private int _bsd_alt_y8_fish_f = 0;
        [Newtonsoft.Json.JsonProperty("bsd_alt_y8_fish_f")]
        public int bsd_alt_y8_fish_f
        {
            get { return _bsd_alt_y8_fish_f; }
            set { this.RaisePropertyChanged(() => bsd_alt_y8_fish_f, ref _bsd_alt_y8_fish_f, value); }
        }
        /// <summary>
        /// The x entries use the same setter pattern as the y entries; a ninth entry would need a
        /// new field, property and JsonProperty key, since nothing loops over them.
        /// </summary>
        private int _bsd_alt_x1_fish_f = 0;
        [Newtonsoft.Json.JsonProperty("bsd_alt_x1_fish_f")]
        public int bsd_alt_x1_fish_f
        {
            get { return _bsd_alt_x1_fish_f; }
            set { this.RaisePropertyChanged(() => bsd_alt_x1_fish_f, ref _bsd_alt_x1_fish_f, value); }
        }
        private int _bsd_alt_x2_fish_f = 0;
        [Newtonsoft.Json.JsonProperty("bsd_alt_x2_fish_f")]
        public int bsd_alt_x2_fish_f
        {
            get { return _bsd_alt_x2_fish_f; }
            set { this.RaisePropertyChanged(() => bsd_alt_x2_fish_f, ref _bsd_alt_x2_fish_f, value); }
        }
        private int _bsd_alt_x3_fish_f = 0;
        [Newtonsoft.Json.JsonProperty("bsd_alt_x3_fish_f")]
        public int bsd_alt_x3_fish_f
        {
            get { return _bsd_alt_x3_fish_f; }
            set { this.RaisePropertyChanged(() => bsd_alt_x3_fish_f, ref _bsd_alt_x3_fish_f, value); }
        }
        private int _bsd_alt_x4_fish_f = 0;
        [Newtonsoft.Json.JsonProperty("bsd_alt_x4_fish_f")]
        public int bsd_alt_x4_fish_f
        {
            get { return _bsd_alt_x4_fish_f; }
            set { this.RaisePropertyChanged(() => bsd_alt_x4_fish_f, ref _bsd_alt_x4_fish_f, value); }
        }
        private int _bsd_alt_x5_fish_f = 0;
        [Newtonsoft.Json.JsonProperty("bsd_alt_x5_fish_f")]
        public int bsd_alt_x5_fish_f
        {
            get { return _bsd_alt_x5_fish_f; }
            set { this.RaisePropertyChanged(() => bsd_alt_x5_fish_f, ref _bsd_alt_x5_fish_f, value); }
        }
        private int _bsd_alt_x6_fish_f = 0;
        [Newtonsoft.Json.JsonProperty("bsd_alt_x6_fish_f")]
        public int bsd_alt_x6_fish_f
        {
            get { return _bsd_alt_x6_fish_f; }
            set { this.RaisePropertyChanged(() => bsd_alt_x6_fish_f, ref _bsd_alt_x6_fish_f, value); }
        }
        private int _bsd_alt_x7_fish_f = 0;
        [Newtonsoft.Json.JsonProperty("bsd_alt_x7_fish_f")]
        public int bsd_alt_x7_fish_f
        {
            get { return _bsd_alt_x7_fish_f; }
            set { this.RaisePropertyChanged(() => bsd_alt_x7_fish_f, ref _bsd_alt_x7_fish_f, value); }
        }
        private int _bsd_alt_x8_fish_f = 0;
        [Newtonsoft.Json.JsonProperty("bsd_alt_x8_fish_f")]
        public int bsd_alt_x8_fish_f
        {
            get { return _bsd_alt_x8_fish_f; }
            // Like every other property, this one accepts any Int32, including negatives, because
            // no bound is checked before the value reaches RaisePropertyChanged.
            set { this.RaisePropertyChanged(() => bsd_alt_x8_fish_f, ref _bsd_alt_x8_fish_f, value); }
        }
    }
}
