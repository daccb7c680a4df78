using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommonServiceLocator;
using NewClientWpf.Events;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.ViewModel;
using Prism.Events;

namespace NewClientWpf
{
    /// <summary>
    /// The login window of accounts without the normal-login permission: the server is picked
    /// from the saved server list and the users shown are those saved for that server.
    /// </summary>
    [Export]
    public partial class LoginV2View : Window
    {
        private readonly IAppSettingService _appSettingService;

        public LoginV2View()
        {
            InitializeComponent();
            _appSettingService = ServiceLocator.Current.GetInstance<IAppSettingService>();
            var ea = ServiceLocator.Current.GetInstance<IEventAggregator>();
            // As in LoginView: "1" ends the dialog with a true result (login done), anything else
            // closes it; the switch-user setting is cleared first, since setting the result already
            // closes a dialog.
            ea.GetEvent<CloseLoginEvent>().Subscribe(p =>
            {
                try
                {
                    _appSettingService.SetAppSetting("LOGIN", "SwitchUserMode", "0");
                    bool ok = p == "1";
                    try
                    {
                        DialogResult = ok;
                    }
                    catch (System.InvalidOperationException)
                    {
                        if (ok)
                            Hide();
                        else
                            Close();
                    }
                }
                catch
                {
                }
            });
            ea.GetEvent<MinLoginEvent>().Subscribe(p => WindowState = WindowState.Minimized,
                ThreadOption.UIThread, true);
        }

        [Import]
        LogInViewModel Vm
        {
            get { return (LogInViewModel)DataContext; }
            set { DataContext = value; }
        }

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }

        private void BtnDel_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Vm.DeleteUser((UserModel)((Button)sender).Tag);
            e.Handled = true;
        }
    }
}
