using System.Windows;
using System.Windows.Controls;
using NewClientWpf.Controls;
using NewClientWpf.Modules.Device.ViewModel.Jt808;

namespace NewClientWpf.Modules.Device.MyWindow
{
    /// <summary>
    /// InfoService.xaml 的交互逻辑
    /// </summary>
    public partial class InfoService : BaseDialog
    {
        /// <summary>
        /// Write-only; it only sets the DataContext for the XAML bindings.
        /// </summary>
        private InfoServiceViewModel VM { set { DataContext = value; } }

        public InfoService()
        {
            InitializeComponent();
            VM = new InfoServiceViewModel();
        }
    }
}
