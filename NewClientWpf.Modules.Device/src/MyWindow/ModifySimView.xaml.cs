/*
 * Loads the XAML-defined dialog content, then gives it a newly created ModifySimViewModel as its
 * binding source.
 */
using NewClientWpf.Modules.Device.ViewModel;
using System.Windows.Controls;

namespace NewClientWpf.Modules.Device.MyWindow {
    /// <summary>
    /// ModifySimView.xaml 的交互逻辑
    /// </summary>
    public partial class ModifySimView : Controls.BaseDialog {
        public ModifySimView() {
            InitializeComponent();
            // Each dialog instance gets its own view model, so no state is shared between
            // instances.
            DataContext = new ModifySimViewModel();
        }
    }
}
