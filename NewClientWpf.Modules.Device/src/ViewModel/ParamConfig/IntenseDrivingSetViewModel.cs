/*
 * Backs the intense driving settings page by passing loading, saving and change detection to an
 * IntenseDrivingSetModel created in the constructor.
 */
using NewClientWpf.Modules.Device.Model.ParamConfig;

namespace NewClientWpf.Modules.Device.ViewModel.ParamConfig
{
    public class IntenseDrivingSetViewModel : ParamBaseViewModel
    {
        public IntenseDrivingSetViewModel()
        {
            CurrentData = new IntenseDrivingSetModel();
        }

        /// <summary>
        /// Get-only and assigned once in the constructor, so this model is never null or replaced.
        /// </summary>
        public IntenseDrivingSetModel CurrentData { get; }

        public override void LoadParams(string cfgStr)
        {
            CurrentData?.LoadParams(cfgStr);
        }

        public override string SaveParams(bool saveAllParams = false)
        {
            return CurrentData?.FormatParams(saveAllParams);
        }

        public override bool IsDataChanged()
        {
            return CurrentData.IsDataChanged();
        }
    }
}
