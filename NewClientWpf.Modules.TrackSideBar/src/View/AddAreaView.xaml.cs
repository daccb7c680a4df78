/*
 * A modal dialog that hosts a map for adding an area and keeps the map's track line and markers in
 * step with events from its view model. When the window loads, map setup is queued through
 * Task.Run, and two dispatcher timers then race. One polls every second for the map to report it
 * has loaded. The other fires once after a configured timeout. Whichever fires first stops both
 * and calls AfterMapLoaded, which shows the map host and lets the view model draw the track.
 * _hasMapLoadTimeout records a timeout or unload so a late poll cannot run the load path a second
 * time. Event subscriptions are made on load and removed on close.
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
using NewClientWpf.Model;
using NewClientWpf.Modules.TrackSideBar.Events;
using NewClientWpf.Modules.TrackSideBar.ViewModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Events;

namespace NewClientWpf.Modules.TrackSideBar.View
{
    /// <summary>
    /// AddAreaView.xaml 的交互逻辑
    /// </summary>
    public partial class AddAreaView : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Set on the first Loaded so setup and subscriptions happen only once even if Loaded is
        /// raised again.
        /// </summary>
        private bool _hasLoaded;
        /// <summary>
        /// True once the timeout timer has fired or the window has unloaded; after that the poll
        /// timer no longer treats the map as loaded, and the child-window hook is skipped.
        /// </summary>
        private bool _hasMapLoadTimeout;
        private readonly System.Windows.Threading.DispatcherTimer _mapLoadTimeoutTimer;
        private readonly System.Windows.Threading.DispatcherTimer _checkMapLoadCompleteTimer;

        public AddAreaView()
        {
            InitializeComponent();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

            _mapLoadTimeoutTimer = new System.Windows.Threading.DispatcherTimer();
            // The timeout length comes from AppHelper in milliseconds; for example, a value of
            // 15000 lets the poll run about fifteen times before giving up.
            _mapLoadTimeoutTimer.Interval = TimeSpan.FromMilliseconds(AppHelper.Instance.GetMapLoadTimeoutInterval());
            _mapLoadTimeoutTimer.Tick += _mapLoadTimeoutTimer_Tick;

            _checkMapLoadCompleteTimer = new System.Windows.Threading.DispatcherTimer();
            _checkMapLoadCompleteTimer.Interval = TimeSpan.FromSeconds(1);
            _checkMapLoadCompleteTimer.Tick += _checkMapLoadCompleteTimer_Tick;

            Loaded += AddAreaView_Loaded;
            Unloaded += AddAreaView_Unloaded;
            Closed += AddAreaView_Closed;

            // Setting Owner to the track main window handle makes that native window the owner of
            // this dialog; the helper is only needed for this assignment.
            var windowInteropHelper = new WindowInteropHelper(this)
            {
                Owner = new IntPtr(AppHelper.Instance.TrackMainWindowHandle)
            };
        }

        private void AddAreaView_Unloaded(object sender, RoutedEventArgs e)
        {
            // Setting the flag before stopping the timers keeps a tick already queued from calling
            // AfterMapLoaded after the map is freed.
            _hasMapLoadTimeout = true;
            _checkMapLoadCompleteTimer?.Stop();
            _mapLoadTimeoutTimer?.Stop();
            map.FreeMap();
        }

        private void _checkMapLoadCompleteTimer_Tick(object sender, EventArgs e)
        {
            // Both conditions are needed: a map that finishes after a timeout or unload must not
            // trigger AfterMapLoaded again.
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

            // On timeout the host is still shown and the track still drawn, but without the
            // child-window hook, because AfterMapLoaded checks this flag.
            _hasMapLoadTimeout = true;
            AfterMapLoaded();
        }

        private void AfterMapLoaded()
        {
            host.Visibility = Visibility.Visible;
            _mapLoadTimeoutTimer.Stop();

            // The hook is added only when the map really reported completion, not after a timeout.
            if (_hasMapLoadTimeout == false)
            {
                DoWin7MapSpecialHook();
            }
            
            if (DataContext is AddAreaViewModel vm)
            {
                // Marshals the view-model work onto the UI thread so that LoadingMap is cleared
                // before the track line is drawn.
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    vm.LoadingMap = false;
                    vm.DrawTrackLine();
                });
            }
        }

        private void DoWin7MapSpecialHook()
        {
            var childWindows = new List<int>();
            // Collects the native child windows of the map host and publishes the last one found;
            // nothing is published if there are none.
            Win32ApiHelper.GetChildWindows(host.Handle.ToInt32(), childWindows);
            if (childWindows.Any())
            {
                CommonHelper.LogDebug($"track map add hook filter handle ({childWindows.Last()})");
                _eventAggregator.GetEvent<AddHookFilterHandleEvent>().Publish(childWindows.Last());
            }
        }

        private void AddAreaView_Closed(object sender, EventArgs e)
        {
            //未订阅事件删除无任何影响
            _eventAggregator.GetEvent<CloseAddAreaWindowEvent>().Unsubscribe(OnCloseWindow);
            Loaded -= AddAreaView_Loaded;
            Closed -= AddAreaView_Closed;
            Unloaded -= AddAreaView_Unloaded;
            _eventAggregator.GetEvent<CloseAreaManageWindowEvent>().Unsubscribe(OnCloseWindow);

            _eventAggregator.GetEvent<UpdateTrackLineEvent>().Unsubscribe(OnUpdateTrackLine);
            _eventAggregator.GetEvent<UpdateTrackLinePointEvent>().Unsubscribe(OnUpdateTrackLinePoint);
        }

        /// <summary>
        /// Loaded can be raised more than once for the same window, so the flag guards against
        /// starting a second map and adding duplicate subscriptions.
        /// </summary>
        private void AddAreaView_Loaded(object sender, RoutedEventArgs e)
        {
            if (_hasLoaded)
            {
                return;
            }

            _hasLoaded = true;
            // Reading the user map configuration runs off the UI thread; the map calls are then
            // marshalled back in InitializeMap.
            Task.Run(InitializeMap);

            _eventAggregator.GetEvent<CloseAddAreaWindowEvent>().Subscribe(OnCloseWindow, ThreadOption.UIThread);
            _eventAggregator.GetEvent<UpdateTrackLineEvent>().Subscribe(OnUpdateTrackLine, ThreadOption.UIThread);
            _eventAggregator.GetEvent<UpdateTrackLinePointEvent>().Subscribe(OnUpdateTrackLinePoint, ThreadOption.UIThread);
        }

        private void OnUpdateTrackLinePoint(MarkerJsonModel marker)
        {
            map.InsertMarker(marker);
            // The marker is inserted before it is selected by id, because selection looks it up on
            // the map.
            map.SelectMarker(marker.MarkerId);
        }

        private void OnUpdateTrackLine(List<InflectionPointModel> points)
        {
            // Latitudes and longitudes go as two parallel lists in point order. "F6" formats with
            // the current culture, so 31.2304 becomes "31.230400", or "31,230400" where comma is
            // the decimal separator, before ReplaceCommaToDot is applied.
            map.UpdateTrackLine(points.Select(p => p.LatOrigin.ToString("F6").ReplaceCommaToDot()).ToList(),
                points.Select(p => p.LngOrigin.ToString("F6").ReplaceCommaToDot()).ToList());
        }

        private void InitializeMap()
        {
            var config = UserHelper.Instance.GetUserMapConfig();
            // Changes the returned configuration for this dialog only: tools are hidden and map
            // clicks are enabled.
            config.ShowTool = false;
            config.ClickAble = true;

            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                map.InitMap(config);
                map.EnableCluster(false);
                map.ResizeMap();

                // The timers start only after InitMap has been called, so both the poll and the
                // timeout count from the start of map setup.
                _checkMapLoadCompleteTimer.Start();
                _mapLoadTimeoutTimer.Start();
            });
        }

        /// <summary>
        /// Close can throw, for example if the window is already closing, so the message is shown
        /// instead of letting the exception escape the event callback.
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
