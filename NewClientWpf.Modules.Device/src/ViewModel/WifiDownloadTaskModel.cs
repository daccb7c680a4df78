using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// One Wi-Fi download task of a device, as listed: its id, vehicle, channels, time span, type,
    /// state, tag and note, and the row check used to delete it.
    /// </summary>
    public class WifiDownloadTaskModel : ObservableBase
    {
        public int TaskId { get; set; }
        public string PlateNo { get; set; }
        public string Channel { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public string TaskType { get; set; }
        public string TaskState { get; set; }
        public string TaskTag { get; set; }
        public string TaskNote { get; set; }

        private bool _isChecked;
        public bool IsChecked { get => _isChecked; set => Set(() => IsChecked, ref _isChecked, value); }
    }
}
