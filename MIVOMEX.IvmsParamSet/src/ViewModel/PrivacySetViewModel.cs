/*
 * Wraps a PrivacySetModel for its settings page, passing configuration text to the model on load
 * and returning the model's formatted text and change state; saveToMulti is ignored.
 */
using MIVOMEX.ParamSet.Model;

namespace MIVOMEX.ParamSet.ViewModel
{
    public class PrivacySetViewModel: ParamBaseViewModel
    {
        public PrivacySetViewModel()
        {
            CurrentData = new PrivacySetModel();

        }
        public PrivacySetModel CurrentData { get; private set; }
        public int MaxChnNum { get; set; }
        public override void LoadParams(string cfgStr)
        {
            CurrentData.LoadParams(cfgStr);
        }
        public override string SaveParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            return CurrentData.FormatParams(saveAllParams);
        }
        public override bool IsDataChanged() { return CurrentData.IsDataChanged(); }
    }
}
