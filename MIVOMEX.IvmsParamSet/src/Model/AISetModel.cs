using MIVOMEX.ParamSet.CommonStructs;

namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// AI algorithm settings (ADAS, DSM, blind spot, fish-eye, belt, cargo...). The page shows a
    /// field only when the device sends its key; the keys checked before saving are exposed here.
    /// </summary>
    [ParamBlock("AISet")]
    public class AISetModel : BlockParamModel
    {
        public string BsdAlgType
        {
            get { return GetValue(nameof(BsdAlgType)); }
            set { SetValue(nameof(BsdAlgType), value); }
        }

        public string BsdRFAlgType
        {
            get { return GetValue(nameof(BsdRFAlgType)); }
            set { SetValue(nameof(BsdRFAlgType), value); }
        }

        public string FishBsdFAlgType
        {
            get { return GetValue(nameof(FishBsdFAlgType)); }
            set { SetValue(nameof(FishBsdFAlgType), value); }
        }

        public string FishBsdRAlgType
        {
            get { return GetValue(nameof(FishBsdRAlgType)); }
            set { SetValue(nameof(FishBsdRAlgType), value); }
        }

        public string FishBsdBAlgType
        {
            get { return GetValue(nameof(FishBsdBAlgType)); }
            set { SetValue(nameof(FishBsdBAlgType), value); }
        }

        public string FishBsdLAlgType
        {
            get { return GetValue(nameof(FishBsdLAlgType)); }
            set { SetValue(nameof(FishBsdLAlgType), value); }
        }

        /// <summary>
        /// Position chosen for the front blind-spot alarm when the device lets it switch sides.
        /// </summary>
        public string IsChoiceRfOrLf
        {
            get { return GetValue(nameof(IsChoiceRfOrLf)); }
            set { SetValue(nameof(IsChoiceRfOrLf), value); }
        }

        /// <summary>
        /// Position chosen for the rear blind-spot alarm when the device lets it switch sides.
        /// </summary>
        public string IsChoiceRrOrLr
        {
            get { return GetValue(nameof(IsChoiceRrOrLr)); }
            set { SetValue(nameof(IsChoiceRrOrLr), value); }
        }

        public string AiProvinceBase
        {
            get { return GetValue(nameof(AiProvinceBase)); }
            set { SetValue(nameof(AiProvinceBase), value); }
        }
    }
}
