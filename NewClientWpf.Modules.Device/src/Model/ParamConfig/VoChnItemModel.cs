namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// One video output of the display page: the output channel and the input channel mapped to it.
    /// </summary>
    public class VoChnItemModel : ModelBase
    {
        private int _voChn;
        public int VoChn { get => _voChn; set => RaisePropertyChanged(() => VoChn, ref _voChn, value); }

        private int _viChnMap;
        public int ViChnMap { get => _viChnMap; set => RaisePropertyChanged(() => ViChnMap, ref _viChnMap, value); }
    }
}
