using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.Model
{
    /// <summary>
    /// A vehicle of the send-text dialog; the text goes to the checked ones.
    /// </summary>
    public class TtsDevModel : ObservableBase
    {
        public string DevIcon { get; set; }
        public string DevId { get; set; }
        public string DevName { get; set; }

        private bool _isChecked;
        public bool IsChecked { get => _isChecked; set => Set(() => IsChecked, ref _isChecked, value); }
    }
}
