namespace NewClientWpf.Infrastructure
{
    /// <summary>
    /// A short message shown in the tip window; ShowConfirm adds a confirm button instead of
    /// letting the tip close by itself.
    /// </summary>
    public class TipWindowViewModel : ObservableBase
    {
        private string _message;
        public string Message { get => _message; set => Set(() => Message, ref _message, value); }
        private bool _showConfirm;
        public bool ShowConfirm { get => _showConfirm; set => Set(() => ShowConfirm, ref _showConfirm, value); }
    }
}
