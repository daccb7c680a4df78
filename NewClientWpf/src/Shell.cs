/*
 * The main client window. It turns event-aggregator messages into window actions: popups, tips,
 * dialogs, Excel exports, module layout changes, moving views into and out of full screen, and
 * maximize and restore. The constructor stores the injected services, subscribes every handler and
 * builds the two idle timers, so the timers exist before any Activated or Deactivated handler
 * runs. Idle logout uses a one-second polling timer while the window is active and a one-shot
 * timer while it is inactive; either one raises the countdown popup. Monitor sizes come in device
 * pixels and are divided by DPI/96 to get WPF units.
 */
using NewClientWpf.Apis;
using NewClientWpf.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using Prism.Events;
using Prism.Regions;
using Prism.Commands;
using NewClientWpf.PubStubEvents;
using NewClientWpf.CommonView;
using NewClientWpf.ViewModel;
using Microsoft.Win32;
using System.Windows.Controls;
using System.IO;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Windows.Input;
using System.Security.Principal;
using NewClientWpf.Model;
using NewClientWpf.Service;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Infrastructure;
using CommonServiceLocator;
using System.Threading.Tasks;
using NewClientWpf.Controls;
using NewClientWpf.Controls.UserControls;
using Prism.Modularity;

namespace NewClientWpf
{
    [Export]
    public partial class Shell : Window
    {
        /// <summary>
        /// Open RegularClose notifications. GetTopFrom reads their TopFrom values to stack each new
        /// one in a free slot, and Dialog_Closed removes each entry when its window closes.
        /// </summary>
        public static List<NotificationView> _dialogs = new List<NotificationView>();

        #region 系统菜单全屏、最大化、最小化相关

        /// <summary>
        /// Base widths in units for a 96 DPI, 1920x1080 screen, which RecalcLayout scales. At 144
        /// DPI on a 2560-wide screen, 405 / 1.5 * (2560 / 1920) = 360.
        /// </summary>
        private const double LeftMinWidth = 405;
        private const double LeftMaxWidth = 450;
        private const int _bottomMinHeight = 190;
        /// <summary>
        /// Scaled left-column bounds. RecalcLayout fills them, and LeftContent_Loaded and
        /// OnRefreshLayout apply them to LeftColumnDefinition.
        /// </summary>
        private double _leftMinWidth = LeftMinWidth;
        private double _leftMaxWidth = LeftMaxWidth;

        private enum GridSplitterType
        {
            Left, Down
        }

        /// <summary>
        /// Cursor position read on a toolbar double click.
        /// </summary>
        private POINT _POINT;

        /// <summary>
        /// Set by OnMaxShell and cleared by OnRestoreShell. ToolBar_OnMouseMove restores the window
        /// on drag only while this is true.
        /// </summary>
        private bool _isMaxWindow = false;

        private double _prevMonitorHeight;

        private string _currentModule = "MapModule";

        private string _dumpDir = string.Empty;

        private Rect? _beforeDrag;

        /// <summary>
        /// Window bounds saved by OnMaxShell. A non-null value means the window was maximized by
        /// this code. OnRestoreShell applies it and sets it back to null, and the drag handlers
        /// give it a new origin before restoring.
        /// </summary>
        private Rect? oldRect;

        /// <summary>
        /// Window size saved by GoToFullScreen. ExitFullScreen does nothing while either value is
        /// still near zero, which means no full screen has been entered yet.
        /// </summary>
        private double _oldHeight;

        private double _oldWidth;

        #region 判断客户端是否长时间无操作
        /// <summary>
        /// Reads the timeout before building the timers, because the deactivated interval depends
        /// on it. Neither timer starts here: Shell_Loaded and Shell_Activated start the polling
        /// timer, and Shell_Deactivated starts the one-shot timer.
        /// </summary>
        private void ClientNoOperateCheck()
        {
            GetAppNoOperateTime();

            _inputCheckTimer = new DispatcherTimer();
            _inputCheckTimer.Tick += InputCheckTimerTick;
            _inputCheckTimer.Interval = new TimeSpan(0, 0, 1);


            _deactivatedTimer = new DispatcherTimer();
            _deactivatedTimer.Tick += deactivatedTimer_Tick;
            // A setting of 0 still needs a valid interval, so 600 seconds is used, but the tick
            // does nothing while the timeout is 0.
            _deactivatedTimer.Interval = new TimeSpan(0, 0, _noResponseTime == 0 ? 600 : _noResponseTime);
        }

        /// <summary>
        /// Runs once a second while the window is active. When the timeout is 0 it stops itself,
        /// and the next activation starts it again.
        /// </summary>
        private void InputCheckTimerTick(object sender, EventArgs e)
        {
            if (_noResponseTime == 0)
            {
                _inputCheckTimer.Stop();
                return;
            }
            // System idle milliseconds are integer-divided to seconds. With a timeout of 300, an
            // idle time of 299,999 ms gives 299 and nothing happens, while 300,000 ms gives 300
            // and the client is asked to close.
            if (GetIdleTick() / 1000 >= _noResponseTime)
            {
                // Stopped before the popup, so a modal countdown does not get a second popup
                // stacked on top of it each second.
                _inputCheckTimer.Stop();
                NotifyClientClose();
            }
        }

        /// <summary>
        /// OnShowPopup handles the KickUser type by showing a modal TimeCountdownView that counts
        /// from 10. Its confirm command publishes ClosingShellEvent and then CloseShellEvent, and
        /// this class answers the second one through OnCloseShell.
        /// </summary>
        private void NotifyClientClose()
        {
            _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel
            {
                Vm = new SimplePopupDialogViewModel
                {
                    Title = ResourceHelper.FindKey("UserInfoTipTitle"),
                    Message = ResourceHelper.FindKey("ExitClientNoOperate"),
                    ConfirmCommand = new DelegateCommand(() =>
                    {
                        _eventAggregator.GetEvent<ClosingShellEvent>().Publish(true);
                        _eventAggregator.GetEvent<CloseShellEvent>().Publish(true);
                    })
                },
                WindowType = PopupWindowType.KickUser
            });
        }

        /// <summary>
        /// A one-shot timer: it stops itself first, so it fires once per deactivation.
        /// Shell_Deactivated starts it again.
        /// </summary>
        private void deactivatedTimer_Tick(object sender, EventArgs e)
        {
            _deactivatedTimer.Stop();
            // The timer also runs with the 600-second fallback when the timeout is 0, so the popup
            // is raised only for a positive timeout.
            if (_noResponseTime > 0)
            {
                NotifyClientClose();
            }
        }

        /// <summary>
        /// Two 32-bit ints in declared order, matching the layout GetCursorPos fills.
        /// </summary>
        public struct POINT
        {
            public POINT(int x, int y)
            {
                this.X = x;
                this.Y = y;
            }
            public int X;
            public int Y;
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool GetCursorPos(out POINT pt);

        [DllImport("user32.dll")]
        private static extern bool GetLastInputInfo(ref LASTINPUTINFO plii);

        /// <summary>
        /// Mirrors the Win32 structure. cbSize must hold the structure size before the call, and
        /// dwTime receives the tick count of the last input.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct LASTINPUTINFO
        {
            [MarshalAs(UnmanagedType.U4)]
            public int cbSize;
            [MarshalAs(UnmanagedType.U4)]
            public readonly uint dwTime;
        }

        /// <summary>
        /// pc连续空闲的时间
        /// </summary>
        /// <returns></returns>
        public static long GetIdleTick()
        {
            var lastInputInfo = new LASTINPUTINFO();
            // The call needs cbSize set to the size of the structure, here two 4-byte fields, or 8
            // bytes.
            lastInputInfo.cbSize = Marshal.SizeOf(lastInputInfo);
            if (!GetLastInputInfo(ref lastInputInfo))
            {
                // If the call fails, the idle time is reported as 0, so no logout is triggered.
                return 0;
            }

            // Both values are 32-bit tick counts, and the unchecked uint subtraction survives
            // wrap-around. If TickCount has wrapped to 1,000 and dwTime is 4,294,966,296, the
            // result is 2,000 ms.
            return unchecked((uint)Environment.TickCount - lastInputInfo.dwTime);
        }
        #endregion

        #endregion

        #region field
        private IAppSettingService _appSettingService;
        /// <summary>
        /// Created on first use by OnShowSecondScreenWindow and reused after that.
        /// </summary>
        private NewClientWpf.CommonView.SecondScreenWindow deputyScreenWindow;
        private bool _hasMapFullScreen = false;

        private bool _hasVideoFullScreen = false;
        private bool _hasRecordFullScreen = false;
        /// <summary>
        /// Keeps the body of Shell_Loaded from running more than once.
        /// </summary>
        private bool _hasLoaded = false;
        /// <summary>
        /// 0 means the next OnShowMediaWindow creates a new MediaView. It is set to 1 after a show
        /// and back to 0 by OnCloseImageWindow.
        /// </summary>
        int _mediaViewIsShow = 0;
        #endregion field

        #region method

        #region Singleton
        /// <summary>
        /// InitializeComponent comes first so that named elements such as leftContent exist when
        /// Subscribe attaches to them. InitIoc comes before Subscribe and ClientNoOperateCheck
        /// because both use the stored services.
        /// </summary>
        [ImportingConstructor]
        public Shell(IEventAggregator eventAggregator, IRegionManager regionManager,
            IAppSettingService appSettingService)
        {
            this.InitializeComponent();
            // The delegate is kept in a field so it stays reachable for as long as the native
            // filter may call it.
            unhandledExceptionCb = DealUnhandledException;
            Win32ApiHelper.SetUnhandledExceptionFilter(unhandledExceptionCb);

            InitIoc(eventAggregator, regionManager, appSettingService);

            Subscribe();
            ClientNoOperateCheck();
        }

        /// <summary>
        /// Write-only import: the container sets the view model, which becomes the DataContext.
        /// </summary>
        [Import]
        public ShellViewModel Vm
        {
            set
            {
                DataContext = value;
            }
        }
        #endregion Singleton

        private Win32ApiHelper.CallBack unhandledExceptionCb;
        int DealUnhandledException(ref Int64 ptr)
        {
            return 1;
        }

        private void InitIoc(IEventAggregator eventAggregator, IRegionManager regionManager,
             IAppSettingService appSettingService)
        {
            _eventAggregator = eventAggregator;
            _regionManager = regionManager;
            _appSettingService = appSettingService;
        }

        //客户端无操作时间
        private void GetAppNoOperateTime()
        {
            // A missing or non-numeric value parses as 0, which turns idle logout off. The value
            // is in seconds, since it is compared with idle milliseconds divided by 1000.
            int.TryParse(_appSettingService.GetAppSetting("CONFIG", "TimeLogout", "0"), out _noResponseTime);
        }

        DispatcherTimer _inputCheckTimer;
        int _noResponseTime;

        /// <summary>
        /// While the window is inactive, polling stops and the one-shot timer counts the whole
        /// timeout from the moment of deactivation, not from the last input.
        /// </summary>
        private void Shell_Deactivated(object sender, EventArgs e)
        {
            _inputCheckTimer.Stop();
            _deactivatedTimer.Start();
        }

        /// <summary>
        /// Switches back to polling and cancels any pending one-shot countdown.
        /// </summary>
        private void Shell_Activated(object sender, EventArgs e)
        {
            _inputCheckTimer.Start();
            _deactivatedTimer.Stop();
            _eventAggregator.GetEvent<GetLastScreenEvent>().Publish(true);
        }

        #region 订阅消息
        DispatcherTimer _deactivatedTimer;
        private IEventAggregator _eventAggregator;
        private IRegionManager _regionManager;
        /// <summary>
        /// Runs after the window closes. It unhooks the static SessionSwitch event, stops the mouse
        /// hook and shuts down the map.
        /// </summary>
        private void Shell_Closed(object sender, EventArgs e)
        {
            // A static event holds its subscribers, so leaving this attached would keep the closed
            // window reachable.
            SystemEvents.SessionSwitch -= SystemEvents_SessionSwitch;
            _mouseHook.HookStop();
            MapApi.MAP_UnInitialize();
            UserHelper.Instance.EnsureMapClientClosed();
        }

        /// <summary>
        /// Most subscriptions that pass true hold a strong reference to the handler. Those that
        /// pass ThreadOption.UIThread run the handler on the dispatcher even when the publisher is
        /// on another thread.
        /// </summary>
        private void Subscribe()
        {
            // Window and system events. The handlers below rely on the timers built in
            // ClientNoOperateCheck, which the constructor runs right after this method.
            Closed += Shell_Closed;
            Activated += Shell_Activated;
            Deactivated += Shell_Deactivated;
            this.Loaded += Shell_Loaded;
            SourceInitialized += Shell_SourceInitialized;
            leftContent.Loaded += LeftContent_Loaded;
            this.SizeChanged += Shell_SizeChanged;
            SystemEvents.SessionSwitch += SystemEvents_SessionSwitch;

            _eventAggregator.GetEvent<AddHookFilterHandleEvent>().Subscribe(OnAddHookFilterHandle);
            _eventAggregator.GetEvent<CloseShellEvent>().Subscribe(b => OnCloseShell());
            _eventAggregator.GetEvent<MaxShellEvent>().Subscribe(b => OnMaxShell());
            _eventAggregator.GetEvent<RestoreShellEvent>().Subscribe(b => OnRestoreShell());
            _eventAggregator.GetEvent<MinShellEvent>().Subscribe(b => OnMinShell());
            _eventAggregator.GetEvent<SwitchUserEvent>().Subscribe(OnSwitchUser);
            _eventAggregator.GetEvent<ShowSwitchViewEvent>().Subscribe(b => { });
            // Popups can be published from background threads, so they are marshalled to the UI
            // thread before any window is created.
            _eventAggregator.GetEvent<ShowPopupEvent>().Subscribe(OnShowPopup, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<ShowTipEvent>().Subscribe(OnShowTip, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<ShowAuthorityWindowEvent>().Subscribe(OnShowAuthority, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<VideoFullScreenEvent>().Subscribe(OnVideoFullScreen, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<RecordFullScreenEvent>().Subscribe(showFullScreen => OnRecordFullScreen(), ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<MapFullScreenEvent>().Subscribe(OnMapFullScreen, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<EscExitEvent>().Subscribe(p => OnEscExit(), ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<ShowSecondScreenWindowEvent>().Subscribe(p => OnShowSecondScreenWindow(), ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<RefreshAppSetting>().Subscribe(OnAppSettingChanged, true);
            _eventAggregator.GetEvent<MaxMainContentRegionEvent>().Subscribe(OnMaxMainContentRegion, ThreadOption.UIThread, true);
            // LoadModuleEvent has two subscribers: OnLoadModule loads the module, and
            // OnRefreshLayout records _currentModule and adjusts the left column.
            _eventAggregator.GetEvent<LoadModuleEvent>().Subscribe(OnLoadModule);
            _eventAggregator.GetEvent<LoadModuleEvent>().Subscribe(OnRefreshLayout);
            _eventAggregator.GetEvent<ShowSoftwareAboutViewEvent>().Subscribe(OnShowAbout);
            _eventAggregator.GetEvent<ShowMediaViewEvent>().Subscribe(OnShowMediaWindow, ThreadOption.UIThread);
            _eventAggregator.GetEvent<CloseImageViewEvent>().Subscribe(str => OnCloseImageWindow());
            _eventAggregator.GetEvent<ExportDataEvent>().Subscribe(OnExportToExcel, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<ExportDatasEvent>().Subscribe(OnMultiExportToExcel, ThreadOption.UIThread);
            _eventAggregator.GetEvent<EnableMainWindowEvent>().Subscribe(OnEnableMainWindow, ThreadOption.UIThread);
            _eventAggregator.GetEvent<ShowAnnouncementWindowEvent>().Subscribe(OnShowAnnouncementWindow, ThreadOption.UIThread);
            // The server's announcement push opens the announcement window.
            _eventAggregator.GetEvent<AnnouncementPublishNotifyEvent>().Subscribe(json => _eventAggregator.GetEvent<ShowAnnouncementWindowEvent>().Publish(true));
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Subscribe(OnShowSelectDevice, ThreadOption.UIThread, true);
        }

        /// <summary>
        /// Recomputes the layout, then publishes a quarter of the height left below the status bar
        /// and the navigation row. A height of 1080 with rows of 25 and 77 gives (1080 - 25 - 77) /
        /// 4 = 244.5.
        /// </summary>
        private void Shell_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.RecalcLayout();
            double monitorHeight = (this.Height - statusBar.ActualHeight - navigateToolBar.ActualHeight) / 4;
            _eventAggregator.GetEvent<RefreshMonitorAreaEvent>().Publish(monitorHeight);
        }

        /// <summary>
        /// The window handle first exists here, so Screen.FromHandle in RecalcLayout can find the
        /// monitor.
        /// </summary>
        private void Shell_SourceInitialized(object sender, EventArgs e)
        {
            this.RecalcLayout();
        }

        /// <summary>
        /// Acts only for users who have the digital talkback permission. CloseMainWindow only asks
        /// each DigitalIntercom process to close, and an exception from one process is swallowed so
        /// the remaining ones are still tried.
        /// </summary>
        private void CloseDigitalIntercomProcessIfExists()
        {
            if (UserPrivilegeManager.Instance.HasPermission(((int)ModuleFlags.DigitalTalkback).ToString(),
                "monitor.menus.digitalTalkback") == false)
            {
                return;
            }
            var process = Process.GetProcessesByName("DigitalIntercom");
            foreach (var item in process)
            {
                try
                {
                    item.CloseMainWindow();
                }
                catch { }
            }
        }

        /// <summary>
        /// Scales the fixed sizes by the DPI ratio and by the screen-to-1920x1080 ratio. The status
        /// bar minimum is 25 / rateY * yRatio: 25 at 96 DPI on a 1080-high screen, and 25 / 1.25 *
        /// (1440 / 1080) ≈ 26.67 at 120 DPI on a 1440-high screen.
        /// </summary>
        private void RecalcLayout()
        {
            // 需要根据不同分辨率重新计算每一个区域的大小
            System.Windows.Forms.Screen screen = System.Windows.Forms.Screen.FromHandle(new WindowInteropHelper(this).Handle);
            System.Drawing.Graphics graphics = SystemDpiHelper.GetSystemDpi();
            float rateX = graphics.DpiX / 96.0f, rateY = graphics.DpiY / 96.0f;
            float xRatio = screen.Bounds.Width * 1.0f / 1920, yRatio = screen.Bounds.Height * 1.0f / 1080;

            CommonHelper.LogDebug(string.Format("dpix:{0},dpiy:{1},workingArea.width:{2},workingArea.height:{3},xRatio:{4},yRatio:{5}",
                rateX, rateY, screen.Bounds.Width, screen.Bounds.Height, xRatio, yRatio));

            statusBar.MinHeight = 25.0f / rateY * yRatio;

            // The navigation row is fixed at 77 units whatever the screen size.
            int statusMinHeight = 77;
            statusMinHeight = statusMinHeight > 100 ? 100 : statusMinHeight;
            this.navigateToolBar.Height = new GridLength(statusMinHeight);

            // The right side bar and the left column both start at the scaled 405 width.
            // OnMaxShell and OnRestoreShell later set the side bar to fixed widths.
            rightSideBar.Width = LeftMinWidth / rateX * xRatio;
            LeftColumnDefinition.Width = new GridLength(LeftMinWidth / rateX * xRatio);

            // These bounds are only stored here. LeftContent_Loaded and OnRefreshLayout apply them
            // as MinWidth and MaxWidth.
            _leftMinWidth = LeftMinWidth / rateX * xRatio;
            _leftMaxWidth = LeftMaxWidth / rateX * xRatio;
        }

        /// <summary>
        /// Runs once the left content is loaded, after SourceInitialized has computed the scaled
        /// bounds.
        /// </summary>
        private void LeftContent_Loaded(object sender, RoutedEventArgs e)
        {
            this.LeftColumnDefinition.MinWidth = _leftMinWidth;
            this.LeftColumnDefinition.MaxWidth = _leftMaxWidth;
        }

        /// <summary>
        /// Lock and unlock are only logged.
        /// </summary>
        private void SystemEvents_SessionSwitch(object sender, SessionSwitchEventArgs e)
        {
            if (e.Reason == SessionSwitchReason.SessionLock)
            {
                CommonHelper.LogDebug("computer locked....");
            }
            else if (e.Reason == SessionSwitchReason.SessionUnlock)
            {
                CommonHelper.LogDebug("computer unlocked......");
            }
        }

        private void AdjustWindowPosition()
        {
        }

        private void PrintScreeInfo()
        {
            foreach (var item in System.Windows.Forms.Screen.AllScreens)
            {
                CommonHelper.LogDebug($"device name:{item.DeviceName}," +
                    $"bound:{item.Bounds.X},{item.Bounds.Y}," +
                    $"workarea:{item.WorkingArea.X},{item.WorkingArea.Y}");
            }
        }

        /// <summary>
        /// Runs once. It switches the window's HWND to software rendering, stores the handle as an
        /// int in AppGlobalData and starts idle polling.
        /// </summary>
        private void Shell_Loaded(object sender, RoutedEventArgs e)
        {
            if (_hasLoaded)
                return;

            _hasLoaded = true;
            ShouldEnableMouseHook();

            // The HwndSource found from downContent is the window's own, so RenderMode applies to
            // the whole window.
            if (PresentationSource.FromVisual(downContent) is HwndSource hwndSource)
            {
                if (hwndSource.CompositionTarget is HwndTarget)
                {
                    hwndSource.CompositionTarget.RenderMode = RenderMode.SoftwareOnly;
                }
            }
            IntPtr hWnd = new WindowInteropHelper(this).Handle;
            ServiceLocator.Current.GetInstance<AppGlobalData>().MainWindowHandle = hWnd.ToInt32();
            _inputCheckTimer.Start();
        }

        private bool ShouldEnableMouseHook()
        {
            var os = Environment.OSVersion;
            var osVersion = os.Version;
            if (osVersion.Major >= 6 && osVersion.Minor >= 2)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Hides the normal grid and moves the named view from MainContentRegion to
        /// FullScreenRegion under the same name. The window is then placed at the monitor's
        /// working-area corner and sized to its full bounds in WPF units, so 1920x1080 at 150%
        /// becomes 1280x720.
        /// </summary>
        private void GoToFullScreen(string viewName)
        {
            grid.Visibility = Visibility.Collapsed;
            var view = RegionHelper.GetView(_regionManager, "MainContentRegion", viewName);
            if (view != null)
            {
                // The view is removed from its old region first, so it has a single parent when
                // the full-screen region hosts it.
                _regionManager.Regions["MainContentRegion"].Remove(view);
                _regionManager.Regions["FullScreenRegion"].Add(view, viewName);

                RegionHelper.ActivateView(_regionManager, "FullScreenRegion", viewName);
            }

            AdjustWindowPosition();
            System.Windows.Forms.Screen screen = System.Windows.Forms.Screen.FromHandle(new WindowInteropHelper(this).Handle);
            System.Drawing.Graphics graphics = SystemDpiHelper.GetSystemDpi();
            float rateX = graphics.DpiX / 96.0f, rateY = graphics.DpiY / 96.0f;
            this.Top = screen.WorkingArea.Top / rateY;
            this.Left = screen.WorkingArea.Left / rateX;
            // The pre-full-screen size that ExitFullScreen restores. The position is not saved.
            this._oldHeight = this.ActualHeight;
            this._oldWidth = this.ActualWidth;
            this.Width = screen.Bounds.Width / rateX;
            this.Height = screen.Bounds.Height / rateY;
            // Topmost brings the window to the front. A background task clears it one second later
            // on the dispatcher, so the window does not stay above other windows.
            this.Topmost = true;
            Task.Factory.StartNew(() =>
            {
                System.Threading.Thread.Sleep(1000);
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    this.Topmost = false;
                }));
            });
        }

        /// <summary>
        /// Reverses GoToFullScreen by moving the view back, showing the grid and restoring the
        /// saved size. The position is left where full screen put it.
        /// </summary>
        private void ExitFullScreen(string viewName)
        {
            if (Math.Abs(_oldWidth) < .001 || Math.Abs(_oldHeight) < .001)
                return;
            grid.Visibility = Visibility.Visible;
            var view = RegionHelper.GetView(_regionManager, "FullScreenRegion", viewName);
            if (view != null)
            {
                _regionManager.Regions["FullScreenRegion"].Remove(view);
                _regionManager.Regions["MainContentRegion"].Add(view, viewName);

                RegionHelper.ActivateView(_regionManager, "MainContentRegion", viewName);
            }

            this.Width = _oldWidth;
            this.Height = _oldHeight;

            Topmost = false;
        }

        /// <summary>
        /// True only when the cursor is on the top row of the virtual screen (Y == 0).
        /// </summary>
        private bool IsMouseTop()
        {
            POINT pt;
            GetCursorPos(out pt);
            return pt.Y == 0;
        }

        /// <summary>
        /// Maps the popup type to a window. Most types use ShowDialog, which blocks until the
        /// dialog closes, while RegularClose is a non-modal notification stacked through
        /// GetTopFrom. SimpleWindow reuses WarningView, and any other type is ignored.
        /// </summary>
        private void OnShowPopup(PopupWindowModel model)
        {
            switch (model.WindowType)
            {
                case PopupWindowType.Message:
                    ShowDialog(new MessageView(), model.Vm);
                    break;

                case PopupWindowType.Warning:
                    ShowDialog(new WarningView(), model.Vm);
                    break;

                case PopupWindowType.Error:
                    ShowDialog(new ErrorView(), model.Vm);
                    break;

                case PopupWindowType.SimpleWindow:
                    ShowDialog(new WarningView(), model.Vm);
                    break;

                case PopupWindowType.RegularClose:
                    // TopFrom is computed before the notification is added to _dialogs, so the new
                    // window never collides with its own slot.
                    NotificationView notificationView = new NotificationView();
                    notificationView.Closed += Dialog_Closed;
                    notificationView.TopFrom = GetTopFrom();
                    notificationView.NotifyTimeSpan = 3000;
                    _dialogs.Add(notificationView);
                    Show(notificationView, model.Vm);
                    break;
                case PopupWindowType.KickUser:
                    ShowDialog(new TimeCountdownView
                    {
                        TimeCountdown = 10
                    }, model.Vm);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Frees the notification's slot so GetTopFrom can reuse it.
        /// </summary>
        private void Dialog_Closed(object sender, EventArgs e)
        {
            NotificationView notificationView = sender as NotificationView;
            _dialogs.Remove(notificationView);
        }

        /// <summary>
        /// The dialog is owned by the main window when one exists, and ShowDialog blocks the caller
        /// until the dialog closes.
        /// </summary>
        private void ShowDialog(Window dialog, object vm)
        {
            dialog.DataContext = vm;
            if (Application.Current.MainWindow != null)
            {
                dialog.Owner = Application.Current.MainWindow;
            }
            dialog.Activate();
            dialog.Focus();
            dialog.ShowDialog();
        }
        private void Show(Window dialog, object vm)
        {
            dialog.DataContext = vm;
            // WPF refuses to make a window its own owner, so the owner is set only when the dialog
            // is not the main window itself.
            if (!dialog.Equals(Application.Current.MainWindow))
            {
                dialog.Owner = Application.Current.MainWindow;
            }

            dialog.Show();
        }

        /// <summary>
        /// Starts at the work-area height and steps up 147 units past every slot already taken.
        /// With a work area of 1040 and slots 1040 and 893 in use, the result is 746. If seven
        /// slots are in use, the next value is 11, which is below 147, so the result wraps to 1040
        /// and overlaps the bottom notification.
        /// </summary>
        private double GetTopFrom()
        {
            double topFrom = SystemParameters.WorkArea.Height;
            // Exact equality holds because every slot comes from the same sequence of subtractions
            // from the same starting height.
            bool topFromRepeat = _dialogs.Any(o => o.TopFrom == topFrom);
            while (topFromRepeat)
            {
                topFrom -= 147;
                topFromRepeat = _dialogs.Any(o => o.TopFrom == topFrom);
            }
            if (topFrom < 147)
                topFrom = SystemParameters.WorkArea.Height;
            return topFrom;
        }

        /// <summary>
        /// OnShowTip handles the published event on the UI thread.
        /// </summary>
        private void ShowTip(string message)
        {
            _eventAggregator?.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = message });
        }
        #endregion method

        /// <summary>
        /// Saves the left column width as a fraction of the main grid, so a 405-wide column in a
        /// 1920-wide grid is stored as about 0.211.
        /// </summary>
        private void LeftGridSplitter_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            this._eventAggregator.GetEvent<EndAdjustAreaSizeEvent>().Publish("left");
            double ratio = LeftColumnDefinition.ActualWidth / normaiMainGrid.ActualWidth;
            SaveCurrentWidth(_currentModule, GridSplitterType.Left, ratio);
        }

        private void BottomGridSplitter_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            this._eventAggregator.GetEvent<EndAdjustAreaSizeEvent>().Publish("bottom");
        }

        /// <summary>
        /// Writes a setting only for MapModule and VideoModule: a Left type goes to MAPLEFTWIDTH
        /// and a Down type to MAPDOWNHEIGHT. Other modules are not stored.
        /// </summary>
        private void SaveCurrentWidth(string currentModule, GridSplitterType type, double value)
        {
            string v = value.ToString();
            if ((currentModule == "MapModule" || currentModule == "VideoModule") && type == GridSplitterType.Left)
            {
                this._appSettingService.SetAppSetting("CONFIG", "MAPLEFTWIDTH", v);
                return;
            }

            if ((currentModule == "MapModule" || currentModule == "VideoModule") && type == GridSplitterType.Down)
            {
                this._appSettingService.SetAppSetting("CONFIG", "MAPDOWNHEIGHT", v);
            }
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        /// <summary>
        /// A double click flips toggleBtn and stops there. A single press at the top screen edge
        /// moves the window to 0,0 if the toggle is already checked, and checks it otherwise. Any
        /// other press starts DragMove, which blocks until the button is released.
        /// </summary>
        private void toolBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
            {
                GetCursorPos(out _POINT);
                e.Handled = true;
                this.toggleBtn.IsChecked = !this.toggleBtn.IsChecked;
                return;
            }

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                POINT _POINT2;
                GetCursorPos(out _POINT2);

                _beforeDrag = new Rect(this.Left, this.Top, this.Width, this.Height);

                POINT pt;
                GetCursorPos(out pt);
                if (this.IsMouseTop())
                {
                    if (toggleBtn.IsChecked == true)
                    {
                        Top = 0;
                        Left = 0;
                    }
                    else
                        toggleBtn.IsChecked = true;
                }
                else
                {
                    // 当前如果已经最大化了，拖动的时候应该恢复到原来大小位置
                    if (oldRect != null)
                    {
                        POINT _POINT1;
                        GetCursorPos(out _POINT1);
                        // If the cursor moved by at most one pixel between the two reads, the
                        // press is treated as a click and neither restores nor drags the window.
                        if (Math.Abs(_POINT1.X - _POINT2.X) <= 1 && Math.Abs(_POINT1.Y - _POINT2.Y) <= 1)
                            return;
                        var y = _POINT1.Y - _POINT2.Y;

                        var x = _POINT1.X - _POINT2.X * oldRect.Value.Width / SystemParameters.WorkArea.Width;
                        // restore location
                        oldRect = new Rect(x, y, oldRect.Value.Width, oldRect.Value.Height);
                        toggleBtn.IsChecked = false;
                    }
                    this.DragMove();
                }
            }

        }

        /// <summary>
        /// Starts a bottom resize, paired with the "bottom" end event in
        /// BottomGridSplitter_DragCompleted.
        /// </summary>
        private void BottomGridSplitter_OnDragStarted(object sender, System.Windows.Controls.Primitives.DragStartedEventArgs e)
        {
            this._eventAggregator.GetEvent<BeginAdjustAreaSizeEvent>().Publish("bottom");
        }

        /// <summary>
        /// Starts a left resize, paired with the "left" end event in
        /// LeftGridSplitter_DragCompleted.
        /// </summary>
        private void LeftGridSplitter_OnDragStarted(object sender, System.Windows.Controls.Primitives.DragStartedEventArgs e)
        {
            this._eventAggregator.GetEvent<BeginAdjustAreaSizeEvent>().Publish("left");
        }

        /// <summary>
        /// Dragging starts only from the toolbar's ScrollViewer background. Buttons and the named
        /// image and text block keep their own clicks.
        /// </summary>
        private void ToolBar_OnMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (e.Source is Button) return;
                if (e.OriginalSource is Image image && image.Name == "Part_Image") return;
                if (e.OriginalSource is TextBlock txb && txb.Name == "txb") return;

                if (e.OriginalSource is ScrollViewer)
                {
                    // Restore if max window
                    if (_isMaxWindow && oldRect != null)
                    {
                        POINT _POINT_Cur;
                        GetCursorPos(out _POINT_Cur);

                        // When the window is maximized, the restored rectangle is aligned to the
                        // window's left or right edge depending on which half the cursor is in.
                        // With Left 0, Width 1920, a cursor at X 1500 and an old width of 1200,
                        // the new left is 1920 - 1200 = 720.
                        var middleX = (this.Left + this.Left + this.Width) / 2;
                        if (_POINT_Cur.X >= middleX)
                        {
                            oldRect = new Rect(this.Left + this.Width - oldRect.Value.Width, _POINT_Cur.Y, oldRect.Value.Width, oldRect.Value.Height);
                        }
                        else
                        {
                            oldRect = new Rect(this.Left, _POINT_Cur.Y, oldRect.Value.Width, oldRect.Value.Height);
                        }
                        CommonHelper.LogDebug($"window location changed,restore window,old rect is :{oldRect.Value.Left},{oldRect.Value.Top},{oldRect.Value.Width},{oldRect.Value.Height}");
                        toggleBtn.IsChecked = false;
                    }
                    this.DragMove();
                }
            }

        }

        /// <summary>
        /// Only positive window handles are added to the mouse-hook filter.
        /// </summary>
        private void OnAddHookFilterHandle(int handle)
        {
            if (handle > 0)
            {
                this._mouseHook.AddHookWnd(handle);
            }
        }

        private MouseHook _mouseHook = new MouseHook();

        /// <summary>
        /// Clears the flag and the reference so the next media request builds a new window.
        /// </summary>
        private void OnCloseImageWindow()
        {
            System.Threading.Interlocked.Exchange(ref _mediaViewIsShow, 0);
            _mediaView = null;
        }
        MediaView _mediaView = null;
        /// <summary>
        /// Reuses the current MediaView while the flag is 1. Each call gives the view model
        /// callbacks that show the export success or failure tip, then shows and focuses the window
        /// without blocking.
        /// </summary>
        private void OnShowMediaWindow(MediaViewModel vm)
        {
            if ( _mediaViewIsShow == 0)
            {
               _mediaView = new MediaView();
            }
            var mediaView = _mediaView;
            
                vm.SuccessCallback = () =>
                {
                    ShowTip(ResourceHelper.FindKey("ExportSuccess"));
                };
                vm.FailedCallback = () =>
                { 
                    ShowTip(ResourceHelper.FindKey("ExportFailed"));
                };
                mediaView.DataContext = vm;
                mediaView.Owner = Application.Current.MainWindow;
                mediaView.Show();
                mediaView.Activate();
                mediaView.Focus();
            
            System.Threading.Interlocked.Exchange(ref _mediaViewIsShow, 1);
        }

        /// <summary>
        /// Modal about box owned by the main window.
        /// </summary>
        private static void OnShowAbout(SoftwareInfoViewModel vm)
        {
            var window = new SoftwareInfoView
            {
                DataContext = vm,
                Owner = Application.Current.MainWindow
            };
            window.ShowDialog();
        }

        /// <summary>
        /// Builds an OnDemand module (TrackModule, OtherAppSettingModule) the first time its name
        /// is published; a module already running is left as it is, and a name that no module
        /// exports is only logged.
        /// </summary>
        private void OnLoadModule(string moduleName)
        {
            try
            {
                ServiceLocator.Current.GetInstance<IModuleManager>().LoadModule(moduleName);
            }
            catch (InvalidOperationException ex)
            {
                // Other exception types are not caught here.
                CommonHelper.LogDebug("load module " + moduleName + ": " + ex.Message);
            }
        }

        /// <summary>
        /// The device picker: the callbacks of the request get the checked nodes when the user
        /// confirms.
        /// </summary>
        private void OnShowSelectDevice(ShowSelectDeviceEventParam p)
        {
            var vm = new SelectDeviceViewModel(p.IsSupportCheck, p.ShowChannels, p.SelectBothDeviceAndChannel, p.DefSelectDev,
                p.IsOnlyShowOnline, p.FilterDevType, p.SelectChannelsOnly, p.ShowTaskLevel, p.SpecificDevTypes)
            {
                SelectDeviceCallback = p.Callback,
                SelectLevelCallback = p.CallbackEx
            };
            ShowDialog(new SelectDeviceView(), vm);
        }

        /// <summary>
        /// Records the module, then sets the left column rules for it. Map and Video show the
        /// splitter and apply the scaled bounds. Track only hides the splitter. Record lowers the
        /// minimum to 80%, so 405 becomes 324, and then reruns RecalcLayout. The settings and
        /// manage modules switch to auto width with no bounds. Any other name only updates
        /// _currentModule.
        /// </summary>
        private void OnRefreshLayout(string p)
        {
            this._currentModule = p;

            if (p == "MapModule" || p == "VideoModule")
            {
                this.LeftGridSplitter.Visibility = Visibility.Visible;

                this.LeftColumnDefinition.MinWidth = _leftMinWidth;
                this.LeftColumnDefinition.MaxWidth = _leftMaxWidth;
            }
            else if (p == "TrackModule")
            {
                this.LeftGridSplitter.Visibility = Visibility.Collapsed;
            }
            else if (p == "RecordModule")
            {
                this.LeftGridSplitter.Visibility = Visibility.Collapsed;

                this.LeftColumnDefinition.MinWidth = _leftMinWidth * 0.8;
                this.LeftColumnDefinition.MaxWidth = _leftMaxWidth;
                RecalcLayout();
            }
            else if (p == "OtherAppSettingModule")
            {
                this.LeftGridSplitter.Visibility = Visibility.Collapsed;

                // With GridUnitType.Auto the column sizes to its content, so the width passed in
                // has no effect.
                this.LeftColumnDefinition.Width = new GridLength(leftContent.ActualWidth, GridUnitType.Auto);
                this.LeftColumnDefinition.MinWidth = 0;
                this.LeftColumnDefinition.MaxWidth = double.PositiveInfinity;
            }
            else if (p == "ManageModule")
            {
                this.LeftGridSplitter.Visibility = Visibility.Collapsed;

                this.LeftColumnDefinition.Width = new GridLength(leftContent.ActualWidth, GridUnitType.Auto);
                this.LeftColumnDefinition.MinWidth = 0;
                this.LeftColumnDefinition.MaxWidth = double.PositiveInfinity;
            }

        }
        //多车数据导出
        private void OnMultiExportToExcel(ExportDatasModel p)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "xls files(*.xls)|*.xls";
            saveFileDialog.FileName = p.FileName;
            var result = saveFileDialog.ShowDialog();
            if (result == true)
            {
                try
                {
                    ExcelHelper.ExportExcel(p.Datas, saveFileDialog.FileName);
                    _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
                    {
                        Message = ResourceHelper.FindKey("ExportSuccess")//"导出数据成功"
                    });
                }
                catch (Exception)
                {
                    _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
                    {
                        Message = ResourceHelper.FindKey("ExportFailed")//"导出数据失败"
                    });
                }
            }
        }
        /// <summary>
        /// Same flow as the multi-vehicle export, but this one logs the exception message on
        /// failure.
        /// </summary>
        private void OnExportToExcel(ExportModel p)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "xls files(*.xls)|*.xls";
            saveFileDialog.FileName = p.FileName;
            var result = saveFileDialog.ShowDialog();
            if (result == true)
            {
                try
                {
                    ExcelHelper.ExportExcel(p.Data, saveFileDialog.FileName);
                    _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
                    {
                        Message = ResourceHelper.FindKey("ExportSuccess")//"导出数据成功"
                    });
                }
                catch (Exception ex)
                {
                    _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
                    {
                        Message = ResourceHelper.FindKey("ExportFailed")//"导出数据失败"
                    });
                    CommonHelper.LogDebug("Export track data failed,error msg: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Shows either the normal grid or the maximized content grid, never both.
        /// </summary>
        private void OnMaxMainContentRegion(bool p)
        {
            if (p)
            {
                this.normaiMainGrid.Visibility = Visibility.Collapsed;
                this.maxMainGrid.Visibility = Visibility.Visible;
            }
            else
            {
                this.normaiMainGrid.Visibility = Visibility.Visible;
                this.maxMainGrid.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Rereads only the section named in the message. CONFIG updates the idle timeout, the city
        /// display and the online filter. MAP updates the speed unit and GPS fix. OTHER updates the
        /// temperature unit.
        /// </summary>
        private void OnAppSettingChanged(string sectionType)
        {
            if (sectionType == "CONFIG")
            {
                GetAppNoOperateTime();

                if (_noResponseTime > 0)
                {
                    _deactivatedTimer.Interval = TimeSpan.FromSeconds(_noResponseTime);
                    // Setting the interval on a running DispatcherTimer restarts its countdown.
                    // The timer is started here only when the window is inactive, because
                    // activation takes over with polling.
                    if (!_deactivatedTimer.IsEnabled && !IsActive)
                    {
                        _deactivatedTimer.Start();
                    }
                }
                else
                {
                    // With a timeout of 0 the one-shot timer stops, and the polling timer stops
                    // itself on its next tick.
                    _deactivatedTimer.Stop();
                }

                // SHOW_CITY defaults to off and ALL_ONLINE defaults to on, and only the exact text
                // "1" counts as on.
                bool isDispatch = _appSettingService.GetAppSetting("CONFIG", "SHOW_CITY", "0") == "1";
                AppHelper.Instance.SetShowCity(isDispatch);

                bool isOnline = _appSettingService.GetAppSetting("SELECT", "ALL_ONLINE", "1") == "1";
                AppHelper.Instance.SetLoadOnlineVehicles(isOnline);
            }
            else if (sectionType == "MAP")
            {
                int unit = 0;
                // A missing or non-numeric speed unit gives 0.
                int.TryParse(_appSettingService.GetAppSetting("MAP", "SPEEDUNIT", 0.ToString()), out unit);
                AppHelper.Instance.SetSpeedUnit(unit);

                //GpsFix
                bool isFix = _appSettingService.GetAppSetting("MAP", "GPSFIX", "1") == "1";
                AppHelper.Instance.SetGpsFix(isFix);
            }
            else if(sectionType == "OTHER")
            {
                int unit = 0;
                int.TryParse(_appSettingService.GetAppSetting("OTHER", "TEMPERATURE_UNIT", 0.ToString()), out unit);
                AppHelper.Instance.SetTemperature(unit);
            }
        }

        /// <summary>
        /// Needs at least two monitors, and takes the first one whose left X differs from the
        /// current one. Monitors stacked vertically share an X, so in that case nothing is shown.
        /// The window is reused and sized to that monitor's full bounds, so a 1920-wide screen at X
        /// 1920 at 100% gives Left 1920.
        /// </summary>
        private void OnShowSecondScreenWindow()
        {
            if (System.Windows.Forms.Screen.AllScreens.Length < 2)
                return;

            IntPtr hWnd = new WindowInteropHelper(this).Handle;
            System.Windows.Forms.Screen currentScreen = System.Windows.Forms.Screen.FromHandle(hWnd);
            var deputyScreen = System.Windows.Forms.Screen.AllScreens.FirstOrDefault(s => s.Bounds.X != currentScreen.Bounds.X);
            if (deputyScreen == null)
            {
                CommonHelper.LogDebug("no deputy screen detected,can not extend screen.");
                return;
            }

            if (this.deputyScreenWindow == null)
            {
                deputyScreenWindow = new CommonView.SecondScreenWindow();
            }

            System.Drawing.Graphics graphics = SystemDpiHelper.GetSystemDpi();
            float rateX = graphics.DpiX / 96.0f, rateY = graphics.DpiY / 96.0f;
            this.deputyScreenWindow.Top = deputyScreen.Bounds.Top / rateY;
            this.deputyScreenWindow.Left = deputyScreen.Bounds.Left / rateX;
            this.deputyScreenWindow.Width = deputyScreen.Bounds.Width / rateX;
            this.deputyScreenWindow.Height = deputyScreen.Bounds.Height / rateY;

            this.deputyScreenWindow.Show();
        }

        /// <summary>
        /// Leaves only one full screen per key press, checking video first, then map, then record.
        /// Video goes through its event, so OnVideoFullScreen does the work and clears the flag.
        /// </summary>
        private void OnEscExit()
        {
            if (this._hasVideoFullScreen)
            {
                _eventAggregator.GetEvent<VideoFullScreenEvent>().Publish(false);
            }
            else if (this._hasMapFullScreen)
            {
                this._hasMapFullScreen = false;
                // Leaving map full screen puts the map's full-screen tool bar item back to normal.
                _eventAggregator.GetEvent<ChangeToolBarEvent>().Publish(new ShowToolBarEventParam() { MenuItemIds = new List<int> { (int)ToolBarMenu.FullScreen }, Show = true });
                ExitFullScreen("MapView");
            }
            else if (this._hasRecordFullScreen)
            {
                this._hasRecordFullScreen = false;
                ExitFullScreen("RecordMultipleView");
            }
        }

        /// <summary>
        /// True enters map full screen. False leaves it only if it was entered.
        /// </summary>
        private void OnMapFullScreen(bool showFullScreen)
        {
            if (showFullScreen)
            {
                this.GoToFullScreen("MapView");
                this._hasMapFullScreen = true;
            }
            else
            {
                if (this._hasMapFullScreen)
                {
                    ExitFullScreen("MapView");
                    this._hasMapFullScreen = false;
                }
            }
        }

        /// <summary>
        /// Ignores the payload and toggles on each publish.
        /// </summary>
        private void OnRecordFullScreen()
        {
            if (this._hasRecordFullScreen == false)
            {
                this.GoToFullScreen("RecordMultipleView");
                this._hasRecordFullScreen = true;
            }
            else
            {
                if (this._hasRecordFullScreen)
                {
                    ExitFullScreen("RecordMultipleView");
                    this._hasRecordFullScreen = false;
                }
            }
        }

        /// <summary>
        /// Same rules as the map: true enters, and false leaves only if video full screen was
        /// entered.
        /// </summary>
        private void OnVideoFullScreen(bool showFullScreen)
        {
            if (showFullScreen)
            {
                this.GoToFullScreen("VideoView");
                this._hasVideoFullScreen = true;
            }
            else
            {
                if (this._hasVideoFullScreen)
                {
                    ExitFullScreen("VideoView");
                    this._hasVideoFullScreen = false;
                }
            }
        }

        /// <summary>
        /// Modal authorization dialog. The publisher's callback is passed on to the view model.
        /// </summary>
        private void OnShowAuthority(AuthorityEventParam p)
        {
            var window = new AuthorityConfirmView();
            AuthorityConfirmViewModel vm = new AuthorityConfirmViewModel(p.WindowTitle)
            {
                AuthorityCallback = p.Callback,
                FromVideo = p.FromVideo
            };
            window.DataContext = vm;
            window.Owner = Application.Current.MainWindow;
            window.Activate();
            window.Focus();
            window.ShowDialog();
        }

        /// <summary>
        /// Non-modal tip owned by the main window when one exists. A failure to show it is logged
        /// and does not reach the publisher.
        /// </summary>
        private void OnShowTip(TipWindowViewModel vm)
        {
            try
            {
                var window = new TipWindow();
                if (Application.Current.MainWindow != null)
                {
                    window.Owner = Application.Current.MainWindow;
                }
                window.Show(vm);
            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug("OnShowTip:" + ex.Message);                
            }
        }

        /// <summary>
        /// Starts a new instance of this executable from the base directory, using the runas verb
        /// when the current Windows user is in the Administrators role. A successful start saves
        /// the current user as DEFAULT_USER, and sets SwitchUserMode when the argument is "1". A
        /// failure resets SwitchUserMode and is logged. In both cases this instance then stops the
        /// intercom and device monitoring and closes.
        /// </summary>
        private void OnSwitchUser(string noVideoCheck)
        {
            WindowsPrincipal principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            ProcessStartInfo start = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NewClientWpf.exe"))
            {
                WorkingDirectory = System.Environment.CurrentDirectory
            };
            if (principal.IsInRole(WindowsBuiltInRole.Administrator))
            {
                start.Verb = "runas";
            }

            try
            {
                //启动新客户端
                if (Process.Start(start) != null)
                {
                    _appSettingService.SetAppSetting("LOGIN", "DEFAULT_USER", UserHelper.Instance.CurrentUser.UserName);
                    if (noVideoCheck == "1")
                    {
                        _appSettingService.SetAppSetting("LOGIN", "SwitchUserMode", "1");
                    }
                }
            }
            catch (Exception ex)
            {
                _appSettingService.SetAppSetting("LOGIN", "SwitchUserMode", "0");
                CommonHelper.LogDebug("switch user failed,error message:" + ex.Message + ",stack trace:" + ex.StackTrace);
            }


            CloseDigitalIntercomProcessIfExists();
            DeviceManager.Instance.StopMonitor();


            this.Close();
        }

        private void OnMinShell()
        {
            this.WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// Applies the saved rectangle once and then clears it, so a second restore changes only
        /// the tooltip and the side bar. A negative saved left is replaced by the current monitor's
        /// left bound. The side bar goes back to 260 and the module's column rules are applied
        /// again.
        /// </summary>
        private void OnRestoreShell()
        {
            this._isMaxWindow = false;
            if (oldRect != null)
            {
                System.Windows.Forms.Screen screen = System.Windows.Forms.Screen.FromHandle(new WindowInteropHelper(this).Handle);
                CommonHelper.LogDebug($"restore window,current screen is {screen.DeviceName},bound is:({screen.Bounds.Width},{screen.Bounds.Height}),work area:({screen.WorkingArea.Width},{screen.WorkingArea.Height})");
                this.Top = oldRect.Value.Top;
                this.Left = oldRect.Value.Left < 0 ? screen.Bounds.X : oldRect.Value.Left;
                this.Width = oldRect.Value.Width;
                this.Height = oldRect.Value.Height;
                oldRect = null;
                CommonHelper.LogDebug($"restore window:{Left},{Top},{Width},{Height}");
            }
         
            toggleBtn.ToolTip = ResourceHelper.FindKey("MainMaxTip");
            this.rightSideBar.Width = 260;
            this.OnRefreshLayout(this._currentModule);
        }

        /// <summary>
        /// Saves the current rectangle for OnRestoreShell, then fills the working area. With one
        /// monitor, SystemParameters.WorkArea is already in WPF units. With several, the current
        /// monitor's working area is divided by the DPI ratio, so 1920x1040 at 125% becomes
        /// 1536x832.
        /// </summary>
        private void OnMaxShell()
        {
            CommonHelper.LogDebug($"max window:{Left},{Top},{Width},{Height}");
            oldRect = new Rect(this.Left, this.Top, this.Width, this.Height);

            this.AdjustWindowPosition();

            this.Top = 0;
            System.Windows.Forms.Screen screen = System.Windows.Forms.Screen.FromHandle(new WindowInteropHelper(this).Handle);
            System.Drawing.Graphics graphics = SystemDpiHelper.GetSystemDpi();
            float rateX = graphics.DpiX / 96.0f, rateY = graphics.DpiY / 96.0f;
            CommonHelper.LogDebug($"dpi x is: {rateX},dpi y is: {rateY}");

            double screenLeft = 0, screenTop = 0;

            if (System.Windows.Forms.Screen.AllScreens.Length == 1)
            {
                // 单屏幕时候需要手动设置窗口为整个工作区
                this.Width = SystemParameters.WorkArea.Width;
                this.Height = SystemParameters.WorkArea.Height;

                screenLeft = SystemParameters.WorkArea.Left;
                screenTop = SystemParameters.WorkArea.Top;
            }
            else
            {
                this.Width = screen.WorkingArea.Width / rateX;
                this.Height = screen.WorkingArea.Height / rateY;

                screenLeft = screen.WorkingArea.Left / rateX;
                screenTop = screen.WorkingArea.Top / rateY;
            }
            //增加系统缩放比例的影响
            this.Left = screenLeft;
            this.Top = screenTop;
            toggleBtn.ToolTip = ResourceHelper.FindKey("MainRestoreTip");
            this._isMaxWindow = true;
            CommonHelper.LogDebug($"new window size:{Left},{Top},{Width},{Height}");

            // With the multi-screen option on, maximizing also opens the second-screen window.
            if (AppHelper.Instance.GetMultiScreen())
            {
                _eventAggregator.GetEvent<ShowSecondScreenWindowEvent>().Publish(string.Empty);
            }

            this.rightSideBar.Width = 350;
            this.OnRefreshLayout(this._currentModule);
        }

        /// <summary>
        /// Stops the intercom and device monitoring and resets SwitchUserMode before closing. Close
        /// then triggers Shell_Closed for the remaining cleanup.
        /// </summary>
        private void OnCloseShell()
        {
            CloseDigitalIntercomProcessIfExists();

            DeviceManager.Instance.StopMonitor();

            this._appSettingService.SetAppSetting("LOGIN", "SwitchUserMode", "0");

            this.Close();
        }

        /// <summary>
        /// A disabled window takes no input in any of its content.
        /// </summary>
        private void OnEnableMainWindow(bool enable)
        {
            this.IsEnabled = enable;
        }

        private void OnShowAnnouncementWindow(bool show)
        {
            AnnouncementManageView view = ServiceLocator.Current.GetInstance<AnnouncementManageView>();
            // A window shown before searches its list again; a new one searched when it was made.
            if (show && view.IsLoaded)
                ((AnnouncementManageViewModel)view.DataContext).SearchCommand.Execute(null);
            // A false payload hides the window instead of closing it, because a closed WPF window
            // cannot be shown again and a hidden one can.
            if(show)
                view.Show();
            else
                view.Hide();
        }
        #endregion

    }
}
