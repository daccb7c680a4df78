/*
 * Area alarm window bound to a new AreaAlarmViewModel. A request to close it minimizes the window
 * to the taskbar and does not close it.
 */
using NewClientWpf.Controls;
using NewClientWpf.Modules.Device.ViewModel.Jt808;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace NewClientWpf.Modules.Device.MyWindow
{
    /// <summary>
    /// AreaAlarm.xaml 的交互逻辑
    /// </summary>
    public partial class AreaAlarm : BaseDialog
    {
        /// <summary>
        /// Reads and writes DataContext directly through a cast, so any other DataContext type
        /// makes the getter throw InvalidCastException.
        /// </summary>
        AreaAlarmViewModel VM
        {
            get { return (AreaAlarmViewModel)DataContext; }
            set { DataContext = value; }
        }
        public AreaAlarm()
        {
            InitializeComponent();
            VM = new AreaAlarmViewModel();
            this.Closing += AreaAlarm_Closing;
            this.Loaded += AreaAlarm_Loaded;
        }

        private void AreaAlarm_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void AreaAlarm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling keeps the window and its view model alive. ShowInTaskbar keeps the
            // minimized window reachable from the taskbar.
            e.Cancel = true;
            ShowInTaskbar = true;
            WindowState = WindowState.Minimized;
        }

        private void TextBlock_TextInput(object sender, TextCompositionEventArgs e)
        {

        }
    }
}
