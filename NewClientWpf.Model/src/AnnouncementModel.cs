using NewClientWpf.Infrastructure;

namespace NewClientWpf.Model
{
    /// <summary>
    /// One row of the announcement list: the announcement as the server sent it, its type and
    /// status as text, and the check box of the batch confirm.
    /// </summary>
    public class AnnouncementModel : ObservableBase
    {
        /// <summary>Row number within the page, from 1.</summary>
        public uint RecordId { get; set; }
        public uint Id { get; set; }
        public string AnnouncementName { get; set; }
        public string AnnouncementContent { get; set; }
        public string CreateTime { get; set; }
        public string PublishTime { get; set; }
        public string Publisher { get; set; }
        public int AnnouncementStatus { get; set; }
        public string AnnouncementStatusDesc { get; set; }
        public string AnnouncementTypeDesc { get; set; }

        private bool _isChecked;
        public bool IsChecked { get => _isChecked; set => Set(() => IsChecked, ref _isChecked, value); }
    }
}
