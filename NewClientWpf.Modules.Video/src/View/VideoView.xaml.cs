/*
 * Shows the video wall. It lays out the current tab's player cells in `grid` for the chosen layout
 * mode, keeps toolbar items in step with player state, and turns toolbar clicks into Prism events.
 * The constructor reads the saved layout mode and subscribes to events published elsewhere. Every
 * layout request goes through LayOut, which clears the grid and then builds a fixed column, an N×N
 * grid (RuleLayout) or one large cell with small ones along the right and bottom (NotRuleLayout).
 * Cells come from VideoTabManager.Instance.Current by index: counting starts at ShowIndex and
 * wraps modulo MaxVideo, so paging only shifts ShowIndex and lays out again. From the first Loaded
 * on, a one-second DispatcherTimer recolors the play menu items, and most player commands are
 * published as VideoCmdEvent rather than run here.
 */
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Modules.Video.Event;
using NewClientWpf.Modules.Video.Manage;
using NewClientWpf.Modules.Video.VidoeWindows;
using NewClientWpf.Modules.Video.ViewModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using CommonServiceLocator;
using System.IO;

namespace NewClientWpf.Modules.Video.View
{
    /// <summary>
    /// VideoView.xaml 的交互逻辑
    /// </summary>
    [Export]
    public partial class VideoView : UserControl
    {
        /// <summary>
        /// Brushes used by CoreTimer_Tick: blue marks a menu action that applies to the players'
        /// current status, gray one that does not.
        /// </summary>
        private SolidColorBrush _colorBlue = new SolidColorBrush(Colors.Blue);
        private SolidColorBrush _colorGray = new SolidColorBrush(Colors.Gray);
        private IEventAggregator _eventAggregator;
        /// <summary>
        /// 核心服务－－这个定时器，以1s/次，来获取主菜单上工具的状态
        /// </summary>
        private DispatcherTimer coreTimer;

        /// <summary>
        /// True between BeginAdjustAreaSizeEvent and EndAdjustAreaSizeEvent. While set, size
        /// changes skip relayout, so the grid is rebuilt once when the drag ends rather than on
        /// every intermediate size.
        /// </summary>
        private bool _isDragSidebar;

        /// <summary>
        /// Guards the one-time setup in VideoView_OnLoaded, because Loaded is raised again each
        /// time the control re-enters the visual tree.
        /// </summary>
        private bool isFisrtLoad = true;

        /// <summary>
        /// The whole body of CoreTimer_Tick runs under this lock.
        /// </summary>
        private object lckObj = new object();

        /// <summary>
        /// Pixels subtracted per cell when player sizes are computed for RecalcPlayBtnAndTitleSize,
        /// leaving room for the cell borders.
        /// </summary>
        private int borderWidth = 4;

        /// <summary>
        /// Last mode that LayOut accepted. ChangePlayerIndex lays out again with it after swapping
        /// players. LayOut leaves it unchanged when it returns early in full-screen location.
        /// </summary>
        private int currMode = 4;

        private IAppSettingService _appSettingService;
        /// <summary>
        /// InitializeComponent must run first, because the permission check and Init use named XAML
        /// elements. The services are resolved before Init, because LoadVideoLayoutMode reads the
        /// settings service.
        /// </summary>
        public VideoView()
        {
            this.InitializeComponent();

            this._appSettingService = ServiceLocator.Current.GetInstance<IAppSettingService>();

            this._eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

            // The tab strip is shown only to users holding the video.showVideoTag permission.
            // OnVideoFullOrExitFullScreen repeats this check when leaving full screen.
            if (UserPrivilegeManager.Instance.HasXmlPermission("video.showVideoTag"))
            {
                this.tabVideo.Visibility = Visibility.Visible;
            }
            else
            {
                this.tabVideo.Visibility = Visibility.Collapsed;
            }

            Init();

            VideoSubscribe();
        }

        private void Init()
        {
            InitVideoLayoutModeToolBar();

            LoadVideoLayoutMode();
        }

        /// <summary>
        /// Hides layout buttons that need more cells than the configured maximum. For example,
        /// MaxVideo "40" hides the 64 and 100 buttons but keeps 36. int.Parse throws if MaxVideo is
        /// not numeric.
        /// </summary>
        private void InitVideoLayoutModeToolBar()
        {
            var maxChannel = int.Parse(VideoParaHelper.MaxVideo);

            if (maxChannel < 100)
            { Img100.Visibility = Visibility.Collapsed; }

            if (maxChannel < 64)
            { Img64.Visibility = Visibility.Collapsed; }

            if (maxChannel < 36)
            { Img36.Visibility = Visibility.Collapsed; }
        }

        /// <summary>
        /// TryParse writes straight into the static VideoParaHelper.LayoutMode and falls back to
        /// the stored default "4" when the key is absent. An unparsable value leaves LayoutMode at
        /// 0. The mode is then capped at the channel maximum: a saved 16 with MaxVideo "9" becomes
        /// SetVideoLayout(9), and an unparsable MaxVideo makes maxChannel 0.
        /// </summary>
        private void LoadVideoLayoutMode()
        {
            int.TryParse(_appSettingService.GetAppSetting("VIDEO", "VideoLayoutMode",
                (4).ToString()), out VideoParaHelper.LayoutMode);

            int maxChannel;

            int.TryParse(VideoParaHelper.MaxVideo, out maxChannel);

            VideoTabManager.Instance.SetVideoLayout(Math.Min(VideoParaHelper.LayoutMode, maxChannel));
        }

        private void VideoSubscribe()
        {
            // Has no thread option, so Prism runs the handler on the publisher's thread.
            // OnVideoLayoutChanged touches the grid, so publishers must be on the UI thread, as
            // ImgLayout_OnMouseLeftButtonUp and VideoView_OnSizeChanged are.
            _eventAggregator.GetEvent<VideoLayoutChangedEvent>().Subscribe(OnVideoLayoutChanged);

            _eventAggregator.GetEvent<RefreshVideoLayoutEvent>().Subscribe(OnRefreshVideoLayout, ThreadOption.UIThread);

            // The third argument keeps a strong reference to this subscriber. The other
            // subscriptions use Prism's default weak reference.
            _eventAggregator.GetEvent<VideoFullScreenEvent>().Subscribe(OnVideoFullOrExitFullScreen, ThreadOption.UIThread, true);

            _eventAggregator.GetEvent<ControlVoiceMuteEvent>().Subscribe(OnControlVoiceMute);

            _eventAggregator.GetEvent<ShowVideoFullScreenBtnEvent>().Subscribe(OnShowToolBarFullScreenButton, ThreadOption.UIThread);

            _eventAggregator.GetEvent<VideoChangeIndexEvent>().Subscribe(OnChangePlayerIndex, ThreadOption.UIThread);

            // Stops the status timer while the shell closes. PublisherThread makes this run
            // synchronously inside the publish call, before closing continues.
            _eventAggregator.GetEvent<ClosingShellEvent>().Subscribe(data =>
            {
                if (this.coreTimer != null)
                {
                    this.coreTimer.Stop();
                    this.coreTimer.IsEnabled = false;
                }

            }, ThreadOption.PublisherThread);

            // Only sets the drag flag. VideoView_OnSizeChanged reads it to suppress relayout
            // during the drag.
            _eventAggregator.GetEvent<BeginAdjustAreaSizeEvent>().Subscribe(locate => { _isDragSidebar = true; });

            _eventAggregator.GetEvent<EndAdjustAreaSizeEvent>().Subscribe(locate =>
            {
                _isDragSidebar = false;
                // Clears the flag first and then passes nulls: VideoView_OnSizeChanged
                // dereferences e only while the flag is set, so the null argument is never
                // touched.
                VideoView_OnSizeChanged(null, null);
            });

            _eventAggregator.GetEvent<ThemeChangedEvent>().Subscribe(this.OnChangedTheme, ThreadOption.UIThread);

            // Plain .NET event rather than a Prism one. Restoring the last session's players waits
            // until the device list exists, because RecoverVideoFromLastTimeOpened looks devices
            // up by id.
            DeviceManager.Instance.LoadVechilesCompletedEvent += Instance_LoadVechilesCompletedEvent;
        }

        private void Instance_LoadVechilesCompletedEvent(object sender, LoadVechilesCompletedEventArgs e)
        {
            // The device load may complete on another thread, and restoring touches player
            // controls, so the work is marshalled to the UI thread.
            DispatcherHelper.CheckBeginInvokeOnUI(() => { RecoverVideoFromLastTimeOpened(); });
        }

        /// <summary>
        /// Retheming reaches each player of the current tab; a null slot is skipped. The volume
        /// bars are then redrawn, because their brushes are looked up from resources at draw time.
        /// </summary>
        private void OnChangedTheme(int theme)
        {
            foreach (var video in VideoTabManager.Instance.Current)
            {
                video?.RefreshTheme(theme);
            }

            this.LoadVolumeControl();
        }

        /// <summary>
        /// Stores the mode on the current tab before laying out, so later relayouts (size changes,
        /// paging, tab switches) reuse it.
        /// </summary>
        private void OnVideoLayoutChanged(int layoutMode)
        {
            VideoTabManager.Instance.Current.CurrentLayout = layoutMode;

            this.LayOut(layoutMode);
        }

        /// <summary>
        /// Empties the grid and records the new view location before the toolbar is switched.
        /// Nothing is laid out here; the grid stays empty until the next LayOut call.
        /// </summary>
        private void OnRefreshVideoLayout(int layoutType)
        {
            GridClear();

            VideoParaHelper.ViewLocation = layoutType;

            OnLayoutToolBarSwitch();
        }

        private void OnShowToolBarFullScreenButton(bool show)
        {
            ImgMax.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// The voice flag, the sound icon style and the published EnableVoice/DisableVoice command
        /// are set together, so the icon and the players agree.
        /// </summary>
        private void OnControlVoiceMute(bool voiceMute)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                var cmdModel = new VideoCmdModel();

                VideoTabManager.Instance.EnableVideoVoice = !voiceMute;

                ImgSound.SetValue(StyleProperty, FindResource(voiceMute ? "SoundCoseStyle" : "SoundOpenStyle"));

                cmdModel.Cmd = voiceMute ? VideoCmdEnum.DisableVoice : VideoCmdEnum.EnableVoice;

                _eventAggregator.GetEvent<VideoCmdEvent>().Publish(cmdModel);
            });
        }

        /// <summary>
        /// 控制全屏与退出全屏
        /// true:表达是全屏,false退出全屏
        /// </summary>
        /// <param name="fullScreen"></param>
        private void OnVideoFullOrExitFullScreen(bool fullScreen)
        {
            // Entering full screen collapses the toolbar and the tab strip; leaving restores both.
            if (fullScreen)
            {
                Tool.Visibility = Visibility.Collapsed;

                // With the toolbar collapsed, an Auto height shrinks the first row to nothing.
                Panel.RowDefinitions[0].Height = new GridLength(0, GridUnitType.Auto);

                this.tabVideo.Visibility = Visibility.Collapsed;
            }
            else
            {
                // Restores the fixed 35-pixel toolbar row. Tab visibility is checked against the
                // permission again rather than remembered.
                Panel.RowDefinitions[0].Height = new GridLength(35, GridUnitType.Pixel);

                Tool.Visibility = Visibility.Visible;

                this.tabVideo.Visibility = UserPrivilegeManager.Instance.HasXmlPermission("video.showVideoTag") ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 当分割窗口改变时，并且监控区域为全屏布局时，进行重新布局
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VideoView_OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // While the sidebar is dragged, the event is marked handled and no layout is done. e
            // is non-null here, because the only null caller clears the flag first.
            if (_isDragSidebar)
            {
                e.Handled = true;

                return;
            }
            // In the left sidebar with the current tab in full state, layout mode 1 is published
            // rather than laid out directly. The handler then also records 1 as the tab's
            // CurrentLayout. Outside the sidebar, mode 0 (four stacked cells) is always used.
            if (VideoParaHelper.ViewLocation == (int)ViewLocationEnum.LeftSideBar && VideoTabManager.Instance.Current._isFull)
            {
                _eventAggregator.GetEvent<VideoLayoutChangedEvent>().Publish(1);
            }
            else
            {
                this.LayOut(VideoParaHelper.ViewLocation == (int)ViewLocationEnum.LeftSideBar ? VideoTabManager.Instance.Current.CurrentLayout : 0);
            }
        }

        /// <summary>
        /// MEF import with a setter only: the composed view model becomes the DataContext and
        /// cannot be read back through this property.
        /// </summary>
        [Import]
        private VideoViewModel Vm
        {
            set { this.DataContext = value; }
        }

        private void OnLayoutToolBarSwitch()
        {
            // In full-screen location the layout buttons and the full-screen button are taken out
            // of Tool. Removing a child that is not present does nothing, so repeated calls are
            // harmless.
            if (VideoParaHelper.ViewLocation == (int)ViewLocationEnum.FullScreen)
            {
                //全屏监控,切换到其他模块，监控的工具栏不显示
                Tool.Children.Remove(Img1);
                Tool.Children.Remove(Img2);
                Tool.Children.Remove(Img4);
                Tool.Children.Remove(Img6);
                Tool.Children.Remove(Img8);
                Tool.Children.Remove(Img9);
                Tool.Children.Remove(Img16);
                Tool.Children.Remove(Img36);
                Tool.Children.Remove(Img64);
                Tool.Children.Remove(Img100);
                Tool.Children.Remove(ImgMax);
            }
            else
            {
                //如果左工具栏没有包含布局按钮，则进行添加
                if (!Tool.Children.Contains(Img1))
                {
                    Tool.Children.Insert(0, Img1);
                    Tool.Children.Insert(1, Img2);
                    Tool.Children.Insert(2, Img4);
                    Tool.Children.Insert(3, Img6);
                    Tool.Children.Insert(4, Img8);
                    Tool.Children.Insert(5, Img9);
                    Tool.Children.Insert(6, Img16);
                    Tool.Children.Insert(7, Img36);
                    Tool.Children.Insert(8, Img64);
                    Tool.Children.Insert(9, Img100);
                    // Count is read after the ten inserts, so ImgMax lands two places before the
                    // end of whatever Tool holds at that moment.
                    Tool.Children.Insert(Tool.Children.Count - 2, ImgMax);
                }
            }
        }

        /// <summary>
        /// 加载左工具中声音图标的控制
        /// </summary>
        ///
        private void VideoView_OnLoaded(object sender, RoutedEventArgs e)
        {
            // The layout is rebuilt on every Loaded, because the grid may have been cleared while
            // the control was out of the tree. Setup below runs once only.
            LoadLastTimeVideoLayout();

            if (isFisrtLoad)
            {
                InitCoreTimer();
                // In a multi-screen setup the full-screen button is hidden.
                if (AppHelper.Instance.GetMultiScreen())
                {
                    ImgMax.Visibility = Visibility.Collapsed;
                }

                LoadVoiceControl();

                LoadVolumeControl();

                isFisrtLoad = false;
            }
        }

        private void LoadVolumeControl()
        {
            // Integer division maps the volume to a bar count; for example, 60 gives 3 and 59
            // gives 2.
            var level = VideoTabManager.Instance.VideoVoiceVolume / 20;

            // Rectangles whose numeric Tag is above the level get the normal brush, and the rest
            // get the highlight brush. With level 3, bars tagged up to 3 are lit. A rectangle
            // without a numeric Tag makes int.Parse throw.
            foreach (var row in VoiceCanvas.Children)
            {
                if (row is Rectangle)
                {
                    var rct = row as Rectangle;

                    var index = int.Parse(rct.Tag.ToString());

                    rct.Fill = (index > level ? ResourceHelper.GetResource("voiceIndicatorNormal") as SolidColorBrush :
                        ResourceHelper.GetResource("voiceIndicator") as SolidColorBrush);
                }
            }
        }

        /// <summary>
        /// Brings the sound icon in line with the stored voice flag and publishes the matching
        /// command, so players that have just loaded follow the same setting.
        /// </summary>
        private void LoadVoiceControl()
        {
            //声音状态
            ImgSound.SetValue(StyleProperty, FindResource(VideoTabManager.Instance.EnableVideoVoice ? "SoundOpenStyle" : "SoundCoseStyle"));

            var cmdModel = new VideoCmdModel();

            cmdModel.Cmd = VideoTabManager.Instance.EnableVideoVoice ? VideoCmdEnum.EnableVoice : VideoCmdEnum.DisableVoice;

            _eventAggregator.GetEvent<VideoCmdEvent>().Publish(cmdModel);
        }

        /// <summary>
        /// A DispatcherTimer raises Tick on the dispatcher thread, so the handler may set control
        /// brushes directly. Setting IsEnabled starts it.
        /// </summary>
        private void InitCoreTimer()
        {
            coreTimer = new DispatcherTimer();
            coreTimer.Interval = new TimeSpan(0, 0, 0, 0, 1000);
            coreTimer.Tick += CoreTimer_Tick;
            coreTimer.IsEnabled = true;
        }

        /// <summary>
        /// Chooses the mode as VideoView_OnSizeChanged does: in the left sidebar, mode 1 is
        /// published when the current tab is full, otherwise the tab's CurrentLayout is used;
        /// elsewhere mode 0 is used.
        /// </summary>
        private void LoadLastTimeVideoLayout()
        {
            if (VideoParaHelper.ViewLocation == (int)ViewLocationEnum.LeftSideBar && VideoTabManager.Instance.Current._isFull)
            {
                _eventAggregator.GetEvent<VideoLayoutChangedEvent>().Publish(1);
            }
            else
            {
                int layoutMode = VideoParaHelper.ViewLocation == (int)ViewLocationEnum.LeftSideBar
                    ? VideoTabManager.Instance.Current.CurrentLayout : 0;

                LayOut(layoutMode);
            }
        }

        /// <summary>
        /// 恢复上次打开的监控画面
        /// </summary>
        private void RecoverVideoFromLastTimeOpened()
        {
            // Restores into the first tab, whichever tab is current. The current user's saved
            // slot-to-play-info dictionary is stored on that tab and recorded as the last play
            // info before any player is touched.
            var videoTabManager = VideoTabManager.Instance.First();

            videoTabManager.dicPlayInfoModels = SettingManager.GetPollingGroupByUserName(UserHelper.Instance.CurrentUser.UserName);

            VideoTabManager.Instance.SetLastPlayInfoDict(videoTabManager.dicPlayInfoModels);//记录最新设置的视频位子和位置集合

            foreach (var key in videoTabManager.dicPlayInfoModels.Keys)
            {
                // Slots at or beyond the channel maximum are skipped; for example, with MaxVideo
                // "16", key 20 is skipped. int.Parse runs on every iteration.
                if (key >= int.Parse(VideoParaHelper.MaxVideo))//只恢复小于最大视频路数
                {
                    continue;
                }

                PlayInfoModel model = videoTabManager.dicPlayInfoModels[key];

                // Key -1 passes the maximum check above and is filtered out here, as are null
                // entries.
                if (model != null && key != -1)
                {
                    var info = DeviceManager.Instance.GetDevice(model?.DevID);
                    // A player is restored only when the device is still known, the saved channel
                    // is below its channel count and that channel is enabled.
                    if (info != null && model.Channel < info.ChannelNum)
                    {
                        //当通道号超出范围时，不予恢复状态
                        if (info.ChannelEnable.ChannelEnable(model.Channel))
                        {
                            // Restoring the status comes first. Playback starts only when
                            // VideoParaHelper.SoftStartWidthVideo is set.
                            videoTabManager[key].playCtl.RecoverPlayStatus(model);
                            if (VideoParaHelper.SoftStartWidthVideo)
                            {
                                videoTabManager[key].playCtl.StartPlay();
                            }
                        }
                    }
                }
            }
        }

        #region LargeScreen的刷新

        /// <summary>
        /// Recolors the play menu items every second. Capture, ClientCapture and Stop are blue when
        /// the selected cell is playing, Start when it is stopped, and Clear when it has any status
        /// other than NoStatu. With no selection (-1) all four are gray. The "All" items look at
        /// every non-null player of the current tab.
        /// </summary>
        private void CoreTimer_Tick(object sender, EventArgs e)
        {
            lock (lckObj)
            {
                //当前窗口
                var current = VideoTabManager.Instance.Current.CurrentIndex;

                var currentVideoInfo = VideoTabManager.Instance.Current;

                #region Capture
                // CurrentIndex -1 means no cell is selected, and indexing the tab with it must be
                // avoided.
                if (current != -1)
                {
                    if (currentVideoInfo[current].playCtl._playStatu == PlayStatuEnum.Play)
                    {
                        ClientCapture.Foreground = _colorBlue;
                        Capture.Foreground = _colorBlue;
                    }
                    else
                    {
                        ClientCapture.Foreground = _colorGray;
                        Capture.Foreground = _colorGray;
                    }
                }
                else
                {
                    ClientCapture.Foreground = _colorGray;
                    Capture.Foreground = _colorGray;
                }

                #endregion Capture
                #region Start
                if (current != -1)
                {
                    Start.Foreground = (currentVideoInfo[current].playCtl._playStatu == PlayStatuEnum.Stop) ? _colorBlue : _colorGray;
                }
                else
                {
                    Start.Foreground = _colorGray;
                }

                #endregion Start
                #region Stop
                if (current != -1)
                {
                    Stop.Foreground = (currentVideoInfo[current].playCtl._playStatu == PlayStatuEnum.Play) ? _colorBlue : _colorGray;
                }
                else
                {
                    Stop.Foreground = _colorGray;
                }

                #endregion Stop
                #region Clear
                if (current != -1)
                {
                    Clear.Foreground = (currentVideoInfo[current].playCtl._playStatu != PlayStatuEnum.NoStatu) ? _colorBlue : _colorGray;
                }
                else
                {
                    Clear.Foreground = _colorGray;
                }

                #endregion Clear
                #region StartAll
                // Null slots count as not matching, so a tab with only empty slots leaves StartAll
                // gray.
                if (currentVideoInfo.Any(p => p != null ? p.playCtl._playStatu == PlayStatuEnum.Stop : false))
                {
                    StartAll.Foreground = _colorBlue;
                }
                else
                {
                    StartAll.Foreground = _colorGray;
                }

                #endregion StartAll
                #region StopAll
                if (currentVideoInfo.Any(p => p != null ? p.playCtl._playStatu == PlayStatuEnum.Play : false))
                {
                    StopAll.Foreground = _colorBlue;
                }
                else
                {
                    StopAll.Foreground = _colorGray;
                }

                #endregion StopAll
                #region ClearAll
                // Clear all is enabled once any non-null player has a status other than NoStatu;
                // the loop stops at the first one found.
                var clearStatus = false;//用作ClearAll的前提
                foreach (var p in currentVideoInfo)
                {
                    if (p != null && p.playCtl._playStatu != PlayStatuEnum.NoStatu)
                    {
                        var tlp = p.TxtLeft.Text;
                        clearStatus = true;
                        break;
                    }
                }
                if (clearStatus)
                {
                    ClearAll.Foreground = _colorBlue;
                }
                else
                {
                    ClearAll.Foreground = _colorGray;
                }
                #endregion ClearAll
            }
        }

        #endregion LargeScreen的刷新

        /// <summary>
        /// In full-screen location only mode 0 is accepted; any other mode returns without touching
        /// the grid or currMode. Otherwise the grid is cleared and rebuilt for the mode. A mode
        /// without a case, such as 3, leaves the grid empty.
        /// </summary>
        private void LayOut(int mode = 1)
        {
            if (VideoParaHelper.ViewLocation == (int)ViewLocationEnum.FullScreen && mode != 0)
            { return; }

            currMode = mode;
            //清除掉布局
            GridClear();

            // Every mode except 0 pulls the tab strip 12 pixels down over the area below it.
            tabVideo.Margin = mode == 0
                ? new Thickness(0, 0, 0, 0)
                : new Thickness(0, 0, 0, -12);

            int index = 0;
            var manager = VideoTabManager.Instance.Current;
            switch (mode)
            {
                // Mode 0 uses one column of four equal rows, filled with four consecutive players
                // starting at ShowIndex.
                case 0:
                    for (int i = 0; i < 4; i++)
                    {
                        var rowDef = new RowDefinition();
                        rowDef.Height = new GridLength(1, GridUnitType.Star);
                        grid.RowDefinitions.Add(rowDef);
                    }

                    for (int i = 0; i < 4; i++)
                    {
                        // Wrapping: an index at or above MaxVideo is reduced modulo MaxVideo, and
                        // a negative one is reduced and shifted up. With MaxVideo 16 and ShowIndex
                        // 14, i = 3 gives 17 and so player 1; an index of -3 gives 13.
                        index = manager.ShowIndex + i;
                        if (index >= manager.MaxVideo)
                        {
                            if (index >= manager.MaxVideo)
                            {
                                index %= manager.MaxVideo;
                            }
                        }
                        else if (index < 0)
                        {
                            index %= manager.MaxVideo;
                            index += manager.MaxVideo;
                            if (index >= manager.MaxVideo)
                            {
                                index %= manager.MaxVideo;
                            }
                        }
                        // Each cell gets the grid width minus 5 and a quarter of the remaining
                        // height. For a 400 × 805 grid that is 395 × (805 − 4 − 5) / 4 = 199.
                        manager[index].RecalcPlayBtnAndTitleSize((int)(grid.ActualWidth) - 5, ((int)(grid.ActualHeight) - borderWidth - 5) / 4, PlayMode.Big);
                        grid.Children.Add(manager[index]);
                        Grid.SetRow(manager[index], i);
                        Grid.SetColumn(manager[index], 0);
                        Grid.SetRowSpan(manager[index], 1);
                        Grid.SetColumnSpan(manager[index], 1);
                    }
                    break;
                case 1:
                    // Mode 1 shows only the player at ShowIndex, wrapped the same way, filling the
                    // whole grid minus one border.
                    index = manager.ShowIndex;
                    if (index >= manager.MaxVideo)
                    {
                        if (index >= manager.MaxVideo)
                        {
                            index %= manager.MaxVideo;
                        }
                    }
                    else if (index < 0)
                    {
                        index %= manager.MaxVideo;
                        index += manager.MaxVideo;
                        if (index >= manager.MaxVideo)
                        {
                            index %= manager.MaxVideo;
                        }
                    }
                    manager[index].RecalcPlayBtnAndTitleSize((int)(grid.ActualWidth) - borderWidth, (int)(grid.ActualHeight) - borderWidth, PlayMode.Big);
                    grid.Children.Add(manager[index]);
                    Grid.SetRow(manager[index], 0);
                    Grid.SetColumn(manager[index], 0);
                    Grid.SetRowSpan(manager[index], 1);
                    Grid.SetColumnSpan(manager[index], 1);
                    break;
                // Mode 2 places two consecutive players side by side in equal-width columns.
                case 2:
                    for (var i = 0; i < 2; i++)
                    {
                        var colDef = new ColumnDefinition();
                        colDef.Width = new GridLength(1, GridUnitType.Star);
                        grid.ColumnDefinitions.Add(colDef);
                    }

                    for (var i = 0; i < 2; i++)
                    {
                        index = manager.ShowIndex + i;
                        if (index >= manager.MaxVideo)
                        {
                            if (index >= manager.MaxVideo)
                            {
                                index %= manager.MaxVideo;
                            }
                        }
                        else if (index < 0)
                        {
                            index %= manager.MaxVideo;
                            index += manager.MaxVideo;
                            if (index >= manager.MaxVideo)
                            {
                                index %= manager.MaxVideo;
                            }
                        }

                        // Each half gets (width − 2 × border) / 2; for example, an 808-pixel grid
                        // gives 400 per player.
                        manager[index].RecalcPlayBtnAndTitleSize(((int)(grid.ActualWidth) - 2 * borderWidth) / 2, (int)(grid.ActualHeight) - borderWidth, PlayMode.Big);
                        Grid.SetColumn(manager[index], i);
                        Grid.SetRow(manager[index], 0);
                        Grid.SetRowSpan(manager[index], 1);
                        Grid.SetColumnSpan(manager[index], 1);
                        grid.Children.Add(manager[index]);
                    }
                    break;

                // Square modes map to RuleLayout's side length: 4 → 2×2, 9 → 3×3, 16 → 4×4, 36 →
                // 6×6, 64 → 8×8, 100 → 10×10. The larger grids pass smaller PlayMode values.
                case 4:
                    RuleLayout(2);
                    break;

                // NotRuleLayout(3) gives one large cell spanning 2×2 plus five small ones;
                // NotRuleLayout(4) gives one large cell spanning 3×3 plus seven small ones.
                case 6://1+5
                    NotRuleLayout(3);
                    break;

                case 8://1+7
                    NotRuleLayout(4);
                    break;

                case 9:
                    RuleLayout(3);
                    break;

                case 16:
                    RuleLayout(4);
                    break;

                case 36:
                    RuleLayout(6, PlayMode.Medium);
                    break;

                case 64:
                    RuleLayout(8, PlayMode.Small);
                    break;

                case 100:
                    RuleLayout(10, PlayMode.Small);
                    break;
            }

            // One-shot timer: AutoReset false fires Elapsed once, 100 ms after each layout, to
            // publish GetLastScreenEvent.
            System.Timers.Timer timer = new System.Timers.Timer();

            timer.AutoReset = false;
            timer.Interval = 100;
            timer.Enabled = true;
            timer.Elapsed += Timer_Elapsed;
        }

        /// <summary>
        /// Finds the grid positions of the start and target players by their Index and swaps them
        /// only when the positions differ. A player that is not found keeps the default (0,0), so
        /// when neither is found nothing is swapped.
        /// </summary>
        private void OnChangePlayerIndex(VideoChangeIndexModel model)
        {
            //没有改变按钮状态的
            int startRowIndex = 0, startColIndex = 0, targetRowIndex = 0, targetColIndex = 0;
            foreach (var child in grid.Children)
            {
                // The cast assumes the grid holds only VideoPlay children, which the layout
                // methods guarantee; anything else would throw.
                var play = (VideoPlay)child;
                if (play.Index == model.StartIndex)
                {
                    startRowIndex = play.RowIndex;
                    startColIndex = play.ColIndex;
                }

                if (play.Index == model.TargetIndex)
                {
                    targetRowIndex = play.RowIndex;
                    targetColIndex = play.ColIndex;
                }
            }
            if (startRowIndex != targetRowIndex || startColIndex != targetColIndex)
            {
                ChangePlayerIndex(model.StartIndex, startRowIndex, startColIndex, model.TargetIndex, targetRowIndex, targetColIndex);
            }
        }

        /// <summary>
        /// Returns the first child whose Grid.Row and Grid.Column attached values match, or null
        /// when none do. It reads the attached properties rather than the players'
        /// RowIndex/ColIndex.
        /// </summary>
        private UIElement GetChildByGridPosition(Grid grid, int row, int column)
        {
            foreach (UIElement element in grid.Children)
            {
                int elementRow = Grid.GetRow(element);
                int elementColumn = Grid.GetColumn(element);

                if (elementRow == row && elementColumn == column)
                {
                    return element;
                }
            }

            return null;
        }

        /// <summary>
        /// Places cel at (row, colum) as the cell for slot index. Any element already at that
        /// position is removed first, so the position ends up holding only cel. A null cel or a
        /// negative position does nothing.
        /// </summary>
        private void SetGridRowCol(Grid grid, UIElement cel, int index, int row, int colum)
        {
            if (cel == null || row < 0 || colum < 0)
                return;

            var eleIsPresent = grid.Children.Cast<UIElement>()
              .FirstOrDefault(e => Grid.GetRow(e) == row && Grid.GetColumn(e) == colum);
            if (eleIsPresent != null)
            {
                grid.Children.Remove(eleIsPresent);
            }

            //先删除可操作的位置
            if (grid.Children.Contains(cel))
            {
                grid.Children.Remove(cel);
            }

            Grid.SetRow(cel, row);
            Grid.SetColumn(cel, colum);
            ((VideoPlay)cel).RowIndex = row;
            ((VideoPlay)cel).ColIndex = colum;

            ((VideoPlay)cel).TxtLeft.Text = string.Format("{0}", index + 1);
            ((VideoPlay)cel).Index = index;

            grid.Children.Add(cel);
        }

        /// <summary>
        /// 切换VideoPlay播放窗口
        /// </summary>
        /// <param name="index"></param>
        public void ChangePlayerIndex(int index, int sourceRowIndex, int sourceColIndex, int targetIndex, int targetRowIndex, int tarColIndex)
        {
            // The players are looked up by their grid position. Either may be absent, and each is
            // handled only when found.
            var cSource = GetChildByGridPosition(grid, sourceRowIndex, sourceColIndex);
            var cTarget = GetChildByGridPosition(grid, targetRowIndex, tarColIndex);

            VideoPlay source = null;
            if (cSource != null)
            {
                source = (VideoPlay)cSource;
            }

            VideoPlay target = null;
            if (cTarget != null)
            {
                target = (VideoPlay)cTarget;
            }

            //索引改变，通道号不需改变
            if (source != null)
            {
                source.Index = targetIndex;
                source.SetLeftTitle((targetIndex + 1).ToString());
                VideoTabManager.Instance.Current[targetIndex] = source;
            }

            if (target != null)
            {
                target.Index = index;
                target.SetLeftTitle((index + 1).ToString());
                VideoTabManager.Instance.Current[index] = target;
            }

            // Relaying with currMode rebuilds the grid from the manager's new order, which is what
            // makes the swap visible.
            this.LayOut(currMode);
        }

        /// <summary>
        /// With no SynchronizingObject, System.Timers.Timer raises Elapsed on a thread-pool thread,
        /// so this publish happens off the UI thread. Subscribers that touch UI need to choose
        /// their own thread.
        /// </summary>
        private void Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            _eventAggregator.GetEvent<GetLastScreenEvent>().Publish(true);
        }

        #region NotRuleLayout

        /// <summary>
        /// Builds a num×num grid. Cell (0,0) spans (num−1)×(num−1); the cells filled besides it are
        /// those in the last column or the last row, 2 × num − 1 of them, so num 3 shows 6 players
        /// and num 4 shows 8. Players are taken row by row from ShowIndex: (0,0) first, then the
        /// last column from the top, then the last row.
        /// </summary>
        private void NotRuleLayout(int num)
        {
            var videoTabManager = VideoTabManager.Instance.Current;

            int count = 0;

            //加载行和列
            for (var i = 0; i < num; i++)
            {
                var colDef = new ColumnDefinition();
                colDef.Width = new GridLength(1, GridUnitType.Star);
                grid.ColumnDefinitions.Add(colDef);

                var rowDef = new RowDefinition();
                rowDef.Height = new GridLength(1, GridUnitType.Star);
                grid.RowDefinitions.Add(rowDef);
            }

            for (int i = 0; i < num; i++)
            {
                for (int j = 0; j < num; j++)
                {
                    // Cells inside the large cell's span are skipped, so count advances only for
                    // positions that actually get a player.
                    if (i >= num - 1 || j >= num - 1 || (i == 0 && j == 0))
                    {
                        int index = videoTabManager.ShowIndex + count++;
                        if (index >= videoTabManager.MaxVideo)
                        {
                            if (index >= videoTabManager.MaxVideo)
                            {
                                index %= videoTabManager.MaxVideo;
                            }
                        }
                        else if (index < 0)
                        {
                            index %= videoTabManager.MaxVideo;
                            index += videoTabManager.MaxVideo;
                            if (index >= videoTabManager.MaxVideo)
                            {
                                index %= videoTabManager.MaxVideo;
                            }
                        }
                        Grid.SetColumn(videoTabManager[index], j);
                        Grid.SetRow(videoTabManager[index], i);
                        videoTabManager[index].RowIndex = i;
                        videoTabManager[index].ColIndex = j;
                        if (i == 0 && j == 0)
                        {
                            Grid.SetColumnSpan(videoTabManager[index], num - 1);
                            Grid.SetRowSpan(videoTabManager[index], num - 1);
                            // Size of the large cell: the per-cell share times num − 1, with
                            // integer division first. A 904-pixel width with num 3 gives (900 / 3)
                            // × 2 = 600.
                            var w = ((int)(grid.ActualWidth) - borderWidth) / num * (num - 1);
                            var h = ((int)(grid.ActualHeight) - borderWidth) / num * (num - 1);
                            videoTabManager[index].RecalcPlayBtnAndTitleSize(w, h, PlayMode.Big);
                        }
                        else
                        {
                            Grid.SetRowSpan(videoTabManager[index], 1);
                            Grid.SetColumnSpan(videoTabManager[index], 1);
                            // Small cells take (size − border × num) / num; for example, 1000 wide
                            // with num 4 gives 246.
                            videoTabManager[index].RecalcPlayBtnAndTitleSize(((int)(grid.ActualWidth) - borderWidth * num) / num,
                                ((int)(grid.ActualHeight) - borderWidth * num) / num, PlayMode.Big);
                        }
                        // The player is removed before being added back, because an element can
                        // appear in a panel's children only once.
                        if (grid.Children.Contains(videoTabManager[index]))
                        {
                            grid.Children.Remove(videoTabManager[index]);
                        }
                        grid.Children.Add(videoTabManager[index]);
                    }
                }
            }
        }

        #endregion NotRuleLayout

        #region RuleLayout

        /// <summary>
        /// Fills a num×num grid row by row with players ShowIndex, ShowIndex + 1, and so on. With
        /// num 3, ShowIndex 9 and MaxVideo 16, row 2 column 1 gives 9 + 7 = 16, which wraps to
        /// player 0. Each cell is sized (size − border × num) / num in the given play mode.
        /// </summary>
        private void RuleLayout(int num, PlayMode mode = PlayMode.Big)
        {
            var videoTabManager = VideoTabManager.Instance.Current;
            //加载行和列
            for (var i = 0; i < num; i++)
            {
                var colDef = new ColumnDefinition();
                colDef.Width = new GridLength(1, GridUnitType.Star);
                grid.ColumnDefinitions.Add(colDef);

                var rowDef = new RowDefinition();
                rowDef.Height = new GridLength(1, GridUnitType.Star);
                grid.RowDefinitions.Add(rowDef);
            }

            for (int i = 0; i < num; i++)
            {
                for (int j = 0; j < num; j++)
                {
                    int index = videoTabManager.ShowIndex + i * num + j;
                    if (index >= videoTabManager.MaxVideo)
                    {
                        if (index >= videoTabManager.MaxVideo)
                        {
                            index %= videoTabManager.MaxVideo;
                        }
                    }
                    else if (index < 0)
                    {
                        index %= videoTabManager.MaxVideo;
                        index += videoTabManager.MaxVideo;
                        if (index >= videoTabManager.MaxVideo)
                        {
                            index %= videoTabManager.MaxVideo;
                        }
                    }
                    //计算出每一个playbtn的大小
                    videoTabManager[index].RecalcPlayBtnAndTitleSize(((int)(grid.ActualWidth) - borderWidth * num) / num,
                        ((int)(grid.ActualHeight) - borderWidth * num) / num, mode);
                    Grid.SetColumn(videoTabManager[index], j);
                    Grid.SetRow(videoTabManager[index], i);
                    // RowIndex and ColIndex are stored on the player because OnChangePlayerIndex
                    // reads them to find where a player sits.
                    videoTabManager[index].RowIndex = i;
                    videoTabManager[index].ColIndex = j;
                    Grid.SetRowSpan(videoTabManager[index], 1);
                    Grid.SetColumnSpan(videoTabManager[index], 1);
                    if (grid.Children.Contains(videoTabManager[index]))
                    {
                        grid.Children.Remove(videoTabManager[index]);
                    }
                    grid.Children.Add(videoTabManager[index]);
                }
            }
        }

        #endregion RuleLayout

        /// <summary>
        /// Only detaches the players and drops the row and column definitions; the players stay in
        /// the tab manager for the next layout.
        /// </summary>
        private void GridClear()
        {
            grid.Children.Clear();
            grid.ColumnDefinitions.Clear();
            grid.RowDefinitions.Clear();
        }

        #region Layout

        #region img鼠标事件

        /// <summary>
        /// 布局下一页,布局上一页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Img_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Pages through the players. Outside the left sidebar the step is 4, matching mode 0's
            // four cells; in the sidebar the step is the tab's CurrentLayout. LayoutBtnClickEvent
            // is published before anything changes.
            var nameStr = ((Image)sender).Name;
            var manager = VideoTabManager.Instance.Current;

            _eventAggregator.GetEvent<LayoutBtnClickEvent>().Publish(true);

            switch (nameStr)
            {
                case "ImgPre":
                    {
                        if (VideoParaHelper.ViewLocation != (int)ViewLocationEnum.LeftSideBar)
                        {
                            manager.ShowIndex -= 4; //全屏模式固定为4分屏，居然可以在顶部设置布局
                        }
                        else
                        {
                            manager.ShowIndex -= manager.CurrentLayout;
                        }
                    }
                    break;
                case "ImgNext":
                    {
                        if (VideoParaHelper.ViewLocation != (int)ViewLocationEnum.LeftSideBar)
                        { manager.ShowIndex += 4; }//全屏模式固定为4分屏，居然可以在顶部设置布局
                        else
                        {
                            manager.ShowIndex += manager.CurrentLayout;
                        }
                    }
                    break;
            }

            // Wrap the new start: with MaxVideo 16, ShowIndex 0 and layout 9, "previous" gives -9,
            // which becomes 7, and "next" from 14 gives 23, which becomes 7. A negative value is
            // raised by MaxVideo only once.
            if (manager.ShowIndex >= manager.MaxVideo)
            {
                manager.ShowIndex = manager.ShowIndex % manager.MaxVideo;
            }
            if (manager.ShowIndex < 0)
            {
                manager.ShowIndex = manager.ShowIndex + manager.MaxVideo;
            }
            // The layout is rebuilt for any sender name, including names that did not change
            // ShowIndex.
            this.LayOut(VideoParaHelper.ViewLocation == (int)ViewLocationEnum.LeftSideBar ? manager.CurrentLayout : 0);
        }

        /// <summary>
        /// 布局按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImgLayout_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The layout mode comes from the image's Tag. A missing or non-numeric Tag is ignored
            // before anything is saved or published.
            var img = sender as Image;

            if (img?.Tag == null)
            {
                return;
            }

            int layoutMode;

            if (!int.TryParse(img.Tag.ToString(), out layoutMode))
            {
                return;
            }

            SaveLayoutMode(layoutMode);

            _eventAggregator.GetEvent<LayoutBtnClickEvent>().Publish(true);
            // The layout itself is applied by the VideoLayoutChangedEvent subscriber,
            // OnVideoLayoutChanged, which stores the mode on the current tab.
            _eventAggregator.GetEvent<VideoLayoutChangedEvent>().Publish(layoutMode);
        }

        /// <summary>
        /// The static mode is updated at once, and the setting is written on a background task so
        /// the UI thread does not wait. LoadVideoLayoutMode reads that setting back at the next
        /// construction.
        /// </summary>
        private void SaveLayoutMode(int mode)
        {
            VideoParaHelper.LayoutMode = mode;

            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                _appSettingService.SetAppSetting("VIDEO", "VideoLayoutMode", mode.ToString());
            });
        }

        #endregion img鼠标事件

        #region 播放窗口大小

        private void ImgSize_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Opens the popup for choosing the player window size; the choice itself is handled
            // elsewhere.
            PopSize.IsOpen = true;
        }

        #endregion 播放窗口大小

        #region 码流选择设置

        private void ImgSteam_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Opens the stream selection popup; the radio buttons inside it are handled by
            // RbReal_OnChecked and RbSmooth_OnChecked.
            PopSteam.IsOpen = true;
        }

        #endregion 码流选择设置

        #region 全屏控制

        private void ImgMax_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Only requests full screen; OnVideoFullOrExitFullScreen, subscribed to the same
            // event, collapses the toolbar.
            _eventAggregator.GetEvent<VideoFullScreenEvent>().Publish(true);
        }

        #endregion 全屏控制

        #region 语音控制

        private void ImgSound_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // ShowDialog is modal and blocks this handler until the voice window closes.
            var voiceWindow = new VoiceWindow();

            voiceWindow.ShowDialog();
        }

        #endregion 语音控制

        #region Capture

        private void ImgPhoto_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Opens the capture menu; PopPhoto_OnOpened decides whether its ClientCapture item is
            // shown.
            PopPhoto.IsOpen = true;
        }

        #endregion Capture

        #region Capture

        /// <summary>
        /// 截图
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Capture_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Closes the menu and acts on the clicked item's name. Both items need a selected cell
            // that has play info; otherwise nothing happens. "Capture" publishes CaptureShow as a
            // player command; "ClientCapture" publishes a SnapShotEvent describing the selected
            // device channel.
            var current = VideoTabManager.Instance.Current;

            PopPhoto.IsOpen = false;

            var listBoxItem = (ListBoxItem)sender;

            VideoCmdModel cmdModel = new VideoCmdModel();
            switch (listBoxItem.Name)
            {
                case "Capture":
                    {
                        if (current.CurrentIndex == -1) { return; }

                        if (current[current.CurrentIndex].playCtl.PlayInfoModel == null) { return; }

                        cmdModel.Cmd = VideoCmdEnum.CaptureShow;

                        _eventAggregator.GetEvent<VideoCmdEvent>().Publish(cmdModel);

                        break;
                    }
                case "ClientCapture":
                    if (current.CurrentIndex == -1)
                    {
                        return;
                    }

                    if (current[current.CurrentIndex].playCtl.PlayInfoModel == null)
                    {
                        return;
                    }

                    string devId = current[current.CurrentIndex].playCtl.PlayInfoModel.DevID;

                    int chnIndex = current[current.CurrentIndex].playCtl.PlayInfoModel.Channel;

                    // First device with the same id, or null when the device is no longer listed,
                    // in which case no snapshot is requested.
                    var device = DeviceManager.Instance.Devices.Where(d => d.DevID.Equals(devId)).ElementAtOrDefault(0);

                    if (device != null)
                    {
                        _eventAggregator.GetEvent<SnapShotEvent>().Publish(new SnapShotParamModel()
                        {
                            DevId = devId,
                            DevName = device.DevName,
                            ChannelIndex = chnIndex,
                            ChannelName = device.Channels[chnIndex],
                            IsJtDev = device.IsJtDev
                        });
                    }
                    break;

            }
        }

        #endregion Capture

        #region Start

        /// <summary>
        /// 开始
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImgStart_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Opens the start menu; Start_OnMouseLeftButtonUp handles its items.
            PopStart.IsOpen = true;
        }

        /// <summary>
        /// "Start" maps to StartSingle and "StartAll" to StartAll. Any other item name publishes
        /// the model with Cmd left at its initial value. The popup is closed before the command is
        /// published.
        /// </summary>
        private void Start_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var btn = (ListBoxItem)sender;
            var cmdModel = new VideoCmdModel();
            switch (btn.Name)
            {
                case "Start":
                    {
                        cmdModel.Cmd = VideoCmdEnum.StartSingle;
                    }
                    break;

                case "StartAll":
                    {
                        cmdModel.Cmd = VideoCmdEnum.StartAll;
                    }
                    break;
            }
            PopStart.IsOpen = false;
            _eventAggregator.GetEvent<VideoCmdEvent>().Publish(cmdModel);
        }

        #endregion Start

        #region Stop

        /// <summary>
        /// 停止命令事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImgStop_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Opens the stop/clear menu; Stop_OnMouseLeftButtonUp handles its items.
            PopStop.IsOpen = true;
        }

        /// <summary>
        /// Maps the item name to a single or all-player stop or clear command, closes the popup and
        /// publishes the command. CoreTimer_Tick keeps these items' colors in step with player
        /// status.
        /// </summary>
        private void Stop_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var btn = (ListBoxItem)sender;
            var cmdModel = new VideoCmdModel();
            switch (btn.Name)
            {
                case "Stop":
                    {
                        cmdModel.Cmd = VideoCmdEnum.StopSingle;
                    }
                    break;

                case "StopAll":
                    {
                        cmdModel.Cmd = VideoCmdEnum.StopAll;
                    }
                    break;

                case "Clear":
                    {
                        cmdModel.Cmd = VideoCmdEnum.ClearSingle;
                    }
                    break;

                case "ClearAll":
                    {
                        cmdModel.Cmd = VideoCmdEnum.ClearAll;
                    }
                    break;
            }
            PopStop.IsOpen = false;
            _eventAggregator.GetEvent<VideoCmdEvent>().Publish(cmdModel);
        }

        #endregion Stop

        /// <summary>
        /// Appends a fixed text to a fixed file through FileHelper.WriteStrToFileEnd.
        /// </summary>
        private void CmdTest_OnClick(object sender, RoutedEventArgs e)
        {
            var log = new FileInfo("D:\\GPS_DOWNLOAD\\CAPTURE_IMAGE\\TEST0001(000000000000)\\2018-06-30\\CH1-2018-06-30-103837.bmp");

            FileHelper.WriteStrToFileEnd(log, "abc");
        }

        private void VideoView_OnUnloaded(object sender, RoutedEventArgs e)
        {
        }
        #endregion Layout

        #region 声音控制

        /// <summary>
        /// The command and icon style are chosen from the old flag before it is flipped; reversing
        /// the order would send the opposite command.
        /// </summary>
        private void ImgVoice_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var model = new VideoCmdModel();
            model.Cmd = VideoTabManager.Instance.EnableVideoVoice ? VideoCmdEnum.DisableVoice : VideoCmdEnum.EnableVoice;
            ImgSound.SetValue(StyleProperty, FindResource(VideoTabManager.Instance.EnableVideoVoice ? "SoundCoseStyle" : "SoundOpenStyle"));
            VideoTabManager.Instance.EnableVideoVoice = !VideoTabManager.Instance.EnableVideoVoice;
            _eventAggregator.GetEvent<VideoCmdEvent>().Publish(model);
        }

        /// <summary>
        /// The clicked bar's Tag N sets the volume to N × 20 and lights bars tagged up to N. Tag 3
        /// publishes 60, which LoadVolumeControl maps back to 3 bars. The volume is only published
        /// here; subscribers to VideoVolumeChangedEvent apply it.
        /// </summary>
        private void Rct_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var rct = (Rectangle)sender;
            if (rct?.Tag == null)
            {
                return;
            }

            var successIndex = int.Parse(rct.Tag.ToString());

            var level = successIndex * 20;

            foreach (var row in VoiceCanvas.Children)
            {
                if (row is Rectangle)
                {
                    var r = row as Rectangle;

                    // Every rectangle in VoiceCanvas is assumed to carry a numeric Tag; int.Parse
                    // throws otherwise.
                    var index = int.Parse(r.Tag.ToString());

                    r.Fill = (index > successIndex ? ResourceHelper.GetResource("voiceIndicatorNormal") as SolidColorBrush :
                        ResourceHelper.GetResource("voiceIndicator") as SolidColorBrush);
                }
            }

            _eventAggregator.GetEvent<VideoVolumeChangedEvent>().Publish(level);
        }

        #endregion 声音控制

        #region 电子放大事件

        private void ImgMosaic_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Sends StartMosaic as a player command; the players that receive it act on it.
            VideoCmdModel cmdModel = new VideoCmdModel();

            cmdModel.Cmd = VideoCmdEnum.StartMosaic;

            _eventAggregator.GetEvent<VideoCmdEvent>().Publish(cmdModel);
        }

        #endregion 电子放大事件

        #region 小的事件
        /// <summary>
        /// 截图菜单打开事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PopPhoto_OnOpened(object sender, EventArgs e)
        {
            // Checked each time the capture menu opens, so a change in permission shows up on the
            // next open.
            var pu = UserPrivilegeManager.Instance.HasPermission(PermissionCode.Snapshot, "monitor.menus.snapshot");

            ClientCapture.Visibility = pu ? Visibility.Visible : Visibility.Collapsed;
        }

        #region Tab页签切换事件
        /// <summary>
        /// Tab页签选中事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TabSelected(object sender, RoutedEventArgs e)
        {
            // The RadioButton's Tag selects the tab. Convert.ToInt32 turns a null Tag into 0.
            // Changing CurrentTabIndex switches VideoTabManager.Instance.Current, so the relayout
            // uses the new tab's players and CurrentLayout.
            var rdbTab = sender as RadioButton;

            if (rdbTab != null)
            {
                var tagType = Convert.ToInt32(rdbTab.Tag);

                VideoTabManager.Instance.CurrentTabIndex = tagType;

                this.LayOut(VideoParaHelper.ViewLocation == (int)ViewLocationEnum.LeftSideBar
                    ? VideoTabManager.Instance.Current.CurrentLayout : 0);
            }
        }

        /// <summary>
        /// Tab页签取消选中事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TabUnselected(object sender, RoutedEventArgs e)
        {
            var rdbTab = sender as RadioButton;

            if (rdbTab != null)
            {
                var tagType = Convert.ToInt32(rdbTab.Tag);
            }
        }

        #endregion

        #endregion 小的事件

        private void RbReal_OnChecked(object sender, RoutedEventArgs e)
        {
            // Stores the realtime stream mode on the tab manager and publishes it, so subscribers
            // switch streams.
            VideoTabManager.Instance.VideoStreamMode = (int)VideoMode.Realtime;
            _eventAggregator.GetEvent<SetStreamModeEvent>().Publish(VideoTabManager.Instance.VideoStreamMode);
        }

        private void RbSmooth_OnChecked(object sender, RoutedEventArgs e)
        {
            // Stores the Flunet stream mode and publishes it, as RbReal_OnChecked does for
            // realtime.
            VideoTabManager.Instance.VideoStreamMode = (int)VideoMode.Flunet;
            _eventAggregator.GetEvent<SetStreamModeEvent>().Publish(VideoTabManager.Instance.VideoStreamMode);
        }
    }
}
