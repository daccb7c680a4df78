/*
 * Hosts the main monitor screen as a MEF export whose view model arrives through an imported
 * setter. Every behaviour is wired in the constructor through `IEventAggregator` subscriptions.
 * The `alarm`, `snapshot`, `passenger` and `etc` tabs share one highlight cycle. A Play event
 * whitens the tab text, and if the tab is not selected it paints the background red and raises
 * that tab's pending flag. A Stop event only whitens the text. A Reset event restores a
 * transparent background and black text only when the tab is unselected and its flag is cleared.
 * `SetSelectedTabEvent` is the only thing that clears the flags. Other subscriptions open the
 * alarm shield dialog and the confirm-alarm window, and resize the `monitor` area.
 */
using CommonServiceLocator;
using NewClientWpf.Modules.MapMonitor.ViewModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using Prism.Events;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace NewClientWpf.Modules.MapMonitor.View
{
    /// <summary>
    /// MapMonitorView.xaml 的交互逻辑
    /// 监控主界面
    /// </summary>
    [Export]
    public partial class MapMonitorView
    {
        /// <summary>
        /// MEF calls this setter during composition; there is no getter, so the view model is
        /// reached only through `DataContext`.
        /// </summary>
        [Import]
        MapMonitorViewModel Vm
        {
            set => DataContext = value;
        }

        /// <summary>
        /// Pending-highlight flags, one per tab. While a flag is true, that tab's Reset event is
        /// ignored. Only `SetSelectedTabEvent` with index 1, 3, 4 or 5 sets a flag back to false.
        /// </summary>
        bool _isAlarming;
        bool _isSnaping;
        bool _isPassenger;
        bool _isEtc;

        public MapMonitorView()
        {
            InitializeComponent();
            Subscribe();
            // Without the permission the `passenger` and `etc` tabs are collapsed, but their
            // events are still subscribed above.
            var isShowCar = UserPrivilegeManager.Instance.HasXmlPermission("monitor.passenger");
            passenger.Visibility = isShowCar ? Visibility.Visible : Visibility.Collapsed;
            var isShowEtc = UserPrivilegeManager.Instance.HasXmlPermission("monitor.etc");
            etc.Visibility = isShowEtc ? Visibility.Visible : Visibility.Collapsed;
        }

        void Subscribe()
        {
            var eventAggregagor = ServiceLocator.Current.GetInstance<IEventAggregator>();

            // Each event opens a new modal dialog with a fresh view model, and `ShowDialog` blocks
            // this handler until the dialog closes. Passing `true` keeps a strong reference, so
            // Prism does not drop the subscription when the view is otherwise unreferenced.
            eventAggregagor.GetEvent<PopupAlarmShieldEvent>().Subscribe(p => new AlarmShieldView
            {
                DataContext = new AlarmShieldViewModel()
            }.ShowDialog(), ThreadOption.UIThread, true);


            // The text turns white whether or not the tab is selected; a selected tab keeps its
            // background and its flag stays as it was.
            eventAggregagor.GetEvent<PlayAlarmAnimationEvent>().Subscribe(p =>
            {
                // When the header is not a `ToggleButton`, only the tab item's own foreground
                // changes.
                var toggle = alarm.Header as ToggleButton;
                if (toggle != null)
                {
                    alarm.Foreground = new SolidColorBrush(Colors.White);
                    toggle.Foreground = alarm.Foreground;
                }
                if (!alarm.IsSelected)
                {
                    alarm.Background = new SolidColorBrush(Colors.Red);
                    _isAlarming = true;
                }
            }, ThreadOption.UIThread, true);


            // Same cycle as the alarm tab, for `snapshot` and `_isSnaping`.
            eventAggregagor.GetEvent<PlaySnapshotAnimationEvent>().Subscribe(p =>
            {
                var toggle = snapshot.Header as ToggleButton;
                if (toggle != null)
                {
                    snapshot.Foreground = new SolidColorBrush(Colors.White);
                    toggle.Foreground = snapshot.Foreground;
                }
                if (!snapshot.IsSelected)
                {
                    snapshot.Background = new SolidColorBrush(Colors.Red);
                    _isSnaping = true;
                }
            }, ThreadOption.UIThread, true);

            // Same cycle for `passenger` and `_isPassenger`, even while that tab is collapsed.
            eventAggregagor.GetEvent<PlayPassengerAnimationEvent>().Subscribe(p =>
            {
                var toggle = passenger.Header as ToggleButton;
                if (toggle != null)
                {
                    passenger.Foreground = new SolidColorBrush(Colors.White);
                    toggle.Foreground = passenger.Foreground;
                }
                if (!passenger.IsSelected)
                {
                    passenger.Background = new SolidColorBrush(Colors.Red);
                    _isPassenger = true;
                }
            }, ThreadOption.UIThread, true);

            // Same cycle for `etc` and `_isEtc`.
            eventAggregagor.GetEvent<PlayEtcAnimationEvent>().Subscribe(p =>
            {
                var toggle = etc.Header as ToggleButton;
                if (toggle != null)
                {
                    etc.Foreground = new SolidColorBrush(Colors.White);
                    toggle.Foreground = etc.Foreground;
                }
                if (!etc.IsSelected)
                {
                    etc.Background = new SolidColorBrush(Colors.Red);
                    _isEtc = true;
                }
            }, ThreadOption.UIThread, true);

            // Both conditions are required. For example, a Play event while another tab is
            // selected leaves the tab red with its flag true, and this reset is ignored until
            // `SetSelectedTabEvent(1)` clears the flag.
            eventAggregagor.GetEvent<ResetAlarmBackgroundEvent>().Subscribe(p =>
            {
                if (!alarm.IsSelected && !_isAlarming)
                {
                    alarm.Background = new SolidColorBrush(Colors.Transparent);
                    alarm.Foreground = new SolidColorBrush(Colors.Black);
                    var toggle = alarm.Header as ToggleButton;
                    if (toggle != null)
                        toggle.Foreground = alarm.Foreground;
                }
            }, ThreadOption.UIThread, true);

            // Stop events change only the text colour; the red background stays until a matching
            // Reset event passes its checks.
            eventAggregagor.GetEvent<StopPlayAlarmAnimationEvent>().Subscribe(p =>
            {
                alarm.Foreground = new SolidColorBrush(Colors.White);
                var toggle = alarm.Header as ToggleButton;
                if (toggle != null)
                    toggle.Foreground = alarm.Foreground;
            }, ThreadOption.UIThread, true);

            eventAggregagor.GetEvent<StopSnapshotAnimationEvent>().Subscribe(p =>
            {
                snapshot.Foreground = new SolidColorBrush(Colors.White);
                var toggle = snapshot.Header as ToggleButton;
                if (toggle != null)
                    toggle.Foreground = snapshot.Foreground;
            }, ThreadOption.UIThread, true);

            eventAggregagor.GetEvent<StopEtcAnimationEvent>().Subscribe(p =>
            {
                etc.Foreground = new SolidColorBrush(Colors.White);
                var toggle = etc.Header as ToggleButton;
                if (toggle != null)
                    toggle.Foreground = etc.Foreground;
            }, ThreadOption.UIThread, true);

            // Same rule as the alarm reset, using `_isSnaping`.
            eventAggregagor.GetEvent<ResetSnapshotBackgroundEvent>().Subscribe(p =>
            {
                if (!snapshot.IsSelected && !_isSnaping)
                {
                    snapshot.Background = new SolidColorBrush(Colors.Transparent);
                    snapshot.Foreground = new SolidColorBrush(Colors.Black);
                    var toggle = snapshot.Header as ToggleButton;
                    if (toggle != null)
                        toggle.Foreground = snapshot.Foreground;
                }
            }, ThreadOption.UIThread, true);

            // Same rule using `_isPassenger`.
            eventAggregagor.GetEvent<ResetPassengerBackgroundEvent>().Subscribe(p =>
            {
                if (!passenger.IsSelected && !_isPassenger)
                {
                    passenger.Background = new SolidColorBrush(Colors.Transparent);
                    passenger.Foreground = new SolidColorBrush(Colors.Black);
                    var toggle = passenger.Header as ToggleButton;
                    if (toggle != null)
                        toggle.Foreground = passenger.Foreground;
                }
            }, ThreadOption.UIThread, true);

            // Same rule using `_isEtc`.
            eventAggregagor.GetEvent<ResetEtcBackgroundEvent>().Subscribe(p =>
            {
                if (!etc.IsSelected && !_isEtc)
                {
                    etc.Background = new SolidColorBrush(Colors.Transparent);
                    etc.Foreground = new SolidColorBrush(Colors.Black);
                    var toggle = etc.Header as ToggleButton;
                    if (toggle != null)
                        toggle.Foreground = etc.Foreground;
                }
            }, ThreadOption.UIThread, true);

            eventAggregagor.GetEvent<StopPassengerAnimationEvent>().Subscribe(p =>
            {
                passenger.Foreground = new SolidColorBrush(Colors.White);
                var toggle = passenger.Header as ToggleButton;
                if (toggle != null)
                    toggle.Foreground = passenger.Foreground;
            }, ThreadOption.UIThread, true);

            // Index 1 clears the alarm flag, 3 the snapshot flag, 4 the passenger flag and 5 the
            // etc flag; any other index does nothing. Clearing a flag does not repaint the tab; a
            // later Reset event is still needed.
            eventAggregagor.GetEvent<SetSelectedTabEvent>().Subscribe(tabIndex =>
            {
                if (tabIndex == 1)
                {
                    _isAlarming = false;
                }
                else if (tabIndex == 3)
                {
                    _isSnaping = false;
                }
                else if (tabIndex == 4)
                {
                    _isPassenger = false;
                }
                else if (tabIndex == 5)
                {
                    _isEtc = false;
                }
            }, ThreadOption.UIThread, true);

            eventAggregagor.GetEvent<ShowConfirmAlarmWindowEvent>().Subscribe(p =>
            {
                // Both the `notify.confirmAlarm` permission and `EnableConfirmAlarm` must hold.
                // `Show` is non-modal, so the handler returns at once.
                if (UserPrivilegeManager.Instance.HasXmlPermission("notify.confirmAlarm") && DeviceAlarmManager.Instance.EnableConfirmAlarm)
                {
                    ServiceLocator.Current.GetInstance<ConfirmAlarmView>()?.Show();
                }
            }, ThreadOption.UIThread, true);

            eventAggregagor.GetEvent<RefreshMonitorAreaEvent>().Subscribe(p =>
            {
                // The height is clamped to a minimum of 170: for example, 120 becomes 170 and 300
                // stays 300. `UpdateLayout` applies the new size at once. Without the `true`
                // argument this subscription uses Prism's default weak reference.
                monitor.Height = p < 170 ? 170 : p;
                monitor.UpdateLayout();
            }, ThreadOption.UIThread);
        }
    }
}
