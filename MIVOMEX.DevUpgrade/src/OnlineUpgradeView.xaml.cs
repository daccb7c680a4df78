using System.ComponentModel.Composition;

namespace MIVOMEX.DevUpgrade
{
    /// <summary>
    /// Main window for upgrade type 1 (see Bootstrapper.Run).
    /// </summary>
    [Export]
    public partial class OnlineUpgradeView : MIVOMEX.Framework.BaseDialog
    {
        public OnlineUpgradeView()
        {
            InitializeComponent();
            Closed += (s, e) => (DataContext as OnlineUpgradeViewModel)?.Stop();
        }

        [Import]
        public OnlineUpgradeViewModel Vm { set => DataContext = value; }
    }
}
