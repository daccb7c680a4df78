using System.ComponentModel.Composition;

namespace MIVOMEX.DevUpgrade
{
    /// <summary>
    /// OfflineUpgradeView.xaml 的交互逻辑
    /// </summary>
    [Export]
    public partial class OfflineUpgradeView : MIVOMEX.Framework.BaseDialog
    {
        public OfflineUpgradeView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// MEF sets this after construction, making the imported view model the DataContext.
        /// </summary>
        [Import]
        public OfflineUpgradeViewModel Vm { set => DataContext = value; }
    }
}
