/*
 * Audio panel code-behind. Event subscriptions check the talkback or monitor radio button. A
 * permission handler shows only the talkback, monitor and broadcast buttons the user may use. The
 * view model can also ask the view to select its enclosing tab. Once roles load, the first visible
 * button is checked, and when its Tag holds an int, that value is pushed into the view model as
 * the audio type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CommonServiceLocator;
using NewClientWpf.Modules.Device.ViewModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using Prism.Events;

namespace NewClientWpf.Modules.Device.View
{
    /// <summary>
    /// VehicleAudioView.xaml 的交互逻辑
    /// </summary>
    public partial class VehicleAudioView
    {
        private readonly IEventAggregator _eventAggregator;

        public VehicleAudioView()
        {
            InitializeComponent();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            Loaded += VehicleAudioView_Loaded;
            UserPrivilegeManager.Instance.LoadUserRoleCompletedEvent += Instance_LoadUserRoleCompletedEvent;
            _eventAggregator.GetEvent<StartAudioEvent>().Subscribe(p => {
                talkback.IsChecked = true;
            }, ThreadOption.UIThread);
            _eventAggregator.GetEvent<StartMonitorEvent>().Subscribe(p => {
                monitor.IsChecked = true;
            }, ThreadOption.UIThread);
        }

        private void Instance_LoadUserRoleCompletedEvent(object sender, EventArgs e)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                // The list order decides which button wins when several are visible. For example,
                // with monitor permission but not talkback, monitor is the one checked.
                var buttons = new List<RadioButton> { talkback, monitor, broadcast };
                var hasTalkback = UserPrivilegeManager.Instance.HasPermission("623", "monitor.audio.talkback");
                var hasMonitor = UserPrivilegeManager.Instance.HasPermission("624", "monitor.audio.audioMonitor");
                var hasBroadcast = UserPrivilegeManager.Instance.HasPermission("623", "monitor.audio.broadcast");
                talkback.Visibility = hasTalkback ? Visibility.Visible : Visibility.Collapsed;
                monitor.Visibility = hasMonitor ? Visibility.Visible : Visibility.Collapsed;
                broadcast.Visibility = hasBroadcast ? Visibility.Visible : Visibility.Collapsed;
                var firstVisible = buttons.FirstOrDefault(btn => btn.Visibility == Visibility.Visible);
                if (firstVisible == null) { return; }
                firstVisible.IsChecked = true;
                // A Tag that is not a boxed int, including null, leaves the view model untouched,
                // though the button is still checked.
                if (firstVisible.Tag is int)
                {
                    var audioType = (int)firstVisible.Tag;
                    var vm = DataContext as VehicleAudioViewModel;
                    if (vm != null)
                    {
                        vm.AudioType = audioType;
                        // The change notification is raised, and then the command runs with the
                        // same value, so bindings and the command both see the new audio type.
                        vm.RaisePropertyChanged(() => vm.AudioType);
                        vm.SetAudioTypeCommand?.Execute(audioType);
                    }
                }
            });
        }

        /// <summary>
        /// Removing the handler before adding it means repeated Loaded events leave a single
        /// subscription on the view model.
        /// </summary>
        private void VehicleAudioView_Loaded(object sender, RoutedEventArgs e)
        {
            ((VehicleAudioViewModel)DataContext).OnSelectTabItem -= SelectItem;
            ((VehicleAudioViewModel)DataContext).OnSelectTabItem += SelectItem;
        }

        /// <summary>
        /// Requires the view's Parent to be a TabItem, which this marks as selected.
        /// </summary>
        private void SelectItem()
        {
            ((TabItem)Parent).IsSelected = true;
        }
    }
}
