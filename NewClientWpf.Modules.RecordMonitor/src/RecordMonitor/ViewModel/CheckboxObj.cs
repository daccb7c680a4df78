using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.RecordMonitor.ViewModel
{
    /// <summary>
    /// A channel of the dat playback/download dialog: its zero-based index, its label and whether
    /// it is ticked.
    /// </summary>
    public class CheckboxObj : ObservableBase
    {
        private bool _checked;
        public bool Checked { get => _checked; set => Set(() => Checked, ref _checked, value); }
        public int Index { get; set; }
        public string Name { get; set; }
    }
}
