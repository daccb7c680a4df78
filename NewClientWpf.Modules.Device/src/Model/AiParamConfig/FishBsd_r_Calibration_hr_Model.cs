/*
 * Carries twenty integer calibration settings, keyed in JSON as as_fishr_ followed by a group and
 * an index, as properties a view can bind to. A private field backs each one. Getters return that
 * field directly. Setters pass the field by ref and the incoming value to RaisePropertyChanged
 * from ModelBase, so that call decides the storing and notification. There are eight base values
 * and three level groups of four, with no calculation or cross-checks between them.
 */
using Newtonsoft.Json;
using System.Windows;
using System.Windows.Controls;

namespace NewClientWpf.Modules.Device.Model.AiParamConfig
{
    /// <summary>
    /// The class has no constructor or methods. Every field therefore starts at 0 until a setter or
    /// deserialization supplies a value.
    /// </summary>
    public class FishBsd_r_Calibration_hr_Model : ModelBase
    {
        #region  属性

        /// <summary>
        /// Newtonsoft.Json matches on the attribute string rather than the property name. Renaming
        /// the property is safe for stored JSON, but changing the key is not. Deserializing
        /// {"as_fishr_base_x1": -2} passes -2 to this setter unchanged.
        /// </summary>
        private int _as_fishr_base_x1;
        /// <summary>
        /// 头尾方向，头朝右，尾朝左
        /// </summary>
        [JsonProperty("as_fishr_base_x1")]
        public int as_fishr_base_x1
        {
            get => _as_fishr_base_x1;
            // The expression lambda gives RaisePropertyChanged a reference to the property that a
            // rename keeps in step. The ref field means the new value is stored only if that
            // method assigns it, and no bounds are enforced in this setter.
            set => RaisePropertyChanged(() => as_fishr_base_x1, ref _as_fishr_base_x1, value);
        }

        private int _as_fishr_base_x2;
        /// <summary>
        /// 上下方向，上方为背侧?
        /// </summary>
        [JsonProperty("as_fishr_base_x2")]
        public int as_fishr_base_x2
        {
            get => _as_fishr_base_x2;
            set => RaisePropertyChanged(() => as_fishr_base_x2, ref _as_fishr_base_x2, value);
        }

        private int _as_fishr_base_x3;
        /// <summary>
        /// 复归系数左
        /// </summary>
        [JsonProperty("as_fishr_base_x3")]
        public int as_fishr_base_x3
        {
            get => _as_fishr_base_x3;
            set => RaisePropertyChanged(() => as_fishr_base_x3, ref _as_fishr_base_x3, value);
        }

        private int _as_fishr_base_x4;
        /// <summary>
        /// 复归系数右
        /// </summary>
        [JsonProperty("as_fishr_base_x4")]
        public int as_fishr_base_x4
        {
            get => _as_fishr_base_x4;
            set => RaisePropertyChanged(() => as_fishr_base_x4, ref _as_fishr_base_x4, value);
        }

        /// <summary>
        /// The base y entries are four unrelated ints as far as this class goes. Setting one never
        /// touches another, so any relation between them must be kept by the caller.
        /// </summary>
        private int _as_fishr_base_y1;
        /// <summary>
        /// 经验居中list左项
        /// </summary>
        [JsonProperty("as_fishr_base_y1")]
        public int as_fishr_base_y1
        {
            get => _as_fishr_base_y1;
            set => RaisePropertyChanged(() => as_fishr_base_y1, ref _as_fishr_base_y1, value);
        }

        private int _as_fishr_base_y2;
        /// <summary>
        /// 经验居中list右项
        /// </summary>
        [JsonProperty("as_fishr_base_y2")]
        public int as_fishr_base_y2
        {
            get => _as_fishr_base_y2;
            set => RaisePropertyChanged(() => as_fishr_base_y2, ref _as_fishr_base_y2, value);
        }

        private int _as_fishr_base_y3;
        /// <summary>
        /// 经验居中list右项
        /// </summary>
        [JsonProperty("as_fishr_base_y3")]
        public int as_fishr_base_y3
        {
            get => _as_fishr_base_y3;
            set => RaisePropertyChanged(() => as_fishr_base_y3, ref _as_fishr_base_y3, value);
        }

        private int _as_fishr_base_y4;
        /// <summary>
        /// 经验居中list右项
        /// </summary>
        [JsonProperty("as_fishr_base_y4")]
        public int as_fishr_base_y4
        {
            get => _as_fishr_base_y4;
            set => RaisePropertyChanged(() => as_fishr_base_y4, ref _as_fishr_base_y4, value);
        }

        /// <summary>
        /// Each of the three level groups stores x1, x2, y1 and y2 as its own property and key. New
        /// entries must follow the same backing field, JsonProperty and setter form to be
        /// serialized and notified.
        /// </summary>
        private int _as_fishr_level1_x1;
        /// <summary>
        /// 背景椭圆1长轴半径
        /// </summary>
        [JsonProperty("as_fishr_level1_x1")]
        public int as_fishr_level1_x1
        {
            get => _as_fishr_level1_x1;
            set => RaisePropertyChanged(() => as_fishr_level1_x1, ref _as_fishr_level1_x1, value);
        }

        private int _as_fishr_level1_x2;
        /// <summary>
        /// 背景椭圆1短轴半径
        /// </summary>
        [JsonProperty("as_fishr_level1_x2")]
        public int as_fishr_level1_x2
        {
            get => _as_fishr_level1_x2;
            set => RaisePropertyChanged(() => as_fishr_level1_x2, ref _as_fishr_level1_x2, value);
        }

        /// <summary>
        /// Although this property and the next carry no doc summary, they serialize under their
        /// keys and notify on set just like the documented settings around them.
        /// </summary>
        private int _as_fishr_level1_y1;
        [JsonProperty("as_fishr_level1_y1")]
        public int as_fishr_level1_y1
        {
            get => _as_fishr_level1_y1;
            set => RaisePropertyChanged(() => as_fishr_level1_y1, ref _as_fishr_level1_y1, value);
        }

        private int _as_fishr_level1_y2;
        [JsonProperty("as_fishr_level1_y2")]
        public int as_fishr_level1_y2
        {
            get => _as_fishr_level1_y2;
            set => RaisePropertyChanged(() => as_fishr_level1_y2, ref _as_fishr_level1_y2, value);
        }

        private int _as_fishr_level2_x1;
        /// <summary>
        /// 背景椭圆2长轴半径
        /// </summary>
        [JsonProperty("as_fishr_level2_x1")]
        public int as_fishr_level2_x1
        {
            get => _as_fishr_level2_x1;
            set => RaisePropertyChanged(() => as_fishr_level2_x1, ref _as_fishr_level2_x1, value);
        }

        private int _as_fishr_level2_x2;
        /// <summary>
        /// 背景椭圆2短轴半径
        /// </summary>
        [JsonProperty("as_fishr_level2_x2")]
        public int as_fishr_level2_x2
        {
            get => _as_fishr_level2_x2;
            set => RaisePropertyChanged(() => as_fishr_level2_x2, ref _as_fishr_level2_x2, value);
        }

        private int _as_fishr_level2_y1;
        /// <summary>
        /// 背景椭圆2长轴半径1.... 
        /// </summary>
        [JsonProperty("as_fishr_level2_y1")]
        public int as_fishr_level2_y1
        {
            get => _as_fishr_level2_y1;
            set => RaisePropertyChanged(() => as_fishr_level2_y1, ref _as_fishr_level2_y1, value);
        }

        private int _as_fishr_level2_y2;
        /// <summary>
        /// 背景椭圆2长轴半径2....
        /// </summary>
        [JsonProperty("as_fishr_level2_y2")]
        public int as_fishr_level2_y2
        {
            get => _as_fishr_level2_y2;
            set => RaisePropertyChanged(() => as_fishr_level2_y2, ref _as_fishr_level2_y2, value);
        }

        /// <summary>
        /// Level 3 mirrors levels 1 and 2 in layout. No code here compares values across levels, so
        /// one group can be changed without the others.
        /// </summary>
        private int _as_fishr_level3_x1;
        /// <summary>
        /// 背景椭圆3长轴半径
        /// </summary>
        [JsonProperty("as_fishr_level3_x1")]
        public int as_fishr_level3_x1
        {
            get => _as_fishr_level3_x1;
            set => RaisePropertyChanged(() => as_fishr_level3_x1, ref _as_fishr_level3_x1, value);
        }

        private int _as_fishr_level3_x2;
        /// <summary>
        /// 背景椭圆3短轴半径
        /// </summary>
        [JsonProperty("as_fishr_level3_x2")]
        public int as_fishr_level3_x2
        {
            get => _as_fishr_level3_x2;
            set => RaisePropertyChanged(() => as_fishr_level3_x2, ref _as_fishr_level3_x2, value);
        }

        private int _as_fishr_level3_y1;
        /// <summary>
        /// 背景椭圆3长轴半径1.。。。
        /// </summary>
        [JsonProperty("as_fishr_level3_y1")]
        public int as_fishr_level3_y1
        {
            get => _as_fishr_level3_y1;
            set => RaisePropertyChanged(() => as_fishr_level3_y1, ref _as_fishr_level3_y1, value);
        }

        /// <summary>
        /// This is the last setting. If the JSON has no as_fishr_level3_y2 key, the setter is not
        /// called, and the property stays 0 on a fresh instance or keeps its prior value on an
        /// existing one.
        /// </summary>
        private int _as_fishr_level3_y2;
        /// <summary>
        /// 长轴半径2。。。
        /// </summary>
        [JsonProperty("as_fishr_level3_y2")]
        public int as_fishr_level3_y2
        {
            get => _as_fishr_level3_y2;
            set => RaisePropertyChanged(() => as_fishr_level3_y2, ref _as_fishr_level3_y2, value);
        }



        #endregion
    }
}
