/*
 * Manages a fixed-size array of video preview windows and decides which window each request lands
 * in: play requests, alarm-linked plays, polling groups and device-wide starts and stops. Windows
 * are created lazily by the indexer, while enumeration yields the raw array, so enumerating loops
 * skip null slots. Prism events and the public Do… methods both drive the windows, several of them
 * posted onto the UI thread, and they share CurrentIndex, ShowIndex, CurrentLayout and the
 * double-click counters. A one-second timer stops non-alarm playback after a configured number of
 * idle minutes. PLAY requests for online devices and StartAutoCloseTimer restart it. VIDEO_NORMAL
 * is defined here, so the conditional normal window-selection method is compiled in.
 */
#define VIDEO_NORMAL

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Timers;
using System.Windows;
using CommonServiceLocator;
using Prism.Commands;
using Prism.Events;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Modules.Video.Event;
using NewClientWpf.Modules.Video.View;
using NewClientWpf.Modules.Video.VidoeWindows;
using NewClientWpf.Modules.Record.View;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;

namespace NewClientWpf.Modules.Video.Manage
{
    /// <summary>
    /// 视频预览管理类
    /// </summary>
    public class VideoManager : IEnumerable<VideoPlay>
    {
        /// <summary>
        /// Read from the VIDEO/AspectRatio setting in the constructor, with 0 as the default.
        /// </summary>
        public int AspectRatio;

        /// <summary>
        /// Reads the shared tab manager's flag on every access, so it reflects changes made
        /// elsewhere without caching a copy here.
        /// </summary>
        public bool EnableVideoVoice => VideoTabManager.Instance.EnableVideoVoice;

        /// <summary>
        /// Number of windows in the current layout. PLAY requests search the slots from ShowIndex
        /// through ShowIndex + CurrentLayout - 1.
        /// </summary>
        public int CurrentLayout;

        /// <summary>
        /// Size of VideoPlays, parsed from VideoParaHelper.MaxVideo in the constructor. Every slot
        /// calculation in this class wraps modulo this value.
        /// </summary>
        public int MaxVideo;

        /// <summary>
        /// 视频播放器集合
        /// </summary>
        public VideoPlay[] VideoPlays;

        /// <summary>
        /// 当前显示索引顶端
        /// </summary>
        public int ShowIndex;

        /// <summary>
        /// 事件聚合器接口
        /// </summary>
        private IEventAggregator _eventAggregator;

        private readonly IAppSettingService _appSettingService;
        /// <summary>
        /// 全屏信息
        /// </summary>
        public FullScreenInfo _fullScreenInfo;

        /// <summary>
        /// Cleared by any LayoutBtnClickEvent once at least one window slot exists.
        /// </summary>
        public bool _isFull;

        /// <summary>
        /// 规定时间内未操作自动关闭定时器
        /// 退出全屏的时候关闭，进入全屏的时候打开
        /// </summary>
        private static System.Timers.Timer _noOperateCloseTimer;

        public Dictionary<int, PlayInfoModel> dicPlayInfoModels;

        /// <summary>
        /// 报警播放索引
        /// </summary>
        public int AlarmPlayIndex;

        /// <summary>
        /// 视频选项卡索引
        /// </summary>
        public int VideoTabIndex { get; set; }

        /// <summary>
        /// 视频双击上次点击某个通道的时间
        /// </summary>
        public long doubleClickticks;

        /// <summary>
        /// Held for the whole PLAY command, so one request finishes its window search and its start
        /// of playback before another request's search begins.
        /// </summary>
        private readonly object PlayLockObj = new object();
        /// <summary>
        /// Guards the two memory comparisons in CheckMemory.
        /// </summary>
        private readonly object MemoeryObj = new object();
        /// <summary>
        /// 当对讲或广播与视频、远程回放、远程配置同时操作，逻辑上是不允许的
        /// 此字段记录当前是对讲、视频监听还是广播的状态
        /// 全局变量：0-无对讲、视频监听、广播操作，1-正在进行对讲操作，2-正在进行视频监听操作，3-正在进行广播操作
        /// </summary>
        public int IsTalkbackOrMonitorOrBroadcast { get; set; }

        /// <summary>
        /// 是否显示标题
        /// </summary>
        public bool IsShowTitle = true;

        /// <summary>
        /// Default stream mode, overwritten from the VIDEO/VideoStreamMode setting in the
        /// constructor.
        /// </summary>
        public int VideoStreamMode = 2;

        /// <summary>
        /// Index of the selected window, set by DoSelectVideoPlayer and by alarm placement. -1
        /// means nothing is selected; the CURRENT… commands and the snapshot commands return early
        /// in that case.
        /// </summary>
        public int CurrentIndex = -1;

        /// <summary>
        /// Slot used by the last double-click group placement. -1 means the next placement starts
        /// over: at ShowIndex in NormalSelectWindowToPlay, or at the selected window in
        /// SelectProperWindowToPlay.
        /// </summary>
        public int SmallDoubleClickIndex = -1;
        /// <summary>
        /// 构造函数
        /// </summary>
        public VideoManager()
        {
            // Services come from the global service locator, so the container must be set up
            // before this manager is created.
            this._appSettingService = ServiceLocator.Current.GetInstance<IAppSettingService>();
            this._eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            // int.Parse throws if the configured count is not a number. The array starts with all
            // slots null, and the indexer fills them.
            MaxVideo = int.Parse(VideoParaHelper.MaxVideo);//预览模块同时预览窗口数量
            VideoPlays = new VideoPlay[MaxVideo];

            SettingManager.Init();  //主要是初始化默认云台速度(通过本地帮助类获取配置文件赋值速度)

            // Settings come back as strings. The defaults are aspect ratio 0, stream mode 2 and
            // volume 10 when a key is absent.
            var layoutMode = _appSettingService.GetAppSetting("VIDEO", "AspectRatio", "0");
            AspectRatio = int.Parse(layoutMode);

            var streamModeStr = _appSettingService.GetAppSetting("VIDEO", "VideoStreamMode", 2.ToString());
            VideoStreamMode = int.Parse(streamModeStr);

            var videoVoiceVolumeStr = _appSettingService.GetAppSetting("VIDEO", "VideoVoiceVolume", "10");
            VideoVoiceVolume = int.Parse(videoVoiceVolumeStr);

            Subscribe();

            // The timer is static, so constructing another VideoManager replaces the timer that
            // earlier instances start and stop.
            _noOperateCloseTimer = new System.Timers.Timer();
            // Ticks once per second. CloseTimer_Elapsed counts these ticks as seconds of
            // deactivation.
            _noOperateCloseTimer.Interval = 1000;
            _noOperateCloseTimer.AutoReset = true;
            _noOperateCloseTimer.Elapsed -= CloseTimer_Elapsed;
            _noOperateCloseTimer.Elapsed += CloseTimer_Elapsed;
            _noOperateCloseTimer.Enabled = true;

            // Activation resets and pauses the deactivation counter used by CloseTimer_Elapsed.
            Application.Current.Activated += Current_Activated;
            Application.Current.Deactivated += Current_Deactivated;
        }

        #region 自动关闭视频的属性字段

        /// <summary>
        /// Set once the idle tip has been shown, so the input-based check publishes it only once
        /// per idle period. It is cleared when input resumes within the limit.
        /// </summary>
        private bool isNoOperateTip;

        #endregion 自动关闭视频的属性字段

        /// <summary>
        /// Runs on a thread-pool thread every second, since no synchronizing object is set on the
        /// timer, so window work is posted with CheckBeginInvokeOnUI. Two independent checks share
        /// one limit. VideoNoOprateAutoCT is in minutes and is multiplied by 60 to compare with
        /// seconds, and a value of 0 disables both checks. Example: a setting of 5 gives 300, so
        /// windows close once more than 300 seconds have passed. Alarm-linked windows are never
        /// closed here.
        /// </summary>
        private void CloseTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (Deactivated)
            {
                // Counts seconds only while the application is deactivated. Current_Activated
                // resets the count to 0.
                noResponseTick++;
            }
            int secondNum = int.Parse(VideoParaHelper.VideoNoOprateAutoCT);
            // First check: time spent with the application in the background. Each playing
            // non-alarm window is stopped and its polling ended on the UI thread, with one tip
            // published per window. The timer is stopped immediately on this thread.
            if ((secondNum * 60 > 0) && (noResponseTick > secondNum * 60))
            {
                //判断视频状态是否是可关闭的状况
                foreach (VideoPlay play in VideoPlays)
                {
                    if (play != null)
                    {
                        if ((play.playCtl.PlayInfoModel != null) && (play.playCtl._playStatu == PlayStatuEnum.Play))
                        {
                            if (!play.playCtl.PlayInfoModel.IsAlarmLink)
                            {
                                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                                {
                                    play.playCtl.StopPlay();
                                    //调用关闭定时器(超出设置自动结束的时间后自动关闭的定时器)
                                    play.playCtl.StopPolling();
                                    _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel() { Message = ResourceHelper.FindKey("clientDidNotOperate") });
                                });
                                _noOperateCloseTimer.Stop();
                            }
                        }
                    }
                }
            }
            // Second check: idle input. The code divides GetLastInputTime by 1000 before comparing
            // it with the limit in seconds, so the value is handled as milliseconds. In this
            // branch the timer stop is posted to the UI thread together with the close.
            var LastInputTime = CommonHelper.GetLastInputTime();
            var NoOperateNum = int.Parse(VideoParaHelper.VideoNoOprateAutoCT);
            if ((NoOperateNum * 60 > 0) && (LastInputTime / 1000 > NoOperateNum * 60))
            {
                foreach (VideoPlay play in VideoPlays)
                {
                    if ((play?.playCtl.PlayInfoModel != null))
                    {
                        if ((play.playCtl._playStatu == PlayStatuEnum.Play) && !play.playCtl.PlayInfoModel.IsAlarmLink)
                        {
                            DispatcherHelper.CheckBeginInvokeOnUI(() =>
                            {
                                play.playCtl.StopPlay();
                                //调用关闭定时器(超出设置自动结束的时间后自动关闭的定时器)
                                play.playCtl.StopPolling();
                                if (!isNoOperateTip)
                                {
                                    isNoOperateTip = true;
                                    _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel() { Message = ResourceHelper.FindKey("clientDidNotOperate") });
                                }
                                _noOperateCloseTimer.Stop();
                            });
                        }
                    }
                }
            }
            else
            {
                // Input came back within the limit, so the next idle period may show the tip
                // again.
                isNoOperateTip = false;
            }
        }

        private long noResponseTick = 0;

        /// <summary>
        /// True between the application's Deactivated and Activated events.
        /// </summary>
        private bool Deactivated = false;

        private void Current_Deactivated(object sender, EventArgs e)
        {
            Deactivated = true;
        }

        private void Current_Activated(object sender, EventArgs e)
        {
            noResponseTick = 0;
            Deactivated = false;
        }

        /// <summary>
        /// 索引器
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public VideoPlay this[int index]
        {
            get
            {
                // A slot is created on first access. Its title shows the 1-based number while
                // playCtl.Index keeps the 0-based slot, so slot 0 is titled "1". Any read through
                // the indexer therefore fills the slot, unlike enumeration.
                if (VideoPlays[index] == null)
                {
                    var play = new VideoPlay();
                    play.Margin = new Thickness(1);
                    play.SetLeftTitle((index + 1) + "");//从1开始显示
                    play.playCtl.Index = index;     //从0开始，索引值
                    VideoPlays[index] = play;
                }
                return VideoPlays[index];
            }
            set
            {
                // Negative indexes are ignored. The stored window gets its left title from its own
                // Title.
                if (index < 0)
                {
                    return;
                }
                VideoPlays[index] = value;
                VideoPlays[index].SetLeftTitle(value.Title);
            }
        }

        /// <summary>
        /// 获取某段区间未播放的窗口
        /// </summary>
        /// <param name="beginIndex"></param>
        /// <param name="endIndex"></param>
        /// <returns></returns>
        public int GetIndex(int beginIndex, int endIndex)
        {
            // Returns the first slot in the range that has no PlayInfoModel, or -1. Slot numbers
            // wrap around the array: with MaxVideo 16, beginIndex 14 and endIndex 18, the slots
            // tried are 14, 15, 0 and 1. In the full-screen view location only the four slots from
            // beginIndex are tried, whatever endIndex is. Reading through the indexer creates each
            // slot it touches.
            int index = -1;
            int abIndex = 0;
            if (VideoParaHelper.ViewLocation == (int)ViewLocationEnum.FullScreen)
            {
                for (int i = beginIndex; i < beginIndex + 4; i++)//只判断前4个窗口
                {
                    abIndex = i >= MaxVideo ? (i % MaxVideo) : i;
                    // A negative i is brought into range by adding MaxVideo, so -1 becomes 15 when
                    // there are 16 windows.
                    abIndex = abIndex < 0 ? (i + MaxVideo) : abIndex;
                    if (this[abIndex].playCtl.PlayInfoModel == null)
                    {
                        index = abIndex;
                        break;
                    }
                }
            }
            else
            {
                for (int i = beginIndex; i < endIndex; i++)
                {
                    abIndex = i >= MaxVideo ? (i % MaxVideo) : i;
                    abIndex = abIndex < 0 ? (i + MaxVideo) : abIndex;
                    if (this[abIndex].playCtl.PlayInfoModel == null)
                    {
                        index = abIndex;
                        break;
                    }
                }
            }
            return index;
        }

        public void SetSmallDoubleClickIndex(int beginIndex)
        {
            // The first call after a reset (value -1) starts at beginIndex. Later calls advance
            // one slot, so successive channels of one double-click go to consecutive windows.
            // Callers wrap the value back to ShowIndex when it reaches maxIndex.
            SmallDoubleClickIndex = (SmallDoubleClickIndex == -1) ? beginIndex : SmallDoubleClickIndex + 1;
        }

        public int GetAlarmIndex()
        {
            // Searches every slot from 0 to MaxVideo - 1, not just the visible page, and returns
            // the first one without a PlayInfoModel, or -1 if all are in use. The search creates
            // any missing slots.
            int index = -1;
            for (int i = 0; i <= MaxVideo - 1; i++)
            {
                if (this[i].playCtl.PlayInfoModel == null)
                {
                    index = i;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// 订阅事件
        /// </summary>
        private void Subscribe()
        {
            // Any layout change leaves full-screen state. The flag is cleared as soon as at least
            // one slot exists.
            this._eventAggregator.GetEvent<LayoutBtnClickEvent>().Subscribe((data) =>
            {
                foreach (var grid in this)
                {
                    if (grid != null)
                    {
                        this._isFull = false;
                    }
                }
            });

            // Starts a polling group in the first free window of the current page. The page size
            // here comes from VideoParaHelper.LayoutMode, not from CurrentLayout.
            _eventAggregator.GetEvent<OpenPollingListEvent>().Subscribe((data) =>
            {
                //只有在视频tab页面能启动轮询组
                if (this.VideoTabIndex != 0)
                {
                    return;
                }
                int maxIndex = this.ShowIndex + VideoParaHelper.LayoutMode;
                int index = this.GetIndex(this.ShowIndex, maxIndex);
                if (index == -1)
                {
                    _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel
                    {
                        WindowType = PopupWindowType.Error,
                        Vm =
                            new SimplePopupDialogViewModel()
                            {
                                Title = ResourceHelper.FindKey("VideoSysTip"),
                                Message = ResourceHelper.FindKey("VideoNoForm")
                            }
                    });
                    return;
                }
                this[index].playCtl.StartGroup(data);
            });

            // Closes the polling group in the first window whose group name matches. The scan
            // stops at that window, or at the first null slot in array order.
            _eventAggregator.GetEvent<ClosePollingListEvent>().Subscribe((data) =>
            {
                if (this.VideoTabIndex != 0)
                {
                    return;
                }
                foreach (VideoPlay play in this)
                {
                    if (play == null)
                    {
                        return;
                    }
                    if (play.playCtl.CurrentPollingGroupModel != null && play.playCtl.CurrentPollingGroupModel.Name.Equals(data.Name))
                    {
                        play.playCtl.CloseGroup();
                        return;
                    }
                }
            });

            // PublisherThread makes this handler run synchronously on the thread that publishes
            // the closing event, so every window is stopped before the publish call returns. The
            // timer handler is then unhooked so no close attempts run during shutdown.
            _eventAggregator.GetEvent<ClosingShellEvent>().Subscribe(data =>
            {
                //关闭所有
                CommonHelper.LogDebug("begin to close all opened video play");
                foreach (VideoPlay play in this)
                {
                    play?.playCtl.StopPlay();
                }
                CommonHelper.LogDebug("all opened video play were closed.");
                _noOperateCloseTimer.Stop();
                _noOperateCloseTimer.Elapsed -= CloseTimer_Elapsed;
            }, ThreadOption.PublisherThread);

            // For each channel of the device, restarts any window whose descriptor matches either
            // the main (0) or the sub (1) stream. Freshly built descriptors are compared through
            // IsThisPlay. Windows not already showing the device are left alone.
            this._eventAggregator.GetEvent<DevPlayEvent>().Subscribe((data) =>
            {
                DeviceModel model = DeviceManager.Instance.GetDevice(data);
                for (int i = 0; i < model.ChannelNum; i++)
                {
                    PlayInfoModel playInfoModel = new PlayInfoModel()
                    {
                        DevID = data,
                        Channel = i,
                        SteamMode = 0
                    };           //主流

                    foreach (var grid in this)
                    {
                        if (grid != null)
                        {
                            if (grid.playCtl.IsThisPlay(playInfoModel))
                            {
                                grid.playCtl.StartPlay();
                            }
                        }
                    }

                    var playInfoModel2 = new PlayInfoModel()
                    {
                        DevID = data,
                        Channel = i,
                        SteamMode = 1
                    };           //辅流

                    foreach (var grid in this)
                    {
                        if (grid != null)
                        {
                            if (grid.playCtl.IsThisPlay(playInfoModel2))
                            {
                                grid.playCtl.StartPlay();
                            }
                        }
                    }
                }
            });

            // Stops the windows matching the main or sub stream of every channel. Windows running
            // a polling group are left running.
            this._eventAggregator.GetEvent<DevStopEvent>().Subscribe((data) =>
            {
                DeviceModel model = DeviceManager.Instance.GetDevice(data);
                for (int i = 0; i < model.ChannelNum; i++)
                {
                    PlayInfoModel playInfoModel = new PlayInfoModel()
                    {
                        DevID = data,
                        Channel = i,
                        SteamMode = 0
                    };           //主流

                    foreach (var grid in this)
                    {
                        if (grid != null)
                        {
                            if (grid.playCtl.IsThisPlay(playInfoModel))
                            {
                                if (grid.playCtl.CurrentPollingGroupModel == null)
                                {
                                    grid.playCtl.StopPlay();
                                }
                            }
                        }
                    }

                    var playInfoModel2 = new PlayInfoModel()
                    {
                        DevID = data,
                        Channel = i,
                        SteamMode = 1
                    };          //辅流

                    foreach (var grid in this)
                    {
                        if (grid != null)
                        {
                            if (grid.playCtl.IsThisPlay(playInfoModel2))
                            {
                                if (grid.playCtl.CurrentPollingGroupModel == null)
                                {
                                    grid.playCtl.StopPlay();
                                }
                            }
                        }
                    }
                }
            });

            _eventAggregator.GetEvent<ClearDevAllChannelVideoEvent>().Subscribe(OnClearDevAllChannelVideo);

            //设置当前为哪个操作的状态
            this._eventAggregator.GetEvent<RefreshTalkbackOrMonitorOrBroadcastForVideoEvent>().Subscribe((p) =>
            {
                this.IsTalkbackOrMonitorOrBroadcast = p;
            });
        }

        /// <summary>
        /// 清空该设备下所有到视频控制
        /// </summary>
        /// <param name="devId">设备ID</param>
        private void OnClearDevAllChannelVideo(string devId)
        {
            // Unknown device IDs are ignored. For each channel both stream descriptors are
            // checked: a plain window is cleared with ClearPlay(false), while a window in a
            // polling group only has its polling stopped. The work is passed through
            // DispatcherHelper.Run.
            var dev = DeviceManager.Instance.GetDevice(devId);
            if (dev == null)
            {
                return;
            }
            for (int i = 0; i < dev.ChannelNum; i++)
            {
                PlayInfoModel playInfoModel = new PlayInfoModel()
                {
                    DevID = devId,
                    Channel = i,
                    SteamMode = 0
                };           //主流

                foreach (var play in this)
                {
                    if (play != null)
                    {
                        if (play.playCtl.IsThisPlay(playInfoModel))
                        {
                            if (play.playCtl.CurrentPollingGroupModel == null)
                            {
                                DispatcherHelper.Run(() =>
                                {
                                    play.playCtl.ClearPlay(false);
                                });
                            }
                            else
                            {
                                DispatcherHelper.Run(() =>
                                {
                                    play.playCtl.StopPolling();
                                });
                            }
                        }
                    }
                }
                var playInfoModel2 = new PlayInfoModel()
                {
                    DevID = devId,
                    Channel = i,
                    SteamMode = 1
                };           //辅流

                foreach (var play in this)
                {
                    if (play != null)
                    {
                        if (play.playCtl.IsThisPlay(playInfoModel2))
                        {
                            if (play.playCtl.CurrentPollingGroupModel == null)
                            {
                                DispatcherHelper.Run(() =>
                                {
                                    play.playCtl.ClearPlay(false);
                                });
                            }
                            else
                            {
                                DispatcherHelper.Run(() =>
                                {
                                    play.playCtl.StopPolling();
                                });
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Expands the right side bar first, then places the alarm video on the UI thread. A window
        /// already showing the same device, channel and stream is reused: it is flagged, restarted
        /// and optionally given an auto-close timer. Otherwise the first free slot anywhere is
        /// used, and when none is free, slots are taken in turn through AlarmPlayIndex.
        /// </summary>
        public void OnVideoAlarmLink(VideoPreviewAlarmLinkEventParam data)
        {
            _eventAggregator.GetEvent<ExpandRightSideBarEvent>().Publish(true);

            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                PlayInfoModel model = new PlayInfoModel();
                model.DevID = data.DevId;
                model.Channel = data.ChIndex;
                //库里面存储的流类型：0是主码流;1是子码流
                model.SteamMode = int.Parse(VideoParaHelper.Steam);  //报警播放使用定制流
                // Marks the play as alarm-linked, so the idle-close timer never stops it.
                model.IsAlarmLink = true;
                //报警联动播放在当前页播放
                foreach (var grid in this)
                {
                    if (grid != null)
                    {
                        if (grid.playCtl.IsThisPlay(model))
                        {
                            grid.SetAralm(true);//在监控页面也显示报警图片和报警声音
                            grid.playCtl.StartPlay();
                            if (data.IsAllowAutoClose)
                            {
                                grid.playCtl.StartCloseTimer(data.AutoCloseInterval, data);
                            }
                            return;
                        }
                    }
                }

                //获取同页面未播放的窗口
                int index = GetAlarmIndex();
                if (index == -1)
                {
                    // Post-increment: the current AlarmPlayIndex is used for this alarm and the
                    // counter moves on.
                    index = AlarmPlayIndex++;
                }
                // Wraps the turn counter. With MaxVideo 16, using slot 14 leaves the counter at
                // 15, and this check resets it to 0.
                if (AlarmPlayIndex == MaxVideo - 1)
                {
                    AlarmPlayIndex = 0;
                }
                // The alarm window becomes the selected window, so the CURRENT… commands act on
                // it.
                CurrentIndex = index;
                // The slot is cleared before starting, because a slot taken in turn may still be
                // playing.
                this[index].playCtl.ClearPlay(false);
                this[index].SetAralm(true);
                this[index].playCtl.StartPlay(model);
                if (data.IsAllowAutoClose)
                {
                    this[index].playCtl.StartCloseTimer(data.AutoCloseInterval, data);
                }
            });
        }

        /// <summary>
        /// 在地图菜单点击打开视频
        /// </summary>
        public void DoPlayVideoFromMapMenu(VideoCmdModel data)
        {
            DoVideoPlayerAction(data);
        }

        /// <summary>
        /// 设置主辅码流
        /// </summary>
        public void DoSetStreamMode(uint mode)
        {
            // Applies the mode to every created window. The null-conditional calls skip null
            // slots.
            foreach (var grid in this)
            {
                grid?.playCtl?.SetStreamMode(mode, false);
            }
        }

        /// <summary>
        /// 清除指定通道的视频
        /// </summary>
        /// <param name="devId"></param>
        /// <param name="channel"></param>
        public void DoClearSpecificVideo(string devId, int channel)
        {
            // Matches on device and channel only, so both main- and sub-stream windows of that
            // channel are cleared, together with their alarm flag and polling.
            foreach (var grid in VideoPlays)
            {
                if (grid?.playCtl.PlayInfoModel != null && grid.playCtl.PlayInfoModel.DevID == devId &&
                        grid.playCtl.PlayInfoModel.Channel == channel)
                {
                    grid.SetAralm(false);
                    grid.playCtl.ClearPlay(false);
                    grid.playCtl.StopPolling();
                }
            }
        }

        /// <summary>
        /// 设置视频声音大小
        /// </summary>
        public void DoSetVideoVolume()
        {
            // Null slots are skipped. Each window applies the volume itself.
            foreach (VideoPlay play in this)
            {
                play?.playCtl.SetVideoVoiceVolume();
            }
        }

        /// <summary>
        /// 选中视频窗口
        /// </summary>
        /// <param name="data">窗口索引</param>
        public void DoSelectVideoPlayer(int data)
        {
            // Highlights the selected window and turns its sound on only when sound is enabled
            // both globally and for that window. Other windows are muted when global sound is
            // enabled. A PTZ status event is published for the selected window, with empty device
            // and channel values if it is not playing.
            CurrentIndex = data;
            foreach (var grid in this)
            {
                if (grid != null)
                {
                    if (grid.playCtl.Index == CurrentIndex)
                    {
                        grid.SetTitleBG(true);
                        if (EnableVideoVoice && grid.playCtl.CtlSoundMode)
                        {
                            grid.playCtl.EnableVideoVoice(1);
                        }
                        var ptzParam = new SetPtzParam();
                        if (grid.playCtl.PlayInfoModel != null)
                        {
                            ptzParam.DevId = grid.playCtl.PlayInfoModel.DevID;
                            ptzParam.Chn = grid.playCtl.PlayInfoModel.Channel;
                        }
                        _eventAggregator.GetEvent<ShowPtzStatusEvent>().Publish(ptzParam);
                    }
                    else
                    {
                        if (EnableVideoVoice)
                        {
                            grid.playCtl.EnableVideoVoice(0);
                        }
                        grid.SetTitleBG(false);
                    }
                }
            }
        }

        /// <summary>
        /// 视频各种操作处理
        /// </summary>
        /// <param name="data">枚举类型</param>
        public void DoVideoPlayerAction(VideoCmdModel data)
        {
            // Every command runs on the UI thread. A return inside the lambda ends only the
            // current command.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                var cmd = data.Cmd;
                switch (cmd)
                {
                    #region 打开视频

                    case VideoCmdEnum.PLAY:
                        // Only the PLAY command is serialised with PlayLockObj.
                        lock (PlayLockObj)
                        {
                            var model1 = (PlayInfoModel)data.Parameter;
                            // Offline devices (IOnline 0) are ignored before the idle timer
                            // starts. GetDevice's result is used directly, so the device must be
                            // known to DeviceManager.
                            if (DeviceManager.Instance.GetDevice(model1.DevID).IOnline == 0)
                            {
                                return;
                            }

                            // Example: ShowIndex 4 with a 4-window layout gives maxIndex 8, so
                            // slots 4 to 7 are checked.
                            int maxIndex = ShowIndex + CurrentLayout;//维护一个当前显示窗口的变量(根据屏幕布局的大小)
                            _noOperateCloseTimer.Start();
                            int realIndex = 0;
                            //1、当前第i个窗口正在播放数据，跳过
                            if (model1.IsDoubleClickGroup)
                            {
                                // Group double-click: only the request for channel 0 restarts this
                                // device's windows on the page. Control then still continues to
                                // window selection below.
                                for (int i = ShowIndex; i < maxIndex; i++)
                                {
                                    if (model1.Channel == 0)
                                    {
                                        realIndex = i >= this.MaxVideo ? (i % this.MaxVideo) : i;
                                        realIndex = realIndex < 0 ? (i + this.MaxVideo) : realIndex;
                                        if (this[realIndex].playCtl.IsInThisDevPlay(model1))
                                        {
                                            this[realIndex].playCtl.StartPlay();
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Single play: if the same stream already plays on this page, it
                                // is restarted and the request ends here.
                                for (int i = ShowIndex; i < maxIndex; i++)
                                {
                                    realIndex = i >= this.MaxVideo ? (i % this.MaxVideo) : i;
                                    realIndex = realIndex < 0 ? (i + this.MaxVideo) : realIndex;
                                    if (this[realIndex].playCtl.IsThisPlay(model1))
                                    {
                                        this[realIndex].playCtl.StartPlay();
                                        return;
                                    }
                                }
                            }

                            // Calls to a conditional method are compiled only when its symbol is
                            // defined. VIDEO_NORMAL is defined in this file, so
                            // NormalSelectWindowToPlay runs. The SelectProperWindowToPlay call is
                            // kept only if PELRAVO is defined for the build.
                            NormalSelectWindowToPlay(maxIndex, model1);
                            SelectProperWindowToPlay(maxIndex, model1);
                        }
                        break;

                    #endregion 打开视频

                    #region 单个视频关闭

                    case VideoCmdEnum.CLOSEPLAY:
                        // Stops every window matching the descriptor. Polling groups are not
                        // touched here.
                        var model = (PlayInfoModel)data.Parameter;
                        foreach (var grid in this)
                        {
                            if (grid != null)
                            {
                                if (grid.playCtl.IsThisPlay(model))
                                {
                                    grid.playCtl.StopPlay();
                                }
                            }
                        }
                        break;

                    #endregion 单个视频关闭

                    #region 当前视频关闭

                    case VideoCmdEnum.CURRENTCLOSEPLAY:
                        if (CurrentIndex == -1)
                        {
                            return;
                        }
                        // Stops both the playback and any polling group of the selected window.
                        this[CurrentIndex].playCtl.StopPlay();
                        this[CurrentIndex].playCtl.StopPolling();
                        break;

                    #endregion 当前视频关闭

                    #region 轮询组关闭

                    case VideoCmdEnum.CLOSEALLPLAY:
                        // Stops all windows and their polling, then stops the idle timer since
                        // nothing is left to close.
                        foreach (var grid in this)
                        {
                            if (grid != null)
                            {
                                grid.playCtl.StopPlay();
                                grid.playCtl.StopPolling();
                            }
                        }
                        _noOperateCloseTimer.Stop();
                        break;

                    #endregion 轮询组关闭

                    #region 当前视频报警关闭

                    case VideoCmdEnum.CURRENTCLOSEALARM:
                        {
                            if (CurrentIndex == -1)
                            {
                                return;
                            }
                            // Unlike CURRENTCLOSEPLAY, this clears the window with
                            // ClearPlay(false) and removes its alarm flag.
                            this[CurrentIndex].SetAralm(false);
                            this[CurrentIndex].playCtl.ClearPlay(false);
                            this[CurrentIndex].playCtl.StopPolling();
                        }
                        break;

                    #endregion 当前视频报警关闭

                    #region 视频报警批量关闭

                    case VideoCmdEnum.CLOSEALLALARM:
                        {
                            // The idle timer is stopped both before and after clearing all
                            // windows.
                            _noOperateCloseTimer.Stop();
                            foreach (var grid in this)
                            {
                                if (grid != null)
                                {
                                    grid.SetAralm(false);
                                    grid.playCtl.ClearPlay(false);
                                    grid.playCtl.StopPolling();
                                }
                            }
                        }
                        _noOperateCloseTimer.Stop();
                        break;

                    #endregion 视频报警批量关闭

                    #region 视频声音操作

                    case VideoCmdEnum.OPENSOUND:
                        // The choice is saved under VIDEO/EnableVideoVoice. Every window is
                        // switched to controlled sound, but audio is enabled only on the selected
                        // window.
                        _appSettingService.SetAppSetting("VIDEO", "EnableVideoVoice", "1");
                        foreach (var grid in this)
                        {
                            if (grid != null)
                            {
                                grid.playCtl.CtlSoundMode = true;
                                if (grid.playCtl.Index == CurrentIndex)
                                {
                                    if (EnableVideoVoice && grid.playCtl.CtlSoundMode)
                                    {
                                        if (grid != null)
                                        {
                                            //设置此窗口的声音是扬声器控制还是WINDOW控制
                                            grid.playCtl.EnableVideoVoice(1);
                                        }
                                    }
                                }
                            }
                        }
                        break;

                    #endregion 视频声音操作

                    #region 视频静音操作

                    case VideoCmdEnum.CLOSESOUND:
                        // Saves 0 and mutes every created window.
                        _appSettingService.SetAppSetting("VIDEO", "EnableVideoVoice", "0");
                        foreach (var grid in this)
                        {
                            if (grid != null)
                            {
                                grid.playCtl.CtlSoundMode = false;
                            }

                            if (grid != null)
                            {
                                grid.playCtl.EnableVideoVoice(0);
                            }
                        }
                        break;

                    #endregion 视频静音操作

                    #region 当前视频恢复

                    case VideoCmdEnum.CURRENTRESTOREPLAY:
                        if (CurrentIndex == -1)
                        {
                            return;
                        }
                        // Resumes the selected window by calling StartPlay without a model.
                        this[CurrentIndex].playCtl.StartPlay();
                        break;

                    #endregion 当前视频恢复

                    #region 轮询组恢复

                    case VideoCmdEnum.RESTOREALLPLAY:
                        {
                            foreach (var grid in this)
                            {
                                // Calls StartPlay without a model on every created window.
                                grid?.playCtl.StartPlay();
                            }
                        }
                        break;

                    #endregion 轮询组恢复

                    #region 抓拍

                    //设备操作标签-抓拍
                    //工具栏-抓拍
                    case VideoCmdEnum.TAKEPHOTO:
                    //手动抓拍
                    case VideoCmdEnum.MANUALTAKEPHOTO:
                        {
                            // A snapshot needs a selected window that is playing.
                            if (CurrentIndex == -1 || VideoPlays == null || !VideoPlays.Any())
                            {
                                return;
                            }

                            if (this[CurrentIndex].playCtl.PlayInfoModel == null)
                            {
                                return;
                            }
                            // The device is looked up by the playing window's DevID, and the first
                            // match is used.
                            var d = DeviceManager.Instance.Devices.Where(e => (e.DevID == this[CurrentIndex].playCtl.PlayInfoModel.DevID)).ElementAtOrDefault(0);
                            int index = this[CurrentIndex].playCtl.PlayInfoModel.Channel;
                            // Channel names come from the device. When the channel index is beyond
                            // the name list, a label is built from the RecordChannel text and the
                            // 1-based number, so channel 5 with only 4 names gives that text plus
                            // "6".
                            string chlName = index < d.Channels.Length ? d.Channels[index] : ResourceHelper.FindKey("RecordChannel") + (index + 1);
                            string filepath = this[CurrentIndex].playCtl.TakePhoto(d.VechileNo, d.DevID, chlName);

                            // Manual capture toggles a mosaic. With no mosaic, the captured image
                            // opens in MosaicWindow and, on confirm, its start and end proportions
                            // and level are applied. With a mosaic already on, it is cleared. An
                            // empty path from TakePhoto ends the command.
                            if (data.Cmd == VideoCmdEnum.MANUALTAKEPHOTO)
                            {
                                if (filepath == "")
                                {
                                    return;
                                }
                                if (!(this[CurrentIndex].playCtl.IsMosaic))
                                {
                                    MosaicWindow window = new MosaicWindow(filepath);
                                    if (window.ShowDialog() == true)
                                    {
                                        this[CurrentIndex].playCtl.SetMosaic(window.proportionY_start, window.proportionX_start, window.proportionY_end, window.proportionX_end, window.MosaicLevel);
                                    }
                                }
                                else
                                {
                                    this[CurrentIndex].playCtl.ClearMosaic();
                                }
                            }
                            else
                            {
                                // Toolbar capture logs the result, using the fail text when the
                                // path is empty, and then shows the image in a modal SnapWindow.
                                _eventAggregator.GetEvent<AddSnapShotLogEvent>().Publish(new SnapshotEventModel()
                                {
                                    Index = -1,
                                    EventTime = DateTime.Now,
                                    DevName = d.DevName,
                                    ChannelName = chlName,
                                    SnapshotType = ResourceHelper.FindKey("VideoCaptrue"),
                                    Status = (filepath == string.Empty) ? ResourceHelper.FindKey("VideoFail") : ResourceHelper.FindKey("VideoSuccess"),
                                    FilePath = filepath.ToUpper()
                                });
                                SnapWindow window = new SnapWindow(filepath, d.DevID);
                                window.ShowDialog();
                            }
                        }
                        break;

                        #endregion 抓拍

                }
            });
        }

        /// <summary>
        /// 开启关闭视频的计时器
        /// </summary>
        public void StartAutoCloseTimer()
        {
            // The null-conditional guards calls made before the constructor has created the timer.
            _noOperateCloseTimer?.Start();
        }

        /// <summary>
        /// 普通打开视频方式
        /// </summary>
        /// <param name="maxIndex"></param>
        /// <param name="model"></param>
        [Conditional(VIDEONORMAL)]
        private void NormalSelectWindowToPlay(int maxIndex, PlayInfoModel model)
        {
            // Normal placement uses the first free slot on the page, unless the stream already
            // plays in some slot. If the page is full, a single play asks the user before
            // replacing a window. A group double-click instead cycles its channels through the
            // page's windows.
            int index = GetIndex(ShowIndex, maxIndex);
            if (index == -1)
            {
                if (!model.IsDoubleClickGroup)
                {
                    this._eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel
                    {
                        WindowType = PopupWindowType.SimpleWindow,
                        Vm =
                            new SimplePopupDialogViewModel()
                            {
                                Title = ResourceHelper.FindKey("VideoSysTip"),
                                Message = ResourceHelper.FindKey("VideoExchangeCurrent"),
                                ConfirmCommand = new DelegateCommand(() => DispatcherHelper.CheckBeginInvokeOnUI(() =>
                                {
                                    // Evaluated when the user confirms, so CurrentIndex is read at
                                    // that moment, not when the popup opened. ShowIndex is the
                                    // fallback when nothing is selected.
                                    index = (CurrentIndex != -1) ? CurrentIndex : ShowIndex;
                                    this[index].playCtl.ClearPlay(false);//打开视频之前把之前的视频关闭掉
                                    this[index].playCtl.StartPlay(model);
                                }))
                            }
                    });
                    return;
                }
                else
                {
                    #region 普通播放模式下，双击播放逻辑的修正

                    // Ticks identify one double-click, and a new value restarts placement at
                    // ShowIndex. Example: with ShowIndex 0, maxIndex 4 and a device with six
                    // channels, the channels land in slots 0, 1, 2, 3, then 0 and 1 again.
                    if (this.doubleClickticks == 0)
                    {
                        this.doubleClickticks = model.Ticks;
                        SmallDoubleClickIndex = -1;
                    }
                    else if (this.doubleClickticks != model.Ticks)
                    {
                        this.doubleClickticks = model.Ticks;
                        SmallDoubleClickIndex = -1;
                    }

                    // Clears any other window showing this exact stream, so the stream is not
                    // shown twice.
                    foreach (var grid in this)//将所有的打开与该设备的窗口关闭掉
                    {
                        if (grid != null)
                        {
                            if (grid.playCtl.IsThisPlay(model))
                            {
                                grid.playCtl.ClearPlay(false);
                            }
                        }
                    }

                    SetSmallDoubleClickIndex(ShowIndex);
                    if (SmallDoubleClickIndex >= maxIndex)
                    {
                        SmallDoubleClickIndex = ShowIndex;
                    }
                    // A window running a polling group is left untouched, but its slot is still
                    // used up for this channel.
                    if (this[SmallDoubleClickIndex].playCtl.CurrentPollingGroupModel == null)
                    {
                        this[SmallDoubleClickIndex].playCtl.ClearPlay(false);
                        this[SmallDoubleClickIndex].playCtl.StartPlay(model);
                    }
                    #endregion
                    return;
                }
            }
            // The search covers all slots, not just the page. A match is restarted instead of
            // opening a second copy.
            bool isthisPlay = false;
            foreach (var grid in this)
            {
                if (grid != null)
                {
                    if (grid.playCtl.IsThisPlay(model))
                    {
                        grid.playCtl.StartPlay();
                        isthisPlay = true;
                        break;
                    }
                }
            }
            if (!isthisPlay)
            {
                this[index].playCtl.StartPlay(model);
            }
        }

        /// <summary>
        /// 炸弹播放的视频展示模式
        /// </summary>
        /// <param name="maxIndex"></param>
        /// <param name="model"></param>
        [Conditional(PELRAVO)]
        private void SelectProperWindowToPlay(int maxIndex, PlayInfoModel model)
        {
            // Placement starts at the selected window when it is not negative and lies below
            // maxIndex, otherwise at ShowIndex. It moves one window per request within the same
            // double-click and always replaces the target window, whether it is polling or not.
            int index = ((CurrentIndex < 0) || (CurrentIndex >= maxIndex)) ? ShowIndex : CurrentIndex;
            if (this.doubleClickticks == 0)
            {
                this.doubleClickticks = model.Ticks;
                SmallDoubleClickIndex = -1;
            }
            else if (this.doubleClickticks != model.Ticks)
            {
                this.doubleClickticks = model.Ticks;
                SmallDoubleClickIndex = -1;
            }
            foreach (var grid in this)//将所有的打开与该设备的窗口关闭掉
            {
                if (grid != null)
                {
                    if (grid.playCtl.IsThisPlay(model))
                    {
                        grid.playCtl.ClearPlay(false);
                    }
                }
            }
            // Example: with CurrentIndex 2, ShowIndex 0 and maxIndex 4, a new double-click uses
            // slot 2, then 3, then wraps to 0.
            SmallDoubleClickIndex = (SmallDoubleClickIndex == -1) ? index : SmallDoubleClickIndex + 1;
            if (SmallDoubleClickIndex >= maxIndex)
            {
                SmallDoubleClickIndex = ShowIndex;
            }
            this[SmallDoubleClickIndex].playCtl.ClearPlay(false);//打开视频之前把之前的视频关闭掉
            this[SmallDoubleClickIndex].playCtl.StartPlay(model);
        }

        /// <summary>
        /// Returns false when free physical memory is below 20 % of the total, or when this
        /// process's working set exceeds 1000 MB. Example: 3 GB free of 16 GB gives 0.1875, so the
        /// result is false. Both values are queried through WMI on each call.
        /// </summary>
        private bool CheckMemory()
        {
            var result = true;
            lock (MemoeryObj)
            {
                if ((MemoryAvailable * 1.0f / MemoryTotal * 1.0f) < 0.2)
                {
                    return false;
                }
                if (CurrentMemory > 1000)
                {
                    return false;
                }
            }
            return result;
        }

        /// <summary>
        /// Symbol names passed to the Conditional attributes above, which require a constant
        /// string.
        /// </summary>
        private const string VIDEONORMAL = "VIDEO_NORMAL";

        private const string PELRAVO = "PELRAVO";

        /// <summary>
        /// 获取可用内存
        /// </summary>
        public static long MemoryAvailable
        {
            // WMI reports FreePhysicalMemory in kilobytes, so it is multiplied by 1024 to give
            // bytes, matching MemoryTotal. The last instance read wins, and 0 is returned if none
            // has the property.
            get
            {
                using (var mc = new ManagementClass("Win32_OperatingSystem"))
                {
                    long physicalMemory = 0;
                    foreach (ManagementObject mo in mc.GetInstances())
                    {
                        if (mo["FreePhysicalMemory"] != null)
                        {
                            physicalMemory = 1024 * long.Parse(mo["FreePhysicalMemory"].ToString());
                        }
                    }
                    return physicalMemory;
                }
            }
        }

        /// <summary>
        /// 获取总的内存大小
        /// </summary>
        public static long MemoryTotal
        {
            // TotalPhysicalMemory is already in bytes. The last instance read wins, and 0 is
            // returned if none has it.
            get
            {
                using (var mc = new ManagementClass("Win32_ComputerSystem"))
                {
                    long physicalMemory = 0;
                    foreach (ManagementObject mo in mc.GetInstances())
                    {
                        if (mo["TotalPhysicalMemory"] != null)
                        {
                            physicalMemory = long.Parse(mo["TotalPhysicalMemory"].ToString());
                        }
                    }
                    return physicalMemory;
                }
            }
        }

        /// <summary>
        /// 客户端当前所占内存大小
        /// </summary>
        public static long CurrentMemory
        {
            get
            {
                // Converts the working set from bytes to megabytes by integer division.
                return Process.GetCurrentProcess().WorkingSet64 / 1024 / 1024;
            }
        }

        /// <summary>
        /// Toggles the title row: row 0 of each created window's grid is set to 20 units high or to
        /// 0.
        /// </summary>
        public void SwitchTitle()
        {
            IsShowTitle = !IsShowTitle;
            foreach (var play in this)
            {
                if (play != null)
                {
                    play.PlayGrid.RowDefinitions[0].Height = IsShowTitle ? new GridLength(20) : new GridLength(0);
                }
            }
        }

        #region 可枚举接口

        /// <summary>
        /// Yields the raw array in slot order, including null slots, and creates none, which is why
        /// enumerating callers test for null.
        /// </summary>
        public IEnumerator<VideoPlay> GetEnumerator()
        {
            foreach (VideoPlay grid in VideoPlays)
            {
                yield return grid;
            }
        }

        /// <summary>
        /// 返回枚举类中所有播放视频的通道的枚举类
        /// </summary>
        /// <returns></returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            // The non-generic path delegates to the generic enumerator.
            return this.GetEnumerator();
        }

        #endregion 可枚举接口

        /// <summary>
        /// 声音大小[0-10]
        /// </summary>
        public int VideoVoiceVolume;
    }
}
