using System.Windows;
using NewClientWpf.Controls;
using NewClientWpf.Infrastructure;

namespace NewClientWpf.CommonView
{
    /// <summary>
    /// A warning popup: OK (Yes) runs the model's confirm command, No its deny command, Cancel its
    /// cancel command.
    /// </summary>
    public partial class WarningView : BaseDialog
    {
        public WarningView()
        {
            InitializeComponent();
        }

        private void OnConfirm(object sender, RoutedEventArgs e)
        {
            (DataContext as SimplePopupDialogViewModel)?.ConfirmCommand?.Execute(null);
            Close();
        }

        private void OnDeny(object sender, RoutedEventArgs e)
        {
            (DataContext as SimplePopupDialogViewModel)?.DenyCommand?.Execute(null);
            Close();
        }

        private void OnCancel(object sender, RoutedEventArgs e)
        {
            (DataContext as SimplePopupDialogViewModel)?.CancelCommand?.Execute(null);
            Close();
        }
    }
}
