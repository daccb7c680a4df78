/*
 * Ties the login window's lifetime to two event-aggregator events. A close event resets a
 * switch-user setting and ends the dialog with a result. A minimize event minimizes the window on
 * the UI thread. On load, the title font shrinks until the title fits the layout grid, using
 * FormattedText measurement. The view model arrives through a MEF import into DataContext, and the
 * user-name box refilters the full user list into the displayed list on each key release.
 */
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.ViewModel;
using Prism.Events;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using NewClientWpf.Events;
using NewClientWpf.Model;
using NewClientWpf.Util;
using Newtonsoft.Json;
using NewClientWpf.DTO;
using CommonServiceLocator;
using System.ComponentModel.Composition;

namespace NewClientWpf
{
    /// <summary>
    /// LoginView.xaml 的交互逻辑
    /// </summary>
    [Export]
    public partial class LoginView : Window
    {
        /// <summary>
        /// Taken from the service locator in the constructor and used only by the close handler to
        /// write the switch-user setting.
        /// </summary>
        IAppSettingService _appSettingService;
        public LoginView()
        {
            InitializeComponent(); 
            _appSettingService = ServiceLocator.Current.GetInstance<IAppSettingService>();
            IEventAggregator _ea = ServiceLocator.Current.GetInstance<IEventAggregator>();
            // Unlike the minimize subscription below, this one passes no thread option, so the
            // default thread option applies.
            _ea.GetEvent<CloseLoginEvent>().Subscribe((p) =>
            {
                try
                {
                    // Writes "0" to SwitchUserMode in the LOGIN section before the result is
                    // decided, whatever the payload.
                    _appSettingService.SetAppSetting("LOGIN", "SwitchUserMode", "0");

                    // DialogResult becomes true only for "1"; any other payload, null included,
                    // gives false. Setting it throws when the window was not shown with
                    // ShowDialog, and the window is then closed or hidden directly.
                    bool ok = p == "1";
                    try
                    {
                        this.DialogResult = ok;
                    }
                    catch (InvalidOperationException)
                    {
                        if (ok)
                            this.Hide();
                        else
                            this.Close();
                    }
                }
                catch
                {

                }
            });

            _ea.GetEvent<MinLoginEvent>().Subscribe((p) =>
            {
                this.WindowState = WindowState.Minimized;
            },threadOption:ThreadOption.UIThread, keepSubscriberReferenceAlive: true);

            this.Loaded += LoginView_Loaded;
        }

        private void LoginView_Loaded(object sender, RoutedEventArgs e)
        {
            var shownWidth = GetTextDisplayWidth(this.txtTitle);
            // Keeps a 30-unit margin: each pass lowers the size by 3 and measures again. For
            // example, a title 400 wide in a 380-wide grid must shrink until it measures below
            // 350.
            while (shownWidth >= gridAll.ActualWidth-30)
            {
                this.txtTitle.FontSize -=3;
                shownWidth = GetTextDisplayWidth(this.txtTitle);
            }
        }

        public static double GetTextDisplayWidth(TextBlock label)
        {
            return GetTextDisplayWidth(label.Text.ToString(), label.FontFamily, label.FontStyle, label.FontWeight, label.FontStretch, label.FontSize);
        }
        public static double GetTextDisplayWidth(string str, FontFamily fontFamily, FontStyle fontStyle, FontWeight fontWeight, FontStretch fontStretch, double FontSize)
        {
            // The width is measured with the current UI culture and left-to-right flow; the black
            // brush has no effect on the measured width.
            FormattedText formattedText = new FormattedText(str, System.Globalization.CultureInfo.CurrentUICulture, FlowDirection.LeftToRight, new Typeface(fontFamily, fontStyle, fontWeight, fontStretch), FontSize, Brushes.Black);
            // The height is carried along, but only the width is returned.
            Size size = new Size(formattedText.Width, formattedText.Height);
            return size.Width;
        }

        /// <summary>
        /// MEF fills this property, which stores the value as DataContext, so bindings and
        /// code-behind share one view model.
        /// </summary>
        [Import]
        LogInViewModel Vm
        {
            get { return (LogInViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove requires the left button to be down, hence the check.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        private void BtnDel_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {


            // Each delete button's Tag holds its row's UserModel, and marking the event handled at
            // the end stops it from routing further.
            var userModel = (UserModel)(sender as Button).Tag;

            ((LogInViewModel)this.DataContext).DeleteServerUser(userModel);


            e.Handled = true;
        }

        private void User_KeyUp(object sender, KeyEventArgs e)
        {
            // The task only posts work back to the dispatcher, so every change to Users happens on
            // the UI thread.
            System.Threading.Tasks.Task.Factory.StartNew(() =>
           {
               DispatcherHelper.CheckBeginInvokeOnUI(() =>
               {
                   Vm.Users.Clear();
                   foreach (var item in Vm.lsUser)
                   {
                       {
                           // Case-sensitive substring match, so typing "dm" keeps "admin". A null
                           // or empty name adds nothing here.
                           if (!string.IsNullOrEmpty(Vm.CurrentData.UserName) && item.UserName.Contains(Vm.CurrentData.UserName))
                               Vm.Users.Add(item);
                       }

                   }
                   // An empty name restores the whole list. A null name fails this check and
                   // leaves the list empty, so the drop-down stays closed.
                   if (Vm.CurrentData.UserName == "")
                   {
                       Vm.Users.Clear();
                       foreach (var item in Vm.lsUser)
                       {
                           Vm.Users.Add(item);

                       }
                   }
                   (sender as ComboBox).IsDropDownOpen = Vm.Users.Count > 0;
               });
           });
        }
    }
}
