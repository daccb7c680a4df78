/*
 * Shows the track map inside a hosted control and reports when the map is ready. On the first
 * Loaded event it starts the map. Two dispatcher timers then race: one polls for completion every
 * second, the other enforces a configured timeout. Whichever tick wins stops both timers and calls
 * AfterMapLoaded. That method shows the host and publishes the map handle and completion events;
 * it adds the hook filter and readiness report only when the map loaded in time. Size changes are
 * published as DPI-scaled pixel sizes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Windows.Threading;
using CommonServiceLocator;
using NewClientWpf.Modules.Track.Controls;
using NewClientWpf.Modules.Track.ViewModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Events;
using NewClientWpf.Model;

namespace NewClientWpf.Modules.Track.View
{
    /// <summary>
    /// TrackView.xaml 的交互逻辑
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class TrackView : UserControl
    {
        private IEventAggregator _eventAggregator;
        /// <summary>
        /// Set on the first Loaded, so later Loaded events do not start the map a second time.
        /// </summary>
        private bool _hasLoaded = false;
        /// <summary>
        /// Set by the timeout tick or by shell closing; it stops a late completion poll from acting
        /// and makes AfterMapLoaded skip the hook and readiness report.
        /// </summary>
        private bool _hasMapLoadTimeout = false;
        private DispatcherTimer _mapLoadTimeoutTimer;
        private DispatcherTimer _checkMapLoadCompleteTimer;

        public TrackView()
        {
            InitializeComponent();

            _mapLoadTimeoutTimer = new DispatcherTimer();
            // The timeout length in milliseconds comes from AppHelper; the poll timer fires every
            // second until it or the timeout stops it.
            _mapLoadTimeoutTimer.Interval = TimeSpan.FromMilliseconds(AppHelper.Instance.GetMapLoadTimeoutInterval());
            _mapLoadTimeoutTimer.Tick += _mapLoadTimeoutTimer_Tick;

            _checkMapLoadCompleteTimer = new DispatcherTimer();
            _checkMapLoadCompleteTimer.Interval = TimeSpan.FromSeconds(1);
            _checkMapLoadCompleteTimer.Tick += _checkMapLoadCompleteTimer_Tick;

            // InitIoc must run before Subscribe, because Subscribe uses _eventAggregator for
            // ClosingShellEvent and would fail on a null aggregator.
            InitIoc();
            Subscribe();
        }

        private void _checkMapLoadCompleteTimer_Tick(object sender, EventArgs e)
        {
            // Completion counts only while no timeout has happened, so the two ticks cannot both
            // call AfterMapLoaded.
            if (map.IsMapLoadComplete() && !_hasMapLoadTimeout)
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
            // The flag is set before AfterMapLoaded, so that method takes its timed-out path.
            _hasMapLoadTimeout = true;
            AfterMapLoaded();
            _eventAggregator.GetEvent<TrackMapInitializeCompletedEvent>().Publish(false);
        }

        /// <summary>
        /// MEF sets this import when the view is composed, which makes the shared TrackViewModel
        /// the DataContext.
        /// </summary>
        [Import]
        private TrackViewModel Vm
        {
            set { this.DataContext = value; }
        }

        private void Subscribe()
        {
            this.Loaded += TrackView_Loaded;
            this.Unloaded += TrackView_Unloaded;
            this.SizeChanged += TrackView_SizeChanged;

            //应用程序即将关闭事件
            _eventAggregator.GetEvent<ClosingShellEvent>().Subscribe(p =>
            {
                // Marking the load as timed out and stopping both timers keeps any tick from
                // touching the map while the application closes.
                _hasMapLoadTimeout = true;
                _checkMapLoadCompleteTimer?.Stop();
                _mapLoadTimeoutTimer?.Stop();
            });
        }

        private void Unsubscribe()
        {
            this.Loaded -= TrackView_Loaded;
            this.Unloaded -= TrackView_Unloaded;
            this.SizeChanged -= TrackView_Unloaded;
        }

        private void InitIoc()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
        }

        private void TrackView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // WPF sizes are in 96-DPI units, so they are converted to device pixels; for example,
            // a grid 800 wide at 144 DPI gives 800 * 144 / 96 = 1200.
            var currentDpi = SystemDpiHelper.GetSystemDpi();
            var resizeMapModel = new ResizeMapModel
            {
                HostHandle = host.Handle.ToInt32(),
                NewHeight = grid.ActualHeight * currentDpi.DpiY / 96,
                NewWidth = grid.ActualWidth * currentDpi.DpiX / 96
            };
            _eventAggregator?.GetEvent<TrackResizeMapEvent>().Publish(resizeMapModel);
        }

        private void TrackView_Unloaded(object sender, RoutedEventArgs e)
        {
            Unsubscribe();
        }

        private void TrackView_Loaded(object sender, RoutedEventArgs e)
        {
            if (_hasLoaded) return;
            _hasLoaded = true;
            // InitializeMap is started on a pool thread but dispatches straight back to the UI
            // thread, so the map setup is queued rather than run inside the Loaded handler.
            Task.Run(InitializeMap);
        }

        private void InitializeMap()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                map.InitMap();
                // Both timers start only after InitMap, so the timeout counts from the start of
                // map setup.
                _checkMapLoadCompleteTimer.Start();
                _mapLoadTimeoutTimer.Start();
            });
        }

        private void AfterMapLoaded()
        {
            // The host is made visible in both the loaded and timed-out cases.
            host.Visibility = Visibility.Visible;
            _mapLoadTimeoutTimer.Stop();

            AppHelper.Instance.TrackMainWindowHandle = map.Handle.ToInt32();
            _eventAggregator.GetEvent<TrackMapInitializeCompletedEvent>().Publish(true);

            // The hook and the readiness report that clears the view model's busy state are sent
            // only when the map finished within the timeout.
            if (!_hasMapLoadTimeout)
            {
                DoWin7MapSpecialHook();
                _eventAggregator.GetEvent<ReportMapHasInitializedEvent>().Publish(true);
            }
        }

        private void DoWin7MapSpecialHook()
        {
            #region win7系统map特殊处理，解决鼠标滑动报错问题

            List<int> handles = new List<int>();
            // Child window handles of the host are collected, and only the last one found is
            // published as a hook filter; with no children nothing is published.
            Win32ApiHelper.GetChildWindows(host.Handle.ToInt32(), handles);
            if (handles.Any())
            {
                CommonHelper.LogDebug($"track map add hook filter handle ({handles.Last()})");
                _eventAggregator.GetEvent<AddHookFilterHandleEvent>().Publish(handles.Last());
            }

            #endregion
        }
    }
}
