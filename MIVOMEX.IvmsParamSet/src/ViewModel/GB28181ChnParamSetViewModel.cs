/*
 * Wraps a GB28181 channel parameter model for the view: loading, formatting for save and change
 * detection are all passed to the model created in the constructor.
 */
using MIVOMEX.ParamSet.Model;

namespace MIVOMEX.ParamSet.ViewModel
{
    public class GB28181ChnParamSetViewModel : ParamBaseViewModel
    {
        public GB28181ChnParamSetViewModel()
        {
            CurrentData = new GB28181ChnParamSetModel();
        }

        public GB28181ChnParamSetModel CurrentData { get; private set; }

        public override void LoadParams(string cfgStr)
        {
            CurrentData?.LoadParams(cfgStr);
        }

        public override string SaveParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            // saveToMulti is ignored; only saveAllParams reaches the model.
            return CurrentData?.FormatParams(saveAllParams);
        }

        public override bool IsDataChanged()
        {
            return CurrentData.IsDataChanged();
        }
    }
}
