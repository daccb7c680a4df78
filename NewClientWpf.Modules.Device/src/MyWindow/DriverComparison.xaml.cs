/*
 * Driver comparison dialog whose bindings read from a DriverComparisonViewMode built from the
 * supplied ReportDriverInfoResultDataModel.
 */
using NewClientWpf.Controls;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace NewClientWpf.Modules.Device.MyWindow
{
    /// <summary>
    /// DriverComparison.xaml 的交互逻辑
    /// </summary>
    public partial class DriverComparison : BaseDialog
    {
        /// <summary>
        /// The property is write-only, so the view model is reachable later only through
        /// DataContext.
        /// </summary>
        DriverComparisonViewMode VM
        {
            set { DataContext = value; }
        }
        public DriverComparison(ReportDriverInfoResultDataModel model)
        {
            InitializeComponent();
            VM = new DriverComparisonViewMode(model);
        }
    }
}
