/*
 * Holds 80 integer values that travel as one flat JSON object, each read and written by
 * Newtonsoft.Json under a key equal to its property name. The values fall into four groups told
 * apart by the letter after fish (f, r, l, b). Each group has eight base values (x1 to x4, y1 to
 * y4) and three levels of four values each (x1, x2, y1, y2), so a group has 8 + 3 × 4 = 20 values
 * and the four groups hold 4 × 20 = 80. Every property is a plain int backed by its own private
 * field, and every setter hands the new value to RaisePropertyChanged from ModelBase together with
 * a ref to that field. No property depends on another, and nothing here checks ranges or order, so
 * values can be set, loaded or saved in any order.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Modules.Device.Model.AiParamConfig
{
   /// <summary>
   /// Inherits ModelBase for RaisePropertyChanged, the only base member the code here calls, and
   /// every setter goes through it. With no constructor, a new instance starts with all 80 values
   /// at 0. When Newtonsoft.Json fills an instance from an object that lacks some key, that value
   /// keeps what it had, which is 0 for a newly created instance.
   /// </summary>
   public class FishBsd_hr_CalibrationModel : ModelBase
    {
        /// <summary>
        /// Backing fields for the f group's base values, four for x and four for y. Each is read
        /// only by its getter and written only through the ref argument its setter passes to
        /// RaisePropertyChanged.
        /// </summary>
        private int _as_fishf_base_x1;
        private int _as_fishf_base_x2;
        private int _as_fishf_base_x3;
        private int _as_fishf_base_x4;
        private int _as_fishf_base_y1;
        private int _as_fishf_base_y2;
        private int _as_fishf_base_y3;
        private int _as_fishf_base_y4;
        /// <summary>
        /// The f group's level fields come in three numbered levels of four values each: two per
        /// axis, against the four per axis of the base fields. The same shape repeats for the r, l
        /// and b groups below.
        /// </summary>
        private int _as_fishf_level1_x1;
        private int _as_fishf_level1_x2;
        private int _as_fishf_level1_y1;
        private int _as_fishf_level1_y2;
        private int _as_fishf_level2_x1;
        private int _as_fishf_level2_x2;
        private int _as_fishf_level2_y1;
        private int _as_fishf_level2_y2;
        private int _as_fishf_level3_x1;
        private int _as_fishf_level3_x2;
        private int _as_fishf_level3_y1;
        private int _as_fishf_level3_y2;
        /// <summary>
        /// The r group starts here, with the same 8 base and 12 level fields as the f group and in
        /// the same order. Together they are fields 21 to 40 of the 80.
        /// </summary>
        private int _as_fishr_base_x1;
        private int _as_fishr_base_x2;
        private int _as_fishr_base_x3;
        private int _as_fishr_base_x4;
        private int _as_fishr_base_y1;
        private int _as_fishr_base_y2;
        private int _as_fishr_base_y3;
        private int _as_fishr_base_y4;
        private int _as_fishr_level1_x1;
        private int _as_fishr_level1_x2;
        private int _as_fishr_level1_y1;
        private int _as_fishr_level1_y2;
        private int _as_fishr_level2_x1;
        private int _as_fishr_level2_x2;
        private int _as_fishr_level2_y1;
        private int _as_fishr_level2_y2;
        private int _as_fishr_level3_x1;
        private int _as_fishr_level3_x2;
        private int _as_fishr_level3_y1;
        private int _as_fishr_level3_y2;
        /// <summary>
        /// The l group repeats the layout again, 8 base values and then 12 level values, as fields
        /// 41 to 60.
        /// </summary>
        private int _as_fishl_base_x1;
        private int _as_fishl_base_x2;
        private int _as_fishl_base_x3;
        private int _as_fishl_base_x4;
        private int _as_fishl_base_y1;
        private int _as_fishl_base_y2;
        private int _as_fishl_base_y3;
        private int _as_fishl_base_y4;
        private int _as_fishl_level1_x1;
        private int _as_fishl_level1_x2;
        private int _as_fishl_level1_y1;
        private int _as_fishl_level1_y2;
        private int _as_fishl_level2_x1;
        private int _as_fishl_level2_x2;
        private int _as_fishl_level2_y1;
        private int _as_fishl_level2_y2;
        private int _as_fishl_level3_x1;
        private int _as_fishl_level3_x2;
        private int _as_fishl_level3_y1;
        private int _as_fishl_level3_y2;
        /// <summary>
        /// The b group is the last of the four and holds fields 61 to 80.
        /// </summary>
        private int _as_fishb_base_x1;
        private int _as_fishb_base_x2;
        private int _as_fishb_base_x3;
        private int _as_fishb_base_x4;
        private int _as_fishb_base_y1;
        private int _as_fishb_base_y2;
        private int _as_fishb_base_y3;
        private int _as_fishb_base_y4;
        /// <summary>
        /// The b group's level fields close the list. Adding a value means adding a field here, a
        /// matching property below and a JsonProperty key, or the value never reaches the JSON
        /// object.
        /// </summary>
        private int _as_fishb_level1_x1;
        private int _as_fishb_level1_x2;
        private int _as_fishb_level1_y1;
        private int _as_fishb_level1_y2;
        private int _as_fishb_level2_x1;
        private int _as_fishb_level2_x2;
        private int _as_fishb_level2_y1;
        private int _as_fishb_level2_y2;
        private int _as_fishb_level3_x1;
        private int _as_fishb_level3_x2;
        private int _as_fishb_level3_y1;
        private int _as_fishb_level3_y2;

        /// <summary>
        /// The JsonProperty name pins the JSON key to this exact text, so renaming the C# property
        /// leaves the key unchanged, while editing the string changes what is read and written. For
        /// example, a member as_fishf_base_x1 with value 120 loads 120 here, and saving writes the
        /// same key with the current value.
        /// </summary>
        [JsonProperty("as_fishf_base_x1")]
        public int as_fishf_base_x1
        {
            // Getters return the field directly with no conversion, so reading back gives whatever
            // the last setter call or deserialization left in the field.
            get => _as_fishf_base_x1;
            // The setter never assigns the field itself. The value reaches the field only through
            // the ref argument given to RaisePropertyChanged, and the lambda names the property
            // involved. Both arguments must refer to this same property and field. A block copied
            // from another property that kept one old argument would store into one value while
            // naming another.
            set => RaisePropertyChanged(() => as_fishf_base_x1, ref _as_fishf_base_x1, value);
        }

        [JsonProperty("as_fishf_base_x2")]
        public int as_fishf_base_x2
        {
            get => _as_fishf_base_x2;
            set => RaisePropertyChanged(() => as_fishf_base_x2, ref _as_fishf_base_x2, value);
        }

        [JsonProperty("as_fishf_base_x3")]
        public int as_fishf_base_x3
        {
            get => _as_fishf_base_x3;
            set => RaisePropertyChanged(() => as_fishf_base_x3, ref _as_fishf_base_x3, value);
        }

        [JsonProperty("as_fishf_base_x4")]
        public int as_fishf_base_x4
        {
            get => _as_fishf_base_x4;
            set => RaisePropertyChanged(() => as_fishf_base_x4, ref _as_fishf_base_x4, value);
        }

        /// <summary>
        /// Base y values come after the four x values in both the field list and the property list.
        /// A JSON null or a number beyond the Int32 range, such as 3000000000, cannot be converted
        /// to these int properties, so Newtonsoft.Json throws instead of loading it.
        /// </summary>
        [JsonProperty("as_fishf_base_y1")]
        public int as_fishf_base_y1
        {
            get => _as_fishf_base_y1;
            set => RaisePropertyChanged(() => as_fishf_base_y1, ref _as_fishf_base_y1, value);
        }

        [JsonProperty("as_fishf_base_y2")]
        public int as_fishf_base_y2
        {
            get => _as_fishf_base_y2;
            set => RaisePropertyChanged(() => as_fishf_base_y2, ref _as_fishf_base_y2, value);
        }

        [JsonProperty("as_fishf_base_y3")]
        public int as_fishf_base_y3
        {
            get => _as_fishf_base_y3;
            set => RaisePropertyChanged(() => as_fishf_base_y3, ref _as_fishf_base_y3, value);
        }

        [JsonProperty("as_fishf_base_y4")]
        public int as_fishf_base_y4
        {
            get => _as_fishf_base_y4;
            set => RaisePropertyChanged(() => as_fishf_base_y4, ref _as_fishf_base_y4, value);
        }

        /// <summary>
        /// The f group's level properties start here. Each key is the full name, such as
        /// as_fishf_level1_x1. A sender that uses any other spelling leaves this value unchanged,
        /// because by default Newtonsoft.Json ignores keys it cannot match.
        /// </summary>
        [JsonProperty("as_fishf_level1_x1")]
        public int as_fishf_level1_x1
        {
            get => _as_fishf_level1_x1;
            set => RaisePropertyChanged(() => as_fishf_level1_x1, ref _as_fishf_level1_x1, value);
        }

        [JsonProperty("as_fishf_level1_x2")]
        public int as_fishf_level1_x2
        {
            get => _as_fishf_level1_x2;
            set => RaisePropertyChanged(() => as_fishf_level1_x2, ref _as_fishf_level1_x2, value);
        }

        [JsonProperty("as_fishf_level1_y1")]
        public int as_fishf_level1_y1
        {
            get => _as_fishf_level1_y1;
            set => RaisePropertyChanged(() => as_fishf_level1_y1, ref _as_fishf_level1_y1, value);
        }

        [JsonProperty("as_fishf_level1_y2")]
        public int as_fishf_level1_y2
        {
            get => _as_fishf_level1_y2;
            set => RaisePropertyChanged(() => as_fishf_level1_y2, ref _as_fishf_level1_y2, value);
        }

        /// <summary>
        /// Level 2 uses the same four suffixes as level 1, with only the level number changed in
        /// the name, key and field.
        /// </summary>
        [JsonProperty("as_fishf_level2_x1")]
        public int as_fishf_level2_x1
        {
            get => _as_fishf_level2_x1;
            set => RaisePropertyChanged(() => as_fishf_level2_x1, ref _as_fishf_level2_x1, value);
        }

        [JsonProperty("as_fishf_level2_x2")]
        public int as_fishf_level2_x2
        {
            get => _as_fishf_level2_x2;
            set => RaisePropertyChanged(() => as_fishf_level2_x2, ref _as_fishf_level2_x2, value);
        }

        [JsonProperty("as_fishf_level2_y1")]
        public int as_fishf_level2_y1
        {
            get => _as_fishf_level2_y1;
            set => RaisePropertyChanged(() => as_fishf_level2_y1, ref _as_fishf_level2_y1, value);
        }

        [JsonProperty("as_fishf_level2_y2")]
        public int as_fishf_level2_y2
        {
            get => _as_fishf_level2_y2;
            set => RaisePropertyChanged(() => as_fishf_level2_y2, ref _as_fishf_level2_y2, value);
        }

        /// <summary>
        /// Level 3 is the highest level in each group, since level numbers run from 1 to 3 and no
        /// property handles a fourth.
        /// </summary>
        [JsonProperty("as_fishf_level3_x1")]
        public int as_fishf_level3_x1
        {
            get => _as_fishf_level3_x1;
            set => RaisePropertyChanged(() => as_fishf_level3_x1, ref _as_fishf_level3_x1, value);
        }

        [JsonProperty("as_fishf_level3_x2")]
        public int as_fishf_level3_x2
        {
            get => _as_fishf_level3_x2;
            set => RaisePropertyChanged(() => as_fishf_level3_x2, ref _as_fishf_level3_x2, value);
        }

        [JsonProperty("as_fishf_level3_y1")]
        public int as_fishf_level3_y1
        {
            get => _as_fishf_level3_y1;
            set => RaisePropertyChanged(() => as_fishf_level3_y1, ref _as_fishf_level3_y1, value);
        }

        [JsonProperty("as_fishf_level3_y2")]
        public int as_fishf_level3_y2
        {
            get => _as_fishf_level3_y2;
            set => RaisePropertyChanged(() => as_fishf_level3_y2, ref _as_fishf_level3_y2, value);
        }

        /// <summary>
        /// The r group begins. Its twenty properties mirror the f group one for one and differ only
        /// in the letter after fish, in the property name, the JSON key and the backing field
        /// alike.
        /// </summary>
        [JsonProperty("as_fishr_base_x1")]
        public int as_fishr_base_x1
        {
            get => _as_fishr_base_x1;
            set => RaisePropertyChanged(() => as_fishr_base_x1, ref _as_fishr_base_x1, value);
        }

        [JsonProperty("as_fishr_base_x2")]
        public int as_fishr_base_x2
        {
            get => _as_fishr_base_x2;
            set => RaisePropertyChanged(() => as_fishr_base_x2, ref _as_fishr_base_x2, value);
        }

        [JsonProperty("as_fishr_base_x3")]
        public int as_fishr_base_x3
        {
            get => _as_fishr_base_x3;
            set => RaisePropertyChanged(() => as_fishr_base_x3, ref _as_fishr_base_x3, value);
        }

        [JsonProperty("as_fishr_base_x4")]
        public int as_fishr_base_x4
        {
            get => _as_fishr_base_x4;
            set => RaisePropertyChanged(() => as_fishr_base_x4, ref _as_fishr_base_x4, value);
        }

        /// <summary>
        /// As in the f group, the r group's base y values follow its base x values, giving eight
        /// base properties before the levels start.
        /// </summary>
        [JsonProperty("as_fishr_base_y1")]
        public int as_fishr_base_y1
        {
            get => _as_fishr_base_y1;
            set => RaisePropertyChanged(() => as_fishr_base_y1, ref _as_fishr_base_y1, value);
        }

        [JsonProperty("as_fishr_base_y2")]
        public int as_fishr_base_y2
        {
            get => _as_fishr_base_y2;
            set => RaisePropertyChanged(() => as_fishr_base_y2, ref _as_fishr_base_y2, value);
        }

        [JsonProperty("as_fishr_base_y3")]
        public int as_fishr_base_y3
        {
            get => _as_fishr_base_y3;
            set => RaisePropertyChanged(() => as_fishr_base_y3, ref _as_fishr_base_y3, value);
        }

        [JsonProperty("as_fishr_base_y4")]
        public int as_fishr_base_y4
        {
            get => _as_fishr_base_y4;
            set => RaisePropertyChanged(() => as_fishr_base_y4, ref _as_fishr_base_y4, value);
        }

        /// <summary>
        /// The r group's level properties follow the same level 1 to 3 pattern, each with x1, x2,
        /// y1 and y2.
        /// </summary>
        [JsonProperty("as_fishr_level1_x1")]
        public int as_fishr_level1_x1
        {
            get => _as_fishr_level1_x1;
            set => RaisePropertyChanged(() => as_fishr_level1_x1, ref _as_fishr_level1_x1, value);
        }

        [JsonProperty("as_fishr_level1_x2")]
        public int as_fishr_level1_x2
        {
            get => _as_fishr_level1_x2;
            set => RaisePropertyChanged(() => as_fishr_level1_x2, ref _as_fishr_level1_x2, value);
        }

        [JsonProperty("as_fishr_level1_y1")]
        public int as_fishr_level1_y1
        {
            get => _as_fishr_level1_y1;
            set => RaisePropertyChanged(() => as_fishr_level1_y1, ref _as_fishr_level1_y1, value);
        }

        [JsonProperty("as_fishr_level1_y2")]
        public int as_fishr_level1_y2
        {
            get => _as_fishr_level1_y2;
            set => RaisePropertyChanged(() => as_fishr_level1_y2, ref _as_fishr_level1_y2, value);
        }

        [JsonProperty("as_fishr_level2_x1")]
        public int as_fishr_level2_x1
        {
            get => _as_fishr_level2_x1;
            set => RaisePropertyChanged(() => as_fishr_level2_x1, ref _as_fishr_level2_x1, value);
        }

        [JsonProperty("as_fishr_level2_x2")]
        public int as_fishr_level2_x2
        {
            get => _as_fishr_level2_x2;
            set => RaisePropertyChanged(() => as_fishr_level2_x2, ref _as_fishr_level2_x2, value);
        }

        [JsonProperty("as_fishr_level2_y1")]
        public int as_fishr_level2_y1
        {
            get => _as_fishr_level2_y1;
            set => RaisePropertyChanged(() => as_fishr_level2_y1, ref _as_fishr_level2_y1, value);
        }

        [JsonProperty("as_fishr_level2_y2")]
        public int as_fishr_level2_y2
        {
            get => _as_fishr_level2_y2;
            set => RaisePropertyChanged(() => as_fishr_level2_y2, ref _as_fishr_level2_y2, value);
        }

        /// <summary>
        /// Level 3 of the r group closes that group at its twentieth property, making 40 of the 80.
        /// </summary>
        [JsonProperty("as_fishr_level3_x1")]
        public int as_fishr_level3_x1
        {
            get => _as_fishr_level3_x1;
            set => RaisePropertyChanged(() => as_fishr_level3_x1, ref _as_fishr_level3_x1, value);
        }

        [JsonProperty("as_fishr_level3_x2")]
        public int as_fishr_level3_x2
        {
            get => _as_fishr_level3_x2;
            set => RaisePropertyChanged(() => as_fishr_level3_x2, ref _as_fishr_level3_x2, value);
        }

        [JsonProperty("as_fishr_level3_y1")]
        public int as_fishr_level3_y1
        {
            get => _as_fishr_level3_y1;
            set => RaisePropertyChanged(() => as_fishr_level3_y1, ref _as_fishr_level3_y1, value);
        }

        [JsonProperty("as_fishr_level3_y2")]
        public int as_fishr_level3_y2
        {
            get => _as_fishr_level3_y2;
            set => RaisePropertyChanged(() => as_fishr_level3_y2, ref _as_fishr_level3_y2, value);
        }

        /// <summary>
        /// The l group begins, the third of four, with keys that differ from the f group's only by
        /// the letter l after fish.
        /// </summary>
        [JsonProperty("as_fishl_base_x1")]
        public int as_fishl_base_x1
        {
            get => _as_fishl_base_x1;
            set => RaisePropertyChanged(() => as_fishl_base_x1, ref _as_fishl_base_x1, value);
        }

        [JsonProperty("as_fishl_base_x2")]
        public int as_fishl_base_x2
        {
            get => _as_fishl_base_x2;
            set => RaisePropertyChanged(() => as_fishl_base_x2, ref _as_fishl_base_x2, value);
        }

        [JsonProperty("as_fishl_base_x3")]
        public int as_fishl_base_x3
        {
            get => _as_fishl_base_x3;
            set => RaisePropertyChanged(() => as_fishl_base_x3, ref _as_fishl_base_x3, value);
        }

        [JsonProperty("as_fishl_base_x4")]
        public int as_fishl_base_x4
        {
            get => _as_fishl_base_x4;
            set => RaisePropertyChanged(() => as_fishl_base_x4, ref _as_fishl_base_x4, value);
        }

        [JsonProperty("as_fishl_base_y1")]
        public int as_fishl_base_y1
        {
            get => _as_fishl_base_y1;
            set => RaisePropertyChanged(() => as_fishl_base_y1, ref _as_fishl_base_y1, value);
        }

        [JsonProperty("as_fishl_base_y2")]
        public int as_fishl_base_y2
        {
            get => _as_fishl_base_y2;
            set => RaisePropertyChanged(() => as_fishl_base_y2, ref _as_fishl_base_y2, value);
        }

        [JsonProperty("as_fishl_base_y3")]
        public int as_fishl_base_y3
        {
            get => _as_fishl_base_y3;
            set => RaisePropertyChanged(() => as_fishl_base_y3, ref _as_fishl_base_y3, value);
        }

        [JsonProperty("as_fishl_base_y4")]
        public int as_fishl_base_y4
        {
            get => _as_fishl_base_y4;
            set => RaisePropertyChanged(() => as_fishl_base_y4, ref _as_fishl_base_y4, value);
        }

        /// <summary>
        /// The l group's level properties follow. A value loaded for one group never affects
        /// another, since each key maps to exactly one property and field.
        /// </summary>
        [JsonProperty("as_fishl_level1_x1")]
        public int as_fishl_level1_x1
        {
            get => _as_fishl_level1_x1;
            set => RaisePropertyChanged(() => as_fishl_level1_x1, ref _as_fishl_level1_x1, value);
        }

        [JsonProperty("as_fishl_level1_x2")]
        public int as_fishl_level1_x2
        {
            get => _as_fishl_level1_x2;
            set => RaisePropertyChanged(() => as_fishl_level1_x2, ref _as_fishl_level1_x2, value);
        }

        [JsonProperty("as_fishl_level1_y1")]
        public int as_fishl_level1_y1
        {
            get => _as_fishl_level1_y1;
            set => RaisePropertyChanged(() => as_fishl_level1_y1, ref _as_fishl_level1_y1, value);
        }

        [JsonProperty("as_fishl_level1_y2")]
        public int as_fishl_level1_y2
        {
            get => _as_fishl_level1_y2;
            set => RaisePropertyChanged(() => as_fishl_level1_y2, ref _as_fishl_level1_y2, value);
        }

        [JsonProperty("as_fishl_level2_x1")]
        public int as_fishl_level2_x1
        {
            get => _as_fishl_level2_x1;
            set => RaisePropertyChanged(() => as_fishl_level2_x1, ref _as_fishl_level2_x1, value);
        }

        [JsonProperty("as_fishl_level2_x2")]
        public int as_fishl_level2_x2
        {
            get => _as_fishl_level2_x2;
            set => RaisePropertyChanged(() => as_fishl_level2_x2, ref _as_fishl_level2_x2, value);
        }

        [JsonProperty("as_fishl_level2_y1")]
        public int as_fishl_level2_y1
        {
            get => _as_fishl_level2_y1;
            set => RaisePropertyChanged(() => as_fishl_level2_y1, ref _as_fishl_level2_y1, value);
        }

        [JsonProperty("as_fishl_level2_y2")]
        public int as_fishl_level2_y2
        {
            get => _as_fishl_level2_y2;
            set => RaisePropertyChanged(() => as_fishl_level2_y2, ref _as_fishl_level2_y2, value);
        }

        /// <summary>
        /// Level 3 of the l group brings the count to 60 of the 80 properties.
        /// </summary>
        [JsonProperty("as_fishl_level3_x1")]
        public int as_fishl_level3_x1
        {
            get => _as_fishl_level3_x1;
            set => RaisePropertyChanged(() => as_fishl_level3_x1, ref _as_fishl_level3_x1, value);
        }

        [JsonProperty("as_fishl_level3_x2")]
        public int as_fishl_level3_x2
        {
            get => _as_fishl_level3_x2;
            set => RaisePropertyChanged(() => as_fishl_level3_x2, ref _as_fishl_level3_x2, value);
        }

        [JsonProperty("as_fishl_level3_y1")]
        public int as_fishl_level3_y1
        {
            get => _as_fishl_level3_y1;
            set => RaisePropertyChanged(() => as_fishl_level3_y1, ref _as_fishl_level3_y1, value);
        }

        [JsonProperty("as_fishl_level3_y2")]
        public int as_fishl_level3_y2
        {
            get => _as_fishl_level3_y2;
            set => RaisePropertyChanged(() => as_fishl_level3_y2, ref _as_fishl_level3_y2, value);
        }

        /// <summary>
        /// The b group begins, the last of the four. Its base values use the same x1 to x4 and y1
        /// to y4 suffixes as the other groups.
        /// </summary>
        [JsonProperty("as_fishb_base_x1")]
        public int as_fishb_base_x1
        {
            get => _as_fishb_base_x1;
            set => RaisePropertyChanged(() => as_fishb_base_x1, ref _as_fishb_base_x1, value);
        }

        [JsonProperty("as_fishb_base_x2")]
        public int as_fishb_base_x2
        {
            get => _as_fishb_base_x2;
            set => RaisePropertyChanged(() => as_fishb_base_x2, ref _as_fishb_base_x2, value);
        }

        [JsonProperty("as_fishb_base_x3")]
        public int as_fishb_base_x3
        {
            get => _as_fishb_base_x3;
            set => RaisePropertyChanged(() => as_fishb_base_x3, ref _as_fishb_base_x3, value);
        }

        [JsonProperty("as_fishb_base_x4")]
        public int as_fishb_base_x4
        {
            get => _as_fishb_base_x4;
            set => RaisePropertyChanged(() => as_fishb_base_x4, ref _as_fishb_base_x4, value);
        }

        [JsonProperty("as_fishb_base_y1")]
        public int as_fishb_base_y1
        {
            get => _as_fishb_base_y1;
            set => RaisePropertyChanged(() => as_fishb_base_y1, ref _as_fishb_base_y1, value);
        }

        [JsonProperty("as_fishb_base_y2")]
        public int as_fishb_base_y2
        {
            get => _as_fishb_base_y2;
            set => RaisePropertyChanged(() => as_fishb_base_y2, ref _as_fishb_base_y2, value);
        }

        [JsonProperty("as_fishb_base_y3")]
        public int as_fishb_base_y3
        {
            get => _as_fishb_base_y3;
            set => RaisePropertyChanged(() => as_fishb_base_y3, ref _as_fishb_base_y3, value);
        }

        [JsonProperty("as_fishb_base_y4")]
        public int as_fishb_base_y4
        {
            get => _as_fishb_base_y4;
            set => RaisePropertyChanged(() => as_fishb_base_y4, ref _as_fishb_base_y4, value);
        }

        /// <summary>
        /// The b group's level properties start here, with the same twelve-property layout as the
        /// levels of every other group.
        /// </summary>
        [JsonProperty("as_fishb_level1_x1")]
        public int as_fishb_level1_x1
        {
            get => _as_fishb_level1_x1;
            set => RaisePropertyChanged(() => as_fishb_level1_x1, ref _as_fishb_level1_x1, value);
        }

        [JsonProperty("as_fishb_level1_x2")]
        public int as_fishb_level1_x2
        {
            get => _as_fishb_level1_x2;
            set => RaisePropertyChanged(() => as_fishb_level1_x2, ref _as_fishb_level1_x2, value);
        }

        [JsonProperty("as_fishb_level1_y1")]
        public int as_fishb_level1_y1
        {
            get => _as_fishb_level1_y1;
            set => RaisePropertyChanged(() => as_fishb_level1_y1, ref _as_fishb_level1_y1, value);
        }

        [JsonProperty("as_fishb_level1_y2")]
        public int as_fishb_level1_y2
        {
            get => _as_fishb_level1_y2;
            set => RaisePropertyChanged(() => as_fishb_level1_y2, ref _as_fishb_level1_y2, value);
        }

        [JsonProperty("as_fishb_level2_x1")]
        public int as_fishb_level2_x1
        {
            get => _as_fishb_level2_x1;
            set => RaisePropertyChanged(() => as_fishb_level2_x1, ref _as_fishb_level2_x1, value);
        }

        [JsonProperty("as_fishb_level2_x2")]
        public int as_fishb_level2_x2
        {
            get => _as_fishb_level2_x2;
            set => RaisePropertyChanged(() => as_fishb_level2_x2, ref _as_fishb_level2_x2, value);
        }

        [JsonProperty("as_fishb_level2_y1")]
        public int as_fishb_level2_y1
        {
            get => _as_fishb_level2_y1;
            set => RaisePropertyChanged(() => as_fishb_level2_y1, ref _as_fishb_level2_y1, value);
        }

        [JsonProperty("as_fishb_level2_y2")]
        public int as_fishb_level2_y2
        {
            get => _as_fishb_level2_y2;
            set => RaisePropertyChanged(() => as_fishb_level2_y2, ref _as_fishb_level2_y2, value);
        }

        /// <summary>
        /// The b group's level 3 holds the final four properties of the class.
        /// </summary>
        [JsonProperty("as_fishb_level3_x1")]
        public int as_fishb_level3_x1
        {
            get => _as_fishb_level3_x1;
            set => RaisePropertyChanged(() => as_fishb_level3_x1, ref _as_fishb_level3_x1, value);
        }

        [JsonProperty("as_fishb_level3_x2")]
        public int as_fishb_level3_x2
        {
            get => _as_fishb_level3_x2;
            set => RaisePropertyChanged(() => as_fishb_level3_x2, ref _as_fishb_level3_x2, value);
        }

        [JsonProperty("as_fishb_level3_y1")]
        public int as_fishb_level3_y1
        {
            get => _as_fishb_level3_y1;
            set => RaisePropertyChanged(() => as_fishb_level3_y1, ref _as_fishb_level3_y1, value);
        }

        /// <summary>
        /// This is the last of the 80 properties. None is marked to be skipped, so each of these 80
        /// keys appears whenever Newtonsoft.Json serializes an instance, each carrying the current
        /// int value, including values still at 0.
        /// </summary>
        [JsonProperty("as_fishb_level3_y2")]
        public int as_fishb_level3_y2
        {
            get => _as_fishb_level3_y2;
            set => RaisePropertyChanged(() => as_fishb_level3_y2, ref _as_fishb_level3_y2, value);
        }
    }
}
