/*
 * Code-behind for the track control panel. It shows or hides marker tools according to user
 * permissions and opens modal windows in answer to aggregator events. After the user's roles load,
 * the permission handler collapses the point, polygon and line controls the user may not use, then
 * selects the first visible tab of the fence tab control. Three subscriptions open the add-marker
 * dialog and the two map area search windows, each with the published view model, or one built
 * from the published marker, as its data context.
 */
using CommonServiceLocator;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.View.Jt808;
using NewClientWpf.Modules.Device.ViewModel;
using NewClientWpf.Modules.Device.ViewModel.Jt808;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using Prism.Events;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace NewClientWpf.Modules.Device.View
{
    /// <summary>
    /// TrackControlPanelView.xaml 的交互逻辑
    /// </summary>
    public partial class TrackControlPanelView
    {
        private readonly IEventAggregator _eventAggregator;


        public TrackControlPanelView()
        {
            InitializeComponent();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            Subscribe();
            UserPrivilegeManager.Instance.LoadUserRoleCompletedEvent += Instance_LoadUserRoleCompletedEvent;
    
        }
        private void Instance_LoadUserRoleCompletedEvent(object sender, EventArgs e)
        {
            // Element changes are routed through DispatcherHelper so they run on the UI thread,
            // whatever thread raises the event.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                point.Visibility = HasAuthority("611", "monitor.marker.point");
                polygon.Visibility = HasAuthority("611", "monitor.marker.polygon");
                line.Visibility = HasAuthority("611", "monitor.marker.polygon");
                // The return leaves the lambda at the first visible TabItem, so only that tab is
                // selected. Entries that are not TabItems are skipped.
                foreach (var item in fence.Items)
                {
                    var curItemTab = item as TabItem;
                    if (curItemTab != null && curItemTab.Visibility == Visibility.Visible)
                    {
                        curItemTab.IsSelected = true;
                        return;
                    }
                }
            });
        }
        /// <summary>
        /// Maps the permission check to a visibility. Granted gives Visible; denied gives
        /// Collapsed, so the control also takes no layout space.
        /// </summary>
        private Visibility HasAuthority(string authCode, string xmlCode)
        {
            var hasAuthority = UserPrivilegeManager.Instance.HasPermission(authCode, xmlCode);
            if (!hasAuthority) { return Visibility.Collapsed; }
            return Visibility.Visible;
        }
        private void Subscribe()
        {
            // Runs on the publishing thread and sets CommonHelper.IsOnwerMap before showing the
            // dialog modally with the published view model.
            _eventAggregator.GetEvent<PopupAddMarkerEvent>().Subscribe(vm=> {
                CommonHelper.IsOnwerMap = true;
                AddMarkerView mkView = new AddMarkerView {DataContext = vm};
                mkView.ShowDialog();
            },threadOption:ThreadOption.PublisherThread,keepSubscriberReferenceAlive:true);
            _eventAggregator.GetEvent<ShowMapAreaSearchWindowEvent>().Subscribe(p=> {
                var mapareaSearchWindow = new MapAreaSearchView
                {
                    DataContext = new MapAreaSearchViewModel { CurrentMarker=p}
                };
                mapareaSearchWindow.ShowDialog();
            },threadOption:ThreadOption.UIThread,keepSubscriberReferenceAlive:true);
            _eventAggregator.GetEvent<ShowMapAreaSearchCurrentWindowEvent>().Subscribe(p => {
                var mapareaSearchWindow = new MapAreaSearchCurrentView
                {
                    DataContext = new MapAreaSearchCurrentViewModel { CurrentMarker = p }
                };
                mapareaSearchWindow.ShowDialog();
            }, threadOption: ThreadOption.UIThread, keepSubscriberReferenceAlive: true);
        }
    }
}
