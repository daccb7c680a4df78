/*
 * Follows the same pattern for GB28181 settings: the constructor creates the model, and
 * LoadParams, SaveParams and IsDataChanged each pass straight through to it.
 */
using MIVOMEX.ParamSet.Model;

namespace MIVOMEX.ParamSet.ViewModel
{
    public class GB28181ParamSetViewModel : ParamBaseViewModel
    {
        public GB28181ParamSetViewModel()
        {
            CurrentData = new GB28181SetModel();
        }

        public GB28181SetModel CurrentData { get; private set; }

        public override void LoadParams(string cfgStr)
        {
            CurrentData?.LoadParams(cfgStr);
        }

        /// <summary>
        /// saveToMulti is not used; only saveAllParams is forwarded to FormatParams.
        /// </summary>
        public override string SaveParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            return CurrentData?.FormatParams(saveAllParams);
        }

        public override bool IsDataChanged()
        {
            return CurrentData.IsDataChanged();
        }
    }
}
