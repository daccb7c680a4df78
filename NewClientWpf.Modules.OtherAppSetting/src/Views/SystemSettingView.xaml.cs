/*
 * Code-behind for the settings page; MEF injects its view model as the DataContext. On load, it
 * shows only the setting buttons the current user may use and hides a group's header and host when
 * both of that group's buttons are hidden. It then picks a starting block by checking a button and
 * passing that button's Tag to SelectConfigBlockCommand. Password boxes copy their text into the
 * password-change data by hand.
 */
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Service;
using NewClientWpf.Modules.OtherAppSetting.ViewModels;
using NewClientWpf.Modules.OtherAppSetting.ViewModels.SysSetting;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Linq;

namespace NewClientWpf.Modules.OtherAppSetting.Views
{
    // Interaction logic for SystemSettingView.xaml
    [Export]
    public partial class SystemSettingView : UserControl
    {
        public SystemSettingView()
        {
            InitializeComponent();
            // WPF raises Loaded again each time the view re-enters the visual tree, so the
            // permission checks and the default selection are redone each time.
            this.Loaded += SystemSettingView_Loaded;
        }

        void SystemSettingView_Loaded(object sender, RoutedEventArgs e)
        {
            // Buttons are collected in display order so that a fallback default can be chosen.
            var tmp = new List<RadioButton>();
            alarmLink.Visibility = UserPrivilegeManager.Instance.HasPermission(PermissionCode.AlarmLink, "config.alarmLink") ? Visibility.Visible : Visibility.Collapsed;
            tmp.Add(alarmLink);
            alarmShield.Visibility = UserPrivilegeManager.Instance.HasPermission(PermissionCode.AlarmShield, "config.alarmShield") ? Visibility.Visible : Visibility.Collapsed;
            tmp.Add(alarmShield);
            if (alarmLink.Visibility == Visibility.Collapsed && alarmShield.Visibility == Visibility.Collapsed)
            {
                alarmTxt.Visibility = Visibility.Collapsed;
                alarmHost.Visibility = Visibility.Collapsed;
            }
            sysSetting.Visibility = UserPrivilegeManager.Instance.HasPermission(PermissionCode.SysParamSet, "config.sysConfig") ? Visibility.Visible : Visibility.Collapsed;
            tmp.Add(sysSetting); 
            recordSetting.Visibility = UserPrivilegeManager.Instance.HasPermission(PermissionCode.RecordSet, "config.recordConfig") ? Visibility.Visible : Visibility.Collapsed;
            tmp.Add(recordSetting);
            if (sysSetting.Visibility == Visibility.Collapsed && recordSetting.Visibility == Visibility.Collapsed)
            {
                sysTxt.Visibility = Visibility.Collapsed;
                sysHost.Visibility = Visibility.Collapsed;
            }
            // System settings is the preferred start. Otherwise the first visible button in the
            // order alarmLink, alarmShield, recordSetting is chosen. For example, a user with only
            // the shield and record permissions starts on alarmShield. With no visible button,
            // nothing is selected.
            if (sysSetting.Visibility == Visibility.Collapsed)
            {
                var first = tmp.FirstOrDefault(m => m.Visibility == Visibility.Visible);
                if (first != null)
                {
                    first.IsChecked = true;
                    // If DataContext is not the view model, the button is checked but no block is
                    // loaded.
                    var model = this.DataContext as SystemSettingViewModel;
                    if (model != null)
                    {
                        model.SelectConfigBlockCommand.Execute(first.Tag);
                    }
                }
            }
            else
            {
                sysSetting.IsChecked = true;
                var model = this.DataContext as SystemSettingViewModel;
                if (model != null)
                {
                    model.SelectConfigBlockCommand.Execute(sysSetting.Tag);
                }
            }
        }

        /// <summary>
        /// A PasswordBox offers no bindable password: each box of the password page hands its text
        /// to the field its Tag names.
        /// </summary>
        private void PwdBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            var box = (PasswordBox)sender;
            var data = (box.DataContext as ModifyPwdViewModel)?.CurrentData;
            // A box whose DataContext lacks current data is ignored, and a Tag other than the
            // three names changes nothing.
            if (data == null) return;
            switch ((string)box.Tag)
            {
                case "OldPwd":
                    data.OldPwd = box.Password;
                    break;
                case "NewPwd":
                    data.NewPwd = box.Password;
                    break;
                case "ConfirmPwd":
                    data.ConfirmPwd = box.Password;
                    break;
            }
        }

        /// <summary>
        /// This is a set-only import: MEF sets it while composing, and it becomes the DataContext
        /// that the handlers above read.
        /// </summary>
        [Import]
        private SystemSettingViewModel Vm
        {
            set { DataContext = value; }
        }
    }
}
