/*
 * Code-behind for the map control panel, deciding which of its tabs and sections are shown. MEF
 * builds it and injects the view model through a write-only import that becomes the DataContext.
 * The constructor hooks three triggers. When user roles finish loading, the audio, PTZ and my-map
 * sections are shown or collapsed by permission. When the control loads, the first tab is dropped
 * if talkback is not configured. A vehicle-colour request opens the expander on the device-colour
 * tab.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using CommonServiceLocator;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.ViewModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using Prism.Events;

namespace NewClientWpf.Modules.Device.View
{
    [Export]
    /// <summary>
    /// MapControlPanelView.xaml 的交互逻辑
    /// </summary>
    public partial class MapControlPanelView : UserControl
    {
        /// <summary>
        /// Resolved once in the constructor and read only in the Loaded handler.
        /// </summary>
        private IAppSettingService _appSettingService;
        [ImportingConstructor]
        public MapControlPanelView()
        {
            InitializeComponent();
            // The handler changes control visibility only through DispatcherHelper, so it never
            // touches the controls directly from whatever thread raises this event.
            UserPrivilegeManager.Instance.LoadUserRoleCompletedEvent += Instance_LoadUserRoleCompletedEvent;
            this.Loaded += MapControlPanelView_Loaded;
            ServiceLocator.Current.GetInstance<IEventAggregator>()
                .GetEvent<SetVehicleColorEvent>()
                .Subscribe(OnSetVehicleColor, ThreadOption.UIThread);

            _appSettingService = ServiceLocator.Current.GetInstance<IAppSettingService>();
        }

        /// <summary>
        /// The expander is opened first so that the device-colour tab selected next is actually
        /// visible.
        /// </summary>
        private void OnSetVehicleColor(SetVehicleColorEventParam param)
        {
            if (!expander.IsExpanded)
            {
                expander.IsExpanded = true;
            }

            devColor.IsSelected = true;
        }

        private void MapControlPanelView_Loaded(object sender, RoutedEventArgs e)
        {
            string localhost = "127.0.0.1";

            // The first tab is removed when any one condition holds: the talkback server is null
            // or empty, it is the loopback address, or the app setting is anything other than the
            // string "1".
            if (string.IsNullOrEmpty(UserHelper.Instance.CurrentUser.TalkBackServer) ||
                UserHelper.Instance.CurrentUser.TalkBackServer == localhost ||
                _appSettingService.GetAppSettingByKey("TackBackServer") != "1")
            {
                // WPF can raise Loaded more than once. Removing only while exactly two items
                // remain means a second Loaded cannot also remove the remaining tab.
                if (tab.Items.Count == 2)
                {
                    tab.Items.RemoveAt(0);
                }
            }
        }

        /// <summary>
        /// The audio section is shown when any of the three audio permissions is granted. PTZ and
        /// my-map each follow a single permission.
        /// </summary>
        private void Instance_LoadUserRoleCompletedEvent(object sender, EventArgs e)
        {
            // 【语音对讲】
            bool talkBack = UserPrivilegeManager.Instance.HasPermission("623", "monitor.audio.talkback");
            // 【监听】
            bool audioMonitor = UserPrivilegeManager.Instance.HasPermission("624", "monitor.audio.audioMonitor");
            // 【广播】
            bool broadcast = UserPrivilegeManager.Instance.HasPermission("623", "monitor.audio.broadcast");
            // 有任一权限才显示音频项
            var shouldShowAudio = talkBack | audioMonitor | broadcast ? true : false;
            DispatcherHelper.CheckBeginInvokeOnUI(()=> { audio.Visibility = shouldShowAudio ? Visibility.Visible : Visibility.Collapsed; });

            // 【ptz】
            bool ptzSet = UserPrivilegeManager.Instance.HasPermission("626", "monitor.ptzSet");
            // 【我的地图】,marker=标注
            bool myMapSet = UserPrivilegeManager.Instance.HasPermission("611", "monitor.marker");
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                ptz.Visibility = ptzSet ? Visibility.Visible : Visibility.Collapsed;
                myMap.Visibility = myMapSet ? Visibility.Visible : Visibility.Collapsed;
            });
        }

        #region vm

        /// <summary>
        /// There is no getter. The import exists only so MEF can hand over the view model, which
        /// the setter installs as the DataContext for the XAML bindings.
        /// </summary>
        [Import]
        private MapControlPanelViewModel Vm
        {
            set { DataContext = value; }
        }

        #endregion
    }
}
