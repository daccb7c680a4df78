using NewClientWpf.Controls;
using NewClientWpf.Modules.Device.Model.OfflineUpgrade;
using NewClientWpf.Modules.Device.ViewModel.Upgrade;

namespace NewClientWpf.Modules.Device.MyWindow.Upgrade
{
    /// <summary>
    /// Lists the devices by main-board and AI module version so the upgrade file can be given to
    /// the checked ones.
    /// </summary>
    public partial class QueryVersion : BaseDialog
    {
        public QueryVersion(OfflineUpgradeFile file)
        {
            InitializeComponent();
            DataContext = new QueryVersionViewModel(file);
        }
    }
}
