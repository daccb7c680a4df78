/*
 * Holds a second set of integer calibration values, with keys mostly ending in _fish_r, as a
 * bindable model that Newtonsoft.Json maps to and from a JSON object. Each property stores a plain
 * int in a private field and routes every write through the inherited RaisePropertyChanged helper,
 * which receives the field by ref. The class has no methods and no rules between values, so
 * whatever integers arrive are held as they are. The layout matches the _f model: a factory value,
 * four def coordinates, four further coordinates, and eight numbered alt entries for y and for x.
 */
namespace NewClientWpf.Modules.Device.Model.AiParamConfig
{
    /// <summary>
    /// Inherits ModelBase for RaisePropertyChanged; no constructor sets values, so every property
    /// is 0 until assigned or deserialized.
    /// </summary>
    public class FishBsd_r_CalibrationModel : ModelBase
    {
        /// <summary>
        /// Without an initializer this still starts at 0, the same as the fields that set 0
        /// explicitly.
        /// </summary>
        private int _fish_bsd_factory;
        /// <summary>
        /// This key has no _r suffix and is identical to the one in the _f model, so deserializing
        /// the same JSON object into both models gives them the same factory value.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("fish_bsd_factory")]
        public int fish_bsd_factory
        {
            get { return _fish_bsd_factory; }
            // The write happens only inside RaisePropertyChanged, through the ref argument;
            // replacing this with a direct assignment would skip whatever notification that helper
            // raises.
            set { this.RaisePropertyChanged(() => fish_bsd_factory, ref _fish_bsd_factory, value); }
        }
        /// <summary>
        /// Def group begins; its four keys differ from the later group only by the _def_ part of
        /// the name, so a typo there would land a value in the wrong group or leave it at 0.
        /// </summary>
        private int _bsd_calibration_x0_def_fish_r = 0;
        [Newtonsoft.Json.JsonProperty("bsd_calibration_x0_def_fish_r")]
        public int bsd_calibration_x0_def_fish_r
        {
            get { return _bsd_calibration_x0_def_fish_r; }
            set { this.RaisePropertyChanged(() => bsd_calibration_x0_def_fish_r, ref _bsd_calibration_x0_def_fish_r, value); }
        }
        /// <summary>
        /// Declared before y0, whereas the _f model declares the def y0 first; order has no effect
        /// on reading, since Newtonsoft matches keys by name.
        /// </summary>
        private int _bsd_calibration_x1_def_fish_r = 0;
        [Newtonsoft.Json.JsonProperty("bsd_calibration_x1_def_fish_r")]
        public int bsd_calibration_x1_def_fish_r
        {
            get { return _bsd_calibration_x1_def_fish_r; }
            set { this.RaisePropertyChanged(() => bsd_calibration_x1_def_fish_r, ref _bsd_calibration_x1_def_fish_r, value); }
        }
        private int _bsd_calibration_y0_def_fish_r = 0;
        [Newtonsoft.Json.JsonProperty("bsd_calibration_y0_def_fish_r")]
        public int bsd_calibration_y0_def_fish_r
        {
            get { return _bsd_calibration_y0_def_fish_r; }
            set { this.RaisePropertyChanged(() => bsd_calibration_y0_def_fish_r, ref _bsd_calibration_y0_def_fish_r, value); }
        }
        private int _bsd_calibration_y1_def_fish_r = 0;
        [Newtonsoft.Json.JsonProperty("bsd_calibration_y1_def_fish_r")]
        public int bsd_calibration_y1_def_fish_r
        {
            get { return _bsd_calibration_y1_def_fish_r; }
            set { this.RaisePropertyChanged(() => bsd_calibration_y1_def_fish_r, ref _bsd_calibration_y1_def_fish_r, value); }
        }
        /// <summary>
        /// Non-def coordinates, declared x0, x1, y0, y1 like the def group above; no check compares
        /// them with the def values or with each other.
        /// </summary>
        private int _bsd_calibration_x0_fish_r = 0;
        [Newtonsoft.Json.JsonProperty("bsd_calibration_x0_fish_r")]
        public int bsd_calibration_x0_fish_r
        {
            get { return _bsd_calibration_x0_fish_r; }
            set { this.RaisePropertyChanged(() => bsd_calibration_x0_fish_r, ref _bsd_calibration_x0_fish_r, value); }
        }
        private int _bsd_calibration_x1_fish_r = 0;
        [Newtonsoft.Json.JsonProperty("bsd_calibration_x1_fish_r")]
        public int bsd_calibration_x1_fish_r
        {
            get { return _bsd_calibration_x1_fish_r; }
            set { this.RaisePropertyChanged(() => bsd_calibration_x1_fish_r, ref _bsd_calibration_x1_fish_r, value); }
        }
        private int _bsd_calibration_y0_fish_r = 0;
        [Newtonsoft.Json.JsonProperty("bsd_calibration_y0_fish_r")]
        public int bsd_calibration_y0_fish_r
        {
            get { return _bsd_calibration_y0_fish_r; }
            set { this.RaisePropertyChanged(() => bsd_calibration_y0_fish_r, ref _bsd_calibration_y0_fish_r, value); }
        }
        private int _bsd_calibration_y1_fish_r = 0;
        [Newtonsoft.Json.JsonProperty("bsd_calibration_y1_fish_r")]
        public int bsd_calibration_y1_fish_r
        {
            get { return _bsd_calibration_y1_fish_r; }
            set { this.RaisePropertyChanged(() => bsd_calibration_y1_fish_r, ref _bsd_calibration_y1_fish_r, value); }
        }
        /// <summary>
        /// Alt entries run y1 to y8 and then x1 to x8, each a separate key; entry 5, for example,
        /// is bsd_alt_x5_fish_r together with bsd_alt_y5_fish_r.
        /// </summary>
        private int _bsd_alt_y1_fish_r = 0;
        [Newtonsoft.Json.JsonProperty("bsd_alt_y1_fish_r")]
        public int bsd_alt_y1_fish_r
        {
            get { return _bsd_alt_y1_fish_r; }
            // When bsd_alt_y1_fish_r is missing from the JSON, this setter is not called and the
            // value stays as it was, 0 on a new instance; an explicit null cannot be stored in an
            // int and makes deserialization fail.
            set { this.RaisePropertyChanged(() => bsd_alt_y1_fish_r, ref _bsd_alt_y1_fish_r, value); }
        }
        private int _bsd_alt_y2_fish_r = 0;
        [Newtonsoft.Json.JsonProperty("bsd_alt_y2_fish_r")]
        public int bsd_alt_y2_fish_r
        {
            get { return _bsd_alt_y2_fish_r; }
            set { this.RaisePropertyChanged(() => bsd_alt_y2_fish_r, ref _bsd_alt_y2_fish_r, value); }
        }
        private int _bsd_alt_y3_fish_r = 0;
        [Newtonsoft.Json.JsonProperty("bsd_alt_y3_fish_r")]
        public int bsd_alt_y3_fish_r
        {
            get { return _bsd_alt_y3_fish_r; }
            set { this.RaisePropertyChanged(() => bsd_alt_y3_fish_r, ref _bsd_alt_y3_fish_r, value); }
        }
        private int _bsd_alt_y4_fish_r = 0;
        [Newtonsoft.Json.JsonProperty("bsd_alt_y4_fish_r")]
        public int bsd_alt_y4_fish_r
        {
            get { return _bsd_alt_y4_fish_r; }
            set { this.RaisePropertyChanged(() => bsd_alt_y4_fish_r, ref _bsd_alt_y4_fish_r, value); }
        }
        private int _bsd_alt_y5_fish_r = 0;
        [Newtonsoft.Json.JsonProperty("bsd_alt_y5_fish_r")]
        public int bsd_alt_y5_fish_r
        {
            get { return _bsd_alt_y5_fish_r; }
            set { this.RaisePropertyChanged(() => bsd_alt_y5_fish_r, ref _bsd_alt_y5_fish_r, value); }
        }
        private int _bsd_alt_y6_fish_r = 0;
        [Newtonsoft.Json.JsonProperty("bsd_alt_y6_fish_r")]
        public int bsd_alt_y6_fish_r
        {
            get { return _bsd_alt_y6_fish_r; }
            set { this.RaisePropertyChanged(() => bsd_alt_y6_fish_r, ref _bsd_alt_y6_fish_r, value); }
        }
        private int _bsd_alt_y7_fish_r = 0;
        [Newtonsoft.Json.JsonProperty("bsd_alt_y7_fish_r")]
        public int bsd_alt_y7_fish_r
        {
            get { return _bsd_alt_y7_fish_r; }
            set { this.RaisePropertyChanged(() => bsd_alt_y7_fish_r, ref _bsd_alt_y7_fish_r, value); }
        }
        private int _bsd_alt_y8_fish_r = 0;
        [Newtonsoft.Json.JsonProperty("bsd_alt_y8_fish_r")]
        public int bsd_alt_y8_fish_r
        {
            get { return _bsd_alt_y8_fish_r; }
            set { this.RaisePropertyChanged(() => bsd_alt_y8_fish_r, ref _bsd_alt_y8_fish_r, value); }
        }
        /// <summary>
        /// The x entries follow the same pattern; nothing iterates over them, so adding or removing
        /// an entry means editing a field, a property and its key together.
        /// </summary>
        private int _bsd_alt_x1_fish_r = 0;
        [Newtonsoft.Json.JsonProperty("bsd_alt_x1_fish_r")]
        public int bsd_alt_x1_fish_r
        {
            get { return _bsd_alt_x1_fish_r; }
            set { this.RaisePropertyChanged(() => bsd_alt_x1_fish_r, ref _bsd_alt_x1_fish_r, value); }
        }
        private int _bsd_alt_x2_fish_r = 0;
        [Newtonsoft.Json.JsonProperty("bsd_alt_x2_fish_r")]
        public int bsd_alt_x2_fish_r
        {
            get { return _bsd_alt_x2_fish_r; }
            set { this.RaisePropertyChanged(() => bsd_alt_x2_fish_r, ref _bsd_alt_x2_fish_r, value); }
        }
        private int _bsd_alt_x3_fish_r = 0;
        [Newtonsoft.Json.JsonProperty("bsd_alt_x3_fish_r")]
        public int bsd_alt_x3_fish_r
        {
            get { return _bsd_alt_x3_fish_r; }
            set { this.RaisePropertyChanged(() => bsd_alt_x3_fish_r, ref _bsd_alt_x3_fish_r, value); }
        }
        private int _bsd_alt_x4_fish_r = 0;
        [Newtonsoft.Json.JsonProperty("bsd_alt_x4_fish_r")]
        public int bsd_alt_x4_fish_r
        {
            get { return _bsd_alt_x4_fish_r; }
            set { this.RaisePropertyChanged(() => bsd_alt_x4_fish_r, ref _bsd_alt_x4_fish_r, value); }
        }
        private int _bsd_alt_x5_fish_r = 0;
        [Newtonsoft.Json.JsonProperty("bsd_alt_x5_fish_r")]
        public int bsd_alt_x5_fish_r
        {
            get { return _bsd_alt_x5_fish_r; }
            set { this.RaisePropertyChanged(() => bsd_alt_x5_fish_r, ref _bsd_alt_x5_fish_r, value); }
        }
        private int _bsd_alt_x6_fish_r = 0;
        [Newtonsoft.Json.JsonProperty("bsd_alt_x6_fish_r")]
        public int bsd_alt_x6_fish_r
        {
            get { return _bsd_alt_x6_fish_r; }
            set { this.RaisePropertyChanged(() => bsd_alt_x6_fish_r, ref _bsd_alt_x6_fish_r, value); }
        }
        private int _bsd_alt_x7_fish_r = 0;
        [Newtonsoft.Json.JsonProperty("bsd_alt_x7_fish_r")]
        public int bsd_alt_x7_fish_r
        {
            get { return _bsd_alt_x7_fish_r; }
            set { this.RaisePropertyChanged(() => bsd_alt_x7_fish_r, ref _bsd_alt_x7_fish_r, value); }
        }
        private int _bsd_alt_x8_fish_r = 0;
        [Newtonsoft.Json.JsonProperty("bsd_alt_x8_fish_r")]
        public int bsd_alt_x8_fish_r
        {
            get { return _bsd_alt_x8_fish_r; }
            // The final value, like every other, takes any Int32 with no range check before
            // RaisePropertyChanged receives it.
            set { this.RaisePropertyChanged(() => bsd_alt_x8_fish_r, ref _bsd_alt_x8_fish_r, value); }
        }
    }
}
