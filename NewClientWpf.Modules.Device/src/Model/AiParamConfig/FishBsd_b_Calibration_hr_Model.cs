/*
 * Holds twenty integer calibration values under fixed JSON keys: a base group of four x and four y
 * values, and three numbered levels with two x and two y values each. The properties are plain int
 * slots with no range or ordering checks, so any rule about how base and level values relate must
 * be enforced where they are filled or read. Each setter routes through
 * ModelBase.RaisePropertyChanged with a lambda naming the property and the backing field by
 * reference.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Modules.Device.Model.AiParamConfig
{
    public class FishBsd_b_Calibration_hr_Model : ModelBase{
            /// <summary>
            /// The base group declares x1 to x4 first and then y1 to y4, so index n pairs
            /// as_fishb_base_xn with as_fishb_base_yn, not with the next field in the file.
            /// </summary>
            private int _as_fishb_base_x1;
            [JsonProperty("as_fishb_base_x1")]
            public int as_fishb_base_x1
            {
                set { this.RaisePropertyChanged<int>(() => as_fishb_base_x1, ref _as_fishb_base_x1, value); }
                get { return _as_fishb_base_x1; }
            }
        
            private int _as_fishb_base_x2;
            [JsonProperty("as_fishb_base_x2")]
            public int as_fishb_base_x2
            {
                set { this.RaisePropertyChanged<int>(() => as_fishb_base_x2, ref _as_fishb_base_x2, value); }
                get { return _as_fishb_base_x2; }
            }
        
            private int _as_fishb_base_x3;
            [JsonProperty("as_fishb_base_x3")]
            public int as_fishb_base_x3
            {
                set { this.RaisePropertyChanged<int>(() => as_fishb_base_x3, ref _as_fishb_base_x3, value); }
                get { return _as_fishb_base_x3; }
            }
        
            private int _as_fishb_base_x4;
            [JsonProperty("as_fishb_base_x4")]
            public int as_fishb_base_x4
            {
                set { this.RaisePropertyChanged<int>(() => as_fishb_base_x4, ref _as_fishb_base_x4, value); }
                get { return _as_fishb_base_x4; }
            }
        
            /// <summary>
            /// The y values restart at 1 and run in the same order as the x values above, so
            /// as_fishb_base_y1 matches as_fishb_base_x1.
            /// </summary>
            private int _as_fishb_base_y1;
            [JsonProperty("as_fishb_base_y1")]
            public int as_fishb_base_y1
            {
                set { this.RaisePropertyChanged<int>(() => as_fishb_base_y1, ref _as_fishb_base_y1, value); }
                get { return _as_fishb_base_y1; }
            }
        
            private int _as_fishb_base_y2;
            [JsonProperty("as_fishb_base_y2")]
            public int as_fishb_base_y2
            {
                set { this.RaisePropertyChanged<int>(() => as_fishb_base_y2, ref _as_fishb_base_y2, value); }
                get { return _as_fishb_base_y2; }
            }
        
            private int _as_fishb_base_y3;
            [JsonProperty("as_fishb_base_y3")]
            public int as_fishb_base_y3
            {
                set { this.RaisePropertyChanged<int>(() => as_fishb_base_y3, ref _as_fishb_base_y3, value); }
                get { return _as_fishb_base_y3; }
            }
        
            /// <summary>
            /// A base key missing from the JSON leaves its field at 0, the same as an explicit 0,
            /// since int has no separate empty state.
            /// </summary>
            private int _as_fishb_base_y4;
            [JsonProperty("as_fishb_base_y4")]
            public int as_fishb_base_y4
            {
                set { this.RaisePropertyChanged<int>(() => as_fishb_base_y4, ref _as_fishb_base_y4, value); }
                get { return _as_fishb_base_y4; }
            }
        
            /// <summary>
            /// Each level block has the same four-field shape, x1, x2, y1, y2, with only the level
            /// number in the key changing; unlike the base group, x and y are interleaved per level
            /// rather than grouped.
            /// </summary>
            private int _as_fishb_level1_x1;
            [JsonProperty("as_fishb_level1_x1")]
            public int as_fishb_level1_x1
            {
                // Key, property name, backing field and lambda all carry level1 here; if the
                // JsonProperty string drifted from the property name, the value would still
                // serialize, but under the string's key.
                set { this.RaisePropertyChanged<int>(() => as_fishb_level1_x1, ref _as_fishb_level1_x1, value); }
                get { return _as_fishb_level1_x1; }
            }
        
            private int _as_fishb_level1_x2;
            [JsonProperty("as_fishb_level1_x2")]
            public int as_fishb_level1_x2
            {
                set { this.RaisePropertyChanged<int>(() => as_fishb_level1_x2, ref _as_fishb_level1_x2, value); }
                get { return _as_fishb_level1_x2; }
            }
        
            private int _as_fishb_level1_y1;
            [JsonProperty("as_fishb_level1_y1")]
            public int as_fishb_level1_y1
            {
                set { this.RaisePropertyChanged<int>(() => as_fishb_level1_y1, ref _as_fishb_level1_y1, value); }
                get { return _as_fishb_level1_y1; }
            }
        
            private int _as_fishb_level1_y2;
            [JsonProperty("as_fishb_level1_y2")]
            public int as_fishb_level1_y2
            {
                set { this.RaisePropertyChanged<int>(() => as_fishb_level1_y2, ref _as_fishb_level1_y2, value); }
                get { return _as_fishb_level1_y2; }
            }
        
            /// <summary>
            /// Level 2 repeats the level 1 layout, so the x1/y1 and x2/y2 pairs line up the same
            /// way across all three levels.
            /// </summary>
            private int _as_fishb_level2_x1;
            [JsonProperty("as_fishb_level2_x1")]
            public int as_fishb_level2_x1
            {
                set { this.RaisePropertyChanged<int>(() => as_fishb_level2_x1, ref _as_fishb_level2_x1, value); }
                get { return _as_fishb_level2_x1; }
            }
        
            private int _as_fishb_level2_x2;
            [JsonProperty("as_fishb_level2_x2")]
            public int as_fishb_level2_x2
            {
                set { this.RaisePropertyChanged<int>(() => as_fishb_level2_x2, ref _as_fishb_level2_x2, value); }
                get { return _as_fishb_level2_x2; }
            }
        
            private int _as_fishb_level2_y1;
            [JsonProperty("as_fishb_level2_y1")]
            public int as_fishb_level2_y1
            {
                set { this.RaisePropertyChanged<int>(() => as_fishb_level2_y1, ref _as_fishb_level2_y1, value); }
                get { return _as_fishb_level2_y1; }
            }
        
            private int _as_fishb_level2_y2;
            [JsonProperty("as_fishb_level2_y2")]
            public int as_fishb_level2_y2
            {
                set { this.RaisePropertyChanged<int>(() => as_fishb_level2_y2, ref _as_fishb_level2_y2, value); }
                get { return _as_fishb_level2_y2; }
            }
        
            /// <summary>
            /// Level 3 is the last block; adding a level means copying one whole block and renaming
            /// the key, property, field and lambda in all four properties.
            /// </summary>
            private int _as_fishb_level3_x1;
            [JsonProperty("as_fishb_level3_x1")]
            public int as_fishb_level3_x1
            {
                set { this.RaisePropertyChanged<int>(() => as_fishb_level3_x1, ref _as_fishb_level3_x1, value); }
                get { return _as_fishb_level3_x1; }
            }
        
            private int _as_fishb_level3_x2;
            [JsonProperty("as_fishb_level3_x2")]
            public int as_fishb_level3_x2
            {
                set { this.RaisePropertyChanged<int>(() => as_fishb_level3_x2, ref _as_fishb_level3_x2, value); }
                get { return _as_fishb_level3_x2; }
            }
        
            private int _as_fishb_level3_y1;
            [JsonProperty("as_fishb_level3_y1")]
            public int as_fishb_level3_y1
            {
                set { this.RaisePropertyChanged<int>(() => as_fishb_level3_y1, ref _as_fishb_level3_y1, value); }
                get { return _as_fishb_level3_y1; }
            }
        
            /// <summary>
            /// Like every field here, this one is an int, so a caller holding a fractional value
            /// has to round it before assigning.
            /// </summary>
            private int _as_fishb_level3_y2;
            [JsonProperty("as_fishb_level3_y2")]
            public int as_fishb_level3_y2
            {
                set { this.RaisePropertyChanged<int>(() => as_fishb_level3_y2, ref _as_fishb_level3_y2, value); }
                get { return _as_fishb_level3_y2; }
            }
        

    }
}
