using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// One channel row of the device detail: its name and whether it lost video and is recording.
    /// </summary>
    public class ChannelRecordModel : ObservableBase
    {
        public int ChIndex { get; set; }
        public string ChannelName { get; set; }

        private string _videoLost;
        public string VideoLost { get => _videoLost; set => Set(() => VideoLost, ref _videoLost, value); }
        private string _videoRecord;
        public string VideoRecord { get => _videoRecord; set => Set(() => VideoRecord, ref _videoRecord, value); }
        private string _mirrorRecord;
        public string MirrorRecord { get => _mirrorRecord; set => Set(() => MirrorRecord, ref _mirrorRecord, value); }
        private string _subChnRecord;
        public string SubChnRecord { get => _subChnRecord; set => Set(() => SubChnRecord, ref _subChnRecord, value); }
    }
}
