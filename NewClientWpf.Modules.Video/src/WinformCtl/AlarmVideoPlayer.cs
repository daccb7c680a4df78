/*
 * Plays a live video stream from one device channel inside a WinForms control. StartPlay opens a
 * decoder handle drawing into this control's window, opens a network real-play session, registers
 * the frame and message callbacks and starts the stream; RealData then pushes each received frame
 * into the decoder. A one-second timer reads the session's flow rate, adds it to a running total
 * and reports a title through SetTitle. Stop disables the timer, detaches the callbacks, closes
 * both handles, zeroes them and clears the title; a zero handle is what the timer, the callbacks
 * and the helper methods test before calling native code.
 */
using System;
using System.Windows.Forms;

using NewClientWpf.Apis;
using NewClientWpf.Util;
using NewClientWpf.Service;
using NewClientWpf.Controls;
using System.Windows;
using System.Threading;
using CommonServiceLocator;
using NewClientWpf.Infrastructure.Interfaces;

namespace NewClientWpf.Modules.Video.WinformCtl
{
    public class AlarmVideoPlayer : UserControl
    {
        #region Private Variables

        /// <summary>
        /// Receives the title text with false as the second argument; every call site checks it for
        /// null, so the control runs without a subscriber.
        /// </summary>
        public DSetTitle SetTitle;


        /// <summary>
        /// True until the first frame of a stream has been handled in RealData; StartPlay sets it
        /// again for each new stream.
        /// </summary>
        private bool _mBInputHead = true;
        private bool _mBInputIFrame = false;
        private System.Drawing.Bitmap DefaultVideoBackground = VideoResource.video_bk;
        private System.Timers.Timer _timerFlowRate;

        /// <summary>
        /// Zero means no decoder play handle is open; Stop resets it to zero after closing.
        /// </summary>
        private int _avdPlayHandle = 0;
        /// <summary>
        /// Zero means no network real-play session is open; Stop resets it to zero after closing.
        /// </summary>
        private int _playHandle = 0;
        private string _devId;
        private int _channel;

        /// <summary>
        /// Sum of the raw per-second flow readings; StartPlay and Stop do not reset it, so it keeps
        /// growing across streams played in this control.
        /// </summary>
        private int _totalFlow = 0;

        /// <summary>
        /// The callback delegates are kept in fields so the garbage collector cannot collect them
        /// while native code still holds them.
        /// </summary>
        private MediaNetLIB.FUNRealDataCB DRealData;
        private MediaNetLIB.FUNRealMsgCB RealMsgCb;

        private System.ComponentModel.IContainer components;
        #endregion

        #region Constructors

        public AlarmVideoPlayer()
        {
            this.InitializeComponent();
            //开启控件双缓冲
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.ResizeRedraw | ControlStyles.UserPaint
                 | ControlStyles.SupportsTransparentBackColor | ControlStyles.Selectable
                | ControlStyles.DoubleBuffer, true);
            // The timer is created here but only enabled by StartPlay.
            InitTimer();
            Init();
        }

        private void Init()
        {
            int theme = 1;
            // If the setting is not a number, TryParse sets theme to 0, which gets the default
            // background.
            int.TryParse(ServiceLocator.Current.GetInstance<IAppSettingService>().GetAppSetting("UI", "THEME", "1"), out theme);
            DefaultVideoBackground = GetBackgroundImageByTheme(theme);
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.BackgroundImage = DefaultVideoBackground;
        }

        private System.Drawing.Bitmap GetBackgroundImageByTheme(int theme)
        {
            System.Drawing.Bitmap bk = VideoResource.video_bksmall;
            // Only theme 2 selects the alternate image; any other value, including 0, keeps the
            // default small background.
            if (theme == 2)
            {
                bk = VideoResource.video_ios_bksmall;
            }

            return bk;
        }

        #endregion

        #region 实时流量计算

        private void InitTimer()
        {
            _timerFlowRate = new System.Timers.Timer();
            _timerFlowRate.Interval = 1000;//执行间隔时间,单位为毫秒;这里实际间隔为1秒
            // Removing before adding leaves exactly one subscription of this handler.
            _timerFlowRate.Elapsed -= new System.Timers.ElapsedEventHandler(this.TimerFlowRate1_Elapsed);
            _timerFlowRate.Elapsed += new System.Timers.ElapsedEventHandler(this.TimerFlowRate1_Elapsed);
            // With the control as synchronizing object, Elapsed is marshalled to the control's
            // thread, so SetTitle is raised on the UI thread.
            _timerFlowRate.SynchronizingObject = this;
        }

        private void TimerFlowRate1_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Skips the tick when either handle is closed, for example after Stop.
            if (_avdPlayHandle == 0 || _playHandle == 0) return;
            string title = string.Empty;
            var device = DeviceManager.Instance.GetDevice(this._devId);//获取Dvi信息;用于显示流量信息
            if (null == device) return;
            try
            {
                string channelName = CommonHelper.GetChannelName(device.Channels, this._channel);
                int flowRate = 0;
                MediaNetLIB.NETMEDIA_GetFlowRate(this._playHandle, ref flowRate);
                this._totalFlow += flowRate;
                int mode = AppHelper.Instance.GetFlowRateMode();
                // Example: a raw reading of 300 with mode 1 gives "300KB/s"; with mode 8 it
                // becomes 2400, which is at least 1024, so it shows as 2400/1024 = "2.34Mb/s".
                flowRate *= mode;
                var unit1 = mode == 1 ? "KB/s" : "Kb/s";
                var unit2 = mode == 1 ? "MB/s" : "Mb/s";
                string flowRateText = flowRate >= 1024 ? string.Format("{0}{1}", Math.Round(flowRate * 1.0 / 1024, 2), unit2) : string.Format("{0}{1}", flowRate, unit1);
                // Uses the unscaled total, so 3072 accumulated gives "3MB" whatever the mode.
                string totalFlowText = string.Format("{0}MB", Math.Round(this._totalFlow * 1.0 / 1024, 2));
                title = device.VechileNo + " - " + channelName + " - " + flowRateText + "(" + totalFlowText + ")";
                if (null != SetTitle) SetTitle(title, false);
            }
            catch (Exception ex)
            {
                // Errors are only logged, so the timer keeps ticking.
                CommonHelper.Info(ex.Message + ",stack trace:" + ex.StackTrace);
            }
        }

        #endregion

        #region MaxPlayer

        public void StartPlay(string devId, int channel, int steamMode, int playType,bool isJt, uint subBufferSize, uint mainBufferSize)
        {
            this._devId = devId;
            this._channel = channel;
            _mBInputHead = true;
            // The decoder handle is opened and bound to the window before the network session, so
            // frames arriving through the callback have a decoder to go to.
            AvdecoderLIB.AVDEC_OpenPlayHandle(MediaNetLIB.NETMEDIA_GetDecHandle(0), ref _avdPlayHandle);
            if (steamMode == 1)//子码流
            {
                // Buffer sizes are given in megabytes: a subBufferSize of 4 gives 4 * 1024 * 1024
                // = 4194304 bytes. steamMode 1 uses the sub size and any other value uses the main
                // size.
                AvdecoderLIB.AVDEC_OpenStream(_avdPlayHandle, null, 0, 1024u * 1024u * subBufferSize, false);
            }
            else
            {
                AvdecoderLIB.AVDEC_OpenStream(_avdPlayHandle, null, 0, 1024u * 1024u * mainBufferSize, false);
            }

            AvdecoderLIB.AVDEC_SetPlayWnd(_avdPlayHandle, this.Handle);

            // Both settings are parsed as whole seconds and converted to milliseconds; int.Parse
            // throws if either is not an integer.
            AvdecoderLIB.AVDEC_SetDelayTime(_avdPlayHandle, int.Parse(VideoParaHelper.BufferTime1) * 1000, int.Parse(VideoParaHelper.BufferTime2) * 1000);//增加缓冲

            SetStreamMode((uint)VideoMode.Realtime);

            // Only the 1078 call takes playType; the other path ignores it.
            if (isJt == true)
            {
                MediaNetLIB.NETMEDIA_OpenRealPlay1078(devId, channel, steamMode, 0, playType, true, ref _playHandle);
            }
            else
            {
                MediaNetLIB.NETMEDIA_OpenRealPlay(devId, channel, steamMode, 0, true, ref _playHandle);
            }
            // SetVolume checks _playHandle, so it has to come after the session is opened.
            SetVolume(100);
            DRealData = new MediaNetLIB.FUNRealDataCB(RealData);
            RealMsgCb = new MediaNetLIB.FUNRealMsgCB(RealMsg);
            // Callbacks are registered before StartRealPlay so that the first frames reach
            // RealData.
            MediaNetLIB.NETMEDIA_SetRealMsgCallBack(_playHandle, this.Handle,RealMsgCb);
            MediaNetLIB.NETMEDIA_SetRealDataCallBack(_playHandle, this.Handle,DRealData);
            MediaNetLIB.NETMEDIA_StartRealPlay(_playHandle, IntPtr.Zero, false);
            _timerFlowRate.Enabled = true;

        }

        public void Stop()
        {
            // Repaints the control so the background image shows again.
            this.Invalidate();
            _timerFlowRate.Enabled = false;
            if (_playHandle != 0)
            {
                // Callbacks are cleared before the session is stopped and closed.
                MediaNetLIB.NETMEDIA_SetRealDecUsrDataCallBack(_playHandle, this.Handle, null);
                MediaNetLIB.NETMEDIA_SetRealMsgCallBack(_playHandle, this.Handle,null);
                MediaNetLIB.NETMEDIA_SetRealDataCallBack(_playHandle, this.Handle,null);
                MediaNetLIB.NETMEDIA_StopRealPlay(_playHandle);
                MediaNetLIB.NETMEDIA_CloseRealPlay(_playHandle);
                _playHandle = 0;
            }

            if (_avdPlayHandle != 0)
            {
                AvdecoderLIB.AVDEC_ClosePlayHandle(_avdPlayHandle);
                _avdPlayHandle = 0;
            }
            if (null != SetTitle) SetTitle(string.Empty, false);
        }

        #endregion

        #region Methods

        private void SetStreamMode(uint mode)
        {
            if (_avdPlayHandle != 0)
            {
                AvdecoderLIB.AVDEC_SetStreamMode(_avdPlayHandle, mode);
            }
        }

        private void SetVolume(short volume)
        {
            if (_playHandle != 0)
            {
                AvdecoderLIB.AVDEC_SetVolume(_avdPlayHandle, volume);
            }
        }

        private void RealData(IntPtr pFrameBuf, int nFrameLen, int nFrameType, ulong llFrameStamp, IntPtr pUsr)
        {
            if (_avdPlayHandle == 0) return;
            // In this branch the frame is passed once with type 1 and stamp 0, then again with the
            // decoder type and its own timestamp.
            if (_mBInputHead)
            {
                // The flag is cleared only here and set again by StartPlay, so only the first frame
                // of each stream takes this branch and later frames go to the else branch.
                _mBInputHead = !_mBInputHead;
                if (nFrameLen > 0)
                {
                    AvdecoderLIB.AVDEC_InputFrameData(_avdPlayHandle, pFrameBuf, (uint)nFrameLen, 1, 0);
                }

                Boolean bInput = true;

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
                    int decoderType = 0;
                    // Looks up the decoder frame type for the network frame type, using decoder
                    // handle 0.
                    AvdecoderLIB.AVDEC_GetFrmType(MediaNetLIB.NETMEDIA_GetDecHandle(0), nFrameType, ref decoderType);
                    if (nFrameLen > 0)
                    {
                        // A return of -7 resets the decoder stream for this handle.
                        if (AvdecoderLIB.AVDEC_InputFrameData(_avdPlayHandle, pFrameBuf, (uint)nFrameLen, (uint)decoderType, llFrameStamp) == -7)
                        {
                            AvdecoderLIB.AVDEC_ResetStream(_avdPlayHandle);
                            _mBInputIFrame = false;
                        }
                    }
                }
            }
            else
            {
                int decoderType = 0;
                AvdecoderLIB.AVDEC_GetFrmType(MediaNetLIB.NETMEDIA_GetDecHandle(0), nFrameType, ref decoderType);
                // This branch does not check nFrameLen before passing it on.
                if (AvdecoderLIB.AVDEC_InputFrameData(_avdPlayHandle, pFrameBuf, (uint)nFrameLen, (uint)decoderType, llFrameStamp) == -7)
                {
                    AvdecoderLIB.AVDEC_ResetStream(_avdPlayHandle);
                }
            }
        }

        private void RealMsg(int nMsg, IntPtr pUsr)
        {
            if (nMsg != -1 && nMsg != -8 && nMsg != -4)
            {
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the container that Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
