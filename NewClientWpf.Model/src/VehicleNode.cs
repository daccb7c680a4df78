using NewClientWpf.Infrastructure;

namespace NewClientWpf.Model
{
    /// <summary>
    /// A device node of the vehicle tree; its children are the channel nodes.
    /// </summary>
    public class VehicleNode : DeviceNode
    {
        private string _devId;
        public string DevId { get => _devId; set => Set(() => DevId, ref _devId, value); }
        private int _devType;
        public int DevType { get => _devType; set => Set(() => DevType, ref _devType, value); }
        private int _protocolType;
        public int ProtocolType { get => _protocolType; set => Set(() => ProtocolType, ref _protocolType, value); }
        private int _peripheralProtocol;
        public int PeripheralProtocol { get => _peripheralProtocol; set => Set(() => PeripheralProtocol, ref _peripheralProtocol, value); }
        private bool _isGpsDataFromThirdParty;
        public bool IsGpsDataFromThirdParty { get => _isGpsDataFromThirdParty; set => Set(() => IsGpsDataFromThirdParty, ref _isGpsDataFromThirdParty, value); }
        private string _relatedDevId;
        public string RelatedDevId { get => _relatedDevId; set => Set(() => RelatedDevId, ref _relatedDevId, value); }
        private int _isOnline;
        /// <summary>1 online, 0 offline.</summary>
        public int IsOnline { get => _isOnline; set => Set(() => IsOnline, ref _isOnline, value); }
        private int _channelNum;
        public int ChannelNum { get => _channelNum; set => Set(() => ChannelNum, ref _channelNum, value); }
        private string[] _channels;
        public string[] Channels { get => _channels; set => Set(() => Channels, ref _channels, value); }
        private int _ioNum;
        public int IoNum { get => _ioNum; set => Set(() => IoNum, ref _ioNum, value); }
        private string[] _ioNames;
        public string[] IoNames { get => _ioNames; set => Set(() => IoNames, ref _ioNames, value); }
        private string _sim;
        public string Sim { get => _sim; set => Set(() => Sim, ref _sim, value); }
        private string _company;
        public string Company { get => _company; set => Set(() => Company, ref _company, value); }
        private string _logisticsLockSn;
        public string LogisticsLockSn { get => _logisticsLockSn; set => Set(() => LogisticsLockSn, ref _logisticsLockSn, value); }
        private bool _hasArrear;
        public bool HasArrear { get => _hasArrear; set => Set(() => HasArrear, ref _hasArrear, value); }
        private bool _supportTts;
        public bool SupportTts { get => _supportTts; set => Set(() => SupportTts, ref _supportTts, value); }
        private bool _supportFuelSensor;
        public bool SupportFuelSensor { get => _supportFuelSensor; set => Set(() => SupportFuelSensor, ref _supportFuelSensor, value); }
        private bool _supportFuelControl;
        public bool SupportFuelControl { get => _supportFuelControl; set => Set(() => SupportFuelControl, ref _supportFuelControl, value); }
        private bool _supportElectricControl;
        public bool SupportElectricControl { get => _supportElectricControl; set => Set(() => SupportElectricControl, ref _supportElectricControl, value); }
        private bool _supportAiVt;
        public bool SupportAiVt { get => _supportAiVt; set => Set(() => SupportAiVt, ref _supportAiVt, value); }
        private bool _isAudio;
        /// <summary>Audio monitoring is running for the device.</summary>
        public bool IsAudio { get => _isAudio; set => Set(() => IsAudio, ref _isAudio, value); }
        private bool _isPlayView;
        /// <summary>A channel of the device is being previewed.</summary>
        public bool IsPlayView { get => _isPlayView; set => Set(() => IsPlayView, ref _isPlayView, value); }
    }
}
