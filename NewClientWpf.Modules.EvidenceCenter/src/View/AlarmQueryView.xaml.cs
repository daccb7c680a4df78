namespace NewClientWpf.Modules.EvidenceCenter.View
{
    /// <summary>
    /// Alarm query of the evidence centre page; its data context is the page's AlarmQueryViewModel.
    /// </summary>
    public partial class AlarmQueryView
    {
        public AlarmQueryView()
        {
            InitializeComponent();
        }
    }
}
