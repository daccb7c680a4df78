using System.Windows;
using Microsoft.Win32;
using NewClientWpf.Controls;
using NewClientWpf.Modules.Device.ViewModel.Jt808;

namespace NewClientWpf.Modules.Device.MyWindow
{
    /// <summary>
    /// Terminal control of one JT/T 808 device: wireless upgrade, connection to a given server,
    /// the other control codes, and the upgrade package sent in packets.
    /// </summary>
    public partial class TerminalControl : BaseDialog
    {
        private readonly TerminalControlViewModel _vm;

        public TerminalControl(string devId)
        {
            InitializeComponent();
            DataContext = _vm = new TerminalControlViewModel(devId);
        }

        /// <summary>
        /// The chosen file becomes the upgrade package that SendCommand sends.
        /// </summary>
        private void Browse_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog { CheckFileExists = true };
            if (dialog.ShowDialog(this) == true)
            {
                _vm.UpgradeData = dialog.FileName;
            }
        }
    }
}
