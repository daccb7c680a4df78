/*
 * A modal dialog for managing areas on a map. It redraws the whole track line whenever a
 * DrawTrackLineEvent arrives. The window loads its map as AddAreaView does: setup runs through
 * Task.Run and then on the dispatcher. A one-second poll timer and a one-shot timeout timer then
 * race to call AfterMapLoaded. _hasMapLoadTimeout blocks the poll after a timeout or unload.
 * AfterMapLoaded reveals the map host and clears the view model's loading state without drawing
 * anything itself. Subscriptions to the close and draw events are added on the first load and
 * removed when the window closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.TrackSideBar.Events;
using NewClientWpf.Modules.TrackSideBar.ViewModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Events;

namespace NewClientWpf.Modules.TrackSideBar.View
{
    /// <summary>
    /// AreaManageView.xaml 的交互逻辑
    /// </summary>
    public partial class AreaManageView : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Guards against running map setup and subscribing twice if Loaded is raised again.
        /// </summary>
        private bool _hasLoaded;
        /// <summary>
        /// Set by a timeout or by unloading; once true, polling can no longer report completion,
        /// and the child-window hook is skipped.
        /// </summary>
        private bool _hasMapLoadTimeout;
        private readonly System.Windows.Threading.DispatcherTimer _mapLoadTimeoutTimer;
        private readonly System.Windows.Threading.DispatcherTimer _checkMapLoadCompleteTimer;
        public AreaManageView()
        {
            InitializeComponent();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

            _mapLoadTimeoutTimer = new System.Windows.Threading.DispatcherTimer();
            // The timeout is read in milliseconds from AppHelper, while polling runs every second;
            // a 10000 value allows about ten polls.
            _mapLoadTimeoutTimer.Interval = TimeSpan.FromMilliseconds(AppHelper.Instance.GetMapLoadTimeoutInterval());
            _mapLoadTimeoutTimer.Tick += _mapLoadTimeoutTimer_Tick;

            _checkMapLoadCompleteTimer = new System.Windows.Threading.DispatcherTimer();
            _checkMapLoadCompleteTimer.Interval = TimeSpan.FromSeconds(1);
            _checkMapLoadCompleteTimer.Tick += _checkMapLoadCompleteTimer_Tick;

            Loaded += AreaManageView_Loaded;
            Unloaded += AreaManageView_Unloaded;
            Closed += AreaManageView_Closed;

            // Assigning Owner through the interop helper makes the window at TrackMainWindowHandle
            // the owner of this dialog.
            var windowInteropHelper = new WindowInteropHelper(this)
            {
                Owner = new IntPtr(AppHelper.Instance.TrackMainWindowHandle)
            };
        }

        private void AreaManageView_Unloaded(object sender, RoutedEventArgs e)
        {
            // Raising the flag first means a poll tick already queued cannot reach AfterMapLoaded
            // after FreeMap has released the map.
            _hasMapLoadTimeout = true;
            _checkMapLoadCompleteTimer?.Stop();
            _mapLoadTimeoutTimer?.Stop();
            map.FreeMap();
        }

        private void _checkMapLoadCompleteTimer_Tick(object sender, EventArgs e)
        {
            // Completion counts only while no timeout or unload has happened, so AfterMapLoaded
            // runs at most once per load.
            if (map.IsMapLoadComplete() && _hasMapLoadTimeout == false)
            {
                _checkMapLoadCompleteTimer.Stop();
                _mapLoadTimeoutTimer.Stop();
                AfterMapLoaded();
            }
        }

        private void _mapLoadTimeoutTimer_Tick(object sender, EventArgs e)
        {
            _checkMapLoadCompleteTimer.Stop();
            _mapLoadTimeoutTimer.Stop();

            // After a timeout the host is still made visible so the dialog stays usable; only the
            // hook in AfterMapLoaded is skipped.
            _hasMapLoadTimeout = true;
            AfterMapLoaded();
        }

        private void AfterMapLoaded()
        {
            host.Visibility = Visibility.Visible;
            _mapLoadTimeoutTimer.Stop();

            if (_hasMapLoadTimeout == false)
            {
                DoWin7MapSpecialHook();
            }

            // Unlike AddAreaView, only the loading state is cleared here; the track appears when
            // DrawTrackLineEvent arrives.
            if (DataContext is AreaManageViewModel vm)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    vm.LoadingMap = false;
                });
            }
        }

        private void DoWin7MapSpecialHook()
        {
            var childWindows = new List<int>();
            // Publishes the last native child window of the map host, if any, through
            // AddHookFilterHandleEvent.
            Win32ApiHelper.GetChildWindows(host.Handle.ToInt32(), childWindows);
            if (childWindows.Any())
            {
                CommonHelper.LogDebug($"track map add hook filter handle ({childWindows.Last()})");
                _eventAggregator.GetEvent<AddHookFilterHandleEvent>().Publish(childWindows.Last());
            }
        }

        private void AreaManageView_Closed(object sender, EventArgs e)
        {
            //未订阅事件删除无任何影响
            Loaded -= AreaManageView_Loaded;
            Closed -= AreaManageView_Closed;
            Unloaded -= AreaManageView_Unloaded;
            _eventAggregator.GetEvent<CloseAreaManageWindowEvent>().Unsubscribe(OnCloseWindow);
            _eventAggregator.GetEvent<DrawTrackLineEvent>().Unsubscribe(OnDrawTrackLine);
        }

        private void AreaManageView_Loaded(object sender, RoutedEventArgs e)
        {
            if (_hasLoaded)
            {
                return;
            }

            _hasLoaded = true;
            // The user map config is fetched on a worker thread; map calls in InitializeMap are
            // marshalled back to the UI thread.
            Task.Run(InitializeMap);

            _eventAggregator.GetEvent<CloseAreaManageWindowEvent>().Subscribe(OnCloseWindow, ThreadOption.UIThread);
            _eventAggregator.GetEvent<DrawTrackLineEvent>().Subscribe(OnDrawTrackLine, ThreadOption.UIThread);
        }

        private void OnDrawTrackLine(List<InflectionPoint> points)
        {
            // The existing track is deleted first, so each event replaces the line rather than
            // adding a second one.
            map.DeleteTrack();
            // Point latitudes and longitudes become two parallel lists formatted to six decimals,
            // e.g. 120.5 becomes "120.500000", then pass through ReplaceCommaToDot.
            map.DrawTrackLine(points.Select(p => p.Latitude.ToString("F6").ReplaceCommaToDot()).ToList(),
                points.Select(p => p.Longitude.ToString("F6").ReplaceCommaToDot()).ToList());
        }

        private void InitializeMap()
        {
            var config = UserHelper.Instance.GetUserMapConfig();
            // Only this dialog's copy of the config changes: the map toolbar is hidden and clicks
            // are enabled.
            config.ShowTool = false;
            config.ClickAble = true;

            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                map.InitMap(config);
                map.EnableCluster(false);
                map.ResizeMap();

                // The timers start right after map setup so the timeout counts from InitMap, not
                // from window creation.
                _checkMapLoadCompleteTimer.Start();
                _mapLoadTimeoutTimer.Start();
            });
        }

        /// <summary>
        /// The string payload of the close event is ignored; any exception from Close is shown as a
        /// message.
        /// </summary>
        private void OnCloseWindow(string obj)
        {
            try
            {
                Close();
            }
            catch (Exception e)
            {
                CommonHelper.Info(e.Message);
            }
        }
    }
}
