using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device
{
    /// <summary>
    /// What the device detail window and the AI parameter pages show of one device: its base data,
    /// versions of its modules (MDVR, MCU, ROM, communication module, app, AI module, map, OBD,
    /// two-wheeler), its links and the authorisation state of each AI function.
    /// </summary>
    public class DeviceDetailInfoModel : ObservableBase
    {
        private string _adasAuthStatus;
        public string AdasAuthStatus { get => _adasAuthStatus; set => Set(() => AdasAuthStatus, ref _adasAuthStatus, value); }

        private string _aiModuleMatchState;
        public string AiModuleMatchState { get => _aiModuleMatchState; set => Set(() => AiModuleMatchState, ref _aiModuleMatchState, value); }

        private string _aiModuleMatchVer;
        public string AiModuleMatchVer { get => _aiModuleMatchVer; set => Set(() => AiModuleMatchVer, ref _aiModuleMatchVer, value); }

        private string _aiModuleVer;
        public string AiModuleVer { get => _aiModuleVer; set => Set(() => AiModuleVer, ref _aiModuleVer, value); }

        private string _aiVoiceVersion;
        public string AiVoiceVersion { get => _aiVoiceVersion; set => Set(() => AiVoiceVersion, ref _aiVoiceVersion, value); }

        private string _androidVersion;
        public string AndroidVersion { get => _androidVersion; set => Set(() => AndroidVersion, ref _androidVersion, value); }

        private string _audibleAlarmVersion;
        public string AudibleAlarmVersion { get => _audibleAlarmVersion; set => Set(() => AudibleAlarmVersion, ref _audibleAlarmVersion, value); }

        private string _bMSVer;
        public string BMSVer { get => _bMSVer; set => Set(() => BMSVer, ref _bMSVer, value); }

        private string _beltAuthStatus;
        public string BeltAuthStatus { get => _beltAuthStatus; set => Set(() => BeltAuthStatus, ref _beltAuthStatus, value); }

        private string _brand;
        public string Brand { get => _brand; set => Set(() => Brand, ref _brand, value); }

        private string _bsd1AuthStatus;
        public string Bsd1AuthStatus { get => _bsd1AuthStatus; set => Set(() => Bsd1AuthStatus, ref _bsd1AuthStatus, value); }

        private string _bsd2AuthStatus;
        public string Bsd2AuthStatus { get => _bsd2AuthStatus; set => Set(() => Bsd2AuthStatus, ref _bsd2AuthStatus, value); }

        private string _bsd3AuthStatus;
        public string Bsd3AuthStatus { get => _bsd3AuthStatus; set => Set(() => Bsd3AuthStatus, ref _bsd3AuthStatus, value); }

        private string _bsd4AuthStatus;
        public string Bsd4AuthStatus { get => _bsd4AuthStatus; set => Set(() => Bsd4AuthStatus, ref _bsd4AuthStatus, value); }

        private string _bsdAuthStatus;
        public string BsdAuthStatus { get => _bsdAuthStatus; set => Set(() => BsdAuthStatus, ref _bsdAuthStatus, value); }

        private string _bsdExt1AuthStatus;
        public string BsdExt1AuthStatus { get => _bsdExt1AuthStatus; set => Set(() => BsdExt1AuthStatus, ref _bsdExt1AuthStatus, value); }

        private string _bsdExt2AuthStatus;
        public string BsdExt2AuthStatus { get => _bsdExt2AuthStatus; set => Set(() => BsdExt2AuthStatus, ref _bsdExt2AuthStatus, value); }

        private string _bsdExt3AuthStatus;
        public string BsdExt3AuthStatus { get => _bsdExt3AuthStatus; set => Set(() => BsdExt3AuthStatus, ref _bsdExt3AuthStatus, value); }

        private string _bsdExt4AuthStatus;
        public string BsdExt4AuthStatus { get => _bsdExt4AuthStatus; set => Set(() => BsdExt4AuthStatus, ref _bsdExt4AuthStatus, value); }

        private string _bsdFishLAuthStatus;
        public string BsdFishLAuthStatus { get => _bsdFishLAuthStatus; set => Set(() => BsdFishLAuthStatus, ref _bsdFishLAuthStatus, value); }

        private string _bsdFishRAuthStatus;
        public string BsdFishRAuthStatus { get => _bsdFishRAuthStatus; set => Set(() => BsdFishRAuthStatus, ref _bsdFishRAuthStatus, value); }

        private string _bsdRFAuthStatus;
        public string BsdRFAuthStatus { get => _bsdRFAuthStatus; set => Set(() => BsdRFAuthStatus, ref _bsdRFAuthStatus, value); }

        private string _cargoAuthStatus;
        public string CargoAuthStatus { get => _cargoAuthStatus; set => Set(() => CargoAuthStatus, ref _cargoAuthStatus, value); }

        private int _chNum;
        public int ChNum { get => _chNum; set => Set(() => ChNum, ref _chNum, value); }

        private string _communicationModuleVersion;
        public string CommunicationModuleVersion { get => _communicationModuleVersion; set => Set(() => CommunicationModuleVersion, ref _communicationModuleVersion, value); }

        private string _company;
        public string Company { get => _company; set => Set(() => Company, ref _company, value); }

        private string _devId;
        public string DevId { get => _devId; set => Set(() => DevId, ref _devId, value); }

        private string _devName;
        public string DevName { get => _devName; set => Set(() => DevName, ref _devName, value); }

        private string _devProperty;
        public string DevProperty { get => _devProperty; set => Set(() => DevProperty, ref _devProperty, value); }

        private int _diskNum;
        public int DiskNum { get => _diskNum; set => Set(() => DiskNum, ref _diskNum, value); }

        private string _driverName;
        public string DriverName { get => _driverName; set => Set(() => DriverName, ref _driverName, value); }

        private string _dsmAliveAuthStatus;
        public string DsmAliveAuthStatus { get => _dsmAliveAuthStatus; set => Set(() => DsmAliveAuthStatus, ref _dsmAliveAuthStatus, value); }

        private string _dsmAuthStatus;
        public string DsmAuthStatus { get => _dsmAuthStatus; set => Set(() => DsmAuthStatus, ref _dsmAuthStatus, value); }

        private string _full360AuthStatus;
        public string Full360AuthStatus { get => _full360AuthStatus; set => Set(() => Full360AuthStatus, ref _full360AuthStatus, value); }

        private string _hMIVer;
        public string HMIVer { get => _hMIVer; set => Set(() => HMIVer, ref _hMIVer, value); }

        private string _hardwareVersion;
        public string HardwareVersion { get => _hardwareVersion; set => Set(() => HardwareVersion, ref _hardwareVersion, value); }

        private string _imei;
        public string Imei { get => _imei; set => Set(() => Imei, ref _imei, value); }

        private string _mCUVer;
        public string MCUVer { get => _mCUVer; set => Set(() => MCUVer, ref _mCUVer, value); }

        private string _mapActivated;
        public string MapActivated { get => _mapActivated; set => Set(() => MapActivated, ref _mapActivated, value); }

        private string _mapVersion;
        public string MapVersion { get => _mapVersion; set => Set(() => MapVersion, ref _mapVersion, value); }

        private string _mcuVersion;
        public string McuVersion { get => _mcuVersion; set => Set(() => McuVersion, ref _mcuVersion, value); }

        private string _mlFaceStatus;
        public string MlFaceStatus { get => _mlFaceStatus; set => Set(() => MlFaceStatus, ref _mlFaceStatus, value); }

        private string _mlFaceVer;
        public string MlFaceVer { get => _mlFaceVer; set => Set(() => MlFaceVer, ref _mlFaceVer, value); }

        private string _obdFirmwareVer;
        public string ObdFirmwareVer { get => _obdFirmwareVer; set => Set(() => ObdFirmwareVer, ref _obdFirmwareVer, value); }

        private string _obdHardwareVer;
        public string ObdHardwareVer { get => _obdHardwareVer; set => Set(() => ObdHardwareVer, ref _obdHardwareVer, value); }

        private string _obdProvider;
        public string ObdProvider { get => _obdProvider; set => Set(() => ObdProvider, ref _obdProvider, value); }

        private string _obdStatus;
        public string ObdStatus { get => _obdStatus; set => Set(() => ObdStatus, ref _obdStatus, value); }

        private string _overboardAuthStatus;
        public string OverboardAuthStatus { get => _overboardAuthStatus; set => Set(() => OverboardAuthStatus, ref _overboardAuthStatus, value); }

        private string _positionModuleVer;
        public string PositionModuleVer { get => _positionModuleVer; set => Set(() => PositionModuleVer, ref _positionModuleVer, value); }

        private string _romVersion;
        public string RomVersion { get => _romVersion; set => Set(() => RomVersion, ref _romVersion, value); }

        private string _signedChipId;
        public string SignedChipId { get => _signedChipId; set => Set(() => SignedChipId, ref _signedChipId, value); }

        private string _sim;
        public string Sim { get => _sim; set => Set(() => Sim, ref _sim, value); }

        private string _tel;
        public string Tel { get => _tel; set => Set(() => Tel, ref _tel, value); }

        private string _terminalModel;
        public string TerminalModel { get => _terminalModel; set => Set(() => TerminalModel, ref _terminalModel, value); }

        private string _terminalType;
        public string TerminalType { get => _terminalType; set => Set(() => TerminalType, ref _terminalType, value); }

        private string _terminalVersion;
        public string TerminalVersion { get => _terminalVersion; set => Set(() => TerminalVersion, ref _terminalVersion, value); }

        private string _vIN;
        public string VIN { get => _vIN; set => Set(() => VIN, ref _vIN, value); }

        private string _vehSerialNum;
        public string VehSerialNum { get => _vehSerialNum; set => Set(() => VehSerialNum, ref _vehSerialNum, value); }

        private string _vehicleNoType;
        public string VehicleNoType { get => _vehicleNoType; set => Set(() => VehicleNoType, ref _vehicleNoType, value); }

        private int _videoOutputNum;
        public int VideoOutputNum { get => _videoOutputNum; set => Set(() => VideoOutputNum, ref _videoOutputNum, value); }

        private string _wifiAddr;
        public string WifiAddr { get => _wifiAddr; set => Set(() => WifiAddr, ref _wifiAddr, value); }

        private string _wifiStatus;
        public string WifiStatus { get => _wifiStatus; set => Set(() => WifiStatus, ref _wifiStatus, value); }

        private string _wirelessAddr;
        public string WirelessAddr { get => _wirelessAddr; set => Set(() => WirelessAddr, ref _wirelessAddr, value); }

        private string _wirelessModuleType;
        public string WirelessModuleType { get => _wirelessModuleType; set => Set(() => WirelessModuleType, ref _wirelessModuleType, value); }

        private string _wirelessStatus;
        public string WirelessStatus { get => _wirelessStatus; set => Set(() => WirelessStatus, ref _wirelessStatus, value); }
    }
}
