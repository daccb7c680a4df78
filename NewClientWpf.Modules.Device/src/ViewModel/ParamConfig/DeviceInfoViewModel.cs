using NewClientWpf.Modules.Device.Model.ParamConfig;

namespace NewClientWpf.Modules.Device.ViewModel.ParamConfig
{
    /// <summary>
    /// Device identity page; loading, saving and the change check are passed on to the model. A
    /// save to several devices leaves this page out, since the identity is each device's own.
    /// </summary>
    public class DeviceInfoViewModel : ParamBaseViewModel
    {
        public DeviceInfoViewModel()
        {
            CurrentData = new DeviceInfoModel();
        }

        public DeviceInfoModel CurrentData { get; }

        public override void LoadParams(string cfgStr)
        {
            CurrentData.LoadParams(cfgStr);
        }

        public override string SaveParams(bool saveAllParams = false)
        {
            return CurrentData.FormatParams(saveAllParams);
        }

        public override bool IsDataChanged()
        {
            return CurrentData.IsDataChanged();
        }
    }
}
