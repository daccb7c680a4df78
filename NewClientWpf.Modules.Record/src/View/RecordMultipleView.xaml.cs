/*
 * Hosts a grid of video playback panes beside a map and turns toolbar clicks into commands
 * published on the event aggregator. The constructor subscribes to aggregator events for pane
 * selection, channel count, theme, vehicle position updates, vehicle removal and shell close, and
 * each handler reworks the panes or the map. SplitScreen only ever adds panes to lsRecView, and
 * DivPlay then places the first num×num of them into an equal-sized grid, so SplitScreen must run
 * before DivPlay whenever a larger layout is chosen. Toolbar handlers send VideoCmdModel objects
 * through RecordCmdEvent. The map is loaded once, on the first Loaded event, and two
 * DispatcherTimers then watch for load completion or for a timeout.
 */
using CommonServiceLocator;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Modules.Record.Enums;
using NewClientWpf.Modules.Record.ViewModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Point = System.Windows.Point;
using Task = System.Threading.Tasks.Task;
using System.Threading;
using NewClientWpf.Controls.UserControls;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using System.Windows.Threading;
using NetworkCommonLib.Models;

namespace NewClientWpf.Modules.Record.View
{
    /// <summary>
    /// RecordMultipleView.xaml 的交互逻辑
    /// </summary>
    [Export]
    public partial class RecordMultipleView : UserControl
    {
        #region 变量定义
        /// <summary>
        /// Both services are resolved through ServiceLocator in the constructor rather than
        /// injected.
        /// </summary>
        private IEventAggregator _eventAggregator;
        private IAppSettingService _appSettingService;
        /// <summary>
        /// The active layout. It starts at One and is changed by the layout buttons, by the channel
        /// count event and by the first Loaded event.
        /// </summary>
        private RecordSreenNum CurrRecordSreenNum = RecordSreenNum.One;
        /// <summary>
        /// The voice state shown by the toolbar icon. It is set from the selected pane in OnSelect
        /// and toggled in ImgVoice_OnMouseLeftButtonUp.
        /// </summary>
        private Enums.PlayVoice CurrPlayVoice;
        /// <summary>
        /// True while one pane is zoomed to fill the whole grid through FullScreen.
        /// </summary>
        private bool iSFull = false;

        /// <summary>
        /// Lets the Loaded initialisation run only once, since WPF raises Loaded again whenever the
        /// control re-enters the visual tree.
        /// </summary>
        private bool isFirstLoad = true;
        /// <summary>
        /// Pool of panes whose list position matches PlayerIndex. DivPlay reads panes by index from
        /// this list, so it must hold at least num×num entries.
        /// </summary>
        public List<RecordView> lsRecView { get; set; }

        /// <summary>
        /// The value ImgMax publishes on its next click, flipped after each publish; the first
        /// click publishes true.
        /// </summary>
        private bool isFullScreen = true;

        /// <summary>
        /// Gives up on map loading after 10 seconds.
        /// </summary>
        private DispatcherTimer _mapLoadTimeoutTimer;
        /// <summary>
        /// Polls the map once a second for load completion.
        /// </summary>
        private DispatcherTimer _checkMapLoadCompleteTimer;

        /// <summary>
        /// Set on timeout or shell close so that a later completion tick cannot run AfterMapLoaded.
        /// </summary>
        private bool _hasMapLoadTimeout;
        /// <summary>
        /// Cleared after the first vehicle update, whether or not that update had usable
        /// coordinates.
        /// </summary>
        private bool isFirstOpenMap = true;

        /// <summary>
        /// Running counter combined with each vehicle's Id when a track point is drawn.
        /// </summary>
        private int id;

        /// <summary>
        /// Map column width saved before it is hidden. A zero width means no width has been saved,
        /// and ChkShowMap_Checked then falls back to 400.
        /// </summary>
        private GridLength mapWidth = new GridLength(0);
        #endregion

        #region 构造函数

        public RecordMultipleView()
        {
            this.InitializeComponent();
            lsRecView = new List<RecordView>();
            this.Loaded += RecordMultipleView_Loaded;
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _appSettingService = ServiceLocator.Current.GetInstance<IAppSettingService>();
            //窗口选中事件
            _eventAggregator.GetEvent<RecordSelectWindowEvent>().Subscribe((data) =>
            {
                // Panes are matched by PlayFileName. If several match, each is selected in turn,
                // but selecView ends up as the last match, so FindAll deselects the earlier ones
                // and only that last pane stays selected. If nothing matches, the selection is
                // left as it was.
                RecordView selecView = null;
                foreach (var p in lsRecView)
                {
                    if (((RecordViewModel)p.DataContext).PlayFileName == data)
                    {
                        p.IsSelect = true;
                        selecView = p;
                    }
                }

                if (selecView != null)
                {
                    lsRecView.FindAll((x) => x != selecView).ForEach((x) => { x.IsSelect = false; });
                }
            });
            //消息数量改变事件
            _eventAggregator.GetEvent<NoticeChannelCountEvent>().Subscribe((data) =>
            {
                // Maps the channel count to a layout: 1 gives One, 2 to 4 give Four (2×2), 5 to 9
                // give Nine (3×3), and more than 9 give Sixteen (4×4). For example, a count of 6
                // picks Nine and DivPlay(3). Each branch is skipped when that layout is already
                // active, so the grid is not rebuilt, and a count of 0 matches no branch.
                if (data.Count == 1 && CurrRecordSreenNum != RecordSreenNum.One)
                {
                    CurrRecordSreenNum = RecordSreenNum.One;
                    SplitScreen(CurrRecordSreenNum);
                    DivPlay(1, null);
                }
                else if (data.Count > 9 && CurrRecordSreenNum != RecordSreenNum.Sixteen)
                {
                    CurrRecordSreenNum = RecordSreenNum.Sixteen;
                    SplitScreen(CurrRecordSreenNum);
                    DivPlay(4);
                }
                else if (data.Count > 4 && data.Count <= 9 && CurrRecordSreenNum != RecordSreenNum.Nine)
                {
                    CurrRecordSreenNum = RecordSreenNum.Nine;
                    SplitScreen(CurrRecordSreenNum);
                    DivPlay(3);
                }
                else if (data.Count > 1 && data.Count <= 4 && CurrRecordSreenNum != RecordSreenNum.Four)
                {
                    CurrRecordSreenNum = RecordSreenNum.Four;
                    SplitScreen(CurrRecordSreenNum);
                    DivPlay(2);
                }

                //等待加载完成后回调，用于自动调整窗体
                Task.Factory.StartNew(() =>
                {
                    // FinishAction always runs, even if no layout changed. The 100 ms wait on a
                    // worker thread gives the rebuilt grid time to lay out before the callback is
                    // sent back to the UI thread.
                    Thread.Sleep(100);
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        data.FinishAction.Invoke();
                    });
                });
            },ThreadOption.UIThread,true);
            //主题改变
            _eventAggregator.GetEvent<ThemeChangedEvent>().Subscribe(OnChangedTheme, ThreadOption.UIThread);

            //监听视频回放地址位置更新事件
            _eventAggregator.GetEvent<RecordUpdateVehiclesEvent>().Subscribe(OnRecordUpdateVehicle,ThreadOption.UIThread);

            //视频回放关闭事件
            _eventAggregator.GetEvent<RecordDeleteVehicleEvent>().Subscribe(OnRecordDelVehicle,ThreadOption.UIThread);
            //主窗口关闭接收
            _eventAggregator.GetEvent<CloseShellEvent>().Subscribe(p =>
            {
                // The flag is set before the timers stop, so a tick already queued cannot call
                // AfterMapLoaded while the map is being freed.
                _hasMapLoadTimeout = true;
                _mapLoadTimeoutTimer?.Stop();
                _checkMapLoadCompleteTimer?.Stop();
                map.FreeMap();
            }, ThreadOption.UIThread);
            
        }

        #endregion
        /// <summary>
        /// Recolours every pane for the new theme, then repaints the volume bars through
        /// LoadVolumeControl, which uses half the canvas child count rather than the current volume
        /// level.
        /// </summary>
        private void OnChangedTheme(int theme)
        {
            foreach (var p in lsRecView)
            {
                ((RecordViewModel)p.DataContext).RefreshBackground(theme);
                p.Refresh();
            }
            LoadVolumeControl();
        }
        /// <summary>
        ///     控件分屏
        /// </summary>
        private void SplitScreen(RecordSreenNum RecSreenNum)
        {
            // Turns the layout enum into a pane count and creates any panes still missing.
            // Existing panes are never removed or recreated.
            var count = lsRecView.Count;
            int allcount = 1;
            switch (RecSreenNum)
            {
                case RecordSreenNum.One:
                    //设置允许的窗体数量
                    allcount = 1;
                    break;
                case RecordSreenNum.Four:
                    //设置允许的窗体数量
                    allcount = 4;
                    break;
                case RecordSreenNum.Nine:
                    //设置允许的窗体数量
                    allcount = 9;
                    break;
                case RecordSreenNum.Sixteen:
                    //设置允许的窗体数量
                    allcount = 16;
                    break;
                default:
                    break;
            }
            // Growth happens only when the list is short of allcount. After growing, the first
            // pane is selected and becomes the parent view model's current player, with grid as
            // its container. When no growth is needed, nothing here changes, including the
            // selection.
            if ((allcount - lsRecView.Count) > 0)
            {
                if (lsRecView.Count > 0)
                {
                    // Renumbers existing panes so that PlayerIndex equals their list position
                    // before new panes are numbered after them.
                    for (int j = 0; j < lsRecView.Count; j++)
                    {
                        lsRecView[j].PlayerIndex = j;
                    }
                }
                // New panes continue numbering from the current count. For example, with 4
                // existing panes and Nine requested, 5 panes are added with PlayerIndex 4 to 8.
                int index = lsRecView.Count;
                for (int i = 0; i < (allcount - index); i++)
                {
                    // Each pane gets its own RecordViewModel, wired to that pane's player control
                    // and loading animation, and reports selection and full-screen requests back
                    // to this view.
                    var recView = new RecordView();
                    recView.DataContext = new RecordViewModel(_eventAggregator);
                    ((RecordViewModel)recView.DataContext).CurrPlayCtl = recView.playView;
                    ((RecordViewModel)recView.DataContext).LoadingGif = recView.loadingGif;
                    recView.PlayerIndex = i + index;
                    recView.Margin = new Thickness(2);
                    lsRecView.Add(recView);
                    recView.OnSelect += OnSelect;
                    recView.OnFullScreen += FullScreen;
                }
                //设置一个窗口默认为选中
                lsRecView[0].IsSelect = true;
                ((RecordMultipleViewModel)this.DataContext).CurrPlayCtl = lsRecView[0].CurrPlayCtl;
                ((RecordMultipleViewModel)this.DataContext).CurrPalyContainer = grid;
            }
        }
        /// <summary>
        ///     分割为16个区域
        /// </summary>
        private void InitScree16()
        {
            // Builds all 16 panes up front, so later SplitScreen calls for smaller layouts add
            // nothing and find every index DivPlay needs.
            CurrRecordSreenNum = RecordSreenNum.Sixteen;
            SplitScreen(CurrRecordSreenNum);
            DivPlay(4);
        }

        private void RecordMultipleView_Loaded(object sender, RoutedEventArgs e)
        {
            if (isFirstLoad)//默认分割屏幕为16分屏
            {
                InitScree16();
                var num = 4;
                try
                {
                    // The setting defaults to "1", which gives the single layout. A value that
                    // cannot be parsed leaves num at 0, which becomes 4, so a bad value gives the
                    // 2×2 layout. The catch also falls back to 4 if reading the setting throws.
                    int.TryParse(_appSettingService.GetAppSetting("RECCONFIG", "RecordVideoLayoutMode", "1"),out num);
                    if (num == 0) num = 4;
                }
                catch (Exception)
                {
                    num = 4;
                }
                // Values not listed here keep the Sixteen layout set by InitScree16.
                switch (num)
                {
                    case 0:
                    case 1:
                        CurrRecordSreenNum = RecordSreenNum.One;
                        break;
                    case 4:
                        CurrRecordSreenNum = RecordSreenNum.Four;
                        break;
                    case 9:
                        CurrRecordSreenNum = RecordSreenNum.Nine;
                        break;
                    case 16:
                        CurrRecordSreenNum = RecordSreenNum.Sixteen;
                        break;
                    default:
                        break;
                }

                var LoadJt = AppHelper.LoadJt;
                // All 16 panes already exist at this point, so this call changes nothing, and the
                // grid is shaped by the DivPlay call that follows.
                SplitScreen(CurrRecordSreenNum);
                // Converts the pane count to a grid side: 16 gives 4, 9 gives 3 and 4 gives 2. Any
                // other value, such as 1, is used directly as the side.
                if (num == 16)
                {
                    DivPlay(4);
                }
                else if (num == 9)
                {
                    DivPlay(3);
                }
                else if (num == 4)
                {
                    DivPlay(2);
                }
                else
                {
                    DivPlay(num);
                }
                isFirstLoad = false;
                
                // Draws the initial volume bars at level 5 without publishing a Volume command.
                SetVoice(5,false);
                // The width tip is only tracked once the first load has finished.
                SizeChanged += RecordMultipleView_SizeChanged;

                LoadVolumeControl();

                // The timers must exist before InitlizeMap runs, because its UI callback starts
                // them.
                InitMaploadTimer();
                // The map configuration is read on a thread-pool thread; InitlizeMap marshals the
                // map calls back to the UI thread itself.
                Task.Run(()=>{InitlizeMap(false);});

                // The map column is also collapsed directly, so it starts hidden even if
                // unchecking raises no Unchecked event. mapWidth stays zero, so the first check
                // opens the column at 400.
                chkShowMap.IsChecked = false;
                gridPlay.ColumnDefinitions[1].Width = new GridLength(0);
                
            }
        }

        private void RecordMultipleView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Shows the tip when the window is within 100 units of the primary screen width. For
            // example, on a 1920-wide screen a 1830-wide window shows it and an 1800-wide window
            // hides it.
            double monitorWidth = SystemParameters.PrimaryScreenWidth;

            double ShellWidth = Window.GetWindow(this).Width;

            if (ShellWidth >= monitorWidth-100)
            {
                txtTip.Visibility = Visibility.Visible;
            }
            else
            {
                txtTip.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Toggles zoom on one pane. In the single layout it does nothing. Zooming puts only the
        /// given pane in a 1×1 grid, and restoring rebuilds the grid for the current layout.
        /// </summary>
        private void FullScreen(RecordView recView)
        {
            if (iSFull == false && CurrRecordSreenNum != RecordSreenNum.One)
            {
                DivPlay(1, recView);
                iSFull = true;
            }
            else if (iSFull == true && CurrRecordSreenNum != RecordSreenNum.One)
            {
                iSFull = false;
                if (CurrRecordSreenNum == RecordSreenNum.Four)
                {
                    DivPlay(2);
                }
                else if (CurrRecordSreenNum == RecordSreenNum.Nine)
                {
                    DivPlay(3);
                }
                else if (CurrRecordSreenNum == RecordSreenNum.Sixteen)
                {
                    DivPlay(4);
                }
            }
        }

        /// <summary>
        /// Mutes every pane, makes the clicked pane the view model's current player, then restores
        /// sound only if that pane's voice is open. It also syncs the toolbar icon and the volume
        /// bars. SetVoice is called with true, so the pane's stored volume is published again as a
        /// command.
        /// </summary>
        private void OnSelect(RecordView recView)
        {
            //设置所有窗口为非选中
            if (lsRecView.Count != 0)
            {
                foreach (var p in lsRecView)
                {
                    p.IsSelect = false;
                    p.CurrPlayCtl.SetPlaySound(0);
                }
            }


            ((RecordMultipleViewModel) this.DataContext).CurrPlayCtl = recView.CurrPlayCtl;


            // If the pane's voice is in neither state, the icon and CurrPlayVoice keep their
            // previous values.
            if(((RecordMultipleViewModel) this.DataContext).CurrPlayCtl._playVoice == PlayVoice.VoiceClose)
            {
                VoiceCloseTyle();
                CurrPlayVoice = PlayVoice.VoiceClose;
            }
            else if(((RecordMultipleViewModel) this.DataContext).CurrPlayCtl._playVoice == PlayVoice.VoiceOpen)
            {
                VoiceOpenTyle();
                CurrPlayVoice = PlayVoice.VoiceOpen;
                ((RecordMultipleViewModel)this.DataContext).CurrPlayCtl.SetPlaySound(1);
            }
            //音量滑动条位置
            SetVoice(((RecordMultipleViewModel) this.DataContext).CurrPlayCtl.VoiceNum,true);

            //播放速度
            var playFastNum = ((RecordMultipleViewModel)this.DataContext).CurrPlayCtl.PlayFastNum;
            //关键帧
            var playIFrameNum = ((RecordMultipleViewModel)this.DataContext).CurrPlayCtl.PlayIFrameSlowNum;
        }

        /// <summary>
        /// Swaps the voice icon's style from this control's resources. The Tyle pair always runs
        /// together with an update of CurrPlayVoice.
        /// </summary>
        private void VoiceOpenTyle()
        {
            ImgVoiceOpen.SetValue(StyleProperty, this.Resources["VoidOpenStyle"]);
        }
        private void VoiceCloseTyle()
        {
            ImgVoiceOpen.SetValue(StyleProperty, this.Resources["VoidCloseStyle"]);
        }
        #region  设置ViewModel

        /// <summary>
        /// MEF injects the view model through this setter. The RecordMultipleViewModel casts
        /// throughout this class depend on the DataContext having been set here.
        /// </summary>
        [Import]
        RecordMultipleViewModel Vm
        {
            set
            {
                this.DataContext = value;
            }
        }

        #endregion  设置ViewModel

        #region UI事件

        /// <summary>
        /// 控制分屏布局
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImgLayout_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The clicked image's name picks the layout. Each case grows the pane pool before
            // laying out the matching square grid.
            switch (((Image)sender).Name)
            {
                case "Img1":
                    CurrRecordSreenNum = RecordSreenNum.One;
                    SplitScreen(CurrRecordSreenNum);
                    DivPlay(1);
                    break;
                case "Img4":
                    CurrRecordSreenNum = RecordSreenNum.Four;
                    SplitScreen(CurrRecordSreenNum);
                    DivPlay(2);
                    break;
                case "Img9":
                    CurrRecordSreenNum = RecordSreenNum.Nine;
                    SplitScreen(CurrRecordSreenNum);
                    DivPlay(3);
                    break;
                case "Img16":
                    CurrRecordSreenNum = RecordSreenNum.Sixteen;
                    SplitScreen(CurrRecordSreenNum);
                    DivPlay(4);
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// 设置分割屏幕
        /// </summary>
        /// <param name="num"></param>
        private void DivPlay(int num, RecordView recView = null)
        {
            //先清除列和行的定义
            grid.ColumnDefinitions.Clear();
            // Children are cleared so the panes can be added again, since a WPF element can have
            // only one parent at a time.
            grid.RowDefinitions.Clear();
            grid.Children.Clear();
            // When a pane is given, the grid is forced to a single cell for zooming, whatever num
            // was passed.
            if (recView != null)
            {
                num = 1;
            }
            //设置行、列与网格相同数量的定义总边长
            for (var k = 0; k < num; k++)
            {
                // Builds num equal star-sized rows and columns, giving num×num cells of the same
                // size.
                var row = new RowDefinition();
                row.Height = new GridLength(1, GridUnitType.Star);
                grid.RowDefinitions.Add(row);
                //************创建一个列定义***********
                var column = new ColumnDefinition();
                column.Width = new GridLength(1, GridUnitType.Star);
                grid.ColumnDefinitions.Add(column);
            }

            //网格数乘行列数等于共需要添加的单元数
            for (var i = 0; i < grid.ColumnDefinitions.Count * grid.RowDefinitions.Count; i++)
            {
                // Cells are filled row by row. Because rows and columns are equal in number, i /
                // rows gives the row and i % rows the column; for num 3 and i 5 that is row 1,
                // column 2.
                var currentRow = i / grid.RowDefinitions.Count;
                var currentColumn = i % grid.RowDefinitions.Count;
                // In the zoom case there is one cell, so the loop runs once and only recView is
                // placed.
                if (recView != null)
                {
                    grid.Children.Add(recView);
                    Grid.SetRow(recView, currentRow);
                    Grid.SetColumn(recView, currentColumn);
                }
                else
                {
                    grid.Children.Add(lsRecView[i]);
                    Grid.SetRow(lsRecView[i], currentRow);
                    Grid.SetColumn(lsRecView[i], currentColumn);
                }
            }

            // In a multi-cell layout without a zoomed pane the selection is left as it was. A
            // single-cell layout without a zoomed pane selects the first pane, which is the one
            // shown.
            if (num > 1)
            {
                if (recView != null)
                {
                    recView.IsSelect = true;
                }
            }
            else
            {
                if (recView != null)
                {
                    recView.IsSelect = true;
                }
                else
                {
                    foreach (var p in lsRecView)
                    {
                        p.IsSelect = false;
                    }

                    //设置单个窗体为默认窗体
                    lsRecView[0].IsSelect = true;
                }
            }
        }

        private void ImgSize_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            PopSize.IsOpen = true;
        }

        private void ImgStop_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Opening the stop menu also asks the view model to re-enable play operations before a
            // choice is made.
            PopStop.IsOpen = true;
            ((RecordMultipleViewModel) this.DataContext).EnablePlayOperation();
        }

        private void ImgMax_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Publishes the current value, then flips it, so clicks alternate between true and
            // false.
            _eventAggregator.GetEvent<RecordFullScreenEvent>().Publish(isFullScreen);
            isFullScreen = !isFullScreen;
        }        

        private void ImgStart_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            PopStart.IsOpen = true;
            ((RecordMultipleViewModel)this.DataContext).EnablePlayOperation();
        }

        /// <summary>
        /// Any state other than open is treated as closed, so a click from an unset state opens the
        /// voice.
        /// </summary>
        private void ImgVoice_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var model = new VideoCmdModel();
            if (CurrPlayVoice == PlayVoice.VoiceOpen)
            {
                model.Cmd = VideoCmdEnum.CloseVoice;
                VoiceCloseTyle();
                CurrPlayVoice = PlayVoice.VoiceClose;
            }
            else
            {
                model.Cmd = VideoCmdEnum.OpenVoice;
                VoiceOpenTyle();
                CurrPlayVoice = PlayVoice.VoiceOpen;
            }
            _eventAggregator.GetEvent<RecordCmdEvent>().Publish(model);
        }

        /// <summary>
        /// 加载声音大小控件
        /// </summary>
        private void LoadVolumeControl()
        {
            // Repaints the bars at a fixed half level. For example, if the canvas has 20 children,
            // total is 10, and rectangles tagged 1 to 10 are lit.
            var total = VoiceCanvas.Children.Count/2;
            foreach (var child in VoiceCanvas.Children)
            {
                if (child is Rectangle)
                {
                    var rect = child as Rectangle;
                    // Every Rectangle on the canvas needs an integer Tag, or int.Parse throws.
                    var idx = int.Parse(rect.Tag.ToString());
                    rect.Fill = idx > total
                        ? ResourceHelper.GetResource("voiceIndicatorNormal") as SolidColorBrush
                        : ResourceHelper.GetResource("voiceIndicator") as SolidColorBrush;
                }
            }
        }

        /// <summary>
        /// The clicked list item's name picks the start command, and the menu closes before the
        /// command is published.
        /// </summary>
        private void Start_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var lstr = (ListBoxItem)sender;
            var model  = new VideoCmdModel();
            switch (lstr.Name)
            {
                case "Start":
                    model.Cmd = VideoCmdEnum.Start;
                    break;
                case "StartAll":
                    model.Cmd = VideoCmdEnum.StartAll;
                    break;
            }
            PopStart.IsOpen = false;
            _eventAggregator.GetEvent<RecordCmdEvent>().Publish(model);
        }

        /// <summary>
        /// Maps the stop menu items to pause, stop-all, clear or clear-all commands.
        /// </summary>
        private void Stop_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var lstr = (ListBoxItem)sender;
            var model = new VideoCmdModel();

            switch (lstr.Name)
            {
                case "Stop":
                    model.Cmd = VideoCmdEnum.Pause;
                    break;

                case "StopAll":
                    model.Cmd = VideoCmdEnum.StopAll;
                    break;

                case "Clear":
                    model.Cmd = VideoCmdEnum.Clear;
                    break;
                case "ClearAll":
                    model.Cmd = VideoCmdEnum.ClearAll;
                    break;
            }
            // Whatever item was chosen, the speed display is reset to 0 and "1X" before the
            // command goes out.
            PopStop.IsOpen = false;

            //和速度控件有关系
            ((RecordMultipleViewModel) this.DataContext).SpeedValue = 0;
            ((RecordMultipleViewModel) this.DataContext).SpeedText = "1X";

            _eventAggregator.GetEvent<RecordCmdEvent>().Publish(model);
        }

        private void Rct_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The bar's Tag is its volume level.
            var lstr = int.Parse(((Rectangle)sender).Tag.ToString());
            SetVoice(lstr);
        }

        /// <summary>
        /// Lights every bar whose Tag is at or below num; level 5 lights tags 1 to 5. With
        /// DoExecute false only the bars are repainted and no Volume command is sent.
        /// </summary>
        private void SetVoice(int num,bool DoExecute = true)
        {
            foreach (var child in VoiceCanvas.Children)
            {
                if (child is Rectangle)
                {
                    var rect = child as Rectangle;
                    var idx = int.Parse(rect.Tag.ToString());
                    rect.Fill = idx <= num
                        ? ResourceHelper.GetResource("voiceIndicator") as SolidColorBrush
                        : ResourceHelper.GetResource("voiceIndicatorNormal") as SolidColorBrush;
                }
            }
            if (DoExecute)
            {
                var model = new VideoCmdModel();
                model.Cmd = VideoCmdEnum.Volume;
                model.Parameter = num;
                _eventAggregator?.GetEvent<RecordCmdEvent>().Publish(model);
            }
        }
        /// <summary>
        /// SelectionChanged can fire while the XAML is still loading, before the constructor
        /// assigns _eventAggregator, so the null check skips that early call. The selected item's
        /// Tag string is sent as the speed parameter.
        /// </summary>
        private void cbxPlayFlast_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_eventAggregator != null)
            {
                var index = ((ComboBox)sender).SelectedIndex;
                var tag = ((ComboBoxItem)((ComboBox)sender).Items[index]).Tag.ToString();
                var model = new VideoCmdModel();
                model.Cmd = VideoCmdEnum.PlayFlast;
                model.Parameter = tag;
                _eventAggregator.GetEvent<RecordCmdEvent>().Publish(model);
            }

        }

        /// <summary>
        /// Works like the speed box, but sends the selected item's Tag with the CurrentFlast
        /// command.
        /// </summary>
        private void cbxIFrameSlow_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_eventAggregator != null)
            {
                var index = ((ComboBox)sender).SelectedIndex;
                var tag = ((ComboBoxItem)((ComboBox)sender).Items[index]).Tag.ToString();
                var model = new VideoCmdModel();
                model.Cmd = VideoCmdEnum.CurrentFlast;
                model.Parameter = tag;
                _eventAggregator.GetEvent<RecordCmdEvent>().Publish(model);
            }
        }

        private void ImgPlaySlow_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The slow and fast buttons share this handler; each steps the speed its way.
            var vm = (RecordMultipleViewModel)this.DataContext;
            if (((Image)sender).Name == "ImgPlayFast")
            {
                vm.FastPlayCommand.Execute();
            }
            else
            {
                vm.SlowPlayCommand.Execute();
            }
        }

        /// <summary>
        /// Colours menu items blue when enabled and gray when disabled.
        /// </summary>
        private void ListBoxItem_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (((ListBoxItem)sender).IsEnabled)
            {
                ((ListBoxItem)sender).Foreground = Brushes.Blue;
            }
            else
            {
                ((ListBoxItem)sender).Foreground = Brushes.Gray;
            }
        }

        /// <summary>
        /// Sends the mask command with no parameter.
        /// </summary>
        private void ImgMosaic_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var model = new VideoCmdModel();
            model.Cmd = VideoCmdEnum.Mask;
            _eventAggregator.GetEvent<RecordCmdEvent>().Publish(model);
        }
        #endregion

        /// <summary>
        /// Creates both timers without starting them; InitlizeMap starts them once the map begins
        /// loading.
        /// </summary>
        private void InitMaploadTimer()
        {
            _mapLoadTimeoutTimer = new DispatcherTimer();
            _mapLoadTimeoutTimer.Interval = TimeSpan.FromSeconds(10);
            _mapLoadTimeoutTimer.Tick += _mapLoadTimeoutTimer_Tick;
            _checkMapLoadCompleteTimer = new DispatcherTimer();
            _checkMapLoadCompleteTimer.Interval = TimeSpan.FromSeconds(1);
            _checkMapLoadCompleteTimer.Tick += _checkMapLoadCompleteTimer_Tick;
        }

        /// <summary>
        /// Stops both timers and clears the busy state the first time the map reports completion,
        /// unless the timeout or shell close has already set the flag.
        /// </summary>
        private void _checkMapLoadCompleteTimer_Tick(object sender, EventArgs e)
        {
            if (map.IsMapLoadComplete() && !_hasMapLoadTimeout)
            {
                _checkMapLoadCompleteTimer.Stop();
                _mapLoadTimeoutTimer.Stop();
                AfterMapLoaded();
            }
        }

        /// <summary>
        /// After 10 seconds the wait ends: both timers stop and the busy state is cleared even
        /// though the map has not reported completion.
        /// </summary>
        private void _mapLoadTimeoutTimer_Tick(object sender, EventArgs e)
        {
            _mapLoadTimeoutTimer?.Stop();
            _checkMapLoadCompleteTimer.Stop();
            _hasMapLoadTimeout = true;
            AfterMapLoaded();
        }

        /// <summary>
        /// 加载地图
        /// </summary>
        /// <param name="canOperater">地图是否可操作</param>
        private void InitlizeMap(bool canOperater)
        {
            // The flags are set on a new UserMapConfigModel filled by MemberClone rather than on
            // the object returned by GetUserMapConfig.
            var selectedConfig = UserHelper.Instance.GetUserMapConfig();

            var newConfig = new UserMapConfigModel();
            newConfig.MemberClone(selectedConfig);

            if (canOperater)
            {
                newConfig.ShowTool = true;
                newConfig.ClickAble = true;
            }
            else
            {
                newConfig.ShowTool = false;
                newConfig.ClickAble = false;
            }
            // Map calls and timer starts must run on the UI thread, because this method is called
            // from Task.Run.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                map.InitMap(newConfig);
                map.ResizeMap();
                _checkMapLoadCompleteTimer.Start();
                _mapLoadTimeoutTimer.Start();
                // The busy state is cleared right away as well. AfterMapLoaded only sets IsBusy to
                // false, so the later call from either timer repeats the same step.
                AfterMapLoaded();
            });
            
        }

        /// <summary>
        /// Clears the busy flag only when the DataContext is the expected view model.
        /// </summary>
        private void AfterMapLoaded()
        {
            if (this.DataContext is RecordMultipleViewModel realVm)
            {
                realVm.IsBusy = false;
            }
        }

        /// <summary>
        /// Updates whose latitude or longitude is the string "0" are ignored. The first update
        /// still clears isFirstOpenMap, so if it has zero coordinates, the map is not opened
        /// automatically later.
        /// </summary>
        private void OnRecordUpdateVehicle(UpdateVehicleJsonParam parm)
        {
            if (parm.Latitude != "0" && parm.Longitude != "0")
            {
                if (isFirstOpenMap)
                {
                    // Checking the box runs ChkShowMap_Checked, which widens the map column.
                    chkShowMap.IsChecked = true;
                }
                map.UpdateVehicle(parm);

                // id grows by one for each drawn point and is combined with the vehicle Id in the
                // track point.
                id++;
                //地图显示轨迹
                map.DrawAlarmTrack(new AlarmTrackData
                {
                    DevId = parm.DevId,
                    DevName = parm.DevName,
                    IsAlarm = false,
                    Latitude = parm.Latitude,
                    Longitude = parm.Longitude,
                    VehicleStatus = parm.StatusDesc,
                    Id = parm.Id+ id,
                });
            }
            isFirstOpenMap = false;
        }

        /// <summary>
        /// The parameter hides the id field. The vehicle is removed and the whole track is cleared.
        /// </summary>
        private void OnRecordDelVehicle(int id)
        {
            map.DeleteVehicle(id);
            map.DeleteTrack();
        }
        
        /// <summary>
        /// Reopens the map column at 400 when no width was saved or the column is Auto-sized;
        /// otherwise it restores the saved width.
        /// </summary>
        private void ChkShowMap_Checked(object sender, RoutedEventArgs e)
        {
            // The check event can fire while the XAML is loading, before gridPlay is assigned.
            if (gridPlay == null)
            {
                return;
            }
            if (mapWidth == new GridLength(0)||gridPlay.ColumnDefinitions[1].Width.GridUnitType==GridUnitType.Auto)
            {
                gridPlay.ColumnDefinitions[1].Width = new GridLength(400);
            }
            else
            {
                gridPlay.ColumnDefinitions[1].Width = mapWidth;
            }
        }

        private void ChkShowMap_Unchecked(object sender, RoutedEventArgs e)
        {
            if (gridPlay == null)
            {
                return;
            }
            // Saves the current width before collapsing the column, so the next check can restore
            // it.
            mapWidth = gridPlay.ColumnDefinitions[1].Width;
            gridPlay.ColumnDefinitions[1].Width = new GridLength(0);
        }
    }
}
