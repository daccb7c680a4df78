/*
 * Shows live video for one device channel inside a WinForms control. StartPlay opens a decoder
 * play handle that draws into the control's window and a network real-play handle, then registers
 * RealMsg and RealData as callbacks: incoming frames are fed to the decoder, and connection
 * messages update the disconnect flags. StopPlay detaches those callbacks and closes both handles.
 * A privacy notification naming the channel being played also queues StopPlay on the UI thread.
 * Before playback the control shows a default background image, and each resize recentres the
 * picture box and asks the decoder to refit the window.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Apis;
using Prism.Events;

namespace NewClientWpf.Modules.Device.View.AiParamConfig.Player
{
    public partial class VideoControl : System.Windows.Forms.UserControl
    {
        #region 成员变量

        /// <summary>
        /// Set by RealMsg on message codes -1, -8 and -4, and cleared on code 0 or by StopPlay.
        /// Being volatile, writes from the native message callback are seen by other threads.
        /// </summary>
        private volatile bool _isTcpDisconnect;
        /// <summary>
        /// Reset to 0 whenever a connection message reports success or playback stops.
        /// </summary>
        private volatile int _tcpDisconnectTime;
        /// <summary>
        /// Picks the NETMEDIA_OpenRealPlay1078 call over the plain NETMEDIA_OpenRealPlay call in
        /// StartPlay.
        /// </summary>
        private bool IsJtDev;

        #endregion
        public int Index { get; set; }

        /// <summary>
        /// device name
        /// </summary>
        private string devID = string.Empty;

        /// <summary>
        /// channel
        /// </summary>
        private int channel;

        /// <summary>
        /// Decoder handle from AVDEC_OpenPlayHandle, where zero means no decoder is open.
        /// SetStreamMode, RealData, resizing and the window refresh all return or skip when it is
        /// zero.
        /// </summary>
        private int _avdPlayHandle;
        /// <summary>
        /// play handle
        /// </summary>
        private int _playHandle;

        /// <summary>
        /// 是否正在预览
        /// </summary>
        public PlayStatuEnum _playStatu = PlayStatuEnum.NoStatu;

        //mosaic flag
        public bool IsMosaic { get; set; }

        /// <summary>
        /// True until the first frame of a session arrives. That frame is given to the decoder once
        /// as a header (type 1, timestamp 0) and then again with its converted type. StartPlay sets
        /// it back to true for each new session.
        /// </summary>
        private bool _mBInputHead = true; //input head
        /// <summary>
        /// While true, frames of one network type are skipped and a frame of another type clears
        /// the flag. A decoder reset on the first frame clears it too.
        /// </summary>
        private bool _mBInputIFrame = false; //input first I frame
        /// <summary>
        /// Stream mode handed to AVDEC_SetStreamMode; StartPlay sets it to 2.
        /// </summary>
        public uint SteamMode = 0;
        private readonly object _alarmLinkLocker = new object();

        /// <summary>
        /// new horizontal location(after size changed)
        /// </summary>
        private int _newHLocation = 0;

        /// <summary>
        /// new vertical location(after size changed)
        /// </summary>
        private int _newVLocation = 0;

        /// <summary>
        /// timer for calculate flow rate
        /// </summary>
        private System.Timers.Timer _timerFlowRate;

        /// <summary>
        /// time of starting play
        /// </summary>
        private DateTime _playStartTime;
        /// <summary>
        /// 是否开启声音
        /// </summary>
        public bool CtlSoundMode = false;

        /// <summary>
        /// whether recording or not
        /// </summary>
        private bool _isRecoding = false;
        /// <summary>
        /// Loaded in the constructor from a pack URI resource and assigned to pcbPlay.Image.
        /// </summary>
        private Bitmap DefaultVideoBackground;

        private IEventAggregator _eventAggregator;
        private int _totalFlow;

        #region 构造函数

        public VideoControl()
        {
            InitializeComponent();
            // User painting with all painting done in WM_PAINT, plus double buffering, so the
            // control repaints without flicker.
            SetStyle(
                ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable |
                ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
            Load += VideoCtl_Load;
            // Init subscribes to the privacy event, and InitTimer builds the one-second timer that
            // StartPlay later enables.
            Init();
            InitEvent();
            InitTimer();

            IsMosaic = false;
            // The WPF BitmapImage is converted to a System.Drawing.Bitmap because the WinForms
            // PictureBox takes a GDI+ image.
            DefaultVideoBackground = ToBitmap(new System.Windows.Media.Imaging.BitmapImage(new Uri(@"pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Video/video_bk.png", UriKind.RelativeOrAbsolute)));
            pcbPlay.Image = DefaultVideoBackground;
        }

        /// <summary>
        /// Encodes the source as a single BMP frame into a memory stream, then builds a GDI+ Bitmap
        /// from that stream.
        /// </summary>
        public static System.Drawing.Bitmap ToBitmap(System.Windows.Media.Imaging.BitmapSource source)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                var frames = new System.Windows.Media.Imaging.BitmapFrame[] { System.Windows.Media.Imaging.BitmapFrame.Create(source) };
                System.Windows.Media.Imaging.BitmapEncoder encoder = new System.Windows.Media.Imaging.BmpBitmapEncoder();
                encoder.Frames = frames;
                encoder.Save(ms);
                return new System.Drawing.Bitmap(ms);
            }
        }

        #endregion
        /// <summary>
        /// stop play
        /// </summary>
        public void StopPlay()
        {
            // A zero play handle means nothing is playing, so the call leaves the decoder handle
            // and the play status as they are.
            if (_playHandle == 0)
            {
                return;
            }
            Invalidate();
            IsMosaic = false;

            if (_playHandle != 0)
            {
                // Callbacks are detached first, then the stream is stopped and closed. The
                // disconnect flags and the handle are reset so a later StartPlay starts from a
                // clean state.
                MediaNetLIB.NETMEDIA_SetRealDecUsrDataCallBack(_playHandle, this.Handle, null);
                MediaNetLIB.NETMEDIA_SetRealMsgCallBack(_playHandle, this.Handle, null);
                MediaNetLIB.NETMEDIA_SetRealDataCallBack(_playHandle, this.Handle, null);
                MediaNetLIB.NETMEDIA_StopRealPlay(_playHandle);
                MediaNetLIB.NETMEDIA_CloseRealPlay(_playHandle);
                _isTcpDisconnect = false;
                _tcpDisconnectTime = 0;
                _playHandle = 0;
            }
            // The decoder handle is closed after the network handle and set to zero, so RealData
            // and resizing stop using it.
            if (_avdPlayHandle != 0)
            {
                AvdecoderLIB.AVDEC_ClosePlayHandle(_avdPlayHandle);
                _avdPlayHandle = 0;
            }
            // The status becomes Stop rather than NoStatu, so GetLastFrameToRefreshVideoWindow no
            // longer flashes the window after a session ends.
            _playStatu = PlayStatuEnum.Stop;
        }

        /// <summary>
        /// Passes the mode to the decoder only when a decoder handle exists. While the status is
        /// still NoStatu the call is ignored unless isFromMenu is true; StartPlay relies on this to
        /// apply mode 2 before it sets the status to Play.
        /// </summary>
        public void SetStreamMode(uint mode, bool isFromMenu = false)
        {
            if (_avdPlayHandle == 0)
            {
                return;
            }
            if (_playStatu == PlayStatuEnum.NoStatu && !isFromMenu)
            {
                return;
            }
            AvdecoderLIB.AVDEC_SetStreamMode(_avdPlayHandle, mode);
        }

        #region private methods

        private void VideoCtl_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// init
        /// </summary>
        private void Init()
        {
            BackgroundImageLayout = ImageLayout.Stretch;
            pcbPlay.Image = DefaultVideoBackground;
            BackgroundImage = DefaultVideoBackground;
            _playStatu = PlayStatuEnum.NoStatu;

            // Privacy notifications are delivered on a background thread, which is why
            // OnChannelBecamePrivacy marshals StopPlay to the UI thread.
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _eventAggregator.GetEvent<NotifyChannelBecamePrivacyEvent>().Subscribe(OnChannelBecamePrivacy, ThreadOption.BackgroundThread);
        }

        /// <summary>
        /// init timer
        /// </summary>
        private void InitTimer()
        {
            _timerFlowRate = new System.Timers.Timer();
            _timerFlowRate.Interval = 1000;
            // Removing the handler before adding it keeps exactly one handler attached.
            _timerFlowRate.Elapsed -= TimerFlowRate1_Elapsed;
            _timerFlowRate.Elapsed += TimerFlowRate1_Elapsed;
            // With SynchronizingObject set, Elapsed runs on this control's UI thread.
            _timerFlowRate.SynchronizingObject = this;
        }

        /// <summary>
        /// Stops playback only when the event's device ID and channel match those stored by
        /// StartPlay and a play handle is open. For example, ("dev1", 2) against a stored ("dev1",
        /// 3) does nothing, and an empty devID means StartPlay has never run.
        /// </summary>
        private void OnChannelBecamePrivacy(Tuple<string, int> chn)
        {
            if (devID != "" && devID == chn.Item1 && channel == chn.Item2 && _playHandle != 0)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(StopPlay);
            }
        }

        /// <summary>
        /// init event
        /// </summary>
        private void InitEvent()
        {
            pcbPlay.MouseClick += PcbPlay_MouseClick;
        }

        private void PcbPlay_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void TimerFlowRate1_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
        }

        #endregion


        /// <summary>
        /// 预览
        /// </summary>
        /// <param name="devId"></param>
        /// <param name="channel"></param>
        public void StartPlay(string devId, int channel)
        {
            // Hides the picture box so the decoder, which is given this control's Handle, draws
            // directly onto the control.
            pcbPlay.Visible = false;
            this.devID = devId;
            this.channel = channel;
            // The decoder play handle is opened on the network library's decoder handle 0.
            AvdecoderLIB.AVDEC_OpenPlayHandle(MediaNetLIB.NETMEDIA_GetDecHandle(0), ref _avdPlayHandle);
            AvdecoderLIB.AVDEC_OpenStream(_avdPlayHandle, null, 0, 1024 * 1024, false);
            AvdecoderLIB.AVDEC_SetPlayWnd(_avdPlayHandle, Handle);
            // Buffer times are strings converted to whole numbers and multiplied by 1000, so "2"
            // becomes 2000. int.Parse throws if either value is not a whole number.
            AvdecoderLIB.AVDEC_SetDelayTime(_avdPlayHandle, int.Parse(VideoParaHelper.BufferTime1) * 1000,
                int.Parse(VideoParaHelper.BufferTime2) * 1000);
            // isFromMenu must be true on the first start because the status is still NoStatu at
            // this point.
            SteamMode = 2;
            SetStreamMode(SteamMode, true);//预览切换码流模式
            // Makes the first frame of the new session go to the decoder as a header again.
            _mBInputHead = true;

            if (IsJtDev)
            {
                MediaNetLIB.NETMEDIA_OpenRealPlay1078(devId, channel, 0, 0, 0, true, ref _playHandle);
            }
            else
            {
                MediaNetLIB.NETMEDIA_OpenRealPlay(devId, channel, 1, 0, true, ref _playHandle);
            }
            // Both callbacks are registered before NETMEDIA_StartRealPlay is called.
            DRealData = new MediaNetLIB.FUNRealDataCB(RealData);
            RealMsgCb = new MediaNetLIB.FUNRealMsgCB(RealMsg);
            MediaNetLIB.NETMEDIA_SetRealMsgCallBack(_playHandle, Handle, RealMsgCb);
            MediaNetLIB.NETMEDIA_SetRealDataCallBack(_playHandle, Handle, DRealData);
            MediaNetLIB.NETMEDIA_StartRealPlay(_playHandle, IntPtr.Zero, false);

            _playStatu = PlayStatuEnum.Play;

            // Enables the one-second flow-rate timer and records when playback started.
            _timerFlowRate.Enabled = true;
            _playStartTime = DateTime.Now;
        }

        /// <summary>
        /// Only stops the network stream. Unlike the public StopPlay, it leaves the callbacks, the
        /// decoder handle and the status unchanged.
        /// </summary>
        private void StopPlay(string devId, int channel)
        {
            if (_playHandle != 0)
            {
                MediaNetLIB.NETMEDIA_StopRealPlay(_playHandle);
            }
        }

        /// <summary>
        /// The delegates are kept in fields so the garbage collector does not collect them while
        /// native code still holds the callback pointers.
        /// </summary>
        private MediaNetLIB.FUNRealDataCB DRealData;
        private MediaNetLIB.FUNRealMsgCB RealMsgCb;
        /// <summary>
        /// Message codes -1, -8 and -4 set the disconnect flag and return. Code 0 clears both the
        /// flag and the counter, and every other code is ignored.
        /// </summary>
        private void RealMsg(int nMsg, IntPtr pUsr)
        {
            if (nMsg == -1 || nMsg == -8 || nMsg == -4)
            {
                _isTcpDisconnect = true;
                return;
            }
            if (nMsg == 0)   //连接成功
            {
                _isTcpDisconnect = false;
                _tcpDisconnectTime = 0;
            }
        }
        /// <summary>
        /// Feeds each network frame into the decoder, first converting the network frame type with
        /// AVDEC_GetFrmType.
        /// </summary>
        private void RealData(IntPtr pFrameBuf, int nFrameLen, int nFrameType, ulong llFrameStamp, IntPtr pUsr)
        {
            if (_avdPlayHandle == 0)
                return;
            // First frame only: the flag is flipped so this branch runs once per session. The
            // frame is input as a header when it has data, then optionally input again as a normal
            // frame.
            if (_mBInputHead)
            {
                _mBInputHead = !_mBInputHead;
                if (nFrameLen > 0)
                {
                    AvdecoderLIB.AVDEC_InputFrameData(_avdPlayHandle, pFrameBuf, (uint)nFrameLen, 1, 0);
                }
                bool bInput = true;
                if (_mBInputIFrame)
                {
                    if (1667510528 == nFrameType)
                    {
                        bInput = false;
                    }
                    else if (1667510272 == nFrameType)
                    {
                        _mBInputIFrame = false;
                    }
                }
                if (bInput)
                {
                    int nAvdFrmType = 0;
                    AvdecoderLIB.AVDEC_GetFrmType(MediaNetLIB.NETMEDIA_GetDecHandle(0), nFrameType, ref nAvdFrmType);
                    // A decoder result of -7 triggers AVDEC_ResetStream, clears the I-frame flag
                    // and ends this call.
                    if (nFrameLen > 0 && AvdecoderLIB.AVDEC_InputFrameData(_avdPlayHandle, pFrameBuf, (uint)nFrameLen, (uint)nAvdFrmType, llFrameStamp) == -7)
                    {
                        AvdecoderLIB.AVDEC_ResetStream(_avdPlayHandle);
                        _mBInputIFrame = false;
                        return;
                    }
                }
            }
            else
            {
                // Later frames are converted and input with no length check. A -7 result resets
                // the decoder stream, and input continues with the next callback.
                int nAvdFrmType = 0;
                AvdecoderLIB.AVDEC_GetFrmType(MediaNetLIB.NETMEDIA_GetDecHandle(0), nFrameType, ref nAvdFrmType);
                if (AvdecoderLIB.AVDEC_InputFrameData(_avdPlayHandle, pFrameBuf, (uint)nFrameLen, (uint)nAvdFrmType, llFrameStamp) == -7)
                {
                    AvdecoderLIB.AVDEC_ResetStream(_avdPlayHandle);
                }
            }

        }



        #region 接口

        /// <summary>
        /// 控件大小改变event handle
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VideoCtl_SizeChanged(object sender, EventArgs e)
        {
            // Centres pcbPlay. A 400x300 control with a 50x50 box gives (200-25, 150-25) = (175,
            // 125). If half the control is smaller than half the box (for example width 40), that
            // axis keeps the unreduced half (20).
            _newHLocation = this.Width / 2;
            _newVLocation = this.Height / 2;
            int ic_halfHeight = this.pcbPlay.Height / 2;
            int ic_halfWidth = this.pcbPlay.Width / 2;
            _newHLocation = _newHLocation >= ic_halfWidth ? _newHLocation - ic_halfWidth : _newHLocation;
            _newVLocation = _newVLocation >= ic_halfHeight ? _newVLocation - ic_halfHeight : _newVLocation;
            this.pcbPlay.Location = new System.Drawing.Point(_newHLocation, _newVLocation);
            if (_avdPlayHandle != 0)
            {
                // Asks the decoder to refit its drawing area to the new size, then requests a
                // redraw.
                AvdecoderLIB.AVDEC_AdjustedWndRect(_avdPlayHandle);
                GetLastFrameToRefreshVideoWindow();
            }
        }

        /// <summary>
        /// get last frame and refresh the video window
        /// </summary>
        private void GetLastFrameToRefreshVideoWindow()
        {
            if (_avdPlayHandle == 0)
            {
                return;
            }

            // The flash is queued on the UI thread and only happens while the status is still
            // NoStatu.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                if (_playStatu == PlayStatuEnum.NoStatu)
                {
                    AvdecoderLIB.AVDEC_FlashWnd(_avdPlayHandle);
                }
            });
        }

        #endregion

        #region 窗体设计

        /// <summary>
        /// 释放
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases only the designer components and the base control; the play and decoder
            // handles are closed by StopPlay, not here.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.pcbPlay = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pcbPlay)).BeginInit();
            this.SuspendLayout();
            // 
            // pcbPlay
            // 
            this.pcbPlay.BackColor = System.Drawing.Color.Transparent;
            this.pcbPlay.Location = new System.Drawing.Point(44, 54);
            this.pcbPlay.Name = "pcbPlay";
            this.pcbPlay.Size = new System.Drawing.Size(50, 50);
            this.pcbPlay.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pcbPlay.TabIndex = 0;
            this.pcbPlay.TabStop = false;
            this.pcbPlay.Visible = false;
            // 
            // VideoCtl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.pcbPlay);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "VideoCtl";
            this.SizeChanged += new System.EventHandler(this.VideoCtl_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.pcbPlay)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// 播放窗口图片
        /// </summary>
        public PictureBox pcbPlay;

        #endregion
    }
}
