namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// Snapshot and recording channels of the uploaded ADAS and DSM alarms, the
    /// "[AlarmUploadInfo]" block.
    /// </summary>
    public class AlarmUploadInfoModel : BlockParamModel
    {
        public AlarmUploadInfoModel() : base("AlarmUploadInfo")
        {
        }

        public string AdasSnapChn
        {
            get { return GetValue(nameof(AdasSnapChn)); }
            set { SetValue(nameof(AdasSnapChn), value); }
        }

        public string AdasRecordChn
        {
            get { return GetValue(nameof(AdasRecordChn)); }
            set { SetValue(nameof(AdasRecordChn), value); }
        }

        public string DsmSnapChn
        {
            get { return GetValue(nameof(DsmSnapChn)); }
            set { SetValue(nameof(DsmSnapChn), value); }
        }

        public string DsmRecordChn
        {
            get { return GetValue(nameof(DsmRecordChn)); }
            set { SetValue(nameof(DsmRecordChn), value); }
        }
    }
}
