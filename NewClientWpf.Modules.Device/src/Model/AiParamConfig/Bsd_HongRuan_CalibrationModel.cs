/*
 * Holds one set of calibration values as 41 int properties that Newtonsoft.Json reads and writes,
 * with every change routed through ModelBase. Besides bsd_factory, the values form two parallel
 * groups, as_bsd_ and as_bsdrf_. Each group has a base block of four x and four y values and three
 * level blocks of x1, x2, y1 and y2. Every property has a private backing field, a JsonProperty
 * attribute that fixes its JSON key, a plain getter, and a setter that passes the field by ref to
 * RaisePropertyChanged. No member validates, clamps or relates any value to another.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Modules.Device.Model.AiParamConfig
{
    /// <summary>
    /// 宏睿盲区标定参数类
    /// </summary>
    public class Bsd_HongRuan_CalibrationModel : ModelBase
    {
        /// <summary>
        /// Backing fields start at 0. A JSON document that lacks a key leaves the matching property
        /// at that 0 instead of failing, so a partial payload deserializes without any error.
        /// </summary>
        private int _bsd_factory;
        /// <summary>
        /// The attribute pins the serialized key, so renaming the C# property keeps the key that is
        /// read and written. Changing the string changes that key instead.
        /// </summary>
        [JsonProperty("bsd_factory")]
        public int bsd_factory
        {
            get { return _bsd_factory; }
            set
            {
                // The setter never assigns the field itself. Storing the value is left to the base
                // helper through the ref argument, so the lambda and the ref field must both name
                // this same property.
                this.RaisePropertyChanged(() => this.bsd_factory, ref this._bsd_factory, value);
            }
        }
        /// <summary>
        /// First of the four base x values in the as_bsd_ group. Each x is stored apart from the y
        /// with the same index, and nothing keeps such pairs in step.
        /// </summary>
        private int _as_bsd_base_x1;
        [JsonProperty("as_bsd_base_x1")]
        public int as_bsd_base_x1
        {
            get { return _as_bsd_base_x1; }
            set
            {
                // To add a value by copying this block, change the lambda, the ref field and the
                // JsonProperty key together. A name left over from the copied block writes into or
                // refers to the wrong property.
                this.RaisePropertyChanged(() => this.as_bsd_base_x1, ref this._as_bsd_base_x1, value);
            }
        }
        private int _as_bsd_base_x2;
        [JsonProperty("as_bsd_base_x2")]
        public int as_bsd_base_x2
        {
            get { return _as_bsd_base_x2; }
            set
            {
                this.RaisePropertyChanged(() => this.as_bsd_base_x2, ref this._as_bsd_base_x2, value);
            }
        }
        private int _as_bsd_base_x3;
        [JsonProperty("as_bsd_base_x3")]
        public int as_bsd_base_x3
        {
            get { return _as_bsd_base_x3; }
            set
            {
                this.RaisePropertyChanged(() => this.as_bsd_base_x3, ref this._as_bsd_base_x3, value);
            }
        }
        /// <summary>
        /// x4 ends the base x run. The base block holds four x and four y values, while each level
        /// block below holds only two of each.
        /// </summary>
        private int _as_bsd_base_x4;
        [JsonProperty("as_bsd_base_x4")]
        public int as_bsd_base_x4
        {
            get { return _as_bsd_base_x4; }
            set
            {
                this.RaisePropertyChanged(() => this.as_bsd_base_x4, ref this._as_bsd_base_x4, value);
            }
        }
        /// <summary>
        /// Base y values match the base x values by index only in their names. A stored 0 cannot be
        /// told apart from a key that was absent in the JSON.
        /// </summary>
        private int _as_bsd_base_y1;
        [JsonProperty("as_bsd_base_y1")]
        public int as_bsd_base_y1
        {
            get { return _as_bsd_base_y1; }
            set
            {
                this.RaisePropertyChanged(() => this.as_bsd_base_y1, ref this._as_bsd_base_y1, value);
            }
        }
        private int _as_bsd_base_y2;
        [JsonProperty("as_bsd_base_y2")]
        public int as_bsd_base_y2
        {
            get { return _as_bsd_base_y2; }
            set
            {
                this.RaisePropertyChanged(() => this.as_bsd_base_y2, ref this._as_bsd_base_y2, value);
            }
        }
        private int _as_bsd_base_y3;
        [JsonProperty("as_bsd_base_y3")]
        public int as_bsd_base_y3
        {
            get { return _as_bsd_base_y3; }
            set
            {
                this.RaisePropertyChanged(() => this.as_bsd_base_y3, ref this._as_bsd_base_y3, value);
            }
        }
        /// <summary>
        /// As an int this accepts negatives and the full 32-bit range. No bounds are applied here,
        /// so any out-of-range value reaches consumers unchanged.
        /// </summary>
        private int _as_bsd_base_y4;
        [JsonProperty("as_bsd_base_y4")]
        public int as_bsd_base_y4
        {
            get { return _as_bsd_base_y4; }
            set
            {
                this.RaisePropertyChanged(() => this.as_bsd_base_y4, ref this._as_bsd_base_y4, value);
            }
        }
        /// <summary>
        /// Level1 starts the three level blocks, each holding x1, x2, y1 and y2. Level2 and level3
        /// repeat this layout with their own keys.
        /// </summary>
        private int _as_bsd_level1_x1;
        [JsonProperty("as_bsd_level1_x1")]
        public int as_bsd_level1_x1
        {
            get { return _as_bsd_level1_x1; }
            set
            {
                this.RaisePropertyChanged(() => this.as_bsd_level1_x1, ref this._as_bsd_level1_x1, value);
            }
        }
        private int _as_bsd_level1_x2;
        [JsonProperty("as_bsd_level1_x2")]
        public int as_bsd_level1_x2
        {
            get { return _as_bsd_level1_x2; }
            set
            {
                this.RaisePropertyChanged(() => this.as_bsd_level1_x2, ref this._as_bsd_level1_x2, value);
            }
        }
        private int _as_bsd_level1_y1;
        [JsonProperty("as_bsd_level1_y1")]
        public int as_bsd_level1_y1
        {
            get { return _as_bsd_level1_y1; }
            set
            {
                this.RaisePropertyChanged(() => this.as_bsd_level1_y1, ref this._as_bsd_level1_y1, value);
            }
        }
        /// <summary>
        /// y2 completes level1. Like the other level blocks, level1 has two y values, against the
        /// base block's four.
        /// </summary>
        private int _as_bsd_level1_y2;
        [JsonProperty("as_bsd_level1_y2")]
        public int as_bsd_level1_y2
        {
            get { return _as_bsd_level1_y2; }
            set
            {
                this.RaisePropertyChanged(() => this.as_bsd_level1_y2, ref this._as_bsd_level1_y2, value);
            }
        }
        /// <summary>
        /// Level2 uses the same four-value layout as level1 but is stored independently, so nothing
        /// enforces any ordering between the values of different levels.
        /// </summary>
        private int _as_bsd_level2_x1;
        [JsonProperty("as_bsd_level2_x1")]
        public int as_bsd_level2_x1
        {
            get { return _as_bsd_level2_x1; }
            set
            {
                this.RaisePropertyChanged(() => this.as_bsd_level2_x1, ref this._as_bsd_level2_x1, value);
            }
        }
        private int _as_bsd_level2_x2;
        [JsonProperty("as_bsd_level2_x2")]
        public int as_bsd_level2_x2
        {
            get { return _as_bsd_level2_x2; }
            set
            {
                this.RaisePropertyChanged(() => this.as_bsd_level2_x2, ref this._as_bsd_level2_x2, value);
            }
        }
        private int _as_bsd_level2_y1;
        [JsonProperty("as_bsd_level2_y1")]
        public int as_bsd_level2_y1
        {
            get { return _as_bsd_level2_y1; }
            set
            {
                this.RaisePropertyChanged(() => this.as_bsd_level2_y1, ref this._as_bsd_level2_y1, value);
            }
        }
        private int _as_bsd_level2_y2;
        [JsonProperty("as_bsd_level2_y2")]
        public int as_bsd_level2_y2
        {
            get { return _as_bsd_level2_y2; }
            set
            {
                this.RaisePropertyChanged(() => this.as_bsd_level2_y2, ref this._as_bsd_level2_y2, value);
            }
        }
        /// <summary>
        /// Level3 is the last block of the as_bsd_ group. After it, the as_bsdrf_ group begins with
        /// the same base and level layout.
        /// </summary>
        private int _as_bsd_level3_x1;
        [JsonProperty("as_bsd_level3_x1")]
        public int as_bsd_level3_x1
        {
            get { return _as_bsd_level3_x1; }
            set
            {
                this.RaisePropertyChanged(() => this.as_bsd_level3_x1, ref this._as_bsd_level3_x1, value);
            }
        }
        private int _as_bsd_level3_x2;
        [JsonProperty("as_bsd_level3_x2")]
        public int as_bsd_level3_x2
        {
            get { return _as_bsd_level3_x2; }
            set
            {
                this.RaisePropertyChanged(() => this.as_bsd_level3_x2, ref this._as_bsd_level3_x2, value);
            }
        }
        private int _as_bsd_level3_y1;
        [JsonProperty("as_bsd_level3_y1")]
        public int as_bsd_level3_y1
        {
            get { return _as_bsd_level3_y1; }
            set
            {
                this.RaisePropertyChanged(() => this.as_bsd_level3_y1, ref this._as_bsd_level3_y1, value);
            }
        }
        private int _as_bsd_level3_y2;
        [JsonProperty("as_bsd_level3_y2")]
        public int as_bsd_level3_y2
        {
            get { return _as_bsd_level3_y2; }
            set
            {
                this.RaisePropertyChanged(() => this.as_bsd_level3_y2, ref this._as_bsd_level3_y2, value);
            }
        }
        /// <summary>
        /// The as_bsdrf_ group mirrors as_bsd_ member for member, 20 values each, but under its own
        /// keys. The two sets are therefore read and written separately and can differ freely.
        /// </summary>
        private int _as_bsdrf_base_x1;
        [JsonProperty("as_bsdrf_base_x1")]
        public int as_bsdrf_base_x1
        {
            get { return _as_bsdrf_base_x1; }
            set
            {
                this.RaisePropertyChanged(() => this.as_bsdrf_base_x1, ref this._as_bsdrf_base_x1, value);
            }
        }
        private int _as_bsdrf_base_x2;
        [JsonProperty("as_bsdrf_base_x2")]
        public int as_bsdrf_base_x2
        {
            get { return _as_bsdrf_base_x2; }
            set
            {
                this.RaisePropertyChanged(() => this.as_bsdrf_base_x2, ref this._as_bsdrf_base_x2, value);
            }
        }
        private int _as_bsdrf_base_x3;
        [JsonProperty("as_bsdrf_base_x3")]
        public int as_bsdrf_base_x3
        {
            get { return _as_bsdrf_base_x3; }
            set
            {
                this.RaisePropertyChanged(() => this.as_bsdrf_base_x3, ref this._as_bsdrf_base_x3, value);
            }
        }
        /// <summary>
        /// As in the as_bsd_ base block, the fourth x value ends the base x run before the four
        /// base y values.
        /// </summary>
        private int _as_bsdrf_base_x4;
        [JsonProperty("as_bsdrf_base_x4")]
        public int as_bsdrf_base_x4
        {
            get { return _as_bsdrf_base_x4; }
            set
            {
                this.RaisePropertyChanged(() => this.as_bsdrf_base_x4, ref this._as_bsdrf_base_x4, value);
            }
        }
        /// <summary>
        /// A missing as_bsdrf_ key in incoming JSON leaves this at 0 even when its as_bsd_
        /// counterpart is set, because the groups share no storage.
        /// </summary>
        private int _as_bsdrf_base_y1;
        [JsonProperty("as_bsdrf_base_y1")]
        public int as_bsdrf_base_y1
        {
            get { return _as_bsdrf_base_y1; }
            set
            {
                this.RaisePropertyChanged(() => this.as_bsdrf_base_y1, ref this._as_bsdrf_base_y1, value);
            }
        }
        private int _as_bsdrf_base_y2;
        [JsonProperty("as_bsdrf_base_y2")]
        public int as_bsdrf_base_y2
        {
            get { return _as_bsdrf_base_y2; }
            set
            {
                this.RaisePropertyChanged(() => this.as_bsdrf_base_y2, ref this._as_bsdrf_base_y2, value);
            }
        }
        private int _as_bsdrf_base_y3;
        [JsonProperty("as_bsdrf_base_y3")]
        public int as_bsdrf_base_y3
        {
            get { return _as_bsdrf_base_y3; }
            set
            {
                this.RaisePropertyChanged(() => this.as_bsdrf_base_y3, ref this._as_bsdrf_base_y3, value);
            }
        }
        /// <summary>
        /// Fourth base y of as_bsdrf_. With it the group's base block is complete at eight values.
        /// </summary>
        private int _as_bsdrf_base_y4;
        [JsonProperty("as_bsdrf_base_y4")]
        public int as_bsdrf_base_y4
        {
            get { return _as_bsdrf_base_y4; }
            set
            {
                this.RaisePropertyChanged(() => this.as_bsdrf_base_y4, ref this._as_bsdrf_base_y4, value);
            }
        }
        /// <summary>
        /// Level1 of the as_bsdrf_ group. Its key differs from the as_bsd_ level1 key only by the
        /// rf in the prefix, an easy place for a typo when editing.
        /// </summary>
        private int _as_bsdrf_level1_x1;
        [JsonProperty("as_bsdrf_level1_x1")]
        public int as_bsdrf_level1_x1
        {
            get { return _as_bsdrf_level1_x1; }
            set
            {
                this.RaisePropertyChanged(() => this.as_bsdrf_level1_x1, ref this._as_bsdrf_level1_x1, value);
            }
        }
        private int _as_bsdrf_level1_x2;
        [JsonProperty("as_bsdrf_level1_x2")]
        public int as_bsdrf_level1_x2
        {
            get { return _as_bsdrf_level1_x2; }
            set
            {
                this.RaisePropertyChanged(() => this.as_bsdrf_level1_x2, ref this._as_bsdrf_level1_x2, value);
            }
        }
        private int _as_bsdrf_level1_y1;
        [JsonProperty("as_bsdrf_level1_y1")]
        public int as_bsdrf_level1_y1
        {
            get { return _as_bsdrf_level1_y1; }
            set
            {
                this.RaisePropertyChanged(() => this.as_bsdrf_level1_y1, ref this._as_bsdrf_level1_y1, value);
            }
        }
        private int _as_bsdrf_level1_y2;
        [JsonProperty("as_bsdrf_level1_y2")]
        public int as_bsdrf_level1_y2
        {
            get { return _as_bsdrf_level1_y2; }
            set
            {
                this.RaisePropertyChanged(() => this.as_bsdrf_level1_y2, ref this._as_bsdrf_level1_y2, value);
            }
        }
        /// <summary>
        /// Level2 of as_bsdrf_. Like every property here, it holds a single int with no link to the
        /// neighbouring x2, y1 or y2.
        /// </summary>
        private int _as_bsdrf_level2_x1;
        [JsonProperty("as_bsdrf_level2_x1")]
        public int as_bsdrf_level2_x1
        {
            get { return _as_bsdrf_level2_x1; }
            set
            {
                this.RaisePropertyChanged(() => this.as_bsdrf_level2_x1, ref this._as_bsdrf_level2_x1, value);
            }
        }
        private int _as_bsdrf_level2_x2;
        [JsonProperty("as_bsdrf_level2_x2")]
        public int as_bsdrf_level2_x2
        {
            get { return _as_bsdrf_level2_x2; }
            set
            {
                this.RaisePropertyChanged(() => this.as_bsdrf_level2_x2, ref this._as_bsdrf_level2_x2, value);
            }
        }
        private int _as_bsdrf_level2_y1;
        [JsonProperty("as_bsdrf_level2_y1")]
        public int as_bsdrf_level2_y1
        {
            get { return _as_bsdrf_level2_y1; }
            set
            {
                this.RaisePropertyChanged(() => this.as_bsdrf_level2_y1, ref this._as_bsdrf_level2_y1, value);
            }
        }
        private int _as_bsdrf_level2_y2;
        [JsonProperty("as_bsdrf_level2_y2")]
        public int as_bsdrf_level2_y2
        {
            get { return _as_bsdrf_level2_y2; }
            set
            {
                this.RaisePropertyChanged(() => this.as_bsdrf_level2_y2, ref this._as_bsdrf_level2_y2, value);
            }
        }
        /// <summary>
        /// Level3 of as_bsdrf_ is the final block. A property added after it needs its own backing
        /// field, JsonProperty key and setter call in the same form.
        /// </summary>
        private int _as_bsdrf_level3_x1;
        [JsonProperty("as_bsdrf_level3_x1")]
        public int as_bsdrf_level3_x1
        {
            get { return _as_bsdrf_level3_x1; }
            set
            {
                this.RaisePropertyChanged(() => this.as_bsdrf_level3_x1, ref this._as_bsdrf_level3_x1, value);
            }
        }
        private int _as_bsdrf_level3_x2;
        [JsonProperty("as_bsdrf_level3_x2")]
        public int as_bsdrf_level3_x2
        {
            get { return _as_bsdrf_level3_x2; }
            set
            {
                this.RaisePropertyChanged(() => this.as_bsdrf_level3_x2, ref this._as_bsdrf_level3_x2, value);
            }
        }
        private int _as_bsdrf_level3_y1;
        [JsonProperty("as_bsdrf_level3_y1")]
        public int as_bsdrf_level3_y1
        {
            get { return _as_bsdrf_level3_y1; }
            set
            {
                this.RaisePropertyChanged(() => this.as_bsdrf_level3_y1, ref this._as_bsdrf_level3_y1, value);
            }
        }
        /// <summary>
        /// Last property of the class. With default serializer settings, serializing an instance
        /// writes all 41 keys, including ones still at their default 0.
        /// </summary>
        private int _as_bsdrf_level3_y2;
        [JsonProperty("as_bsdrf_level3_y2")]
        public int as_bsdrf_level3_y2
        {
            get { return _as_bsdrf_level3_y2; }
            set
            {
                this.RaisePropertyChanged(() => this.as_bsdrf_level3_y2, ref this._as_bsdrf_level3_y2, value);
            }
        }
    }
}
