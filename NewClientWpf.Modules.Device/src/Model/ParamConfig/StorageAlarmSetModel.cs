namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// Storage alarms. The disk switches are bit masks: MainHdd0Switch and MainHdd1Switch hold one
    /// bit per alarm of the two main disks.
    /// </summary>
    public class StorageAlarmSetModel : BlockParamModel
    {
        public StorageAlarmSetModel() : base("StorageAlarmSet")
        {
        }

        public string MainHdd0Switch
        {
            get { return GetValue(nameof(MainHdd0Switch)); }
            set { SetValue(nameof(MainHdd0Switch), value); }
        }

        public string MainHdd1Switch
        {
            get { return GetValue(nameof(MainHdd1Switch)); }
            set { SetValue(nameof(MainHdd1Switch), value); }
        }

        public string BackHddSwitch
        {
            get { return GetValue(nameof(BackHddSwitch)); }
            set { SetValue(nameof(BackHddSwitch), value); }
        }

        public string MirrHddSwitch
        {
            get { return GetValue(nameof(MirrHddSwitch)); }
            set { SetValue(nameof(MirrHddSwitch), value); }
        }
    }
}
