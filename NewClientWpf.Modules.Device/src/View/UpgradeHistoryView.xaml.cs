using NewClientWpf.Controls;

namespace NewClientWpf.Modules.Device.View
{
    /// <summary>
    /// A device's upgrade task history (UpgradeHistoryViewModel), queried when it opens.
    /// </summary>
    public partial class UpgradeHistoryView : BaseDialog
    {
        public UpgradeHistoryView()
        {
            InitializeComponent();
        }
    }
}
