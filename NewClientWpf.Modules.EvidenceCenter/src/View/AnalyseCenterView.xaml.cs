/*
 * Hosts a map control and a video player surface in one dialog, both driven by Prism events
 * published elsewhere. The constructor resolves services, creates three dispatcher timers and
 * subscribes handlers. On the first Loaded, the map is initialised and two timers race: a
 * one-second completion poll and a timeout, and whichever fires first stops both and calls
 * AfterMapLoaded. Video calls go through IMediaNetService using the handle in _aviPlayHandle, and
 * a 200 ms timer polls play state to drive the progress bar and report a track index. Unloaded
 * stops the timers, disposes the map, player and hosts, and unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Windows.Media;
using NewClientWpf.Controls;
using NewClientWpf.Controls.UserControls;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.EvidenceCenter.Event;
using NewClientWpf.Modules.EvidenceCenter.Model;
using NewClientWpf.Modules.EvidenceCenter.ViewModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using Prism.Events;
using Timer = System.Windows.Threading.DispatcherTimer;
using MessageBox = System.Windows.MessageBox;

namespace NewClientWpf.Modules.EvidenceCenter.View
{
    /// <summary>
    /// AnalyseCenterView.xaml 的交互逻辑
    /// </summary>
    [Export]
    public partial class AnalyseCenterView : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IAppSettingService _appSettingService;
        private readonly Timer _mapLoadTimeoutTimer;
        private readonly Timer _checkMapLoadCompleteTimer;
        private readonly IMediaNetService _mediaNetService;
        /// <summary>
        /// Player handle filled by AV_PLAYER_Open; 0 means no file is open, and the resize, tick
        /// and drag handlers do nothing while it is 0.
        /// </summary>
        private int _aviPlayHandle;
        private int _avSoundHandle;
        /// <summary>
        /// Makes the Loaded handler run its body only once.
        /// </summary>
        private bool _hasLoaded;
        /// <summary>
        /// Set by the map timeout or by unloading; blocks the completion poll from acting and makes
        /// AfterMapLoaded skip the hook.
        /// </summary>
        private bool _hasMapLoadTimeout;
        private readonly Timer _timer;
        /// <summary>
        /// Number of track points, set through SetVideoTimeLineEvent and used by timer_tick to turn
        /// play time into a track index.
        /// </summary>
        private int _trackDataCount;
        private int _currentTheme;
        /// <summary>
        /// Allows at most one password prompt per OnPlayVideo call; OnPlayVideo resets it.
        /// </summary>
        private bool _hasShowPwdWindow;
        /// <summary>
        /// Last password that opened a file successfully; OnReplayVideo reuses it so replay needs
        /// no prompt.
        /// </summary>
        private string _currentVideoPwd = string.Empty;
        [ImportingConstructor]
        public AnalyseCenterView()
        {
            InitializeComponent();
            _eventAggregator = CommonServiceLocator.ServiceLocator.Current.GetInstance<IEventAggregator>();
            _appSettingService = CommonServiceLocator.ServiceLocator.Current.GetInstance<IAppSettingService>();
            _mediaNetService = CommonServiceLocator.ServiceLocator.Current.GetInstance<IMediaNetService>();
            _mapLoadTimeoutTimer = new Timer()
            {
                Interval = TimeSpan.FromMilliseconds(AppHelper.Instance.GetMapLoadTimeoutInterval())
            };
            _mapLoadTimeoutTimer.Tick += _mapLoadTimeoutTimer_Tick;
            if (_timer == null)
            {
                _timer = new Timer();
                _timer.Interval = TimeSpan.FromMilliseconds(200);
                _timer.Tick += timer_tick;
            }
            _checkMapLoadCompleteTimer = new Timer()
            {
                Interval = TimeSpan.FromSeconds(1)
            };
            _checkMapLoadCompleteTimer.Tick += _checkMapLoadCompleteTimer_Tick;
            
            // If the stored setting is not an integer, TryParse leaves _currentTheme at 0.
            int.TryParse(_appSettingService.GetAppSetting("UI", "THEME", ThemeType.Classic.ToString()), out _currentTheme);
            player.BackgroundImage = GetBackgroundImageByTheme(_currentTheme);
            player.BackgroundImageLayout = ImageLayout.Stretch;
            Subscribe();
            this.Closed += AnalyseCenterView_Closed;
        }

        private void AnalyseCenterView_Closed(object sender, EventArgs e)
        {
            CloseHide = false;
        }

        /// <summary>
        /// Once the map reports complete, both timers are stopped before AfterMapLoaded so it runs
        /// only once; after a timeout this tick does nothing.
        /// </summary>
        private void _checkMapLoadCompleteTimer_Tick(object sender, EventArgs e)
        {
            bool isComplete = map.IsMapLoadComplete();
            if (isComplete && !_hasMapLoadTimeout)
            {
                _checkMapLoadCompleteTimer.Stop();
                _mapLoadTimeoutTimer.Stop();

                AfterMapLoaded();
            }
        }
        /// <summary>
        /// Only ThemeType.IOS gets its own image; every other theme value falls back to the default
        /// background.
        /// </summary>
        private Bitmap GetBackgroundImageByTheme(int theme)
        {
            var b = AnalyseResource.video_bksmall;
            if (theme == ThemeType.IOS)
                b = AnalyseResource.ios_video_bksmall;
            return b;
        }
        /// <summary>
        /// Gives up waiting: the map host is still shown, but the flag makes AfterMapLoaded skip
        /// the window hook and blocks any later poll.
        /// </summary>
        private void _mapLoadTimeoutTimer_Tick(object sender, EventArgs e)
        {
            _mapLoadTimeoutTimer?.Stop();
            _checkMapLoadCompleteTimer.Stop();

            _hasMapLoadTimeout = true;

            AfterMapLoaded();
        }
        private void Subscribe()
        {
            this.Loaded += AnalyseCenterView_Loaded;
            this.Unloaded += AnalyseCenterView_Unloaded;
            player.SizeChanged += Player_SizeChanged;

            // These handlers touch controls, so they are marshalled to the UI thread.
            _eventAggregator.GetEvent<DrawAlarmTrackEvent>().Subscribe(OnDrawAlarmTrack, ThreadOption.UIThread);
            _eventAggregator.GetEvent<DeleteAlarmTrackEvent>().Subscribe(OnDeleteAlarmTrack, ThreadOption.UIThread);
            _eventAggregator.GetEvent<UpdateAlarmTrackPointEvent>().Subscribe(OnUpdateAlarmTrackPoint, ThreadOption.UIThread);
            _eventAggregator.GetEvent<ThemeChangedEvent>().Subscribe(OnChangeTheme, ThreadOption.UIThread);
            _eventAggregator.GetEvent<ClosingShellEvent>().Subscribe((p) => { OnCloseWindow(string.Empty); }, ThreadOption.UIThread);
            _eventAggregator.GetEvent<PlayVideoEvent>().Subscribe(OnPlayVideo, ThreadOption.UIThread);
            _eventAggregator.GetEvent<StopPlayVideoEvent>().Subscribe(OnStopVideo, ThreadOption.UIThread);
            _eventAggregator.GetEvent<PausePlayVideoEvent>().Subscribe(OnPausePlayVideo, ThreadOption.UIThread);
            _eventAggregator.GetEvent<RecoverFromPauseVideoEvent>().Subscribe(OnRecoverFromPause, ThreadOption.UIThread);
            _eventAggregator.GetEvent<ReplayVideoEvent>().Subscribe(OnReplayVideo, ThreadOption.UIThread);
            // Only stores an int, so it is subscribed without the UI-thread option.
            _eventAggregator.GetEvent<SetVideoTimeLineEvent>().Subscribe(OnSetVideoTimeline);
        }

        /// <summary>
        /// The video window is resized only while a file is open.
        /// </summary>
        private void Player_SizeChanged(object sender, EventArgs e)
        {
            if (_aviPlayHandle != 0)
            {
                _mediaNetService.AV_PLAYER_ResizeVideoWnd(_aviPlayHandle);
            }
        }
        private void OnChangeTheme(int theme)
        {
            _currentTheme = theme;
            player.BackgroundImage = GetBackgroundImageByTheme(_currentTheme);
        }

        private void OnSetVideoTimeline(int p)
        {
            _trackDataCount = p;
        }

        private void OnUpdateAlarmTrackPoint(TrackModel p)
        {
            map.UpdateAlarmTrackPoint(p);
        }

        private void OnDrawAlarmTrack(List<AlarmTrackData> points)
        {
            map.DrawAlarmTrack(points);
        }

        private void OnDeleteAlarmTrack(bool p)
        {
            if (this.map != null)
            {
                this.map.DeleteTrack();
            }
        }

        /// <summary>
        /// Closes any open file and reopens it with the cached password, without prompting; if the
        /// open returns nonzero nothing else happens.
        /// </summary>
        private void OnReplayVideo(AlarmAttachmentModel attachment)
        {
            CloseAviPlayer();
            
            var ret = _mediaNetService.AV_PLAYER_Open(ref _aviPlayHandle, attachment.AttachmentUrl, _currentVideoPwd, player.Handle.ToInt32());
            if (ret == 0)
            {
                attachment.Callback?.Invoke();
                attachment.VideoPwd = _currentVideoPwd;
                DateTime start = default(DateTime), end = default(DateTime);
                uint playTimeVal = 0;
                _mediaNetService.AV_PLAYER_GetTimeRange(_aviPlayHandle, ref start, ref end);
                var timeLong = end - start;

                progress.Minimum = 0;
                // Progress is kept in milliseconds. Example: a range from 10:00:00 to 10:02:30
                // gives Maximum 150000 and end text "00:02:30"; the hh format drops whole days.
                progress.Maximum = timeLong.TotalMilliseconds;
                this.start.Text = "00:00:00";
                this.end.Text = timeLong.ToString(@"hh\:mm\:ss");
                _mediaNetService.AV_PLAYER_GetPlayTime(_aviPlayHandle, ref playTimeVal);
                progress.Value = playTimeVal;
                _mediaNetService.AV_PLAYER_SetVolume(_aviPlayHandle, 100);
                int volume = 0;
                _mediaNetService.AV_PLAYER_GetVolume(_aviPlayHandle, ref volume);
                _mediaNetService.AV_PLAYER_Play(_aviPlayHandle);
                _timer?.Start();
            }
        }

        /// <summary>
        /// A second argument of 0 resumes and 1 pauses; a null attachment is ignored, and polling
        /// restarts with playback.
        /// </summary>
        private void OnRecoverFromPause(AlarmAttachmentModel attchment)
        {
            if (attchment == null)
            {
                return;
            }

            _mediaNetService.AV_PLAYER_Pause(_aviPlayHandle, 0);
            _timer?.Start();
        }

        private void OnPausePlayVideo(AlarmAttachmentModel attchment)
        {
            if (attchment == null)
            {
                return;
            }
            _mediaNetService.AV_PLAYER_Pause(_aviPlayHandle, 1);
            _timer?.Stop();
        }

        /// <summary>
        /// Resets the progress display, closes the player and repaints the surface so the
        /// background image shows again; null is ignored.
        /// </summary>
        private void OnStopVideo(AlarmAttachmentModel attchment)
        {
            if (attchment == null)
            {
                return;
            }

            progress.Value = 0;
            start.Text = "00:00:00";
            CloseAviPlayer();
            player.Invalidate();
            _timer?.Stop();
        }
        /// <summary>
        /// Needs a non-null URL naming an existing local file. Any current playback is stopped,
        /// then the open is tried with an empty password first.
        /// </summary>
        private void OnPlayVideo(AlarmAttachmentModel attachment)
        {
            if (attachment?.AttachmentUrl == null)
            {
                return;
            }

            if (!File.Exists(attachment.AttachmentUrl))
            {
                return;
            }
            _hasShowPwdWindow = false;
            OnStopVideo(attachment);
            CheckPwdAndPlay(string.Empty, attachment);
        }
        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = message });
        }
        /// <summary>
        /// IsPwdValid opens the file and returns the raw code. On 0 the player is set up and
        /// playback starts. On 1 a damaged-file tip is shown and a stop is published. On 2 a
        /// password window opens once, and its callback calls this method again with the typed
        /// password. If that also returns 2, the flag is already set, so a stop is published
        /// instead of a second prompt. Any other code just returns false.
        /// </summary>
        private bool CheckPwdAndPlay(string pwd, AlarmAttachmentModel attachment)
        {
            var flag = IsPwdValid(pwd, attachment);
            if (flag == 0)
            {
                attachment.Callback?.Invoke();
                _currentVideoPwd = pwd;
                attachment.VideoPwd = pwd;

                DateTime start = default(DateTime), end = default(DateTime);
                uint playTimeVal = 0;
                // Same setup as in OnReplayVideo: read the time range, size the progress bar, set
                // volume to 100, then start playing and polling.
                _mediaNetService.AV_PLAYER_GetTimeRange(_aviPlayHandle, ref start, ref end);
                var timeLong = end - start;

                progress.Minimum = 0;
                progress.Maximum = timeLong.TotalMilliseconds;
                this.start.Text = "00:00:00";
                this.end.Text = timeLong.ToString(@"hh\:mm\:ss");
                _mediaNetService.AV_PLAYER_GetPlayTime(_aviPlayHandle, ref playTimeVal);
                progress.Value = playTimeVal;
                _mediaNetService.AV_PLAYER_SetVolume(_aviPlayHandle, 100);
                int volume = 0;
                _mediaNetService.AV_PLAYER_GetVolume(_aviPlayHandle, ref volume);
                _mediaNetService.AV_PLAYER_Play(_aviPlayHandle);
                _timer?.Start();
                return true;
            }
            if (flag == 1)
            {
                _eventAggregator.GetEvent<StopPlayVideoEvent>().Publish(attachment);
                ShowTip(ResourceHelper.FindKey("FileDamaged"));
             }
            else if (flag == 2)
            {
                if (!_hasShowPwdWindow)
                {
                    _hasShowPwdWindow = true;
                    _eventAggregator.GetEvent<ShowAuthorityWindowEvent>().Publish(new AuthorityEventParam()
                    {
                        WindowTitle = ResourceHelper.FindKey("InputVideoPasswordTip"),
                        FromVideo = true,
                        Callback = (p) =>
                        {
                            return CheckPwdAndPlay(p, attachment);
                        }
                    });
                }
                else
                {
                    _eventAggregator.GetEvent<StopPlayVideoEvent>().Publish(attachment);
                }
            }
            return false;
        }
        /// <summary>
        /// Opens the file as a side effect and stores the handle, so a zero result leaves the
        /// player ready to play.
        /// </summary>
        private int IsPwdValid(string password, AlarmAttachmentModel attachment)
        {
            return _mediaNetService.AV_PLAYER_Open(ref _aviPlayHandle, attachment.AttachmentUrl, password, player.Handle.ToInt32());
        }

        /// <summary>
        /// Stop comes before Close, and the handle is zeroed so later calls here and the handle
        /// checks elsewhere become no-ops.
        /// </summary>
        private void CloseAviPlayer()
        {
            if (_aviPlayHandle == 0)
            {
                return;
            }
            _mediaNetService.AV_PLAYER_Stop(_aviPlayHandle);
            _mediaNetService.AV_PLAYER_Close(_aviPlayHandle);
            _aviPlayHandle = 0;
        }

        private void Unsubscribe()
        {
            this.Loaded -= AnalyseCenterView_Loaded;
            this.Unloaded -= AnalyseCenterView_Unloaded;
            player.SizeChanged -= Player_SizeChanged;
            _eventAggregator.GetEvent<DrawAlarmTrackEvent>().Unsubscribe(OnDrawAlarmTrack);
            _eventAggregator.GetEvent<UpdateAlarmTrackPointEvent>().Unsubscribe(OnUpdateAlarmTrackPoint);
            _eventAggregator.GetEvent<ThemeChangedEvent>().Unsubscribe(OnChangeTheme);
            _eventAggregator.GetEvent<PlayVideoEvent>().Unsubscribe(OnPlayVideo);
            _eventAggregator.GetEvent<StopPlayVideoEvent>().Unsubscribe(OnStopVideo);
            _eventAggregator.GetEvent<PausePlayVideoEvent>().Unsubscribe(OnPausePlayVideo);
            _eventAggregator.GetEvent<RecoverFromPauseVideoEvent>().Unsubscribe(OnRecoverFromPause);
            _eventAggregator.GetEvent<ReplayVideoEvent>().Unsubscribe(OnReplayVideo);
            _eventAggregator.GetEvent<CloseAlarmAnalyseWindowEvent>().Unsubscribe(OnCloseWindow);
            _eventAggregator.GetEvent<SetVideoTimeLineEvent>().Unsubscribe(OnSetVideoTimeline);
        }

        /// <summary>
        /// The argument is unused; the ClosingShellEvent subscription passes an empty string.
        /// </summary>
        private void OnCloseWindow(string obj)
        {
            Close();
        }

        /// <summary>
        /// Setting the flag first keeps any late completion tick from acting. The map is nulled
        /// after disposal, which the null check in OnDeleteAlarmTrack relies on, and the Windows
        /// Forms player and both hosts are disposed before a forced garbage collection.
        /// </summary>
        private void AnalyseCenterView_Unloaded(object sender, RoutedEventArgs e)
        {
            _hasMapLoadTimeout = true;
            _checkMapLoadCompleteTimer?.Stop();
            _mapLoadTimeoutTimer?.Stop();
            _timer?.Stop();
            map.FreeMap();
            map.Dispose();
            map = null;
            Unsubscribe();
            player.BackgroundImage?.Dispose();
            player.BackgroundImage = null;
            player.Dispose();
            player = null;
            playerHost.Child.Dispose();
            playerHost.Child = null;
            playerHost.Dispose();
            host.Child.Dispose();
            host.Child = null;
            host.Dispose();
            host = null;
            CloseAviPlayer();
            GC.Collect();
        }

        /// <summary>
        /// The window is switched to software rendering, and map setup is started on a pool thread
        /// so Loaded returns at once.
        /// </summary>
        private void AnalyseCenterView_Loaded(object sender, RoutedEventArgs e)
        {
            if (_hasLoaded)
                return;
            _hasLoaded = true;
            var hyTarget = (PresentationSource.FromVisual(this) as HwndSource)?.CompositionTarget;
            if (hyTarget != null)
            {
                hyTarget.RenderMode = RenderMode.SoftwareOnly;
            }

            Task.Factory.StartNew(InitMap);
        }
        /// <summary>
        /// The user map config is read off the UI thread, then the map calls run on the UI thread.
        /// Both timers start only after InitMap has been called, so the timeout counts from that
        /// point.
        /// </summary>
        private void InitMap()
        {
            var config = UserHelper.Instance.GetUserMapConfig();
            config.ShowTool = false;
            config.ClickAble = true;
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                map.InitMap(config);
                map.EnableCluster(false);
                map.ResizeMap();
                _checkMapLoadCompleteTimer.Start();
                _mapLoadTimeoutTimer.Start();
            });
        }

        /// <summary>
        /// The map host becomes visible whether loading finished or timed out; the hook is added
        /// only after a real completion.
        /// </summary>
        private void AfterMapLoaded()
        {
            host.Visibility = Visibility.Visible;
            if (!_hasMapLoadTimeout)
            {
                DoWin7MapSpecialHook();
            }
        }

        /// <summary>
        /// Collects the child windows under the map host's handle and publishes the last one found
        /// as a hook filter; with no child windows nothing is published.
        /// </summary>
        private void DoWin7MapSpecialHook()
        {
            var windows = new List<int>();
            Win32ApiHelper.GetChildWindows(host.Handle.ToInt32(), windows);
            if (windows.Any())
            {
                CommonHelper.LogDebug($"monitor map add hook filter handle ({windows.Last()})");
                _eventAggregator.GetEvent<AddHookFilterHandleEvent>().Publish(windows.Last());
            }
        }

        /// <summary>
        /// Runs every 200 ms while a file is open; a failing state query leaves the display
        /// unchanged.
        /// </summary>
        private void timer_tick(object sender, EventArgs e)
        {
            if (_aviPlayHandle != 0)
            {
                int state = 1;
                var ret = _mediaNetService.AV_PLAYER_GetPlayState(_aviPlayHandle, ref state);
                if (ret == 0)
                {
                    // State 4 is treated as end of playback. The bar is pinned to its maximum and
                    // a stop is published with null; this view's own OnStopVideo returns early on
                    // null, so this publish does not close the player here.
                    if (state == 4)
                    {
                        progress.Value = progress.Maximum;
                        start.Text = TimeSpan.FromMilliseconds(progress.Value).ToString(@"hh\:mm\:ss");

                        _eventAggregator.GetEvent<StopPlayVideoEvent>().Publish(null);
                        return;
                    }
                    uint playTimeVal = 0;
                    _mediaNetService.AV_PLAYER_GetPlayTime(_aviPlayHandle, ref playTimeVal);
                    progress.Value = playTimeVal;
                    // Maps play time to a track index. Example: Maximum 150000 and 30 points give
                    // an interval of 5000 ms, and play time 62000 gives 12.4, which
                    // Convert.ToInt32 rounds to 12; the index runs from 0 to _trackDataCount.
                    if (_trackDataCount > 0 && progress.Maximum > 0)
                    {
                        var itv = progress.Maximum / _trackDataCount;
                        var val = Convert.ToInt32(progress.Value / itv);
                        _eventAggregator.GetEvent<ReportVideoPlayProgressEvent>().Publish(val);
                    }
                    start.Text = TimeSpan.FromMilliseconds(playTimeVal).ToString(@"hh\:mm\:ss");
                }
            }
        }

        /// <summary>
        /// Polling pauses during a drag so the tick cannot move the thumb away from the user.
        /// </summary>
        private void Progress_OnDragStarted(object sender, DragStartedEventArgs e)
        {
            if (_aviPlayHandle == 0)
            {
                return;
            }
            _timer?.Stop();
        }

        /// <summary>
        /// Seeks to the dragged position, read as milliseconds, then resumes polling.
        /// </summary>
        private void Progress_OnDragCompleted(object sender, DragCompletedEventArgs e)
        {
            if (_aviPlayHandle == 0)
            {
                return;
            }
            _mediaNetService.AV_PLAYER_SetPlayTime(_aviPlayHandle, Convert.ToUInt32(progress.Value));
            _timer?.Start();
        }

        /// <summary>
        /// Forwards visibility changes to the view model as load and unload calls; other
        /// DataContext types are ignored.
        /// </summary>
        private void AnalyseCenterView_OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {

            if (DataContext is AlarmAnalyseViewModel viewModel)
            {
                if (this.IsVisible)
                {
                    viewModel.OnLoaded();
                }
                else
                {
                    viewModel.OnUnloaded();
                }
            }
        }
    }
}
