/*
 * PTZ panel code-behind that, once user roles load, shows the openLight control only when the user
 * holds its permission.
 */
using System;
using System.Windows;
using NewClientWpf.Service;
using NewClientWpf.Util;

namespace NewClientWpf.Modules.Device.View
{
    /// <summary>
    /// VehiclePtzView.xaml 的交互逻辑
    /// </summary>
    public partial class VehiclePtzView
    {
        public VehiclePtzView()
        {
            InitializeComponent();
            UserPrivilegeManager.Instance.LoadUserRoleCompletedEvent += Instance_LoadUserRoleCompletedEvent;
        }

        private void Instance_LoadUserRoleCompletedEvent(object sender, EventArgs e)
        {
            // The permission is read on the thread that raised the event; only the Visibility
            // change is sent to the UI thread.
            var lightSet = UserPrivilegeManager.Instance.HasPermission("628", "monitor.ptzSet.openLight");
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                openLight.Visibility = lightSet ? Visibility.Visible : Visibility.Collapsed;
            });
        }
    }
}
