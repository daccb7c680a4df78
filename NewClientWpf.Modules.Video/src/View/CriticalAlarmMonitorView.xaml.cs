/*
 * Shows critical alarm video attachments full-screen on a chosen monitor and plays each one twice
 * in turn. An alarm event arrives on a background thread. The handler downloads and extracts the
 * attachment archive, queues one entry per video file, then sizes and shows the window on the UI
 * thread. A 500 ms WinForms timer starts the queue head once it has not played yet. A 200 ms
 * DispatcherTimer polls the native player for progress and, at the end, replays the head or
 * dequeues it. The queue is shared between the background producer and the UI-thread consumers,
 * and `_aviPlayHandle` tracks the single open player.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Windows.Threading;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Modules.Video.ViewModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Events;
using CommonServiceLocator;
using Timer = System.Windows.Forms.Timer;
using Application = System.Windows.Application;
using MenuItem = System.Windows.Controls.MenuItem;

namespace NewClientWpf.Modules.Video.View
{
    /// <summary>
    ///     Interaction logic for CriticalAlarmMonitorView.xaml
    /// </summary>
    [Export]
    public partial class CriticalAlarmMonitorView
    {
        /// <summary>
        /// Polls playback progress. It is started only after a player opens in StartPlay and
        /// stopped by StopPlay.
        /// </summary>
        private DispatcherTimer _timer;
        /// <summary>
        /// WinForms timer that ticks on the UI message loop. It runs from construction until the
        /// shell closes and decides when the next queued video starts.
        /// </summary>
        private Timer _taskTimer;
        private readonly IEventAggregator _eventAggregator;
        private readonly IMediaNetService _mediaNetService;
        private readonly IAppSettingService _appSettingService;
        private readonly AppGlobalData _appGlobalData;

        /// <summary>
        /// Import only assigns the DataContext; the view model is never read back here.
        /// </summary>
        [Import]
        public CriticalAlarmMonitorViewModel Vm
        {
            set { DataContext = value; }
        }

        public CriticalAlarmMonitorView()
        {
            this.InitializeComponent();
            this._eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            this._mediaNetService = ServiceLocator.Current.GetInstance<IMediaNetService>();
            this._appSettingService = ServiceLocator.Current.GetInstance<IAppSettingService>();
            this._appGlobalData = ServiceLocator.Current.GetInstance<AppGlobalData>();
            Subscribe();
            InitTimer();
        }

        
        /// <summary>
        /// The head is the alarm that is playing or about to play. An entry stays queued until it
        /// has played twice or failed to open. Entries are added from a worker task and peeked or
        /// dequeued on the UI thread.
        /// </summary>
        private readonly ConcurrentQueue<CriticalAlarmModel> _currentQueue =new ConcurrentQueue<CriticalAlarmModel>();
        private void Subscribe()
        {
            // BackgroundThread delivery means this handler runs off the UI thread, so all window
            // work below is marshalled through DispatcherHelper.
            _eventAggregator.GetEvent<ShowCriticalAlarmVideoWindowEvent>().Subscribe(
                alarm =>
                {
                    //show
                    if (string.IsNullOrEmpty(alarm.AttachmentUrl) || alarm.AttachmentUrl == "no attachment")
                    {
                        // Alarms without a usable attachment are ignored entirely and the window
                        // is not shown.
                        return;
                    }
                    Task.Run(async () =>
                    {
                        // Each extracted video becomes its own queue entry with the same title and
                        // URL. If the list is empty, nothing is queued, but the window is still
                        // shown.
                        var files = await DownloadAttachment(alarm.AttachmentUrl);
                        files?.ForEach(f =>
                        {
                            var newAlarm = new CriticalAlarmModel
                            {
                                Title = alarm.DevName + "(" + alarm.DevId + ") " + alarm.AlarmType,
                                DownloadUrl = alarm.AttachmentUrl,
                                AttachmentLocalUrl = f
                            };
                            _currentQueue.Enqueue(newAlarm);
                        });
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            Screen screen = null;
                            // The saved screen device name wins. If it is unset or that monitor is
                            // no longer connected, GetDefaultScreen is used.
                            if (string.IsNullOrEmpty(_appGlobalData.ActiveSafeAlarmScreen))
                            {
                                screen = GetDefaultScreen();
                            }
                            else
                            {
                                screen = Screen.AllScreens.FirstOrDefault(s => s.DeviceName.Equals(_appGlobalData.ActiveSafeAlarmScreen));
                                if (screen == null)
                                {
                                    screen = GetDefaultScreen();
                                }
                            }

                            // Screen bounds are physical pixels while WPF positions use 96-DPI
                            // units, so each is divided by the scale. At 144 DPI the scale is 1.5,
                            // and a 1920-wide screen at x=1920 gives Left 1280 and Width 1280.
                            var graphics = SystemDpiHelper.GetSystemDpi();
                            var dpiX = graphics.DpiX / 96;
                            var dpiY = graphics.DpiY / 96;

                            Top = screen.Bounds.Top / dpiY;
                            Left = screen.Bounds.Left / dpiX;
                            Width = screen.Bounds.Width / dpiX;
                            Height = screen.Bounds.Height / dpiY;

                            Show();
                        });
                    });
                }, ThreadOption.BackgroundThread);
            // Stops both timers so neither keeps polling or starting playback while the shell
            // shuts down.
            _eventAggregator.GetEvent<ClosingShellEvent>().Subscribe(p =>
            {
                _timer?.Stop();
                _taskTimer?.Stop();
            });
        }


        /// <summary>
        /// Picks the first screen whose left edge differs from the screen hosting the main window,
        /// or this window when there is no main window. With a single monitor it falls back to that
        /// screen. Only X is compared, so a monitor stacked directly above or below the current one
        /// is never chosen.
        /// </summary>
        private Screen GetDefaultScreen()
        {
            var currentScreen = Screen.FromHandle(new WindowInteropHelper(Application.Current.MainWindow ?? this).Handle);
            var screen = Screen.AllScreens.FirstOrDefault(s => s.Bounds.X != currentScreen.Bounds.X);
            if (screen == null)
            {
               screen =currentScreen;
            }
            return screen;
        }

        //avi player
        private void InitTimer()
        {
            _timer = new DispatcherTimer();
            _timer.Interval = TimeSpan.FromMilliseconds(200);
            _timer.Tick += timer_tick;

            _taskTimer=new Timer();
            _taskTimer.Interval = 500;
            _taskTimer.Tick += _taskTimer_Tick;
            _taskTimer.Start();
        }

        /// <summary>
        /// PlayTimes 0 marks a head that has not started. Setting it to 1 before posting StartPlay
        /// keeps later ticks from starting the same entry again while it plays.
        /// </summary>
        private void _taskTimer_Tick(object sender, EventArgs e)
        {
            if (_currentQueue.TryPeek(out var currentAlarm)&&currentAlarm.PlayTimes==0)
            {
                if (_currentQueue.TryPeek(out var newAlarm))
                {
                    newAlarm.PlayTimes = 1;
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        StartPlay(newAlarm);
                    });
                }
            }
        }

        /// <summary>
        /// Only acts while a player is open. If GetPlayState returns non-zero, the tick does
        /// nothing.
        /// </summary>
        private void timer_tick(object sender, EventArgs e)
        {
            if (_aviPlayHandle != 0)
            {
                int playState = 1;
                if (_mediaNetService.AV_PLAYER_GetPlayState(_aviPlayHandle, ref playState) == 0)
                {
                    // State 4 is handled as playback finished.
                    if (playState == 4)
                    {
                        _timer?.Stop();
                        // Snaps the bar to full so the display ends at the total duration rather
                        // than the last polled time.
                        progress.Value = progress.Maximum;
                        start.Text = TimeSpan.FromMilliseconds(progress.Value).ToString("hh\\:mm\\:ss");
                        StopPlay();

                        // The first play sets PlayTimes to 1, so the first end replays once at 2
                        // and the second end dequeues. The next head, still at 0, is then picked
                        // up by the task timer within 500 ms.
                        if (_currentQueue.TryPeek(out var currentAlarm))
                        {
                            if (currentAlarm.PlayTimes < 2)
                            {
                                currentAlarm.PlayTimes = currentAlarm.PlayTimes + 1;
                                StartPlay(currentAlarm);
                            }
                            else
                            {
                                _currentQueue.TryDequeue(out _);
                            }
                        }
                    }
                    else
                    {
                        // While playing, the reported play time in milliseconds drives both the
                        // bar and the elapsed-time text.
                        uint time = 0;
                        _mediaNetService.AV_PLAYER_GetPlayTime(_aviPlayHandle, ref time);
                        progress.Value = time;
                        start.Text = TimeSpan.FromMilliseconds(time).ToString("hh\\:mm\\:ss");
                    }
                }
            }
        }

        /// <summary>
        /// Downloads to a .tmp file under a temp folder named for the server IP, then extracts into
        /// a subfolder named after the URL's file name. For ".../a1.zip" this gives "a1.tmp" and
        /// folder "a1". Returns an empty list if the download fails or extraction throws.
        /// </summary>
        private async Task<List<string>> DownloadAttachment(string downloadUrl)
        {
            var videoFiles = new List<string>();
            var folder = Path.Combine(Path.GetTempPath(), UserHelper.Instance.CurrentUser.ServerIp);
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            var zipFile = Path.GetFileNameWithoutExtension(downloadUrl);
            var tempZipFile = Path.Combine(folder, zipFile) + ".tmp";
            var result = await FileDownloadHelper.DownloadFile(downloadUrl, tempZipFile);
            if (result)
            {
                var targetFolder = Path.Combine(folder, zipFile);
                if (!Directory.Exists(targetFolder))
                {
                    Directory.CreateDirectory(targetFolder);
                }

                try
                {
                    // The trailing separator makes the prefix check exact, so a path in a sibling
                    // folder such as "a12" does not pass as inside "a1".
                    var targetRoot = Path.GetFullPath(targetFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                    using (var archive = ZipFile.OpenRead(tempZipFile))
                    {
                        foreach (var entry in archive.Entries)
                        {
                            // Entries whose resolved path falls outside the target folder, such as
                            // ones using "..", are skipped.
                            var extractTarget = Path.GetFullPath(Path.Combine(targetFolder, entry.FullName));
                            if (!extractTarget.StartsWith(targetRoot, StringComparison.OrdinalIgnoreCase))
                            {
                                continue;
                            }
                            // Folder entries have no file name and are not extracted.
                            if (string.IsNullOrEmpty(entry.Name))
                            {
                                continue;
                            }
                            // Existing files are left in place, so a repeated alarm with the same
                            // archive reuses earlier extractions.
                            if (!File.Exists(extractTarget))
                            {
                                Directory.CreateDirectory(Path.GetDirectoryName(extractTarget));
                                entry.ExtractToFile(extractTarget);
                            }
                        }
                    }
                    // Only top-level files are listed. Files extracted into nested folders are not
                    // returned.
                    var videos = Directory.GetFiles(targetFolder)?.ToList();
                    videos?.ForEach(file =>
                    {
                        var fileName = Path.GetFileName(file);
                        // Files prefixed 02_ or 05_ are taken regardless of extension; other files
                        // only if they end in .avi or .mp4.
                        if (fileName.StartsWith("02_") || fileName.StartsWith("05_"))
                        {
                            videoFiles.Add(file);
                            return;
                        }
                        var ext = Path.GetExtension(file)?.ToLower();
                        if (ext == ".avi" || ext == ".mp4")
                        {
                            videoFiles.Add(file);
                        }
                    });
                }
                catch (Exception ex)
                {
                    // Files already extracted stay on disk; only the downloaded archive is
                    // removed.
                    File.Delete(tempZipFile);
                    CommonHelper.Info("extract alarm attachment failed,url(" + downloadUrl + "),error info:" + ex.Message);
                }
            }

            return videoFiles;
        }


        /// <summary>
        /// Zero means no player is open. AV_PLAYER_Open fills it through ref, and CloseAviPlayer
        /// resets it.
        /// </summary>
        private int _aviPlayHandle = 0;


        /// <summary>
        /// Must run on the UI thread because it touches controls. It reshows the window if OnBack
        /// hid it. On an empty path or a failed open it dequeues the head so the task timer can
        /// move on.
        /// </summary>
        private void StartPlay(CriticalAlarmModel attachment)
        {
            if (Visibility != Visibility.Visible)
            {
                Show();
            }
            if (string.IsNullOrEmpty(attachment.AttachmentLocalUrl))
            {
                _currentQueue.TryDequeue(out _);
                return;
            }
            
            // Closes any previous player first so only one handle is ever open. It also clears the
            // title, which is why the title is set afterwards.
            StopPlay();
            titleTb.Text = attachment.Title;
            // The player renders into the native window handle of the `player` control.
            int ret = _mediaNetService.AV_PLAYER_Open(ref _aviPlayHandle, attachment.AttachmentLocalUrl, string.Empty,player.Handle.ToInt32());
            if (ret==0)
            {
                DateTime start = new DateTime();
                DateTime end = new DateTime();
                // The progress range is the file's time span in milliseconds.
                _mediaNetService.AV_PLAYER_GetTimeRange(_aviPlayHandle, ref start, ref end);
                TimeSpan span = end - start;
                progress.Minimum = 0;
                progress.Maximum = span.TotalMilliseconds;
                this.start.Text = "00:00:00";
                this.end.Text = span.ToString("hh\\:mm\\:ss");
                uint time = 0;
                _mediaNetService.AV_PLAYER_GetPlayTime(_aviPlayHandle, ref time);
                progress.Value = time;
                _mediaNetService.AV_PLAYER_SetVolume(_aviPlayHandle, 100);
                int v = 0;
                _mediaNetService.AV_PLAYER_GetVolume(_aviPlayHandle,ref v);
                _mediaNetService.AV_PLAYER_Play(_aviPlayHandle);
                // Polling starts only once playback has begun.
                _timer?.Start();
            }
            else
            {
                _currentQueue.TryDequeue(out _);
            }
        }

        /// <summary>
        /// Shared by end-of-play and pre-start. It resets the display, closes the player, repaints
        /// the `player` surface to drop the last frame, and stops polling.
        /// </summary>
        private void StopPlay()
        {
            titleTb.Text = string.Empty;
            progress.Value = 0;
            start.Text = "00:00:00";
            CloseAviPlayer();
            player.Invalidate();
            _timer?.Stop();
        }

        /// <summary>
        /// Errors from native stop or close are swallowed so the handle is still reset to zero.
        /// </summary>
        private void CloseAviPlayer()
        {
            if (_aviPlayHandle == 0)
            {
                return;
            }
            try
            {
                _mediaNetService.AV_PLAYER_Stop(_aviPlayHandle);
                _mediaNetService.AV_PLAYER_Close(_aviPlayHandle);
            }
            catch (Exception)
            {
            }
            _aviPlayHandle = 0;
        }

        /// <summary>
        /// Rebuilds the menu on each click so it lists the monitors connected now. Headers are
        /// 1-based and tags carry device names.
        /// </summary>
        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            menu.Items.Clear();
            var screens = Screen.AllScreens;
            for (int i = 0; i < screens.Length; i++)
            {
                var menuItem = new MenuItem
                {
                    Header = $"{ResourceHelper.FindKey("Screen")} {i + 1}",
                    Tag = screens[i].DeviceName
                };
                menuItem.Click += MenuItem_Click;
                menu.Items.Add(menuItem);
            }
            menu.IsOpen = true;
        }

        /// <summary>
        /// The choice is stored in global data and app settings, so later alarms open on that
        /// screen. The window also moves at once, using the same DPI scaling.
        /// </summary>
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (sender is MenuItem mi)
            {
                var screenName = mi.Tag.ToString();
                var screen = Screen.AllScreens.FirstOrDefault(s => s.DeviceName.Equals(screenName));
                if (screen == null)
                {
                    // The monitor was disconnected after the menu opened, so nothing changes.
                    return;
                }

                _appGlobalData.ActiveSafeAlarmScreen = screenName;
                _appSettingService.SetAppSetting("ALARM", "ACTIVESAFE_ALARM_SCREEN", screenName);

                var graphics = SystemDpiHelper.GetSystemDpi();
                var dpiX = graphics.DpiX / 96;
                var dpiY = graphics.DpiY / 96;

                Top = screen.Bounds.Top/ dpiY;
                Left = screen.Bounds.Left/dpiX;
                Width = screen.Bounds.Width/dpiX;
                Height = screen.Bounds.Height / dpiY;
            }
        }



        /// <summary>
        /// Only hides the window. Playback and the queue continue, and the next StartPlay shows it
        /// again.
        /// </summary>
        private void OnBack(object sender, RoutedEventArgs e)
        {
            Hide();
        }
    }
}
