/*
 * Dialog that shows a driver comparison built from a ReportDriverInfoResultDataModel.
 */
using System.Windows;
using NewClientWpf.Controls;
using NewClientWpf.Model;
using NewClientWpf.Modules.MapMonitor.ViewModel;

namespace NewClientWpf.Modules.MapMonitor.View
{
    /// <summary>
    /// DriverComparison.xaml 的交互逻辑
    /// </summary>
    public partial class DriverComparison : BaseDialog
    {
        /// <summary>
        /// Set-only; assigning it replaces the window's DataContext, which the XAML bindings read.
        /// </summary>
        private DriverComparisonViewMode VM
        {
            set => base.DataContext = value;
        }

        public DriverComparison(ReportDriverInfoResultDataModel model)
        {
            InitializeComponent();
            VM = new DriverComparisonViewMode(model);
        }
    }
}
