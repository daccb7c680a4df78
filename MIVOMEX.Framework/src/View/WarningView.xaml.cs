using System.Windows;
using System.Windows.Input;
using MIVOMEX.Framework.ViewModel;

namespace MIVOMEX.Framework.View
{
    /// <summary>
    /// Shows a <see cref="SimplePopupDialogViewModel"/>: its title and message; the buttons run
    /// its confirm or cancel command and close the window.
    /// </summary>
    public partial class WarningView : BaseDialog
    {
        public WarningView()
        {
            InitializeComponent();
        }

        private void OnConfirm(object sender, RoutedEventArgs e)
        {
            Run((DataContext as SimplePopupDialogViewModel)?.ConfirmCommand);
            Close();
        }

        private void OnCancel(object sender, RoutedEventArgs e)
        {
            Run((DataContext as SimplePopupDialogViewModel)?.CancelCommand);
            Close();
        }

        private static void Run(ICommand command)
        {
            if (command != null && command.CanExecute(null))
            {
                command.Execute(null);
            }
        }
    }
}
