using System.ComponentModel.Composition;
using System.Windows.Controls;
using NewClientWpf.Modules.Statistatics.ViewModel;

namespace NewClientWpf.Modules.Statistatics.View
{
    /// <summary>
    /// The shell's status bar: the fleet counts, the important-alarm settings, the talk-back
    /// request tip and the running time.
    /// </summary>
    [Export]
    public partial class StatistaticsView : UserControl
    {
        public StatistaticsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// MEF sets this after construction; the one shared view model becomes the DataContext.
        /// </summary>
        [Import]
        private StatistaticsViewModel Vm
        {
            set { DataContext = value; }
        }
    }
}
