namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// Encoding and preview choice of one channel of the display page.
    /// </summary>
    public class DisplayItemModel : ModelBase
    {
        private string _enc;
        public string Enc { get => _enc; set => RaisePropertyChanged(() => Enc, ref _enc, value); }

        private string _preview;
        public string Preview { get => _preview; set => RaisePropertyChanged(() => Preview, ref _preview, value); }
    }
}
