using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.Model
{
    /// <summary>
    /// One face of the driver library or blacklist, on the platform or on a device (PlateNo set):
    /// its ids, certificate, source and picture URLs, the row check and the send status.
    /// </summary>
    public class DriverInfoLibraryResultModel : ObservableBase
    {
        public int Index { get; set; }
        public string PlateNo { get; set; }
        public string Id { get; set; }
        public string FaceId { get; set; }
        public string Certificate { get; set; }
        public string DriverName { get; set; }
        public int FaceSource { get; set; }
        public string FaceSourceDes { get; set; }
        public string FaceFtpUrl { get; set; }
        public string FaceHttpUrl { get; set; }

        private bool _isChecked;
        public bool IsChecked { get { return _isChecked; } set { Set(() => IsChecked, ref _isChecked, value); } }

        private string _status;
        public string Status { get { return _status; } set { Set(() => Status, ref _status, value); } }
    }
}
