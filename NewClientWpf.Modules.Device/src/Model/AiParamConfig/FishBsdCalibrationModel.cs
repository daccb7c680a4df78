/*
 * Holds a flat set of integer values that Newtonsoft.Json reads from and writes to JSON objects,
 * one property per key, with each key fixed by a JsonProperty attribute rather than taken from the
 * C# name. The class has no methods of its own. Data enters through the setters, whether called
 * from code or by the serializer during deserialization, and each setter hands its backing field
 * by ref, with the new value, to RaisePropertyChanged from ModelBase instead of assigning the
 * field itself. Besides one standalone value, the properties form four groups whose keys end in
 * _f, _r, _b and _l. Each group has the same 24 members: four _def_ calibration values, four plain
 * calibration values, eight alt y values and eight alt x values. No property reads or depends on
 * another, so values can be set in any order.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Modules.Device.Model.AiParamConfig
{
    /// <summary>
    /// Inherits RaisePropertyChanged from ModelBase, which every setter below calls. There is no
    /// constructor here, so a fresh instance starts with all 97 backing fields at the int default
    /// of 0. That same 0 stays in place for any key that incoming JSON leaves out.
    /// </summary>
    public class FishBsdCalibrationModel : ModelBase
    {
        /// <summary>
        /// The only value outside the four suffixed groups. Its key has no _f, _r, _b or _l ending,
        /// and nothing in this class ties it to any group. Like every backing field here it has no
        /// access modifier, so it is private, and only this class (or a method it hands the field
        /// to by ref) can change it.
        /// </summary>
        int _fish_bsd_factory;
        /// <summary>
        /// The attribute fixes the JSON key as this literal. Renaming the C# property would not
        /// change the key, while the lambda in the setter names the property symbol and so follows
        /// a rename; changing the key itself means editing the string by hand.
        /// </summary>
        [JsonProperty("fish_bsd_factory")]
        public int fish_bsd_factory
        {
            // The getter returns the backing field directly with no computation, so it reports
            // whatever RaisePropertyChanged last left in the field.
            get { return _fish_bsd_factory; }
            // The setter never writes the field itself. It passes the property expression, the
            // field by ref and the value to RaisePropertyChanged, so any change to the field
            // happens inside that call. The same pattern repeats in every setter below.
            set { RaisePropertyChanged(() => fish_bsd_factory, ref _fish_bsd_factory, value); }
        }
        /// <summary>
        /// Start of the _f group. It opens with four _def_ values declared in x0, y0, x1, y1 order,
        /// while the _r and _l groups declare theirs as x0, x1, y0, y1. Deserialization matches by
        /// key, not by position, so this difference in order does not affect reading.
        /// </summary>
        int _bsd_calibration_x0_def_fish_f;
        /// <summary>
        /// No setter in this class makes a range check. Negative numbers, and an x0 larger than x1,
        /// are stored as given, so any limits on these values are outside this class.
        /// </summary>
        [JsonProperty("bsd_calibration_x0_def_fish_f")]
        public int bsd_calibration_x0_def_fish_f
        {
            get { return _bsd_calibration_x0_def_fish_f; }
            // When copying one of these blocks to add a member, both arguments must be changed
            // together. If this setter passed the lambda for one property but the ref field of
            // another, setting this property would change the other property's field.
            set { RaisePropertyChanged(() => bsd_calibration_x0_def_fish_f, ref _bsd_calibration_x0_def_fish_f, value); }
        }
        int _bsd_calibration_y0_def_fish_f;
        [JsonProperty("bsd_calibration_y0_def_fish_f")]
        public int bsd_calibration_y0_def_fish_f
        {
            get { return _bsd_calibration_y0_def_fish_f; }
            // Being a non-nullable int, this value has no way to mark an entry as missing.
            // Newtonsoft throws a JsonSerializationException if incoming JSON gives null for this
            // key, as it does for every key here, whereas an absent key simply leaves the current
            // value.
            set { RaisePropertyChanged(() => bsd_calibration_y0_def_fish_f, ref _bsd_calibration_y0_def_fish_f, value); }
        }
        int _bsd_calibration_x1_def_fish_f;
        [JsonProperty("bsd_calibration_x1_def_fish_f")]
        public int bsd_calibration_x1_def_fish_f
        {
            get { return _bsd_calibration_x1_def_fish_f; }
            set { RaisePropertyChanged(() => bsd_calibration_x1_def_fish_f, ref _bsd_calibration_x1_def_fish_f, value); }
        }
        int _bsd_calibration_y1_def_fish_f;
        [JsonProperty("bsd_calibration_y1_def_fish_f")]
        public int bsd_calibration_y1_def_fish_f
        {
            get { return _bsd_calibration_y1_def_fish_f; }
            set { RaisePropertyChanged(() => bsd_calibration_y1_def_fish_f, ref _bsd_calibration_y1_def_fish_f, value); }
        }
        /// <summary>
        /// Second block of the _f group: four calibration values whose keys lack _def_, declared
        /// x0, x1, y0, y1. The class never copies between these and the _def_ values above, so
        /// setting one set leaves the other unchanged.
        /// </summary>
        int _bsd_calibration_x0_fish_f;
        [JsonProperty("bsd_calibration_x0_fish_f")]
        public int bsd_calibration_x0_fish_f
        {
            get { return _bsd_calibration_x0_fish_f; }
            set { RaisePropertyChanged(() => bsd_calibration_x0_fish_f, ref _bsd_calibration_x0_fish_f, value); }
        }
        int _bsd_calibration_x1_fish_f;
        [JsonProperty("bsd_calibration_x1_fish_f")]
        public int bsd_calibration_x1_fish_f
        {
            get { return _bsd_calibration_x1_fish_f; }
            set { RaisePropertyChanged(() => bsd_calibration_x1_fish_f, ref _bsd_calibration_x1_fish_f, value); }
        }
        int _bsd_calibration_y0_fish_f;
        [JsonProperty("bsd_calibration_y0_fish_f")]
        public int bsd_calibration_y0_fish_f
        {
            get { return _bsd_calibration_y0_fish_f; }
            // Setters are public, so any code holding the instance can overwrite this value at any
            // time. Nothing freezes the model after it has been loaded from JSON.
            set { RaisePropertyChanged(() => bsd_calibration_y0_fish_f, ref _bsd_calibration_y0_fish_f, value); }
        }
        int _bsd_calibration_y1_fish_f;
        [JsonProperty("bsd_calibration_y1_fish_f")]
        public int bsd_calibration_y1_fish_f
        {
            get { return _bsd_calibration_y1_fish_f; }
            set { RaisePropertyChanged(() => bsd_calibration_y1_fish_f, ref _bsd_calibration_y1_fish_f, value); }
        }
        /// <summary>
        /// Eight alt y values numbered 1 to 8 follow, then eight alt x values numbered 1 to 8. The
        /// numbering starts at 1 here, while the calibration keys start at 0.
        /// </summary>
        int _bsd_alt_y1_fish_f;
        /// <summary>
        /// Example: deserializing {"bsd_alt_y1_fish_f": 40} runs only this setter, with 40. The
        /// other 96 properties keep whatever they held, which is 0 on a fresh instance.
        /// </summary>
        [JsonProperty("bsd_alt_y1_fish_f")]
        public int bsd_alt_y1_fish_f
        {
            get { return _bsd_alt_y1_fish_f; }
            set { RaisePropertyChanged(() => bsd_alt_y1_fish_f, ref _bsd_alt_y1_fish_f, value); }
        }
        int _bsd_alt_y2_fish_f;
        [JsonProperty("bsd_alt_y2_fish_f")]
        public int bsd_alt_y2_fish_f
        {
            get { return _bsd_alt_y2_fish_f; }
            set { RaisePropertyChanged(() => bsd_alt_y2_fish_f, ref _bsd_alt_y2_fish_f, value); }
        }
        int _bsd_alt_y3_fish_f;
        [JsonProperty("bsd_alt_y3_fish_f")]
        public int bsd_alt_y3_fish_f
        {
            get { return _bsd_alt_y3_fish_f; }
            set { RaisePropertyChanged(() => bsd_alt_y3_fish_f, ref _bsd_alt_y3_fish_f, value); }
        }
        int _bsd_alt_y4_fish_f;
        [JsonProperty("bsd_alt_y4_fish_f")]
        public int bsd_alt_y4_fish_f
        {
            get { return _bsd_alt_y4_fish_f; }
            set { RaisePropertyChanged(() => bsd_alt_y4_fish_f, ref _bsd_alt_y4_fish_f, value); }
        }
        /// <summary>
        /// The eight entries are separate properties, not a collection, and the class has no
        /// indexer over them. Adding a ninth means a new field, property and key in each group that
        /// should have one.
        /// </summary>
        int _bsd_alt_y5_fish_f;
        [JsonProperty("bsd_alt_y5_fish_f")]
        public int bsd_alt_y5_fish_f
        {
            get { return _bsd_alt_y5_fish_f; }
            set { RaisePropertyChanged(() => bsd_alt_y5_fish_f, ref _bsd_alt_y5_fish_f, value); }
        }
        int _bsd_alt_y6_fish_f;
        [JsonProperty("bsd_alt_y6_fish_f")]
        public int bsd_alt_y6_fish_f
        {
            get { return _bsd_alt_y6_fish_f; }
            set { RaisePropertyChanged(() => bsd_alt_y6_fish_f, ref _bsd_alt_y6_fish_f, value); }
        }
        int _bsd_alt_y7_fish_f;
        [JsonProperty("bsd_alt_y7_fish_f")]
        public int bsd_alt_y7_fish_f
        {
            get { return _bsd_alt_y7_fish_f; }
            set { RaisePropertyChanged(() => bsd_alt_y7_fish_f, ref _bsd_alt_y7_fish_f, value); }
        }
        /// <summary>
        /// A JSON number too large or too small for an int cannot be stored here, and Newtonsoft
        /// reports an error while reading it instead of truncating it.
        /// </summary>
        int _bsd_alt_y8_fish_f;
        [JsonProperty("bsd_alt_y8_fish_f")]
        public int bsd_alt_y8_fish_f
        {
            get { return _bsd_alt_y8_fish_f; }
            set { RaisePropertyChanged(() => bsd_alt_y8_fish_f, ref _bsd_alt_y8_fish_f, value); }
        }
        /// <summary>
        /// The x series starts here. Nothing in this class links bsd_alt_x1_fish_f to
        /// bsd_alt_y1_fish_f; any pairing by number exists only in code that reads both.
        /// </summary>
        int _bsd_alt_x1_fish_f;
        [JsonProperty("bsd_alt_x1_fish_f")]
        public int bsd_alt_x1_fish_f
        {
            get { return _bsd_alt_x1_fish_f; }
            set { RaisePropertyChanged(() => bsd_alt_x1_fish_f, ref _bsd_alt_x1_fish_f, value); }
        }
        int _bsd_alt_x2_fish_f;
        [JsonProperty("bsd_alt_x2_fish_f")]
        public int bsd_alt_x2_fish_f
        {
            get { return _bsd_alt_x2_fish_f; }
            set { RaisePropertyChanged(() => bsd_alt_x2_fish_f, ref _bsd_alt_x2_fish_f, value); }
        }
        int _bsd_alt_x3_fish_f;
        [JsonProperty("bsd_alt_x3_fish_f")]
        public int bsd_alt_x3_fish_f
        {
            get { return _bsd_alt_x3_fish_f; }
            set { RaisePropertyChanged(() => bsd_alt_x3_fish_f, ref _bsd_alt_x3_fish_f, value); }
        }
        int _bsd_alt_x4_fish_f;
        [JsonProperty("bsd_alt_x4_fish_f")]
        public int bsd_alt_x4_fish_f
        {
            get { return _bsd_alt_x4_fish_f; }
            set { RaisePropertyChanged(() => bsd_alt_x4_fish_f, ref _bsd_alt_x4_fish_f, value); }
        }
        int _bsd_alt_x5_fish_f;
        [JsonProperty("bsd_alt_x5_fish_f")]
        public int bsd_alt_x5_fish_f
        {
            get { return _bsd_alt_x5_fish_f; }
            set { RaisePropertyChanged(() => bsd_alt_x5_fish_f, ref _bsd_alt_x5_fish_f, value); }
        }
        int _bsd_alt_x6_fish_f;
        [JsonProperty("bsd_alt_x6_fish_f")]
        public int bsd_alt_x6_fish_f
        {
            get { return _bsd_alt_x6_fish_f; }
            set { RaisePropertyChanged(() => bsd_alt_x6_fish_f, ref _bsd_alt_x6_fish_f, value); }
        }
        int _bsd_alt_x7_fish_f;
        [JsonProperty("bsd_alt_x7_fish_f")]
        public int bsd_alt_x7_fish_f
        {
            get { return _bsd_alt_x7_fish_f; }
            set { RaisePropertyChanged(() => bsd_alt_x7_fish_f, ref _bsd_alt_x7_fish_f, value); }
        }
        /// <summary>
        /// Last member of the _f group, which has 24 members: 4 _def_ values, 4 plain calibration
        /// values, 8 alt y and 8 alt x.
        /// </summary>
        int _bsd_alt_x8_fish_f;
        [JsonProperty("bsd_alt_x8_fish_f")]
        public int bsd_alt_x8_fish_f
        {
            get { return _bsd_alt_x8_fish_f; }
            set { RaisePropertyChanged(() => bsd_alt_x8_fish_f, ref _bsd_alt_x8_fish_f, value); }
        }

        /// <summary>
        /// Start of the _r group, with the same 24 members as _f and its _def_ values declared x0,
        /// x1, y0, y1. Each key differs from its _f twin only in the final letter. If two
        /// attributes in this class were given the same key, Newtonsoft would fail to build the
        /// contract for the type and throw on any serialize or deserialize.
        /// </summary>
        int _bsd_calibration_x0_def_fish_r;
        [JsonProperty("bsd_calibration_x0_def_fish_r")]
        public int bsd_calibration_x0_def_fish_r
        {
            get { return _bsd_calibration_x0_def_fish_r; }
            set { RaisePropertyChanged(() => bsd_calibration_x0_def_fish_r, ref _bsd_calibration_x0_def_fish_r, value); }
        }
        int _bsd_calibration_x1_def_fish_r;
        [JsonProperty("bsd_calibration_x1_def_fish_r")]
        public int bsd_calibration_x1_def_fish_r
        {
            get { return _bsd_calibration_x1_def_fish_r; }
            set { RaisePropertyChanged(() => bsd_calibration_x1_def_fish_r, ref _bsd_calibration_x1_def_fish_r, value); }
        }
        int _bsd_calibration_y0_def_fish_r;
        [JsonProperty("bsd_calibration_y0_def_fish_r")]
        public int bsd_calibration_y0_def_fish_r
        {
            get { return _bsd_calibration_y0_def_fish_r; }
            set { RaisePropertyChanged(() => bsd_calibration_y0_def_fish_r, ref _bsd_calibration_y0_def_fish_r, value); }
        }
        int _bsd_calibration_y1_def_fish_r;
        [JsonProperty("bsd_calibration_y1_def_fish_r")]
        public int bsd_calibration_y1_def_fish_r
        {
            get { return _bsd_calibration_y1_def_fish_r; }
            set { RaisePropertyChanged(() => bsd_calibration_y1_def_fish_r, ref _bsd_calibration_y1_def_fish_r, value); }
        }
        /// <summary>
        /// The plain calibration block of _r, declared in the same x0, x1, y0, y1 order as in _f
        /// and separate from the _def_ values above it.
        /// </summary>
        int _bsd_calibration_x0_fish_r;
        [JsonProperty("bsd_calibration_x0_fish_r")]
        public int bsd_calibration_x0_fish_r
        {
            get { return _bsd_calibration_x0_fish_r; }
            set { RaisePropertyChanged(() => bsd_calibration_x0_fish_r, ref _bsd_calibration_x0_fish_r, value); }
        }
        int _bsd_calibration_x1_fish_r;
        [JsonProperty("bsd_calibration_x1_fish_r")]
        public int bsd_calibration_x1_fish_r
        {
            get { return _bsd_calibration_x1_fish_r; }
            set { RaisePropertyChanged(() => bsd_calibration_x1_fish_r, ref _bsd_calibration_x1_fish_r, value); }
        }
        int _bsd_calibration_y0_fish_r;
        [JsonProperty("bsd_calibration_y0_fish_r")]
        public int bsd_calibration_y0_fish_r
        {
            get { return _bsd_calibration_y0_fish_r; }
            set { RaisePropertyChanged(() => bsd_calibration_y0_fish_r, ref _bsd_calibration_y0_fish_r, value); }
        }
        int _bsd_calibration_y1_fish_r;
        [JsonProperty("bsd_calibration_y1_fish_r")]
        public int bsd_calibration_y1_fish_r
        {
            get { return _bsd_calibration_y1_fish_r; }
            set { RaisePropertyChanged(() => bsd_calibration_y1_fish_r, ref _bsd_calibration_y1_fish_r, value); }
        }
        /// <summary>
        /// Alt y values of _r. With default Newtonsoft settings each of these is written on
        /// serialization even when it is 0, because default values are included. A receiver
        /// therefore sees the same 0 for a value that was never set and one that was set to 0.
        /// </summary>
        int _bsd_alt_y1_fish_r;
        [JsonProperty("bsd_alt_y1_fish_r")]
        public int bsd_alt_y1_fish_r
        {
            get { return _bsd_alt_y1_fish_r; }
            set { RaisePropertyChanged(() => bsd_alt_y1_fish_r, ref _bsd_alt_y1_fish_r, value); }
        }
        int _bsd_alt_y2_fish_r;
        [JsonProperty("bsd_alt_y2_fish_r")]
        public int bsd_alt_y2_fish_r
        {
            get { return _bsd_alt_y2_fish_r; }
            set { RaisePropertyChanged(() => bsd_alt_y2_fish_r, ref _bsd_alt_y2_fish_r, value); }
        }
        int _bsd_alt_y3_fish_r;
        [JsonProperty("bsd_alt_y3_fish_r")]
        public int bsd_alt_y3_fish_r
        {
            get { return _bsd_alt_y3_fish_r; }
            set { RaisePropertyChanged(() => bsd_alt_y3_fish_r, ref _bsd_alt_y3_fish_r, value); }
        }
        int _bsd_alt_y4_fish_r;
        [JsonProperty("bsd_alt_y4_fish_r")]
        public int bsd_alt_y4_fish_r
        {
            get { return _bsd_alt_y4_fish_r; }
            set { RaisePropertyChanged(() => bsd_alt_y4_fish_r, ref _bsd_alt_y4_fish_r, value); }
        }
        int _bsd_alt_y5_fish_r;
        [JsonProperty("bsd_alt_y5_fish_r")]
        public int bsd_alt_y5_fish_r
        {
            get { return _bsd_alt_y5_fish_r; }
            set { RaisePropertyChanged(() => bsd_alt_y5_fish_r, ref _bsd_alt_y5_fish_r, value); }
        }
        int _bsd_alt_y6_fish_r;
        [JsonProperty("bsd_alt_y6_fish_r")]
        public int bsd_alt_y6_fish_r
        {
            get { return _bsd_alt_y6_fish_r; }
            set { RaisePropertyChanged(() => bsd_alt_y6_fish_r, ref _bsd_alt_y6_fish_r, value); }
        }
        int _bsd_alt_y7_fish_r;
        [JsonProperty("bsd_alt_y7_fish_r")]
        public int bsd_alt_y7_fish_r
        {
            get { return _bsd_alt_y7_fish_r; }
            set { RaisePropertyChanged(() => bsd_alt_y7_fish_r, ref _bsd_alt_y7_fish_r, value); }
        }
        int _bsd_alt_y8_fish_r;
        [JsonProperty("bsd_alt_y8_fish_r")]
        public int bsd_alt_y8_fish_r
        {
            get { return _bsd_alt_y8_fish_r; }
            set { RaisePropertyChanged(() => bsd_alt_y8_fish_r, ref _bsd_alt_y8_fish_r, value); }
        }
        /// <summary>
        /// Alt x values of _r, using the same 1-to-8 numbering as the y values above.
        /// </summary>
        int _bsd_alt_x1_fish_r;
        [JsonProperty("bsd_alt_x1_fish_r")]
        public int bsd_alt_x1_fish_r
        {
            get { return _bsd_alt_x1_fish_r; }
            set { RaisePropertyChanged(() => bsd_alt_x1_fish_r, ref _bsd_alt_x1_fish_r, value); }
        }
        int _bsd_alt_x2_fish_r;
        [JsonProperty("bsd_alt_x2_fish_r")]
        public int bsd_alt_x2_fish_r
        {
            get { return _bsd_alt_x2_fish_r; }
            set { RaisePropertyChanged(() => bsd_alt_x2_fish_r, ref _bsd_alt_x2_fish_r, value); }
        }
        int _bsd_alt_x3_fish_r;
        [JsonProperty("bsd_alt_x3_fish_r")]
        public int bsd_alt_x3_fish_r
        {
            get { return _bsd_alt_x3_fish_r; }
            set { RaisePropertyChanged(() => bsd_alt_x3_fish_r, ref _bsd_alt_x3_fish_r, value); }
        }
        int _bsd_alt_x4_fish_r;
        [JsonProperty("bsd_alt_x4_fish_r")]
        public int bsd_alt_x4_fish_r
        {
            get { return _bsd_alt_x4_fish_r; }
            set { RaisePropertyChanged(() => bsd_alt_x4_fish_r, ref _bsd_alt_x4_fish_r, value); }
        }
        int _bsd_alt_x5_fish_r;
        [JsonProperty("bsd_alt_x5_fish_r")]
        public int bsd_alt_x5_fish_r
        {
            get { return _bsd_alt_x5_fish_r; }
            set { RaisePropertyChanged(() => bsd_alt_x5_fish_r, ref _bsd_alt_x5_fish_r, value); }
        }
        int _bsd_alt_x6_fish_r;
        [JsonProperty("bsd_alt_x6_fish_r")]
        public int bsd_alt_x6_fish_r
        {
            get { return _bsd_alt_x6_fish_r; }
            set { RaisePropertyChanged(() => bsd_alt_x6_fish_r, ref _bsd_alt_x6_fish_r, value); }
        }
        int _bsd_alt_x7_fish_r;
        [JsonProperty("bsd_alt_x7_fish_r")]
        public int bsd_alt_x7_fish_r
        {
            get { return _bsd_alt_x7_fish_r; }
            set { RaisePropertyChanged(() => bsd_alt_x7_fish_r, ref _bsd_alt_x7_fish_r, value); }
        }
        /// <summary>
        /// Last _r member; the _r group ends here with 24 members.
        /// </summary>
        int _bsd_alt_x8_fish_r;
        [JsonProperty("bsd_alt_x8_fish_r")]
        public int bsd_alt_x8_fish_r
        {
            get { return _bsd_alt_x8_fish_r; }
            set { RaisePropertyChanged(() => bsd_alt_x8_fish_r, ref _bsd_alt_x8_fish_r, value); }
        }

        /// <summary>
        /// Start of the _b group. Its _def_ values follow the x0, y0, x1, y1 order used by _f, not
        /// the order used by _r and _l.
        /// </summary>
        int _bsd_calibration_x0_def_fish_b;
        [JsonProperty("bsd_calibration_x0_def_fish_b")]
        public int bsd_calibration_x0_def_fish_b
        {
            get { return _bsd_calibration_x0_def_fish_b; }
            set { RaisePropertyChanged(() => bsd_calibration_x0_def_fish_b, ref _bsd_calibration_x0_def_fish_b, value); }
        }
        int _bsd_calibration_y0_def_fish_b;
        [JsonProperty("bsd_calibration_y0_def_fish_b")]
        public int bsd_calibration_y0_def_fish_b
        {
            get { return _bsd_calibration_y0_def_fish_b; }
            set { RaisePropertyChanged(() => bsd_calibration_y0_def_fish_b, ref _bsd_calibration_y0_def_fish_b, value); }
        }
        int _bsd_calibration_x1_def_fish_b;
        [JsonProperty("bsd_calibration_x1_def_fish_b")]
        public int bsd_calibration_x1_def_fish_b
        {
            get { return _bsd_calibration_x1_def_fish_b; }
            set { RaisePropertyChanged(() => bsd_calibration_x1_def_fish_b, ref _bsd_calibration_x1_def_fish_b, value); }
        }
        int _bsd_calibration_y1_def_fish_b;
        [JsonProperty("bsd_calibration_y1_def_fish_b")]
        public int bsd_calibration_y1_def_fish_b
        {
            get { return _bsd_calibration_y1_def_fish_b; }
            set { RaisePropertyChanged(() => bsd_calibration_y1_def_fish_b, ref _bsd_calibration_y1_def_fish_b, value); }
        }
        /// <summary>
        /// Plain calibration values of _b in x0, x1, y0, y1 order, independent of the _b _def_
        /// values above.
        /// </summary>
        int _bsd_calibration_x0_fish_b;
        [JsonProperty("bsd_calibration_x0_fish_b")]
        public int bsd_calibration_x0_fish_b
        {
            get { return _bsd_calibration_x0_fish_b; }
            set { RaisePropertyChanged(() => bsd_calibration_x0_fish_b, ref _bsd_calibration_x0_fish_b, value); }
        }
        int _bsd_calibration_x1_fish_b;
        [JsonProperty("bsd_calibration_x1_fish_b")]
        public int bsd_calibration_x1_fish_b
        {
            get { return _bsd_calibration_x1_fish_b; }
            set { RaisePropertyChanged(() => bsd_calibration_x1_fish_b, ref _bsd_calibration_x1_fish_b, value); }
        }
        int _bsd_calibration_y0_fish_b;
        [JsonProperty("bsd_calibration_y0_fish_b")]
        public int bsd_calibration_y0_fish_b
        {
            get { return _bsd_calibration_y0_fish_b; }
            set { RaisePropertyChanged(() => bsd_calibration_y0_fish_b, ref _bsd_calibration_y0_fish_b, value); }
        }
        int _bsd_calibration_y1_fish_b;
        [JsonProperty("bsd_calibration_y1_fish_b")]
        public int bsd_calibration_y1_fish_b
        {
            get { return _bsd_calibration_y1_fish_b; }
            set { RaisePropertyChanged(() => bsd_calibration_y1_fish_b, ref _bsd_calibration_y1_fish_b, value); }
        }
        /// <summary>
        /// Alt y values of _b. If incoming JSON repeats one of these keys, the serializer calls the
        /// setter once per occurrence, so the later occurrence's value is the one passed last.
        /// </summary>
        int _bsd_alt_y1_fish_b;
        [JsonProperty("bsd_alt_y1_fish_b")]
        public int bsd_alt_y1_fish_b
        {
            get { return _bsd_alt_y1_fish_b; }
            set { RaisePropertyChanged(() => bsd_alt_y1_fish_b, ref _bsd_alt_y1_fish_b, value); }
        }
        int _bsd_alt_y2_fish_b;
        [JsonProperty("bsd_alt_y2_fish_b")]
        public int bsd_alt_y2_fish_b
        {
            get { return _bsd_alt_y2_fish_b; }
            set { RaisePropertyChanged(() => bsd_alt_y2_fish_b, ref _bsd_alt_y2_fish_b, value); }
        }
        int _bsd_alt_y3_fish_b;
        [JsonProperty("bsd_alt_y3_fish_b")]
        public int bsd_alt_y3_fish_b
        {
            get { return _bsd_alt_y3_fish_b; }
            set { RaisePropertyChanged(() => bsd_alt_y3_fish_b, ref _bsd_alt_y3_fish_b, value); }
        }
        int _bsd_alt_y4_fish_b;
        [JsonProperty("bsd_alt_y4_fish_b")]
        public int bsd_alt_y4_fish_b
        {
            get { return _bsd_alt_y4_fish_b; }
            set { RaisePropertyChanged(() => bsd_alt_y4_fish_b, ref _bsd_alt_y4_fish_b, value); }
        }
        int _bsd_alt_y5_fish_b;
        [JsonProperty("bsd_alt_y5_fish_b")]
        public int bsd_alt_y5_fish_b
        {
            get { return _bsd_alt_y5_fish_b; }
            set { RaisePropertyChanged(() => bsd_alt_y5_fish_b, ref _bsd_alt_y5_fish_b, value); }
        }
        int _bsd_alt_y6_fish_b;
        [JsonProperty("bsd_alt_y6_fish_b")]
        public int bsd_alt_y6_fish_b
        {
            get { return _bsd_alt_y6_fish_b; }
            set { RaisePropertyChanged(() => bsd_alt_y6_fish_b, ref _bsd_alt_y6_fish_b, value); }
        }
        int _bsd_alt_y7_fish_b;
        [JsonProperty("bsd_alt_y7_fish_b")]
        public int bsd_alt_y7_fish_b
        {
            get { return _bsd_alt_y7_fish_b; }
            set { RaisePropertyChanged(() => bsd_alt_y7_fish_b, ref _bsd_alt_y7_fish_b, value); }
        }
        int _bsd_alt_y8_fish_b;
        [JsonProperty("bsd_alt_y8_fish_b")]
        public int bsd_alt_y8_fish_b
        {
            get { return _bsd_alt_y8_fish_b; }
            set { RaisePropertyChanged(() => bsd_alt_y8_fish_b, ref _bsd_alt_y8_fish_b, value); }
        }
        /// <summary>
        /// Alt x values of _b, numbered 1 to 8 like every other alt series.
        /// </summary>
        int _bsd_alt_x1_fish_b;
        [JsonProperty("bsd_alt_x1_fish_b")]
        public int bsd_alt_x1_fish_b
        {
            get { return _bsd_alt_x1_fish_b; }
            set { RaisePropertyChanged(() => bsd_alt_x1_fish_b, ref _bsd_alt_x1_fish_b, value); }
        }
        int _bsd_alt_x2_fish_b;
        [JsonProperty("bsd_alt_x2_fish_b")]
        public int bsd_alt_x2_fish_b
        {
            get { return _bsd_alt_x2_fish_b; }
            set { RaisePropertyChanged(() => bsd_alt_x2_fish_b, ref _bsd_alt_x2_fish_b, value); }
        }
        int _bsd_alt_x3_fish_b;
        [JsonProperty("bsd_alt_x3_fish_b")]
        public int bsd_alt_x3_fish_b
        {
            get { return _bsd_alt_x3_fish_b; }
            set { RaisePropertyChanged(() => bsd_alt_x3_fish_b, ref _bsd_alt_x3_fish_b, value); }
        }
        /// <summary>
        /// Example: deserializing {"bsd_alt_x4_fish_b": 15, "bsd_alt_x4_fish_l": 30} onto a fresh
        /// instance passes 15 to this setter and 30 to the setter of bsd_alt_x4_fish_l. The suffix
        /// alone decides which group receives a value.
        /// </summary>
        int _bsd_alt_x4_fish_b;
        [JsonProperty("bsd_alt_x4_fish_b")]
        public int bsd_alt_x4_fish_b
        {
            get { return _bsd_alt_x4_fish_b; }
            set { RaisePropertyChanged(() => bsd_alt_x4_fish_b, ref _bsd_alt_x4_fish_b, value); }
        }
        int _bsd_alt_x5_fish_b;
        [JsonProperty("bsd_alt_x5_fish_b")]
        public int bsd_alt_x5_fish_b
        {
            get { return _bsd_alt_x5_fish_b; }
            set { RaisePropertyChanged(() => bsd_alt_x5_fish_b, ref _bsd_alt_x5_fish_b, value); }
        }
        int _bsd_alt_x6_fish_b;
        [JsonProperty("bsd_alt_x6_fish_b")]
        public int bsd_alt_x6_fish_b
        {
            get { return _bsd_alt_x6_fish_b; }
            set { RaisePropertyChanged(() => bsd_alt_x6_fish_b, ref _bsd_alt_x6_fish_b, value); }
        }
        int _bsd_alt_x7_fish_b;
        [JsonProperty("bsd_alt_x7_fish_b")]
        public int bsd_alt_x7_fish_b
        {
            get { return _bsd_alt_x7_fish_b; }
            set { RaisePropertyChanged(() => bsd_alt_x7_fish_b, ref _bsd_alt_x7_fish_b, value); }
        }
        /// <summary>
        /// Last _b member, closing that group at 24.
        /// </summary>
        int _bsd_alt_x8_fish_b;
        [JsonProperty("bsd_alt_x8_fish_b")]
        public int bsd_alt_x8_fish_b
        {
            get { return _bsd_alt_x8_fish_b; }
            set { RaisePropertyChanged(() => bsd_alt_x8_fish_b, ref _bsd_alt_x8_fish_b, value); }
        }


        /// <summary>
        /// Start of the _l group, the last of the four. Its _def_ values are declared in x0, x1,
        /// y0, y1 order, like _r.
        /// </summary>
        int _bsd_calibration_x0_def_fish_l;
        [JsonProperty("bsd_calibration_x0_def_fish_l")]
        public int bsd_calibration_x0_def_fish_l
        {
            get { return _bsd_calibration_x0_def_fish_l; }
            set { RaisePropertyChanged(() => bsd_calibration_x0_def_fish_l, ref _bsd_calibration_x0_def_fish_l, value); }
        }
        int _bsd_calibration_x1_def_fish_l;
        [JsonProperty("bsd_calibration_x1_def_fish_l")]
        public int bsd_calibration_x1_def_fish_l
        {
            get { return _bsd_calibration_x1_def_fish_l; }
            set { RaisePropertyChanged(() => bsd_calibration_x1_def_fish_l, ref _bsd_calibration_x1_def_fish_l, value); }
        }
        int _bsd_calibration_y0_def_fish_l;
        [JsonProperty("bsd_calibration_y0_def_fish_l")]
        public int bsd_calibration_y0_def_fish_l
        {
            get { return _bsd_calibration_y0_def_fish_l; }
            set { RaisePropertyChanged(() => bsd_calibration_y0_def_fish_l, ref _bsd_calibration_y0_def_fish_l, value); }
        }
        int _bsd_calibration_y1_def_fish_l;
        [JsonProperty("bsd_calibration_y1_def_fish_l")]
        public int bsd_calibration_y1_def_fish_l
        {
            get { return _bsd_calibration_y1_def_fish_l; }
            set { RaisePropertyChanged(() => bsd_calibration_y1_def_fish_l, ref _bsd_calibration_y1_def_fish_l, value); }
        }
        /// <summary>
        /// Plain calibration values of _l, stored apart from the _l _def_ values.
        /// </summary>
        int _bsd_calibration_x0_fish_l;
        [JsonProperty("bsd_calibration_x0_fish_l")]
        public int bsd_calibration_x0_fish_l
        {
            get { return _bsd_calibration_x0_fish_l; }
            set { RaisePropertyChanged(() => bsd_calibration_x0_fish_l, ref _bsd_calibration_x0_fish_l, value); }
        }
        int _bsd_calibration_x1_fish_l;
        [JsonProperty("bsd_calibration_x1_fish_l")]
        public int bsd_calibration_x1_fish_l
        {
            get { return _bsd_calibration_x1_fish_l; }
            set { RaisePropertyChanged(() => bsd_calibration_x1_fish_l, ref _bsd_calibration_x1_fish_l, value); }
        }
        int _bsd_calibration_y0_fish_l;
        [JsonProperty("bsd_calibration_y0_fish_l")]
        public int bsd_calibration_y0_fish_l
        {
            get { return _bsd_calibration_y0_fish_l; }
            set { RaisePropertyChanged(() => bsd_calibration_y0_fish_l, ref _bsd_calibration_y0_fish_l, value); }
        }
        int _bsd_calibration_y1_fish_l;
        [JsonProperty("bsd_calibration_y1_fish_l")]
        public int bsd_calibration_y1_fish_l
        {
            get { return _bsd_calibration_y1_fish_l; }
            set { RaisePropertyChanged(() => bsd_calibration_y1_fish_l, ref _bsd_calibration_y1_fish_l, value); }
        }
        /// <summary>
        /// Alt y values of _l. Under Newtonsoft's default settings, incoming keys that match none
        /// of the 97 attributes are skipped without error, so a misspelled key leaves its intended
        /// property at its previous value. A key that differs only in letter case still binds,
        /// because Newtonsoft falls back to a case-insensitive match when reading.
        /// </summary>
        int _bsd_alt_y1_fish_l;
        [JsonProperty("bsd_alt_y1_fish_l")]
        public int bsd_alt_y1_fish_l
        {
            get { return _bsd_alt_y1_fish_l; }
            set { RaisePropertyChanged(() => bsd_alt_y1_fish_l, ref _bsd_alt_y1_fish_l, value); }
        }
        int _bsd_alt_y2_fish_l;
        [JsonProperty("bsd_alt_y2_fish_l")]
        public int bsd_alt_y2_fish_l
        {
            get { return _bsd_alt_y2_fish_l; }
            set { RaisePropertyChanged(() => bsd_alt_y2_fish_l, ref _bsd_alt_y2_fish_l, value); }
        }
        int _bsd_alt_y3_fish_l;
        [JsonProperty("bsd_alt_y3_fish_l")]
        public int bsd_alt_y3_fish_l
        {
            get { return _bsd_alt_y3_fish_l; }
            set { RaisePropertyChanged(() => bsd_alt_y3_fish_l, ref _bsd_alt_y3_fish_l, value); }
        }
        int _bsd_alt_y4_fish_l;
        [JsonProperty("bsd_alt_y4_fish_l")]
        public int bsd_alt_y4_fish_l
        {
            get { return _bsd_alt_y4_fish_l; }
            set { RaisePropertyChanged(() => bsd_alt_y4_fish_l, ref _bsd_alt_y4_fish_l, value); }
        }
        int _bsd_alt_y5_fish_l;
        [JsonProperty("bsd_alt_y5_fish_l")]
        public int bsd_alt_y5_fish_l
        {
            get { return _bsd_alt_y5_fish_l; }
            set { RaisePropertyChanged(() => bsd_alt_y5_fish_l, ref _bsd_alt_y5_fish_l, value); }
        }
        int _bsd_alt_y6_fish_l;
        [JsonProperty("bsd_alt_y6_fish_l")]
        public int bsd_alt_y6_fish_l
        {
            get { return _bsd_alt_y6_fish_l; }
            set { RaisePropertyChanged(() => bsd_alt_y6_fish_l, ref _bsd_alt_y6_fish_l, value); }
        }
        int _bsd_alt_y7_fish_l;
        [JsonProperty("bsd_alt_y7_fish_l")]
        public int bsd_alt_y7_fish_l
        {
            get { return _bsd_alt_y7_fish_l; }
            set { RaisePropertyChanged(() => bsd_alt_y7_fish_l, ref _bsd_alt_y7_fish_l, value); }
        }
        int _bsd_alt_y8_fish_l;
        [JsonProperty("bsd_alt_y8_fish_l")]
        public int bsd_alt_y8_fish_l
        {
            get { return _bsd_alt_y8_fish_l; }
            set { RaisePropertyChanged(() => bsd_alt_y8_fish_l, ref _bsd_alt_y8_fish_l, value); }
        }
        /// <summary>
        /// Alt x values of _l.
        /// </summary>
        int _bsd_alt_x1_fish_l;
        [JsonProperty("bsd_alt_x1_fish_l")]
        public int bsd_alt_x1_fish_l
        {
            get { return _bsd_alt_x1_fish_l; }
            set { RaisePropertyChanged(() => bsd_alt_x1_fish_l, ref _bsd_alt_x1_fish_l, value); }
        }
        int _bsd_alt_x2_fish_l;
        [JsonProperty("bsd_alt_x2_fish_l")]
        public int bsd_alt_x2_fish_l
        {
            get { return _bsd_alt_x2_fish_l; }
            set { RaisePropertyChanged(() => bsd_alt_x2_fish_l, ref _bsd_alt_x2_fish_l, value); }
        }
        int _bsd_alt_x3_fish_l;
        [JsonProperty("bsd_alt_x3_fish_l")]
        public int bsd_alt_x3_fish_l
        {
            get { return _bsd_alt_x3_fish_l; }
            set { RaisePropertyChanged(() => bsd_alt_x3_fish_l, ref _bsd_alt_x3_fish_l, value); }
        }
        int _bsd_alt_x4_fish_l;
        [JsonProperty("bsd_alt_x4_fish_l")]
        public int bsd_alt_x4_fish_l
        {
            get { return _bsd_alt_x4_fish_l; }
            set { RaisePropertyChanged(() => bsd_alt_x4_fish_l, ref _bsd_alt_x4_fish_l, value); }
        }
        int _bsd_alt_x5_fish_l;
        [JsonProperty("bsd_alt_x5_fish_l")]
        public int bsd_alt_x5_fish_l
        {
            get { return _bsd_alt_x5_fish_l; }
            set { RaisePropertyChanged(() => bsd_alt_x5_fish_l, ref _bsd_alt_x5_fish_l, value); }
        }
        int _bsd_alt_x6_fish_l;
        [JsonProperty("bsd_alt_x6_fish_l")]
        public int bsd_alt_x6_fish_l
        {
            get { return _bsd_alt_x6_fish_l; }
            set { RaisePropertyChanged(() => bsd_alt_x6_fish_l, ref _bsd_alt_x6_fish_l, value); }
        }
        int _bsd_alt_x7_fish_l;
        [JsonProperty("bsd_alt_x7_fish_l")]
        public int bsd_alt_x7_fish_l
        {
            get { return _bsd_alt_x7_fish_l; }
            set { RaisePropertyChanged(() => bsd_alt_x7_fish_l, ref _bsd_alt_x7_fish_l, value); }
        }
        /// <summary>
        /// Last property of the class. With it the _l group reaches 24, for 97 properties in total
        /// counting fish_bsd_factory, and a serialized instance carries a key for each of them.
        /// </summary>
        int _bsd_alt_x8_fish_l;
        [JsonProperty("bsd_alt_x8_fish_l")]
        public int bsd_alt_x8_fish_l
        {
            get { return _bsd_alt_x8_fish_l; }
            set { RaisePropertyChanged(() => bsd_alt_x8_fish_l, ref _bsd_alt_x8_fish_l, value); }
        }
    }
}
