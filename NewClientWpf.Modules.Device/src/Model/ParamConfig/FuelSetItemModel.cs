namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// One fuel sensor of the fuel page: its device id, alarm switch, limit value and fuel coefficient.
    /// </summary>
    public class FuelSetItemModel : ModelBase
    {
        private string _deviceId;
        public string DeviceId { get => _deviceId; set => RaisePropertyChanged(() => DeviceId, ref _deviceId, value); }

        private string _alarmEnable;
        public string AlarmEnable { get => _alarmEnable; set => RaisePropertyChanged(() => AlarmEnable, ref _alarmEnable, value); }

        private string _valueLmt;
        public string ValueLmt { get => _valueLmt; set => RaisePropertyChanged(() => ValueLmt, ref _valueLmt, value); }

        private string _fuelCoeff;
        public string FuelCoeff { get => _fuelCoeff; set => RaisePropertyChanged(() => FuelCoeff, ref _fuelCoeff, value); }
    }
}
