using System.Windows;
using NewClientWpf.Controls;

namespace NewClientWpf.CommonView
{
    /// <summary>
    /// Dialog of the login window's server list (see ServerManagerViewModel).
    /// </summary>
    public partial class ServerManagerView : BaseDialog
    {
        public ServerManagerView()
        {
            InitializeComponent();
        }

        private void OnClose(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
