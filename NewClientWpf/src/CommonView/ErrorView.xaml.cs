using System.Windows;
using NewClientWpf.Controls;
using NewClientWpf.Infrastructure;

namespace NewClientWpf.CommonView
{
    /// <summary>
    /// An error popup: its message and an OK button that runs the model's confirm command.
    /// </summary>
    public partial class ErrorView : BaseDialog
    {
        public ErrorView()
        {
            InitializeComponent();
        }

        private void OnConfirm(object sender, RoutedEventArgs e)
        {
            (DataContext as SimplePopupDialogViewModel)?.ConfirmCommand?.Execute(null);
            Close();
        }
    }
}
