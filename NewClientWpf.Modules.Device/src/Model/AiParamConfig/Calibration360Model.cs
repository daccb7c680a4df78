/*
 * Holds the calibration values for a 360-degree stitching setup as bindable integers that
 * Newtonsoft.Json reads and writes under keys identical to the property names. Four groups,
 * prefixed fl, fr, rl and rr, each carry eight x values and eight y values with suffixes 0 to 7,
 * and sixteen auto360 values follow. Every property uses one pattern: a private int field, a
 * getter that returns it, and a setter that passes the field by reference, the new value and a
 * lambda naming the property to RaisePropertyChanged from ModelBase. Because Newtonsoft assigns
 * through public setters, loading JSON sends each present key through that same helper. No setter
 * here touches another property's field, so the order of assignments does not change the stored
 * values.
 */
namespace NewClientWpf.Modules.Device.Model.AiParamConfig
{
    /// <summary>
    /// A flat set of 80 int properties: 64 coordinate values in the four prefixed groups and 16
    /// auto360 values. None of them is converted, validated or derived from another member in this
    /// class, so a binding or a JSON round trip gets back exactly what was stored. With default
    /// serializer settings, all 80 keys are written, including ones that hold 0.
    /// </summary>
    public class Calibration360Model : ModelBase
    {
        /// <summary>
        /// 左前角点x轴坐标，3*3行列布局
        /// </summary>
        private int _fl_360_x0;
        /// <summary>
        /// 左前角点x轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "fl_360_x0")]
        public int fl_360_x0
        {
            // Returns the field directly, with no computation and no notification on read. On a
            // newly created instance that no setter has touched, this reads 0.
            get { return _fl_360_x0; }
            // The setter does not assign the field itself. It passes the field by reference, along
            // with the incoming value, into RaisePropertyChanged, so storing the value and
            // announcing the change both happen inside that helper. Each setter pairs a lambda for
            // its own property with its own field, and that pairing must be kept when a property
            // is copied or added.
            set { RaisePropertyChanged(() => fl_360_x0, ref _fl_360_x0, value); }
        }
        /// <summary>
        /// 左前中点x轴坐标
        /// </summary>
        private int _fl_360_x1;
        /// <summary>
        /// 左前中点x轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "fl_360_x1")]
        public int fl_360_x1
        {
            // The getter has no side effects, so reading it repeatedly from bindings or
            // serialization is harmless and always returns the same field.
            get { return _fl_360_x1; }
            // This setter has no range check, so negative values, or values larger than any image,
            // pass straight to the helper. Any limits must be enforced outside this setter.
            set { RaisePropertyChanged(() => fl_360_x1, ref _fl_360_x1, value); }
        }
        /// <summary>
        /// 左前中点x轴坐标
        /// </summary>
        private int _fl_360_x2;
        /// <summary>
        /// 左前中点x轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "fl_360_x2")]
        public int fl_360_x2
        {
            // The JSON key is set by the attribute and not by the C# name. Renaming this property
            // would still read and write fl_360_x2, but changing PropertyName breaks compatibility
            // with JSON written earlier.
            get { return _fl_360_x2; }
            set { RaisePropertyChanged(() => fl_360_x2, ref _fl_360_x2, value); }
        }
        /// <summary>
        /// 左前中点x轴坐标
        /// </summary>
        private int _fl_360_x3;
        /// <summary>
        /// 左前中点x轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "fl_360_x3")]
        public int fl_360_x3
        {
            // Suffixes are plain text in the name and are not indexes into any collection. Code
            // that wants to walk x0 to x7 has to name each property or use reflection on these
            // names.
            get { return _fl_360_x3; }
            set { RaisePropertyChanged(() => fl_360_x3, ref _fl_360_x3, value); }
        }
        /// <summary>
        /// 左前中点x轴坐标
        /// </summary>
        private int _fl_360_x4;
        /// <summary>
        /// 左前中点x轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "fl_360_x4")]
        public int fl_360_x4
        {
            // The int type drops fractional coordinates. A caller holding a sub-pixel or
            // floating-point position has to round or truncate before assigning here.
            get { return _fl_360_x4; }
            set { RaisePropertyChanged(() => fl_360_x4, ref _fl_360_x4, value); }
        }
        /// <summary>
        /// 左前中点x轴坐标
        /// </summary>
        private int _fl_360_x5;
        /// <summary>
        /// 左前中点x轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "fl_360_x5")]
        public int fl_360_x5
        {
            // The x and y values are separate fields, so setting fl_360_x5 leaves fl_360_y5
            // unchanged. Moving one point takes two setter calls.
            get { return _fl_360_x5; }
            set { RaisePropertyChanged(() => fl_360_x5, ref _fl_360_x5, value); }
        }
        /// <summary>
        /// 左前中点x轴坐标
        /// </summary>
        private int _fl_360_x6;
        /// <summary>
        /// 左前中点x轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "fl_360_x6")]
        public int fl_360_x6
        {
            // Like every getter in the class, this reads only its own field. None of them
            // recomputes the value from sibling coordinates.
            get { return _fl_360_x6; }
            set { RaisePropertyChanged(() => fl_360_x6, ref _fl_360_x6, value); }
        }
        /// <summary>
        /// 左前点x轴坐标
        /// </summary>
        private int _fl_360_x7;
        /// <summary>
        /// 左前点x轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "fl_360_x7")]
        public int fl_360_x7
        {
            // Last of the eight fl x values. The group uses suffixes 0 through 7, so any mapping
            // over it must cover eight entries.
            get { return _fl_360_x7; }
            // When an existing instance is filled from JSON, a key that is missing leaves this
            // field at its previous value. When a new instance is deserialized, a missing key
            // leaves it at 0.
            set { RaisePropertyChanged(() => fl_360_x7, ref _fl_360_x7, value); }
        }

        /// <summary>
        /// 左前角点y轴坐标
        /// </summary>
        private int _fl_360_y0;
        /// <summary>
        /// 左前角点y轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "fl_360_y0")]
        public int fl_360_y0
        {
            // The y values mirror the x values: same count, same suffixes 0 to 7, and each has its
            // own independent field.
            get { return _fl_360_y0; }
            // For example, deserializing {"fl_360_x0":120,"fl_360_y0":45} into a new instance
            // calls only these two setters, with 120 and 45. The other 78 properties keep reading
            // 0.
            set { RaisePropertyChanged(() => fl_360_y0, ref _fl_360_y0, value); }
        }
        /// <summary>
        /// 左前中点y轴坐标
        /// </summary>
        private int _fl_360_y1;
        /// <summary>
        /// 左前中点y轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "fl_360_y1")]
        public int fl_360_y1
        {
            // Because y1 and x1 are separate calls, observers can read the model between the two
            // assignments and see a half-updated point.
            get { return _fl_360_y1; }
            set { RaisePropertyChanged(() => fl_360_y1, ref _fl_360_y1, value); }
        }
        /// <summary>
        /// 左前中点y轴坐标
        /// </summary>
        private int _fl_360_y2;
        /// <summary>
        /// 左前中点y轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "fl_360_y2")]
        public int fl_360_y2
        {
            // The getter returns the stored int unchanged. No axis flip, offset or scaling is
            // applied anywhere in this class.
            get { return _fl_360_y2; }
            set { RaisePropertyChanged(() => fl_360_y2, ref _fl_360_y2, value); }
        }
        /// <summary>
        /// 左前中点y轴坐标
        /// </summary>
        private int _fl_360_y3;
        /// <summary>
        /// 左前中点y轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "fl_360_y3")]
        public int fl_360_y3
        {
            get { return _fl_360_y3; }
            set { RaisePropertyChanged(() => fl_360_y3, ref _fl_360_y3, value); }
        }
        /// <summary>
        /// 左前中点y轴坐标
        /// </summary>
        private int _fl_360_y4;
        /// <summary>
        /// 左前中点y轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "fl_360_y4")]
        public int fl_360_y4
        {
            get { return _fl_360_y4; }
            set { RaisePropertyChanged(() => fl_360_y4, ref _fl_360_y4, value); }
        }
        /// <summary>
        /// 左前中点y轴坐标
        /// </summary>
        private int _fl_360_y5;
        /// <summary>
        /// 左前中点y轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "fl_360_y5")]
        public int fl_360_y5
        {
            get { return _fl_360_y5; }
            set { RaisePropertyChanged(() => fl_360_y5, ref _fl_360_y5, value); }
        }
        /// <summary>
        /// 左前中点y轴坐标
        /// </summary>
        private int _fl_360_y6;
        /// <summary>
        /// 左前中点y轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "fl_360_y6")]
        public int fl_360_y6
        {
            // Same pattern as the other y values; it holds one integer and has no link to other
            // members.
            get { return _fl_360_y6; }
            set { RaisePropertyChanged(() => fl_360_y6, ref _fl_360_y6, value); }
        }
        /// <summary>
        /// 左前点y轴坐标
        /// </summary>
        private int _fl_360_y7;
        /// <summary>
        /// 左前点y轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "fl_360_y7")]
        public int fl_360_y7
        {
            // Last value of the fl group. After it come the fr values, which repeat the same
            // layout of eight x values and eight y values.
            get { return _fl_360_y7; }
            set { RaisePropertyChanged(() => fl_360_y7, ref _fl_360_y7, value); }
        }

        /// <summary>
        /// 右前角点x轴坐标
        /// </summary>
        private int _fr_360_x0;
        /// <summary>
        /// 右前角点x轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "fr_360_x0")]
        public int fr_360_x0
        {
            // The fr group uses its own fields and keys, so its values are independent of the
            // matching fl suffixes even when they describe a similar position.
            get { return _fr_360_x0; }
            // The JSON key fr_360_x0 and the lambda both refer to the fr group. When a group is
            // copied from fl, the prefix must be changed in the field name, the key, the property
            // name and the lambda together.
            set { RaisePropertyChanged(() => fr_360_x0, ref _fr_360_x0, value); }
        }
        /// <summary>
        /// 右前中点x轴坐标
        /// </summary>
        private int _fr_360_x1;
        /// <summary>
        /// 右前中点x轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "fr_360_x1")]
        public int fr_360_x1
        {
            // The getter returns the field, which is 0 until a setter or deserialization stores a
            // different value.
            get { return _fr_360_x1; }
            set { RaisePropertyChanged(() => fr_360_x1, ref _fr_360_x1, value); }
        }
        /// <summary>
        /// 右前中点x轴坐标
        /// </summary>
        private int _fr_360_x2;
        /// <summary>
        /// 右前中点x轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "fr_360_x2")]
        public int fr_360_x2
        {
            get { return _fr_360_x2; }
            set { RaisePropertyChanged(() => fr_360_x2, ref _fr_360_x2, value); }
        }
        /// <summary>
        /// 右前中点x轴坐标
        /// </summary>
        private int _fr_360_x3;
        /// <summary>
        /// 右前中点x轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "fr_360_x3")]
        public int fr_360_x3
        {
            get { return _fr_360_x3; }
            set { RaisePropertyChanged(() => fr_360_x3, ref _fr_360_x3, value); }
        }
        /// <summary>
        /// 右前中点x轴坐标
        /// </summary>
        private int _fr_360_x4;
        /// <summary>
        /// 右前中点x轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "fr_360_x4")]
        public int fr_360_x4
        {
            get { return _fr_360_x4; }
            set { RaisePropertyChanged(() => fr_360_x4, ref _fr_360_x4, value); }
        }
        /// <summary>
        /// 右前中点x轴坐标
        /// </summary>
        private int _fr_360_x5;
        /// <summary>
        /// 右前中点x轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "fr_360_x5")]
        public int fr_360_x5
        {
            get { return _fr_360_x5; }
            set { RaisePropertyChanged(() => fr_360_x5, ref _fr_360_x5, value); }
        }
        /// <summary>
        /// 右前中点x轴坐标
        /// </summary>
        private int _fr_360_x6;
        /// <summary>
        /// 右前中点x轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "fr_360_x6")]
        public int fr_360_x6
        {
            get { return _fr_360_x6; }
            set { RaisePropertyChanged(() => fr_360_x6, ref _fr_360_x6, value); }
        }
        /// <summary>
        /// 右前点x轴坐标
        /// </summary>
        private int _fr_360_x7;
        /// <summary>
        /// 右前点x轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "fr_360_x7")]
        public int fr_360_x7
        {
            // Eighth and last fr x value, with suffix 7. The fr y values follow.
            get { return _fr_360_x7; }
            set { RaisePropertyChanged(() => fr_360_x7, ref _fr_360_x7, value); }
        }

        /// <summary>
        /// 右前角点y轴坐标
        /// </summary>
        private int _fr_360_y0;
        /// <summary>
        /// 右前角点y轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "fr_360_y0")]
        public int fr_360_y0
        {
            // First fr y value; it pairs with fr_360_x0 only through the shared suffix in the
            // name.
            get { return _fr_360_y0; }
            // This setter does no range or sign check before handing the value to
            // RaisePropertyChanged.
            set { RaisePropertyChanged(() => fr_360_y0, ref _fr_360_y0, value); }
        }
        /// <summary>
        /// 右前中点y轴坐标
        /// </summary>
        private int _fr_360_y1;
        /// <summary>
        /// 右前中点y轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "fr_360_y1")]
        public int fr_360_y1
        {
            get { return _fr_360_y1; }
            set { RaisePropertyChanged(() => fr_360_y1, ref _fr_360_y1, value); }
        }
        /// <summary>
        /// 右前中点y轴坐标
        /// </summary>
        private int _fr_360_y2;
        /// <summary>
        /// 右前中点y轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "fr_360_y2")]
        public int fr_360_y2
        {
            get { return _fr_360_y2; }
            set { RaisePropertyChanged(() => fr_360_y2, ref _fr_360_y2, value); }
        }
        /// <summary>
        /// 右前中点y轴坐标
        /// </summary>
        private int _fr_360_y3;
        /// <summary>
        /// 右前中点y轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "fr_360_y3")]
        public int fr_360_y3
        {
            get { return _fr_360_y3; }
            set { RaisePropertyChanged(() => fr_360_y3, ref _fr_360_y3, value); }
        }
        /// <summary>
        /// 右前中点y轴坐标
        /// </summary>
        private int _fr_360_y4;
        /// <summary>
        /// 右前中点y轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "fr_360_y4")]
        public int fr_360_y4
        {
            get { return _fr_360_y4; }
            set { RaisePropertyChanged(() => fr_360_y4, ref _fr_360_y4, value); }
        }
        /// <summary>
        /// 右前中点y轴坐标
        /// </summary>
        private int _fr_360_y5;
        /// <summary>
        /// 右前中点y轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "fr_360_y5")]
        public int fr_360_y5
        {
            get { return _fr_360_y5; }
            set { RaisePropertyChanged(() => fr_360_y5, ref _fr_360_y5, value); }
        }
        /// <summary>
        /// 右前中点y轴坐标
        /// </summary>
        private int _fr_360_y6;
        /// <summary>
        /// 右前中点y轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "fr_360_y6")]
        public int fr_360_y6
        {
            get { return _fr_360_y6; }
            set { RaisePropertyChanged(() => fr_360_y6, ref _fr_360_y6, value); }
        }
        /// <summary>
        /// 右前点y轴坐标
        /// </summary>
        private int _fr_360_y7;
        /// <summary>
        /// 右前点y轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "fr_360_y7")]
        public int fr_360_y7
        {
            // Closes the fr group. Together with fl, that makes 32 of the 64 coordinate
            // properties.
            get { return _fr_360_y7; }
            set { RaisePropertyChanged(() => fr_360_y7, ref _fr_360_y7, value); }
        }

        /// <summary>
        /// 左后角点x轴坐标
        /// </summary>
        private int _rl_360_x0;
        /// <summary>
        /// 左后角点x轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "rl_360_x0")]
        public int rl_360_x0
        {
            // The rl group starts here with the same sixteen-property layout. Only the prefix
            // distinguishes its keys from the other groups.
            get { return _rl_360_x0; }
            // The value goes to the helper together with this group's own field, and no other
            // group's fields are read or written.
            set { RaisePropertyChanged(() => rl_360_x0, ref _rl_360_x0, value); }
        }
        /// <summary>
        /// 左后中点x轴坐标
        /// </summary>
        private int _rl_360_x1;
        /// <summary>
        /// 左后中点x轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "rl_360_x1")]
        public int rl_360_x1
        {
            get { return _rl_360_x1; }
            set { RaisePropertyChanged(() => rl_360_x1, ref _rl_360_x1, value); }
        }
        /// <summary>
        /// 左后中点x轴坐标
        /// </summary>
        private int _rl_360_x2;
        /// <summary>
        /// 左后中点x轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "rl_360_x2")]
        public int rl_360_x2
        {
            get { return _rl_360_x2; }
            set { RaisePropertyChanged(() => rl_360_x2, ref _rl_360_x2, value); }
        }
        /// <summary>
        /// 左后中点x轴坐标
        /// </summary>
        private int _rl_360_x3;
        /// <summary>
        /// 左后中点x轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "rl_360_x3")]
        public int rl_360_x3
        {
            get { return _rl_360_x3; }
            set { RaisePropertyChanged(() => rl_360_x3, ref _rl_360_x3, value); }
        }
        /// <summary>
        /// 左后中点x轴坐标
        /// </summary>
        private int _rl_360_x4;
        /// <summary>
        /// 左后中点x轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "rl_360_x4")]
        public int rl_360_x4
        {
            get { return _rl_360_x4; }
            set { RaisePropertyChanged(() => rl_360_x4, ref _rl_360_x4, value); }
        }
        /// <summary>
        /// 左后中点x轴坐标
        /// </summary>
        private int _rl_360_x5;
        /// <summary>
        /// 左后中点x轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "rl_360_x5")]
        public int rl_360_x5
        {
            get { return _rl_360_x5; }
            set { RaisePropertyChanged(() => rl_360_x5, ref _rl_360_x5, value); }
        }
        /// <summary>
        /// 左后中点x轴坐标
        /// </summary>
        private int _rl_360_x6;
        /// <summary>
        /// 左后中点x轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "rl_360_x6")]
        public int rl_360_x6
        {
            get { return _rl_360_x6; }
            set { RaisePropertyChanged(() => rl_360_x6, ref _rl_360_x6, value); }
        }
        /// <summary>
        /// 左后点x轴坐标
        /// </summary>
        private int _rl_360_x7;
        /// <summary>
        /// 左后点x轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "rl_360_x7")]
        public int rl_360_x7
        {
            // Last rl x value. Its key, rl_360_x7, must match what the JSON producer uses exactly,
            // including case, as written in PropertyName.
            get { return _rl_360_x7; }
            set { RaisePropertyChanged(() => rl_360_x7, ref _rl_360_x7, value); }
        }

        /// <summary>
        /// 左后角点y轴坐标
        /// </summary>
        private int _rl_360_y0;
        /// <summary>
        /// 左后角点y轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "rl_360_y0")]
        public int rl_360_y0
        {
            // First rl y value; it follows the same pattern as every y value above.
            get { return _rl_360_y0; }
            set { RaisePropertyChanged(() => rl_360_y0, ref _rl_360_y0, value); }
        }
        /// <summary>
        /// 左后中点y轴坐标
        /// </summary>
        private int _rl_360_y1;
        /// <summary>
        /// 左后中点y轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "rl_360_y1")]
        public int rl_360_y1
        {
            get { return _rl_360_y1; }
            set { RaisePropertyChanged(() => rl_360_y1, ref _rl_360_y1, value); }
        }
        /// <summary>
        /// 左后中点y轴坐标
        /// </summary>
        private int _rl_360_y2;
        /// <summary>
        /// 左后中点y轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "rl_360_y2")]
        public int rl_360_y2
        {
            get { return _rl_360_y2; }
            set { RaisePropertyChanged(() => rl_360_y2, ref _rl_360_y2, value); }
        }
        /// <summary>
        /// 左后中点y轴坐标
        /// </summary>
        private int _rl_360_y3;
        /// <summary>
        /// 左后中点y轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "rl_360_y3")]
        public int rl_360_y3
        {
            get { return _rl_360_y3; }
            set { RaisePropertyChanged(() => rl_360_y3, ref _rl_360_y3, value); }
        }
        /// <summary>
        /// 左后中点y轴坐标
        /// </summary>
        private int _rl_360_y4;
        /// <summary>
        /// 左后中点y轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "rl_360_y4")]
        public int rl_360_y4
        {
            get { return _rl_360_y4; }
            set { RaisePropertyChanged(() => rl_360_y4, ref _rl_360_y4, value); }
        }
        /// <summary>
        /// 左后中点y轴坐标
        /// </summary>
        private int _rl_360_y5;
        /// <summary>
        /// 左后中点y轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "rl_360_y5")]
        public int rl_360_y5
        {
            get { return _rl_360_y5; }
            set { RaisePropertyChanged(() => rl_360_y5, ref _rl_360_y5, value); }
        }
        /// <summary>
        /// 左后中点y轴坐标
        /// </summary>
        private int _rl_360_y6;
        /// <summary>
        /// 左后中点y轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "rl_360_y6")]
        public int rl_360_y6
        {
            get { return _rl_360_y6; }
            set { RaisePropertyChanged(() => rl_360_y6, ref _rl_360_y6, value); }
        }
        /// <summary>
        /// 左后点y轴坐标
        /// </summary>
        private int _rl_360_y7;
        /// <summary>
        /// 左后点y轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "rl_360_y7")]
        public int rl_360_y7
        {
            // Closes the rl group. Only the rr group remains among the coordinate sets.
            get { return _rl_360_y7; }
            set { RaisePropertyChanged(() => rl_360_y7, ref _rl_360_y7, value); }
        }

        /// <summary>
        /// 右后角点x轴坐标
        /// </summary>
        private int _rr_360_x0;
        /// <summary>
        /// 右后角点x轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "rr_360_x0")]
        public int rr_360_x0
        {
            // The rr group, the fourth and last coordinate group, also has eight x and eight y
            // values.
            get { return _rr_360_x0; }
            // This setter is identical in form to the others. Only the field, the key and the
            // lambda name change from one property to the next.
            set { RaisePropertyChanged(() => rr_360_x0, ref _rr_360_x0, value); }
        }
        /// <summary>
        /// 右后中点x轴坐标
        /// </summary>
        private int _rr_360_x1;
        /// <summary>
        /// 右后中点x轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "rr_360_x1")]
        public int rr_360_x1
        {
            get { return _rr_360_x1; }
            set { RaisePropertyChanged(() => rr_360_x1, ref _rr_360_x1, value); }
        }
        /// <summary>
        /// 右后中点x轴坐标
        /// </summary>
        private int _rr_360_x2;
        /// <summary>
        /// 右后中点x轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "rr_360_x2")]
        public int rr_360_x2
        {
            get { return _rr_360_x2; }
            set { RaisePropertyChanged(() => rr_360_x2, ref _rr_360_x2, value); }
        }
        /// <summary>
        /// 右后中点x轴坐标
        /// </summary>
        private int _rr_360_x3;
        /// <summary>
        /// 右后中点x轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "rr_360_x3")]
        public int rr_360_x3
        {
            get { return _rr_360_x3; }
            set { RaisePropertyChanged(() => rr_360_x3, ref _rr_360_x3, value); }
        }
        /// <summary>
        /// 右后中点x轴坐标
        /// </summary>
        private int _rr_360_x4;
        /// <summary>
        /// 右后中点x轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "rr_360_x4")]
        public int rr_360_x4
        {
            get { return _rr_360_x4; }
            set { RaisePropertyChanged(() => rr_360_x4, ref _rr_360_x4, value); }
        }
        /// <summary>
        /// 右后中点x轴坐标
        /// </summary>
        private int _rr_360_x5;
        /// <summary>
        /// 右后中点x轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "rr_360_x5")]
        public int rr_360_x5
        {
            get { return _rr_360_x5; }
            set { RaisePropertyChanged(() => rr_360_x5, ref _rr_360_x5, value); }
        }
        /// <summary>
        /// 右后中点x轴坐标
        /// </summary>
        private int _rr_360_x6;
        /// <summary>
        /// 右后中点x轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "rr_360_x6")]
        public int rr_360_x6
        {
            get { return _rr_360_x6; }
            set { RaisePropertyChanged(() => rr_360_x6, ref _rr_360_x6, value); }
        }
        /// <summary>
        /// 右后点x轴坐标
        /// </summary>
        private int _rr_360_x7;
        /// <summary>
        /// 右后点x轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "rr_360_x7")]
        public int rr_360_x7
        {
            // Last rr x value; the rr y values with suffixes 0 to 7 follow.
            get { return _rr_360_x7; }
            set { RaisePropertyChanged(() => rr_360_x7, ref _rr_360_x7, value); }
        }

        /// <summary>
        /// 右后角点y轴坐标
        /// </summary>
        private int _rr_360_y0;
        /// <summary>
        /// 右后角点y轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "rr_360_y0")]
        public int rr_360_y0
        {
            // First rr y value; it has no tie in code to rr_360_x0 beyond the shared suffix.
            get { return _rr_360_y0; }
            set { RaisePropertyChanged(() => rr_360_y0, ref _rr_360_y0, value); }
        }
        /// <summary>
        /// 右后中点y轴坐标
        /// </summary>
        private int _rr_360_y1;
        /// <summary>
        /// 右后中点y轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "rr_360_y1")]
        public int rr_360_y1
        {
            get { return _rr_360_y1; }
            set { RaisePropertyChanged(() => rr_360_y1, ref _rr_360_y1, value); }
        }
        /// <summary>
        /// 右后中点y轴坐标
        /// </summary>
        private int _rr_360_y2;
        /// <summary>
        /// 右后中点y轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "rr_360_y2")]
        public int rr_360_y2
        {
            get { return _rr_360_y2; }
            set { RaisePropertyChanged(() => rr_360_y2, ref _rr_360_y2, value); }
        }
        /// <summary>
        /// 右后中点y轴坐标
        /// </summary>
        private int _rr_360_y3;
        /// <summary>
        /// 右后中点y轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "rr_360_y3")]
        public int rr_360_y3
        {
            get { return _rr_360_y3; }
            set { RaisePropertyChanged(() => rr_360_y3, ref _rr_360_y3, value); }
        }
        /// <summary>
        /// 右后中点y轴坐标
        /// </summary>
        private int _rr_360_y4;
        /// <summary>
        /// 右后中点y轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "rr_360_y4")]
        public int rr_360_y4
        {
            get { return _rr_360_y4; }
            set { RaisePropertyChanged(() => rr_360_y4, ref _rr_360_y4, value); }
        }
        /// <summary>
        /// 右后中点y轴坐标
        /// </summary>
        private int _rr_360_y5;
        /// <summary>
        /// 右后中点y轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "rr_360_y5")]
        public int rr_360_y5
        {
            get { return _rr_360_y5; }
            set { RaisePropertyChanged(() => rr_360_y5, ref _rr_360_y5, value); }
        }
        /// <summary>
        /// 右后中点y轴坐标
        /// </summary>
        private int _rr_360_y6;
        /// <summary>
        /// 右后中点y轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "rr_360_y6")]
        public int rr_360_y6
        {
            get { return _rr_360_y6; }
            set { RaisePropertyChanged(() => rr_360_y6, ref _rr_360_y6, value); }
        }
        /// <summary>
        /// 右后点y轴坐标
        /// </summary>
        private int _rr_360_y7;
        /// <summary>
        /// 右后点y轴坐标
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "rr_360_y7")]
        public int rr_360_y7
        {
            // The last of the 64 coordinate values. Everything after this is a single auto360
            // number rather than part of an x and y pair.
            get { return _rr_360_y7; }
            // Like all the coordinate setters, this accepts any int without any check.
            set { RaisePropertyChanged(() => rr_360_y7, ref _rr_360_y7, value); }
        }

        /// <summary>
        /// 自动拼接中车辆长度
        /// </summary>
        private int _auto360_car_l;
        /// <summary>
        /// 自动拼接中车辆长度
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "auto360_car_l")]
        public int auto360_car_l
        {
            // First of the sixteen auto360 values. Each holds one number, and no unit is enforced
            // here, so its meaning depends on whatever produces or consumes the JSON.
            get { return _auto360_car_l; }
            // A length of 0 or below is accepted by this setter. Code that uses this value as a
            // size needs to check it first.
            set { RaisePropertyChanged(() => auto360_car_l, ref _auto360_car_l, value); }
        }
        /// <summary>
        /// 自动拼接中车辆宽度
        /// </summary>
        private int _auto360_car_w;
        /// <summary>
        /// 自动拼接中车辆宽度
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "auto360_car_w")]
        public int auto360_car_w
        {
            // Width is stored independently of length, and nothing here keeps the two consistent
            // or checks which one is larger.
            get { return _auto360_car_w; }
            set { RaisePropertyChanged(() => auto360_car_w, ref _auto360_car_w, value); }
        }
        /// <summary>
        /// 自动拼接中车辆前侧离边线的距离
        /// </summary>
        private int _auto360_f_distance;
        /// <summary>
        /// 自动拼接中车辆前侧离边线的距离
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "auto360_f_distance")]
        public int auto360_f_distance
        {
            // The four distance values, f, b, l and r, are separate fields. This class does not
            // relate them to auto360_car_l or auto360_car_w.
            get { return _auto360_f_distance; }
            set { RaisePropertyChanged(() => auto360_f_distance, ref _auto360_f_distance, value); }
        }
        /// <summary>
        /// 自动拼接中车辆后测离边线的距离
        /// </summary>
        private int _auto360_b_distance;
        /// <summary>
        /// 自动拼接中车辆后测离边线的距离
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "auto360_b_distance")]
        public int auto360_b_distance
        {
            // Note that the key uses b for this side, not r, while r is the key letter for the
            // right-side distance that follows.
            get { return _auto360_b_distance; }
            set { RaisePropertyChanged(() => auto360_b_distance, ref _auto360_b_distance, value); }
        }
        /// <summary>
        /// 自动拼接中车辆左侧离边线的距离
        /// </summary>
        private int _auto360_l_distance;
        /// <summary>
        /// 自动拼接中车辆左侧离边线的距离
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "auto360_l_distance")]
        public int auto360_l_distance
        {
            // Stored as given and serialized under auto360_l_distance. There is no default other
            // than 0.
            get { return _auto360_l_distance; }
            set { RaisePropertyChanged(() => auto360_l_distance, ref _auto360_l_distance, value); }
        }
        /// <summary>
        /// 自动拼接中车辆右侧离边线的距离
        /// </summary>
        private int _auto360_r_distance;
        /// <summary>
        /// 自动拼接中车辆右侧离边线的距离
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "auto360_r_distance")]
        public int auto360_r_distance
        {
            // Last of the four side distances, and independent of the other three.
            get { return _auto360_r_distance; }
            set { RaisePropertyChanged(() => auto360_r_distance, ref _auto360_r_distance, value); }
        }
        /// <summary>
        /// 自动拼接中车外侧轮廓的宽度
        /// </summary>
        private int _auto360_vision_field;
        /// <summary>
        /// 自动拼接中车外侧轮廓的宽度
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "auto360_vision_field")]
        public int auto360_vision_field
        {
            // A single int width. It is not split per side, unlike the four distances above.
            get { return _auto360_vision_field; }
            set { RaisePropertyChanged(() => auto360_vision_field, ref _auto360_vision_field, value); }
        }
        /// <summary>
        /// 自动拼接中棋盘格大格子的宽度
        /// </summary>
        private int _auto360_big_chess_w;
        /// <summary>
        /// 自动拼接中棋盘格大格子的宽度
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "auto360_big_chess_w")]
        public int auto360_big_chess_w
        {
            // The chessboard size values that start here are plain ints. The model does not check
            // that large, small, corner and center cell sizes agree with one another.
            get { return _auto360_big_chess_w; }
            set { RaisePropertyChanged(() => auto360_big_chess_w, ref _auto360_big_chess_w, value); }
        }
        /// <summary>
        /// 自动拼接中棋盘格边侧小格子的高度
        /// </summary>
        private int _auto360_small_chess_h;
        /// <summary>
        /// 自动拼接中棋盘格边侧小格子的高度
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "auto360_small_chess_h")]
        public int auto360_small_chess_h
        {
            // A height value stored on its own. It has no paired width field among these
            // properties.
            get { return _auto360_small_chess_h; }
            set { RaisePropertyChanged(() => auto360_small_chess_h, ref _auto360_small_chess_h, value); }
        }
        /// <summary>
        /// 自动拼接中棋盘格角落小格子的宽度
        /// </summary>
        private int _auto360_corner_chess_w;
        /// <summary>
        /// 自动拼接中棋盘格角落小格子的宽度
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "auto360_corner_chess_w")]
        public int auto360_corner_chess_w
        {
            // The corner cell has both a width and a height, which are the next two properties.
            get { return _auto360_corner_chess_w; }
            set { RaisePropertyChanged(() => auto360_corner_chess_w, ref _auto360_corner_chess_w, value); }
        }
        /// <summary>
        /// 自动拼接中棋盘格角落小格子的高度
        /// </summary>
        private int _auto360_corner_chess_h;
        /// <summary>
        /// 自动拼接中棋盘格角落小格子的高度
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "auto360_corner_chess_h")]
        public int auto360_corner_chess_h
        {
            // Kept separate from auto360_corner_chess_w, so a non-square corner cell can be
            // stored.
            get { return _auto360_corner_chess_h; }
            set { RaisePropertyChanged(() => auto360_corner_chess_h, ref _auto360_corner_chess_h, value); }
        }
        /// <summary>
        /// 自动拼接中车辆中部中部方格子的高度
        /// </summary>
        private int _auto360_center_chess_h;
        /// <summary>
        /// 自动拼接中车辆中部中部方格子的高度
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "auto360_center_chess_h")]
        public int auto360_center_chess_h
        {
            // Only a height is kept for the center cells. No matching center width property exists
            // in this class.
            get { return _auto360_center_chess_h; }
            set { RaisePropertyChanged(() => auto360_center_chess_h, ref _auto360_center_chess_h, value); }
        }
        /// <summary>
        /// 自动拼接中车辆中部的宽度块数
        /// </summary>
        private int _auto360_center_block_rows;
        /// <summary>
        /// 自动拼接中车辆中部的宽度块数
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "auto360_center_block_rows")]
        public int auto360_center_block_rows
        {
            // This is a count held as an int, so this setter accepts zero and negative values.
            // Anything that loops over it or divides by it must guard against those.
            get { return _auto360_center_block_rows; }
            set { RaisePropertyChanged(() => auto360_center_block_rows, ref _auto360_center_block_rows, value); }
        }
        /// <summary>
        /// 自动拼接中车辆中部的长度块数
        /// </summary>
        private int _auto360_center_block_cols;
        /// <summary>
        /// 自动拼接中车辆中部的长度块数
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "auto360_center_block_cols")]
        public int auto360_center_block_cols
        {
            // This is independent of auto360_center_block_rows. Each of the two counts can be set
            // without the other.
            get { return _auto360_center_block_cols; }
            set { RaisePropertyChanged(() => auto360_center_block_cols, ref _auto360_center_block_cols, value); }
        }
        /// <summary>
        /// 自动拼接中角点融合时方向
        /// </summary>
        private int _auto360_fusion_angle;
        /// <summary>
        /// 自动拼接中角点融合时方向
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "auto360_fusion_angle")]
        public int auto360_fusion_angle
        {
            // Held as a whole number, so any fractional part is lost before the value gets here.
            get { return _auto360_fusion_angle; }
            // Passes to the helper like every other setter. There is no wrap-around or range check
            // for angle values.
            set { RaisePropertyChanged(() => auto360_fusion_angle, ref _auto360_fusion_angle, value); }
        }
        /// <summary>
        /// 自动拼接中是否开启融合模式
        /// </summary>
        private int _auto360_mode;
        /// <summary>
        /// 自动拼接中是否开启融合模式
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "auto360_mode")]
        public int auto360_mode
        {
            // Although the description suggests an on or off switch, this is an int, and the model
            // stores any integer. A WPF CheckBox binding, whose IsChecked is a nullable bool,
            // would need a value converter.
            get { return _auto360_mode; }
            // Last property in the class. A new parameter needs the same field, JsonProperty key,
            // getter and setter pattern, with a key that matches the JSON exactly.
            set { RaisePropertyChanged(() => auto360_mode, ref _auto360_mode, value); }
        }
    }
}
