namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// One channel mode a terminal model offers, as ChannelModes.xml lists it: the mode's value
    /// and the number of inputs of each kind.
    /// </summary>
    public class VideoInModeItemModel : ModelBase
    {
        private string _AHD_1080P;
        private string _AHD_720P;
        private string _CVBS_960H;
        private int _index;
        private string _IPC_1080P;
        private string _IPC_720P;
        private bool _isChecked;
        private string _modeValue;

        public bool IsChecked
        {
            get => _isChecked;
            set => Set(() => IsChecked, ref _isChecked, value);
        }

        public int Index
        {
            get => _index;
            set => Set(() => Index, ref _index, value);
        }

        public string CVBS_960H
        {
            get => _CVBS_960H;
            set => Set(() => CVBS_960H, ref _CVBS_960H, value);
        }

        public string AHD_720P
        {
            get => _AHD_720P;
            set => Set(() => AHD_720P, ref _AHD_720P, value);
        }

        public string AHD_1080P
        {
            get => _AHD_1080P;
            set => Set(() => AHD_1080P, ref _AHD_1080P, value);
        }

        public string IPC_1080P
        {
            get => _IPC_1080P;
            set => Set(() => IPC_1080P, ref _IPC_1080P, value);
        }

        public string IPC_720P
        {
            get => _IPC_720P;
            set => Set(() => IPC_720P, ref _IPC_720P, value);
        }

        public string ModeValue
        {
            get => _modeValue;
            set => Set(() => ModeValue, ref _modeValue, value);
        }
    }
}
