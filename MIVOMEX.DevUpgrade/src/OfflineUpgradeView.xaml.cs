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
            // The file list is queried when this window is shown; the online mode builds it but shows the other.
            Loaded += (s, e) => ((OfflineUpgradeViewModel)DataContext).SearchCommand.Execute(null);
        }

        /// <summary>
        /// MEF sets this after construction, making the imported view model the DataContext.
        /// </summary>
        [Import]
        public OfflineUpgradeViewModel Vm { set => DataContext = value; }
    }
}
