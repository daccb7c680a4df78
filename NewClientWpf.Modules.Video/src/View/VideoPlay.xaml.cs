/*
 * A video tile view that sizes its inner playback control to fit the grid under one of three
 * aspect modes (stretch, 4:3 or 16:9), and colors its left and center titles and border to show
 * alarm and record state. The constructor gets the shared event aggregator, subscribes to
 * VideoCmdEvent, seeds the mode from VideoTabManager.Instance.AspectRatio and gives playCtl
 * callbacks for title, alarm and record color. Each layout pass publishes the current mode; the
 * subscription stores it and resizes. A size change resizes with the stored mode, and a click
 * publishes the tile's index.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using NewClientWpf.Model;
using NewClientWpf.Modules.Video.Event;
using NewClientWpf.Modules.Video.Manage;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using CommonServiceLocator;
using Prism.Events;

namespace NewClientWpf.Modules.Video.View
{
    /// <summary>
    /// VideoPlay.xaml 的交互逻辑
    /// </summary>
    public partial class VideoPlay
    {
        #region 设置行列

        public int RowIndex { get; set; }
        public int ColIndex { get; set; }

        #endregion

        #region 事件

        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Start at 0 and are written only by RecalcPlayBtnAndTitleSize, which stores only
        /// non-negative values, so its check on these two fields always passes.
        /// </summary>
        private int _oldHeight;
        private int _oldWidth;
        /// <summary>
        /// Current aspect mode. It is seeded in the constructor, replaced by each handled
        /// VideoCmdEvent, and read on every size change.
        /// </summary>
        private VideoCmdEnum cmd;
        #endregion

        /// <summary>
        /// Delegates to playCtl, so the index published on click is the same one the playback
        /// control holds.
        /// </summary>
        public int Index
        {
            get { return playCtl.Index; }
            set { playCtl.Index = value; }
        }
        public VideoPlay()
        {
            InitializeComponent();
            // The service locator must already be configured, and the aggregator must be assigned
            // before Subscribe runs, because Subscribe dereferences it.
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            Subscribe();
            // Seeding the mode here gives a size change that arrives before any VideoCmdEvent the
            // configured ratio instead of the enum default.
            cmd = GetAspectRatioMode(VideoTabManager.Instance.AspectRatio);
            playCtl.SetTitle = SetCenterTitle;
            this.playCtl.SetAlarm = this.SetAralm;
            this.playCtl.SetRecordForeGround = this.SetRecordForeGround;
        }

        /// <summary>
        /// Fires on every layout pass and rereads AspectRatio each time, so a changed setting
        /// reaches every subscribed tile, this one included, on the next layout.
        /// </summary>
        private void PlayGrid_LayoutUpdated(object sender, EventArgs e)
        {
            VideoCmdModel cmdModel = new VideoCmdModel();
            cmdModel.Cmd = GetAspectRatioMode(VideoTabManager.Instance.AspectRatio);
            _eventAggregator.GetEvent<VideoCmdEvent>().Publish(cmdModel);
        }

        /// <summary>
        /// 获得显示比例
        /// </summary>
        /// <param name="aspectRatioMode"></param>
        /// <returns></returns>
        private static VideoCmdEnum GetAspectRatioMode(int aspectRatioMode)
        {
            // Maps 4 to OriginalMode and 16 to WideScreen; any other value, such as 0 or 9, falls
            // back to Full.
            var vedioCmdEnum = VideoCmdEnum.Full;
            if (aspectRatioMode == 4)
                vedioCmdEnum = VideoCmdEnum.OriginalMode;
            else if (aspectRatioMode == 16)
                vedioCmdEnum = VideoCmdEnum.WideScreen;
            return vedioCmdEnum;
        }
        private void VideoPlay_OnLoaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// 订阅事件
        /// </summary>
        private void Subscribe()
        {
            _eventAggregator.GetEvent<VideoCmdEvent>().Subscribe(data =>
            {
                // Only the three aspect commands are handled; any other command leaves cmd and the
                // size unchanged.
                switch (data.Cmd)
                {
                    case VideoCmdEnum.Full:
                        this.cmd = data.Cmd;
                        RefreshPlayWindowSizeByVideoMode(data.Cmd);
                        break;
                    case VideoCmdEnum.OriginalMode:
                        this.cmd = data.Cmd;
                        RefreshPlayWindowSizeByVideoMode(data.Cmd);
                        break;
                    case VideoCmdEnum.WideScreen:
                        this.cmd = data.Cmd;
                        RefreshPlayWindowSizeByVideoMode(data.Cmd);
                        break;
                } 
            });
        }

        /// <summary>
        /// 根据视频类型，调整播放界面大小
        /// </summary>
        /// <param name="cmd"></param>
        private void RefreshPlayWindowSizeByVideoMode(VideoCmdEnum cmd)
        {
            var newWindth = 0;
            var newHeight = 0;

            // Full stretches the control to the whole grid; the other two modes fit the largest
            // box of that ratio. Both paths scale the result by the DPI ratios from
            // VideoTabManager.
            switch (cmd)
            {
                case VideoCmdEnum.Full:
                    playCtl.Width = (int)(grid.ActualWidth * VideoTabManager.DpiXRatio);
                    playCtl.Height = (int)(grid.ActualHeight * VideoTabManager.DpiYRatio);
                    break;
                case VideoCmdEnum.OriginalMode:
                    // Example: an 800x600 grid at 4:3 gives 600*4/3 = 800, which fits, so the
                    // result is 800x600.
                    Calc((int)this.grid.ActualWidth, (int)grid.ActualHeight, ref newWindth, ref newHeight, 4);
                    playCtl.Width = (int)(newWindth * VideoTabManager.DpiXRatio);
                    playCtl.Height = (int)(newHeight * VideoTabManager.DpiYRatio);
                    break;
                case VideoCmdEnum.WideScreen:
                    // Example: an 800x600 grid at 16:9 starts at 600*16/9 = 1066, which is too
                    // wide. Height drops until 450*16/9 = 800 fits, giving 800x450.
                    Calc((int)grid.ActualWidth, (int)grid.ActualHeight, ref newWindth, ref newHeight, 16);
                    playCtl.Width = (int)(newWindth * VideoTabManager.DpiXRatio);
                    playCtl.Height = (int)(newHeight * VideoTabManager.DpiYRatio);
                    break;
            }
        }

        /// <summary>
        /// 计算正常播放比例宽高大小
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="newWidth"></param>
        /// <param name="newHeight"></param>
        /// <param name="mode"></param>
        private void Calc(Int32 width, Int32 height, ref Int32 newWidth, ref Int32 newHeight, Int32 mode)
        {

            //这里4：3比例 新宽度=height*4/3
            //这里16:9比例 新宽度=height*16/9
            bool isBreak = false;
            // Lowers height one pixel at a time until the ratio width fits. Integer division
            // truncates at each step. For a non-negative width the loop ends at height 0 at the
            // latest, so a zero-size grid yields 0x0.
            while (!isBreak)
            {
                // Any mode other than 16 is treated as 4:3.
                if (mode == 16)
                {
                    newWidth = (height * 16 / 9); //保持适应比例
                }
                else
                {
                    newWidth = (height * 4 / 3); //保持适应比例
                }
                if (newWidth > width)
                {
                    height--;
                }
                else
                {
                    newHeight = height;
                    isBreak = true;
                }
            }
        }

        /// <summary>
        /// 重算按钮等的大小
        /// </summary>
        /// <param name="playMode"></param>
        /// <param name="playWindowWidth"></param>
        /// <param name="playWindowHeight"></param>
        public void RecalcPlayBtnAndTitleSize(int playWindowWidth, int playWindowHeight, PlayMode playMode = PlayMode.Big)
        {
            // Negative sizes skip resizing the tile itself, but the button and font sizes below
            // are still applied.
            if (_oldWidth >= 0 && _oldHeight >= 0 && playWindowWidth >= 0 && playWindowHeight >= 0)
            {
                _oldWidth = playWindowWidth;
                _oldHeight = playWindowHeight;
                Width = _oldWidth;
                Height = _oldHeight;
            }
            // playMode defaults to Big. Medium and Small share the 9-point font and differ only in
            // the play button size.
            switch (playMode)
            {
                case PlayMode.Big:
                    playCtl.pcbPlay.Width = 50;
                    playCtl.pcbPlay.Height = 50;
                    TxtLeft.FontSize = 12;
                    TxtCenter.FontSize = 12;
                    break;
                case PlayMode.Medium:
                    playCtl.pcbPlay.Width = 30;
                    playCtl.pcbPlay.Height = 30;
                    TxtLeft.FontSize = 9;
                    TxtCenter.FontSize = 9;
                break;
                case PlayMode.Small:
                    playCtl.pcbPlay.Width = 15;
                    playCtl.pcbPlay.Height = 15;
                    TxtLeft.FontSize = 9;
                    TxtCenter.FontSize = 9;
                break;
            }
        }

        /// <summary>
        /// 设置左下方标题
        /// </summary>
        /// <param name="title"></param>
        public void SetLeftTitle(string title)
        {
            // Adds a leading space, which Title then returns as part of the text. A null title
            // throws at Trim.
            TxtLeft.Text =  " " + title.Trim();
        }
        
        public String Title {
            get
            {
                return TxtLeft.Text;
            }
        }

        private Boolean isAlarm = false;

        /// <summary>
        /// set有报警
        /// </summary>
        /// <param name="val"></param>
        public void SetAralm(Boolean val)
        {
            // Calls SetTitleBG with its default of false, so setting or clearing an alarm also
            // returns the border to the unselected brush.
            isAlarm = val;
            SetTitleBG();
        }

        /// <summary>
        /// 设置界面刷新
        /// </summary>
        /// <param name="theme"></param>
        public void RefreshTheme(int theme)
        {
            // Passes isAlarm as the selection flag, so an alarmed tile gets a red border and red
            // title text. The theme number itself goes only to playCtl; the brushes here are
            // reread from resources.
            SetTitleBG(isAlarm);
            SetRecordForeGround(isAlarm);
            if (playCtl != null)
            {
                playCtl.RefreshTheme(theme);
            }
        }

        public void SetRecordForeGround(Boolean val)
        {
            // Red when true, black otherwise, with new brushes made on every call.
            TxtLeft.Foreground = val ? new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xff, 0xff, 0x00, 0x00)) : new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xff, 0x00, 0x00, 0x00));
            TxtCenter.Foreground = val ?  new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xff, 0xff, 0x00, 0x00)) : new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xff, 0x00, 0x00, 0x00));
        }

        /// <summary>
        /// 设置设备名称字体和背景
        /// </summary>
        /// <param name="isSelected">是否选中Tab</param>
        public void SetTitleBG(Boolean isSelected = false)
        {
            // The work is wrapped in DispatcherHelper.CheckBeginInvokeOnUI, so isAlarm and the
            // resource brushes are read when the delegate runs, not at the time of the call.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                if (isAlarm)
                {
                    GridTitle.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xff, 0xff, 0x00, 0x00));
                    // A selected tile gets a red border whether or not it is alarmed; the alarm
                    // state only decides the title background.
                    border.BorderBrush = isSelected ? new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xff, 0xff, 0x00, 0x00)) : ResourceHelper.GetResource("WindowBorderBrush") as SolidColorBrush;
                }
                else
                {
                    GridTitle.Background = ResourceHelper.GetResource("video_title_back") as SolidColorBrush;
                    border.BorderBrush = isSelected ? new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xff, 0xff, 0x00, 0x00)) : ResourceHelper.GetResource("WindowBorderBrush") as SolidColorBrush;
                }
            });
        }

        /// <summary>
        /// 设置中央的标题
        /// </summary>
        /// <param name="title"></param>
        /// <param name="clearAlarm">是否清除报警</param>
        public void SetCenterTitle(string title,bool clearAlarm=false)
        {
            // Setting the text and clearing the alarm run in one delegate, so a cleared alarm's
            // background reset follows the new title.
            DispatcherHelper.Run(() => 
            { 
                TxtCenter.Text = title;
                if (clearAlarm)
                    this.SetAralm(false);
            });
        }

        /// <summary>
        /// Play点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VideoPlay_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Other views subscribed to SelectPlayEvent receive this tile's playCtl index.
            _eventAggregator.GetEvent<SelectPlayEvent>().Publish(playCtl.Index);
        }

        /// <summary>
        /// 窗口大小改变事件，根据视频分辨率调整大小
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VideoPlay_OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Uses the stored mode, so resizing keeps the last ratio received rather than
            // rereading the setting.
            RefreshPlayWindowSizeByVideoMode(cmd);
        }
    }
}
