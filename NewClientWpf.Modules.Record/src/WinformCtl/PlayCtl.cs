/*
 * Runs one playback panel of a multi-panel record viewer. It opens a NETMEDIA playback session for
 * either a recorded video file or a dat-system file, lets the native player draw into this
 * control's window handle, and closes the session again. Commands arrive as Prism events, which
 * are subscribed in MsgSubscribe once the control has loaded. Each panel takes its file from an
 * event's list by its Index, and reacts either to broadcast commands or only while IsSelected.
 * Native callbacks report stream messages, decoded-frame timestamps and embedded user data. The
 * timestamps keep panels in step through a static collection shared by every panel, and the GPS
 * part of the user data is published for the map. While a session is open, a one-second timer
 * publishes play and download progress.
 */
#region using

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CommonServiceLocator;
using NewClientWpf.Data;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.Enums;
using NewClientWpf.Modules.Record.Enums;
using NewClientWpf.Modules.Record.View;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Events;
using NewClientWpf.Modules.Record.Properties;
using NetworkCommonLib.Models;
using static NewClientWpf.Apis.MediaNetLIB;
using Timer = System.Windows.Forms.Timer;

#endregion

namespace NewClientWpf.Modules.Record.WinformCtl
{
    /// <summary>
    /// WinForms control that holds at most one native playback handle in _playHandle, with 0
    /// meaning none. It also shows a centred play button, pcbPlay, when a stopped file can be
    /// replayed. Play and PlayDat each call StopPlay before they open a new handle, so one panel
    /// never keeps two sessions open.
    /// </summary>
    public class PlayCtl : UserControl
    {
        private IEventAggregator iEventAggregator;
        /// <summary>
        /// Filled by NETMEDIA_PBOpenPlayBack. While it is 0, the wrappers below (Pause, SetVol,
        /// SetPlayTime and the others) do nothing, and GetPlayTime and GetDownTime return -1.
        /// </summary>
        public Int32 _playHandle;
        /// <summary>
        /// Delegates handed to native code are kept in fields (this one, funDecDataBack and
        /// DecCBFun) so the garbage collector cannot reclaim them while the native side may still
        /// call them. _funRealMsgCb and funDecDataBack are created only on first use and reused by
        /// later sessions.
        /// </summary>
        private FUNRealMsgCB _funRealMsgCb;
        /// <summary>
        /// Last video file opened. Init sets its nChn to -1, and SyncDecFun, StopPlay and the
        /// resume handler test nChn != -1 to decide whether this panel's channel comes from
        /// _playFile or from _playDatFile.
        /// </summary>
        private GPSFile_S _playFile;
        private GPSFileDat_S _playDatFile;
        private Bitmap DefaultVideoBackground = Resources.video_bksmall;
        private System.Threading.Timer getTimeTask;
        /// <summary>
        /// Static, so every PlayCtl instance shares it. It holds one entry per channel with the
        /// latest decoded second, updated by SyncDecFun from the decode callback and pruned by
        /// StopPlay. Panels whose channel runs ahead of the slowest entry are paused.
        /// </summary>
        private static BlockingCollection<RecordChnAndSec> ChnAndSecColl = new BlockingCollection<RecordChnAndSec>();
        /// <summary>
        /// Volume handed to SetVol whenever a session opens. It is 50 by default and is replaced by
        /// the value of the DataEvent VoiceFor code.
        /// </summary>
        private int _iVolume = 50;
        private string _path;
        private DecCBFun DecCBFun;
        private RecordPlaySetObj_1078 recPlayObj = new RecordPlaySetObj_1078();
        /// <summary>
        /// Time of the last decoded frame, set by SyncDecFun and stamped onto GPS updates in
        /// FuncDataBack. It stays DateTime.MinValue until the first frame is decoded.
        /// </summary>
        private DateTime timeRec = DateTime.MinValue;
        private FUNDecRecUserDataCB funDecDataBack;
        /// <summary>
        /// Holds the last value passed to Pause while a handle existed. SyncDecFun and the resume
        /// handler read it so they do not pause or resume a panel twice.
        /// </summary>
        private bool isPause;
        private int _newHLocation;
        private int _newVLocation;
        /// <summary>
        /// Set by StorageServerRecordSearchEvent. When true, the FastForword command uses the
        /// three-step SetPlayFastRate mapping; when false, it calls SetPlayFast.
        /// </summary>
        private bool IsStorageServer;
        private readonly IAppSettingService _appSettingService;
        private int _currentTheme = 1;
        /// <summary>
        /// A WinForms timer, so its Tick runs on the UI thread every 1000 ms. Play and PlayDat
        /// start it, and StopPlay stops it before anything else.
        /// </summary>
        private Timer tGetPlayAndDown = new Timer();

        /// <summary>获得当前位置的信息.
        /// </summary>
        private int IN_TYPE_GSENSOR = 0x1;
        /// <summary>陀螺仪数据信息
        /// </summary>
        private int BIN_TYPE_GYROSENSOR = 0x2;
        /// <summary>获得缓冲信息（缓冲开始 缓冲结束）
        /// </summary>
        private int BIN_TYPE_STATUS = 0x4;
        /// <summary>获得GPS信息
        /// </summary>
        private int BIN_TYPE_GPS = 0x8;

        public Action<GPSFile_S> OnStartPlay;
        public Action<GPSFileDat_S> OnStartDatPlay;
        /// <summary>
        /// True after PlayDat and false after Play.
        /// </summary>
        private bool isDatFile;
        /// <summary>
        /// Start and end seconds of the last dat file opened through RecordInfoOpenFile. They are
        /// kept so that a click on the play button replays the same range.
        /// </summary>
        private int playStart = 0;
        private int playEnd = 0;
        /// <summary>
        /// True when the last open-file event carried at most one file. SyncDecFun then skips
        /// cross-panel syncing, and set-time events are matched against PlayFileName instead of
        /// being applied to every panel.
        /// </summary>
        bool isSingleChannel;
        private int _Index;
        public bool IsMosaic { get; set; }

        /// <summary>
        /// Device and channel of the current session, looked up in Play and PlayDat. They are used
        /// for the rights check, privacy notices, the password dialog title and map updates.
        /// </summary>
        private DeviceModel CurrDeviceModel { get; set; }
        private int CurrPlayChn { get; set; }

        /// <summary>
        /// True by default. While it is true, the Play and IFramePlay commands also reach
        /// unselected panels, set-time events apply to every panel in multi-channel mode, and
        /// SyncDecFun pauses a panel that runs ahead.
        /// </summary>
        public bool UseSyncPlay { get; set; }

        public int Index
        {
            get
            {
                return _Index;
            }

            set
            {
                _Index = value;
            }
        }

        public bool IsSelected { get; set; }
        public string PlayFileName { get; set; }
        public PlayStatuEnum _playStatuEnum { get; private set; }
        public PlayIFrameEnum _playIFrameEnum { get; private set; }
        public PlayVoice _playVoice { get; private set; }
        /// <summary>
        /// Counts retries after a session-limit message. At 0 one retry is allowed; it is reset to
        /// 0 whenever a new file list is opened.
        /// </summary>
        private int tryTime;
        /// <summary>
        /// Last rate passed to SetPlayFastRate. When it is nonzero, the RecordCmd Play branch puts
        /// the rate back to 0 through SetPlaySlow(0).
        /// </summary>
        private int slowNum;
        public int VoiceNum { get; set; }
        public int PlayFastNum { get; set; }
        public int PlayIFrameSlowNum { get; set; }
        /// <summary>
        /// Password entered for the current session. Play and PlayDat clear it, so the password
        /// prompt can tell a first request (empty) from a rejected one (non-empty).
        /// </summary>
        string Pwd = string.Empty;
        /// <summary>
        ///     Constructor
        /// </summary>
        public PlayCtl()
        {
            // InitializeComponent must run first because Init sets pcbPlay.Image. The settings
            // service must also be resolved before Init, which reads the theme from it.
            InitializeComponent();
            _appSettingService = ServiceLocator.Current.GetInstance<IAppSettingService>();
            // Double-buffered user painting for the stretched background image; the native player
            // draws video into this control's Handle.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            // Event subscriptions wait for Load, where the event aggregator is resolved; until
            // Load runs, iEventAggregator is null.
            Load += PlayCtl_Load;
            SizeChanged += PlayCtl_SizeChanged;
            Init();
            IsSelected = false;
            VoiceNum = 5;
            PlayFastNum = 0;
            PlayIFrameSlowNum = 0;
            IsMosaic = false;
            UseSyncPlay = true;
            pcbPlay.MouseEnter += PcbPlay_MouseEnter;
            pcbPlay.MouseLeave += PcbPlay_MouseLeave;
            pcbPlay.MouseClick += PcbPlay_MouseClick;
            // Only configured here; Play and PlayDat start the timer.
            tGetPlayAndDown.Interval = 1000;
            tGetPlayAndDown.Tick += PalyAndDownTimer_Tick;
        }

        /// <summary>
        /// Replays whichever remembered files are set. The video file is opened first. If a dat
        /// file is also set, it is opened next with the stored playStart and playEnd, and its
        /// StopPlay call replaces the video session.
        /// </summary>
        private void PcbPlay_MouseClick(object sender, MouseEventArgs e)
        {
            if (_playFile.szFile != null)
            {
                Play(_playFile);

                OnStartPlay?.Invoke(_playFile);
            }
            if (_playDatFile.szFile != null)
            {
                PlayDat(_playDatFile, playStart, playEnd);
                OnStartDatPlay?.Invoke(_playDatFile);
            }
        }

        private void PcbPlay_MouseLeave(object sender, EventArgs e)
        {
            pcbPlay.Image = Resources.playButton;
        }

        /// <summary>
        /// Hovering swaps between two fixed play-button images; these do not follow the theme-based
        /// image that Init chooses.
        /// </summary>
        private void PcbPlay_MouseEnter(object sender, EventArgs e)
        {
            pcbPlay.Image = Resources.playButton_move;
        }

        /// <summary>
        /// Centres the play button. Example: Width 411 and a 50-pixel button give 205 - 25 = 180.
        /// When half the control is smaller than half the button, the unadjusted half value is
        /// used, e.g. Width 40 gives 20.
        /// </summary>
        private void PlayCtl_SizeChanged(object sender, EventArgs e)
        {
            _newHLocation = Width / 2;
            _newVLocation = Height / 2;
            int newV = pcbPlay.Height / 2;
            int newH = pcbPlay.Width / 2;

            _newHLocation = _newHLocation >= newH ? _newHLocation - newH : _newHLocation;
            _newVLocation = _newVLocation >= newV ? _newVLocation - newV : _newVLocation;
            pcbPlay.Location = new Point(_newHLocation, _newVLocation);

            //屏幕分割改变后 调整播放窗口大小并且刷新屏幕
            if (_playHandle != 0)
            {
                // Lets the native player recalculate its drawing area for the new size. The flash
                // and refresh run 30 ms later on a worker task and are marshalled back to the UI
                // thread with Invoke.
                NETMEDIA_PBAdjustedWndRect(_playHandle);

                Task.Factory.StartNew(() =>
                {
                    Thread.Sleep(30);
                    this.Invoke(new Action(() =>
                    {
                        FlashPictrue();
                        Refresh();
                    }));

                });
            }
        }

        /// <summary>
        /// Theme 2 selects the iOS-style image; every other value, including 0 from a failed parse,
        /// gives the default. The two play-image helpers below follow the same rule.
        /// </summary>
        private Bitmap GetBackgroundImageByTheme(int theme)
        {
            var back = Resources.video_bksmall;
            if (theme == 2) back = Resources.video_ios_bksmall;
            return back;
        }

        private Bitmap GetMouseOverPlayImageByTheme(int theme)
        {
            var playImage = Resources.play_2;
            if (theme == 2) playImage = Resources.ios_play_2;
            return playImage;
        }

        private Bitmap GetNormalPlayImageByTheme(int theme)
        {
            var playImage = Resources.play_new;
            if (theme == 2) playImage = Resources.ios_play;
            return playImage;
        }

        /// <summary>
        ///     屏幕刷新
        /// </summary>
        public void FlashPictrue()
        {
            // Asks the native player to redraw its window; it does nothing without a session. It
            // is called after a resize and, for the selected panel only, on GetLastScreenEvent.
            if (_playHandle != 0)
            {
                NETMEDIA_PBFlashWnd(_playHandle);
            }
        }

        private void PlayCtl_Load(object sender, EventArgs e)
        {
            iEventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            // Snapshots go under the root of the drive that holds the application: a base
            // directory on C:\ gives C:\GPS_DOWNLOAD\CAPTURE_IMAGE\.
            _path = Path.GetPathRoot(AppDomain.CurrentDomain.BaseDirectory) + "GPS_DOWNLOAD\\CAPTURE_IMAGE\\";
            MsgSubscribe();
        }

        private void Init()
        {
            // If the setting is not a number, TryParse sets _currentTheme to 0, which the image
            // helpers treat as the default theme.
            int.TryParse(_appSettingService.GetAppSetting("UI", "THEME", 1.ToString()), out _currentTheme);
            DefaultVideoBackground = GetBackgroundImageByTheme(_currentTheme);
            pcbPlay.Image = GetNormalPlayImageByTheme(_currentTheme);
            BackgroundImage = DefaultVideoBackground;
            BackgroundImageLayout = ImageLayout.Stretch;
            _playStatuEnum = PlayStatuEnum.Clear;
            _playIFrameEnum = PlayIFrameEnum.NotIFrame;
            _playVoice = PlayVoice.VoiceOpen;
            // Marks that no video file is loaded, so channel lookups fall back to
            // _playDatFile.nChn.
            _playFile.nChn = -1;
            Refresh();
        }

        /// <summary>
        /// A theme of 0 keeps the current theme and only reapplies its images; any other value is
        /// stored first.
        /// </summary>
        public void RefreshBackground(int theme = 0)
        {
            if (theme != 0) _currentTheme = theme;
            DefaultVideoBackground = GetBackgroundImageByTheme(_currentTheme);
            pcbPlay.Image = GetNormalPlayImageByTheme(_currentTheme);
            BackgroundImage = DefaultVideoBackground;
            BackgroundImageLayout = ImageLayout.Stretch;
            Refresh();
        }

        private void MsgSubscribe()
        {
            iEventAggregator.GetEvent<StorageServerRecordSearchEvent>().Subscribe(data =>
            {
                IsStorageServer = data;

            });

            iEventAggregator.GetEvent<GetLastScreenEvent>().Subscribe(data =>
            {
                if (!IsSelected) return;
                FlashPictrue();
            });

            // Toolbar commands. Play and IFramePlay reach unselected panels only while UseSyncPlay
            // is on. DrayPlay, Stop, FastForword, MoveForword and CloseSelectedPlay reach every
            // panel. Pause, the voice commands, CloseCurrentPlay and Snapshot act only on the
            // selected panel.
            iEventAggregator.GetEvent<RecordCmdEvent>().Subscribe(data =>
            {
                if (data == null) return;
                #region 处理命令
                if (data.Cmd == VideoCmdEnum.Play)
                {
                    if (!IsSelected && !UseSyncPlay) return;
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        //由回放列表改变命令
                        //当前是否播放
                        if (string.IsNullOrEmpty(PlayFileName)) return;
                        // A stopped panel reopens its remembered file, trying the video file
                        // before the dat file. Otherwise the panel is playing or paused and is
                        // only resumed. The earlier guard skips panels that ClearPlay has emptied.
                        if (_playStatuEnum == PlayStatuEnum.Stop)
                        {
                            if (_playFile.szFile != null || _playFile.szDevIDNO != null)
                            {
                                Play(_playFile);
                            }
                            else if (_playDatFile.szFile != null || _playDatFile.szDevIDNO != null)
                            {
                                PlayDat(_playDatFile);
                            }
                        }

                        else
                        {
                            Pause(false);
                            _playStatuEnum = PlayStatuEnum.Play;
                            if (slowNum != 0)
                            {
                                SetPlaySlow(0);
                            }
                        }
                    });
                }
                else if (data.Cmd == VideoCmdEnum.DrayPlay)
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        //拖拽播放
                        if (_playStatuEnum == PlayStatuEnum.Stop)
                        {
                            // Same as Play, but it tests only szDevIDNO, has no PlayFileName guard
                            // and leaves the slow rate as it is.
                            if (_playFile.szDevIDNO != null)
                            {
                                Play(_playFile);
                            }
                            else if (_playDatFile.szDevIDNO != null)
                            {
                                PlayDat(_playDatFile);
                            }
                        }
                        else
                        {
                            Pause(false);
                            _playStatuEnum = PlayStatuEnum.Play;
                        }
                    });
                }

                else if (data.Cmd == VideoCmdEnum.Pause)
                {
                    if (!IsSelected)
                    {
                        return;
                    }
                    // The toolbar's Pause command closes the session and marks it Stop, so a later
                    // Play reopens the file with a start time of 0 rather than resuming it.
                    StopPlay();
                    _playStatuEnum = PlayStatuEnum.Stop;
                }
                else if (data.Cmd == VideoCmdEnum.Stop)
                {
                    StopPlay();
                    _playStatuEnum = PlayStatuEnum.Stop;
                }
                else if (data.Cmd == VideoCmdEnum.VoiceClose)
                {
                    if (!IsSelected)
                    {
                        return;
                    }
                    // Sound is switched off, but the volume is still set from VoiceNum, e.g. 5
                    // gives 50, so it is ready when sound is turned back on.
                    SetPlaySound(0);
                    SetVol((ushort)(VoiceNum * 10));
                    _playVoice = PlayVoice.VoiceClose;
                }
                else if (data.Cmd == VideoCmdEnum.VoiceOpen)
                {
                    if (!IsSelected)
                    {
                        return;
                    }

                    SetPlaySound(1);
                    _playVoice = PlayVoice.VoiceOpen;
                }
                else if (data.Cmd == VideoCmdEnum.VoiceFor)
                {
                    if (!IsSelected)
                    {
                        return;
                    }
                    // The parameter is scaled by 10 before it is applied, e.g. 7 sets volume 70,
                    // and is remembered in VoiceNum.
                    var iValue = Convert.ToInt32(data.Parameter);

                    SetVol((ushort)(iValue * 10));
                    VoiceNum = iValue;

                }
                else if (data.Cmd == VideoCmdEnum.FastForword)
                {
                    //倍数值
                    var parm = Convert.ToInt32(data.Parameter);
                    // Maps the multiplier to three storage-server rates: 0 or 1 gives rate 0, 2 or
                    // 3 gives 1, and anything else, e.g. 4 or -1, gives 2.
                    if (IsStorageServer)
                    {
                        if (parm == 0 || parm == 1)
                            SetPlayFastRate(0);
                        else if (parm == 2 || parm == 3)
                            SetPlayFastRate(1);
                        else
                            SetPlayFastRate(2);
                    }
                    else
                    {
                        SetPlayFast(parm);
                    }

                    PlayFastNum = parm;
                }
                else if (data.Cmd == VideoCmdEnum.MoveForword)
                {
                    var parm = Convert.ToInt32(data.Parameter);
                    SetPlaySlow(parm);
                }
                else if (data.Cmd == VideoCmdEnum.IFramePlay)
                {
                    if (!IsSelected && !UseSyncPlay)
                        return;
                    var parm = Convert.ToInt32(data.Parameter);
                    SetPlayIFrameSlow(parm);
                    PlayIFrameSlowNum = parm;
                }
                else if (data.Cmd == VideoCmdEnum.CloseCurrentPlay) //关闭当前
                {
                    if (!IsSelected) return;
                    ClearPlay();
                    data = null;
                }
                else if (data.Cmd == VideoCmdEnum.CloseSelectedPlay) //关闭所选(批量)
                {
                    ClearPlay();
                    data = null;
                }
                else if (data.Cmd == VideoCmdEnum.Snapshot)
                {
                    if (!IsSelected)
                    {
                        return;
                    }
                    //截图
                    var bmp = TakePhoto(false);
                    if (_playHandle == 0) return;

                    // TakePhoto was called without a notice, and its bitmap feeds the mosaic
                    // dialog. The command toggles: when IsMosaic is false, a confirmed dialog
                    // applies level, flag and area ratios from the dialog; otherwise the mosaic
                    // flag is cleared.
                    if (File.Exists(bmp))
                    {
                        var mosaic = new MosaicWindow(bmp);
                        if (!IsMosaic)
                        {
                            if (mosaic.ShowDialog() == true)
                            {
                                NETMEDIA_PBSetMosaicLevel(_playHandle, mosaic.MosaicLevel);//马赛克级别
                                NETMEDIA_PBSetMosaicFlag(_playHandle, 1);//是否显示马赛克
                                NETMEDIA_PBSetMosaicAreaScale(_playHandle, mosaic.proportionY_start, mosaic.proportionX_start, mosaic.proportionY_end, mosaic.proportionX_end);//马赛克区域比例
                                IsMosaic = true;
                            }
                        }
                        else
                        {
                            NETMEDIA_PBSetMosaicFlag(_playHandle, 0);//是否显示马赛克
                            IsMosaic = false;
                        }



                    }
                }
                #endregion
            });

            //数据通知
            iEventAggregator.GetEvent<DataEvent>().Subscribe(data =>
            {
                // Codes handled before the IsSelected check further down apply to every panel; the
                // snapshot and sound codes after it apply only to the selected panel.
                var extObj = data.ExtendObj;

                #region 视频相关
                //播放时间
                if (data.Module == (int)DataModule.RecordPlay && data.Code == (int)DataCode.AvPlayBackSetTime)
                {
                    var iValue = data.CodeValue;

                    // In synced multi-channel playback every panel seeks to the same time. A
                    // single-channel or unsynced panel seeks only when ExtendObj names its
                    // PlayFileName.
                    if (UseSyncPlay && !isSingleChannel)
                    {
                        if (extObj != null)
                            SetPlayTime(iValue);
                    }
                    else if (extObj != null && PlayFileName == extObj.ToString())
                    {
                        SetPlayTime(iValue);
                    }

                }
                //平台记录模块  打开录像文件
                else if (data.Module == (int)DataModule.RecordInfo && data.Code == (int)DataCode.RecordInfoOpenFile)
                {
                    // A single GPSFile_S is wrapped in a list so that the list branch below
                    // handles it.
                    if (data.Obj.GetType() == typeof(GPSFile_S))
                    {
                        List<GPSFile_S> fileList = new List<GPSFile_S>();
                        fileList.Add((GPSFile_S)data.Obj);
                        data.Obj = fileList;
                    }
                    if (data.Obj.GetType() == typeof(List<GPSFileDat_S>))
                    {
                        tryTime = 0;
                        List<GPSFileDat_S> fileList = (List<GPSFileDat_S>)data.Obj;

                        // Every panel clears its old session before choosing its entry. Panels
                        // whose Index lies beyond the list return right after this and stay
                        // cleared: with two files, panels 2 and 3 end up empty.
                        ClearPlay();

                        if (fileList.Count <= 1)
                        {
                            isSingleChannel = true;
                        }
                        else
                        {
                            isSingleChannel = false;
                        }

                        if (fileList.Count <= Index) return;

                        _playDatFile = fileList[Index];
                        int startTime = 0;
                        int endTime = 0;
                        // A RecordPlaySetObj_1078 supplies both start and end seconds and is kept
                        // in recPlayObj for the play-type parameters. Any other non-empty value is
                        // converted to a start second, with no end.
                        if (data.ExtendObj != null)
                        {
                            if (data.ExtendObj.GetType() == typeof(RecordPlaySetObj_1078))
                            {
                                recPlayObj = (RecordPlaySetObj_1078)data.ExtendObj;
                                startTime = recPlayObj.StartSec;
                                endTime = recPlayObj.EndSec;
                            }
                            else if (!string.IsNullOrEmpty(data.ExtendObj.ToString()))
                            {
                                startTime = Convert.ToInt32(data.ExtendObj);
                            }
                        }

                        playStart = startTime;
                        playEnd = endTime;
                        PlayDat(_playDatFile, startTime, endTime);
                    }

                    else if (data.Obj.GetType() == typeof(List<GPSFile_S>))
                    {
                        tryTime = 0;
                        List<GPSFile_S> fileList = (List<GPSFile_S>)data.Obj;

                        ClearPlay();

                        if (fileList.Count <= 1)
                        {
                            isSingleChannel = true;
                        }
                        else
                        {
                            isSingleChannel = false;
                        }

                        if (fileList.Count <= Index) return;
                        _playFile = fileList[Index];
                        int startTime = 0;
                        int endTime = 0;
                        if (data.ExtendObj != null)
                        {
                            if (data.ExtendObj.GetType() == typeof(RecordPlaySetObj_1078))
                            {
                                recPlayObj = (RecordPlaySetObj_1078)data.ExtendObj;
                                startTime = recPlayObj.StartSec;
                                endTime = recPlayObj.EndSec;
                            }
                            else if (!string.IsNullOrEmpty(data.ExtendObj.ToString()))
                            {
                                startTime = Convert.ToInt32(data.ExtendObj);
                            }
                        }
                        Play(_playFile, startTime, endTime);
                    }
                }
                //平台录像模块  暂停、继续播放、停止播放、同步播放、I帧播放
                else if (data.Module == (int)DataModule.RecordPlay && data.Code == (int)DataCode.RecordPlayPause)
                {
                    // Pauses every panel; the call is dispatched to the UI thread.
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        Pause(true);
                        _playStatuEnum = PlayStatuEnum.Pause;
                    });
                }
                else if (data.Module == (int)DataModule.RecordPlay && data.Code == (int)DataCode.RecordPlayStart)
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        // A stopped panel reopens only its video file; other panels are resumed.
                        if (_playStatuEnum == PlayStatuEnum.Stop)
                        {
                            Play(_playFile);
                        }
                        else
                        {
                            Pause(false);
                            _playStatuEnum = PlayStatuEnum.Play;
                        }
                    });
                }
                else if (data.Module == (int)DataModule.RecordPlay && data.Code == (int)DataCode.RecordPlayStop)
                {
                    // This handler does not filter by ExtendObj or IsSelected, so every subscribed
                    // panel stops and turns the mosaic flag off.
                    StopPlay();
                    _playStatuEnum = PlayStatuEnum.Stop;
                    IsMosaic = false;
                }
                else if (data.Module == (int)DataModule.RecordPlay && data.Code == (int)DataCode.IFramePlay)
                {
                    IFramePlay(true);
                    _playIFrameEnum = PlayIFrameEnum.IFrame;
                }
                else if (data.Module == (int)DataModule.RecordPlay && data.Code == (int)DataCode.NotIFramePlay)
                {
                    IFramePlay(false);
                    _playIFrameEnum = PlayIFrameEnum.NotIFrame;
                }
                else if (data.Module == (int)DataModule.RecordPlay && data.Code == (int)DataCode.RecordSyncPlay)
                {
                    // A CodeValue of 0 turns syncing off and resumes the panel, so a panel held
                    // back by syncing is not left paused.
                    if (data.CodeValue == 0)
                    {
                        UseSyncPlay = false;
                        Pause(false);
                    }
                    else
                    {
                        UseSyncPlay = true;
                    }
                }

                // The remaining codes act only on the selected panel.
                if (!IsSelected) return;
                //平台录像模块    抓图、声音控制、音量控制
                if (data.Module == (int)DataModule.RecordPlay)
                {
                    if (data.Code == (int)DataCode.Snapshot)
                    {
                        TakePhoto();
                    }
                    else if (data.Code == (int)DataCode.VoiceOpen)
                    {
                        SetPlaySound(1);
                        _playVoice = PlayVoice.VoiceOpen;
                    }
                    else if (data.Code == (int)DataCode.VoiceClose)
                    {
                        SetPlaySound(0);
                        _playVoice = PlayVoice.VoiceClose;
                    }
                    else if (data.Code == (int)DataCode.VoiceFor)
                    {
                        // CodeValue is used as the volume directly, with no scaling by 10 as in
                        // the RecordCmd VoiceFor branch.
                        _iVolume = data.CodeValue;
                        SetVol((ushort)_iVolume);
                    }
                }
                #endregion

            });

            iEventAggregator.GetEvent<ClosingShellEvent>().Subscribe(p =>
            {
                // Stops getTimeTask from firing again if it exists, so no callback runs while the
                // shell closes.
                if (getTimeTask != null)
                {
                    getTimeTask.Change(Timeout.Infinite, Int32.MaxValue);
                }
            }, ThreadOption.PublisherThread);

            iEventAggregator.GetEvent<VideoRecordResumePlayEvent>().Subscribe(p =>
            {
                // VideoRecordResumePlayEvent is published by SyncDecFun for channels within 1 s of
                // the slowest. Only the panel playing that channel resumes, and only if it
                // is paused.
                if ((_playFile.nChn != -1 ? _playFile.nChn : _playDatFile.nChn) == p)
                {
                    if (isPause)
                    {
                        Pause(false);
                    }
                }
            });

            // Delivered on a background thread; the handler dispatches to the UI thread itself.
            iEventAggregator.GetEvent<NotifyChannelBecamePrivacyEvent>().Subscribe(OnChannelBecamePrivacy, ThreadOption.BackgroundThread);
        }

        private void OnChannelBecamePrivacy(Tuple<string, int> chn)
        {
            // Stops the session only when both the device ID and the channel index match the
            // current session.
            if (CurrDeviceModel != null && CurrDeviceModel.DevID == chn.Item1)
                if (CurrPlayChn == chn.Item2)
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() => StopPlay());
                }
        }

        //设置为清除状态
        private void ClearPlay()
        {
            // StopPlay runs while the status is still the old one, so it may show the play button.
            // The lines below then set Clear, empty PlayFileName so the RecordCmd Play branch
            // ignores this panel, and hide the button.
            StopPlay();
            _playStatuEnum = PlayStatuEnum.Clear;
            PlayFileName = string.Empty;
            pcbPlay.Visible = false;
            Refresh();
        }

        private void PalyAndDownTimer_Tick(object sender, EventArgs e)
        {
            // Both branches publish play position and download progress each second, tagged with
            // PlayFileName. A -1 from the getter or an empty file name suppresses that message.
            if (_playHandle == 0) return;

            var iTimeValue = GetPlayTime();
            if (isDatFile == false)
            {
                //播放进度
                if (iTimeValue != -1 && !string.IsNullOrEmpty(PlayFileName))
                {
                    iEventAggregator.GetEvent<DataEvent>().Publish(new DataObj
                    {
                        Module = (int)DataModule.RecordPlay,
                        Code = (int)DataCode.AvPlayBackTime,
                        CodeValue = iTimeValue,
                        ExtendObj = PlayFileName
                    });
                }

                //下载大小
                var iDownloadSize = GetDownTime();
                if (iDownloadSize != -1 && !string.IsNullOrEmpty(PlayFileName))
                {
                    iEventAggregator.GetEvent<DataEvent>().Publish(new DataObj
                    {
                        Module = (int)DataModule.RecordPlay,
                        Code = (int)DataCode.AvPlayBackDown,
                        CodeValue = iDownloadSize,
                        ExtendObj = PlayFileName
                    });
                }

            }
            else
            {
                //播放进度
                if (iTimeValue != -1 && !string.IsNullOrEmpty(PlayFileName))
                {
                    iEventAggregator.GetEvent<DataEvent>().Publish(new DataObj
                    {
                        Module = (int)DataModule.RecordPlay,
                        Code = (int)DataCode.AvPlayBackTime,
                        CodeValue = iTimeValue,
                        ExtendObj = PlayFileName
                    });
                }

                //下载大小
                var iDownloadSize = GetDownTime();
                if (iDownloadSize != -1 && !string.IsNullOrEmpty(PlayFileName))
                {
                    iEventAggregator.GetEvent<DataEvent>().Publish(new DataObj
                    {
                        Module = (int)DataModule.RecordPlay,
                        Code = (int)DataCode.AvPlayBackDown,
                        CodeValue = iDownloadSize,
                        ExtendObj = PlayFileName
                    });
                }
            }
        }

        private bool HasRightsViewPrivacyChannels(DeviceModel dev, int chIdx)
        {
            // Viewing is allowed when the channel is not reported as a privacy channel, when the
            // user holds the PrivacyChannel permission, or when UsrLevel is 0.
            return !dev.PrivacyChannels.ChannelEnable(chIdx, false)
                   || UserPrivilegeManager.Instance.HasPermission(PermissionCode.PrivacyChannel)
                   || UserPrivilegeManager.Instance.UsrLevel == 0;
        }

        /// <summary>
        /// Opens a dat-system file. It builds a GPSPlayBackDatSystemFile_S from the file's fields
        /// and passes a pointer to it to the native calls. Jt and Car devices use user-packet
        /// playback with start and end given in ms. Other devices start dat-system playback from 0
        /// across the whole file, and a later seek applies the start time.
        /// </summary>
        public void PlayDat(GPSFileDat_S file, int playTime = 0, int playEndTime = 0)
        {
            isDatFile = true;
            Pwd = string.Empty;
            // Files without a name or device ID return before any state changes, so the current
            // session keeps playing.
            if (file.szFile == null || file.szDevIDNO == null) return;


            CurrDeviceModel = DeviceManager.Instance.GetDevice(file.szDevIDNO.BytesToString(Encoding.UTF8));
            CurrPlayChn = file.nChn;

            // When rights are missing, only a tip is shown; the previous session and status are
            // left as they are.
            if (!HasRightsViewPrivacyChannels(CurrDeviceModel, file.nChn))
            {
                ShowTip(ResourceHelper.FindKey("UsrHasNoRights"));
                return;
            }

            _playStatuEnum = PlayStatuEnum.Play;
            BackgroundImage = DefaultVideoBackground;

            ModelHelper.DatToVedioFile(file, true, true, false);
            StopPlay();

            var fileDat = new GPSPlayBackDatSystemFile_S()
            {
                nAudioType = 0,
                nYear = file.nYear,
                nMonth = file.nMonth,
                nDay = file.nDay,
                nBegSecond = file.uiBegintime,
                nEndSecond = file.uiEndtime,
                szDevIDNO = file.szDevIDNO,
                nChn = file.nChn,
                nDiskType = file.cDiskType,
                nDiskNum = file.cDiskNum,
                nFileType = file.nFileType,
                nLocation = file.nLocation,
                nStreamType = file.streamType,
                nSvrID = file.nSvrID
            };

            // Pointer to the marshalled struct, shared by the user-data callback setup and the
            // start call.
            var structPoint = CommonHelper.GetStructPtr(fileDat);

            tGetPlayAndDown.Start();
            // Invoke runs on the UI thread and needs the control's handle to exist.
            Invoke(new Action(() =>
            {
                pcbPlay.Visible = false;
            }));

            NETMEDIA_PBOpenPlayBack(ref _playHandle);

            if (CommonHelper.IsJtDev(CurrDeviceModel.DevType) ||CurrDeviceModel.DevType==(int)DeviceTypeEnum.Car)
            {
                // Jt and Car devices play user packets, using the type and speed from the last
                // RecordPlaySetObj_1078 received.
                NETMEDIA_PBSetPlayType(_playHandle, (int)GPSPlayTpyeEnum.UsrPkt);
                NETMEDIA_PBSetPlayParam(_playHandle, recPlayObj.PlayBackType, recPlayObj.PlaySpeed);
            }
            else
            {
                NETMEDIA_PBSetPlayType(_playHandle, (int)GPSPlayTpyeEnum.StoreServerDatPlayBack);
            }

            if (_funRealMsgCb == null)
                _funRealMsgCb = MyFUNRealMsgCB;

            NETMEDIA_PBSetPlayMsgCallBack(_playHandle, this.GetHandle(), _funRealMsgCb);

            if (funDecDataBack == null)
                funDecDataBack = FuncDataBack;
            if (CommonHelper.IsJtDev(CurrDeviceModel.DevType) || CurrDeviceModel.DevType == (int)DeviceTypeEnum.Car)
            {
                NETMEDIA_PBSetUsrDataCallBack(_playHandle, structPoint, funDecDataBack);

                // An end of 0 means the whole file. Example: uiBegintime 3600 and uiEndtime 3900
                // give 300 * 1000 = 300,000 ms. A given end, e.g. 120, becomes 120,000 ms.
                if (playEndTime == 0)
                    playEndTime = (int)(file.uiEndtime - file.uiBegintime) * 1000;
                else
                    playEndTime = playEndTime * 1000;
                // The start is converted to ms and clamped at 0, so a negative start plays from
                // the beginning.
                NETMEDIA_PBStartPlayback(_playHandle, structPoint, file.nChn, Math.Max(playTime * 1000, 0), playEndTime, false, Handle, false);

                DecCBFun = SyncDecFun;
                // The channel number travels as the user pointer, and SyncDecFun reads it back
                // through pUsr.ToInt32() to key its entry in ChnAndSecColl.
                var pUserPoint = new IntPtr(file.nChn);
                NETMEDIA_PBSetDecCallBack(_playHandle, pUserPoint, DecCBFun);
            }
            else
            {
                NETMEDIA_PBSetUsrDataCallBack(_playHandle, structPoint, funDecDataBack);

                int nPts = 0;
                // Starts at position 0 and runs for the file's full length in ms; the start time
                // is applied by the seek at the end of this method.
                NETMEDIA_PBStartPlaybackDatSystem(_playHandle, structPoint, nPts, (int)(file.uiEndtime - file.uiBegintime) * 1000, false, Handle, false, 2 * 1024 * 1024);

                DecCBFun = SyncDecFun;
                var pUserPoint = new IntPtr(file.nChn);
                NETMEDIA_PBSetDecCallBack(_playHandle, pUserPoint, DecCBFun);
            }


            //音频播放通道数选择
            if (_playVoice == PlayVoice.VoiceOpen)
            {
                // When sound is on, only the panel with Index 0 plays audio. Every panel still
                // receives the stored volume, so enabling sound later needs no extra volume call.
                if (Index == 0)
                {
                    SetPlaySound(1);
                    SetVol((ushort)_iVolume);
                }
                else
                {
                    SetPlaySound(0);
                    SetVol((ushort)_iVolume);
                }
            }
            // For devices that are neither Jt nor Car devices, the start is applied by a seek
            // after opening (Jt and Car devices got it at start). playTime is made relative to the
            // file start and turned into ms: 3660 with uiBegintime 3600 gives 60,000. The
            // one-second sleep blocks the calling thread before the seek.
            if (playTime != 0)
            {
                if (!CommonHelper.IsJtDev(CurrDeviceModel.DevType) && CurrDeviceModel.DevType != (int)DeviceTypeEnum.Car)
                {
                    Thread.Sleep(1000);
                    playTime = (playTime - (int)file.uiBegintime) * 1000;
                    SetPlayTime(playTime);
                }
            }
        }
        /// <summary>
        /// </summary>
        /// <param name="file"></param>
        /// <param name="playTime"></param>
        /// <param name="playEndTime"></param>
        public void Play(GPSFile_S file, int playTime = 0, int playEndTime = 0)
        {
            // Opens a video file, following the same steps as PlayDat with two differences: the
            // GPSFile_S itself is marshalled, and devices that are neither Jt nor Car use
            // store-server playback.
            Pwd = string.Empty;
            isDatFile = false;
            if (file.szFile == null || file.szDevIDNO == null) return;

            CurrDeviceModel = DeviceManager.Instance.GetDevice(file.szDevIDNO.BytesToString(Encoding.UTF8));
            CurrPlayChn = file.nChn;
            if (!HasRightsViewPrivacyChannels(CurrDeviceModel, file.nChn))
            {
                ShowTip(ResourceHelper.FindKey("UsrHasNoRights"));
                return;
            }
            _playStatuEnum = PlayStatuEnum.Play;
            BackgroundImage = DefaultVideoBackground;

            // Result is not used.
            file.ToVedioFile(true, true);

            var structPoint = CommonHelper.GetStructPtr(file);

            StopPlay();
            tGetPlayAndDown.Start();
            Invoke(new Action(() =>
            {
                pcbPlay.Visible = false;
            }));


            NETMEDIA_PBOpenPlayBack(ref _playHandle);
            if (CommonHelper.IsJtDev(CurrDeviceModel.DevType) || CurrDeviceModel.DevType == (int)DeviceTypeEnum.Car)
            {
                NETMEDIA_PBSetPlayType(_playHandle, (int)GPSPlayTpyeEnum.UsrPkt);
                NETMEDIA_PBSetPlayParam(_playHandle, recPlayObj.PlayBackType, recPlayObj.PlaySpeed);
            }

            if (_funRealMsgCb == null)
                _funRealMsgCb = MyFUNRealMsgCB;

            NETMEDIA_PBSetPlayMsgCallBack(_playHandle, this.GetHandle(), _funRealMsgCb);

            if (funDecDataBack == null)
                funDecDataBack = FuncDataBack;

            if (CommonHelper.IsJtDev(CurrDeviceModel.DevType) || CurrDeviceModel.DevType == (int)DeviceTypeEnum.Car)
            {
                NETMEDIA_PBSetUsrDataCallBack(_playHandle, structPoint, funDecDataBack);
                if (playEndTime == 0)
                    playEndTime = (file.uiEndtime - file.uiBegintime) * 1000;
                else
                    playEndTime = playEndTime * 1000;
                NETMEDIA_PBStartPlayback(_playHandle, structPoint, file.nChn, Math.Max(playTime * 1000, 0), playEndTime, false, Handle, false);

                DecCBFun = SyncDecFun;
                var pUserPoint = new IntPtr(file.nChn);
                NETMEDIA_PBSetDecCallBack(_playHandle, pUserPoint, DecCBFun);
            }
            else
            {
                NETMEDIA_PBSetPlayType(_playHandle, (int)GPSPlayTpyeEnum.StoreServerPlayBack);
                NETMEDIA_PBSetUsrDataCallBack(_playHandle, structPoint, funDecDataBack);
                var iTimePoint = 0;
                // Starts at 0 and ends after the file's length in ms. The start time requested by
                // the caller is applied by the seek below.
                NETMEDIA_PBStartPlayback(_playHandle, structPoint, file.nChn, iTimePoint, (file.uiEndtime - file.uiBegintime) * 1000 + iTimePoint, false, Handle, false);
                DecCBFun = SyncDecFun;
                var pUserPoint = new IntPtr(file.nChn);
                NETMEDIA_PBSetDecCallBack(_playHandle, pUserPoint, DecCBFun);
            }

            //音频播放通道数选择
            if (_playVoice == PlayVoice.VoiceOpen)
            {
                if (Index == 0)
                {
                    SetPlaySound(1);
                    SetVol((ushort)_iVolume);
                }
                else
                {
                    SetPlaySound(0);
                    SetVol((ushort)_iVolume);
                }
            }

            // Applies the start by seeking, for devices that are neither Jt nor Car. Example:
            // playTime 7300 with uiBegintime 7200 seeks to (7300 - 7200) * 1000 = 100,000 ms.
            if (playTime != 0)
            {
                if (!CommonHelper.IsJtDev(CurrDeviceModel.DevType) && CurrDeviceModel.DevType != (int)DeviceTypeEnum.Car)
                {
                    Thread.Sleep(1000);
                    playTime = (playTime - file.uiBegintime) * 1000;
                    SetPlayTime(playTime);
                }
            }
        }
        /// <summary>
        /// User-data callback. Only the selected panel handles it, so only one panel publishes map
        /// updates. It needs CurrDeviceModel, which Play or PlayDat sets.
        /// </summary>
        private void FuncDataBack(IntPtr pFrmBuf, int nDataLen, int nDataType, ulong u64Pts, IntPtr pUsr)
        {
            if (!IsSelected || CurrDeviceModel == null)
                return;
            var pInfo = (AVFILEGPSInfo_S)Marshal.PtrToStructure(pFrmBuf, typeof(AVFILEGPSInfo_S));

            int indexCount = 0;
            // The buffer starts with an IndexHead_S whose usDataType bit flags tell which segments
            // follow it.
            IndexHead_S headS = (IndexHead_S)Marshal.PtrToStructure(pFrmBuf, typeof(IndexHead_S));
            ushort usDataType = headS.usDataType;
            IntPtr ptr = pFrmBuf;
            int addSize = Marshal.SizeOf(default(IndexHead_S));

            // Segments follow the header in a fixed order: G-sensor, gyro, status, then GPS. Each
            // segment that is present moves addSize on by its struct size. Example: usDataType
            // 0x0C reads status at the header size and GPS at the header size plus the size of
            // StatusInfo_S.
            if ((IN_TYPE_GSENSOR & (int)usDataType) != 0)
            {
                indexCount++;
                var sensInfo = (SENSORInfo_S)Marshal.PtrToStructure(pFrmBuf + addSize, typeof(SENSORInfo_S));
                addSize += Marshal.SizeOf(default(SENSORInfo_S));

                AVFILESensorInfo_S avFileSens = new AVFILESensorInfo_S();
                avFileSens.AccelerateX = sensInfo.AccelerateX;
                avFileSens.AccelerateY = sensInfo.AccelerateY;
                avFileSens.AccelerateZ = sensInfo.AccelerateZ;
                avFileSens.Unit = sensInfo.Unit;
            }

            if ((BIN_TYPE_GYROSENSOR & (int)usDataType) != 0)
            {
                indexCount++;
                var gyroSensInfo = (GYROSensorInfo_S)Marshal.PtrToStructure(ptr + addSize, typeof(GYROSensorInfo_S));
                addSize += Marshal.SizeOf(default(GYROSensorInfo_S));
            }

            if ((BIN_TYPE_STATUS & (int)usDataType) != 0)
            {
                indexCount++;
                var statusInfo = (StatusInfo_S)Marshal.PtrToStructure(ptr + addSize, typeof(StatusInfo_S));
                addSize += Marshal.SizeOf(default(StatusInfo_S));

                AVFILEStatusInfo_S avFileStatus = new AVFILEStatusInfo_S();
                avFileStatus.AccStatus = statusInfo.AccStatus;
                avFileStatus.Brake = statusInfo.Brake;
                avFileStatus.Winker = statusInfo.Winker;
                avFileStatus.TempValid = statusInfo.TempValid;
                avFileStatus.TempUnit = statusInfo.TempUnit;
                avFileStatus.SpeedValid = statusInfo.SpeedValid;
                avFileStatus.SpeedUnit = statusInfo.SpeedUnit;
                // Stores the ACC state as display text on the shared device model. The copy built
                // for the GPS update below reads it back.
                CurrDeviceModel.AccStatus = statusInfo.AccStatus == (byte)GpsCarStatus.Yes ? ResourceHelper.FindKey("TurningEnable") : ResourceHelper.FindKey("TurningNotEnable");
            }

            if ((BIN_TYPE_GPS & (int)usDataType) != 0)
            {
                indexCount++;
                var gpsInfo = (GPSInfo_S)Marshal.PtrToStructure(ptr + addSize, typeof(GPSInfo_S));
                addSize += Marshal.SizeOf(default(GPSInfo_S));

                AVFILEGPSInfo_S avFileGps = new AVFILEGPSInfo_S();


                JtVehicleStateModel jtVehStatus = new JtVehicleStateModel();
                jtVehStatus.VehicleFlag = (int)DeviceEventTypeEnum.Communtication;

                // Only status 'A' fills the fix. Otherwise coordinates, speed and angle stay 0,
                // VehicleFlag stays Communtication, and GpsValid ends up false.
                if (gpsInfo.cGpsStatus == 'A')
                {
                    avFileGps.bGpsValid = 1;

                    var lastValueLocationAndLogitude = Convert.ToUInt32(gpsInfo.ucLongitudeCent / 60.0 * 10000000
                                                                        + gpsInfo.ulLongitudeSec / 3600.0);
                    var lastValueLocationAndLatitude = Convert.ToUInt32(gpsInfo.ucLatitudeCent / 60.0 * 10000000
                                                                        + gpsInfo.ulLatitudeSec / 3600.0);

                    // Minutes are scaled to 1e-7 degree units and added to the seconds term.
                    // Example: 30 minutes and 0 seconds give 5,000,000, which adds 0.5 to the
                    // degree value, so degree 114 becomes 114.5.
                    var logitude = Convert.ToUInt32(gpsInfo.ucLongitudeCent / 60.0 * 10000000
                                                    + gpsInfo.ulLongitudeSec / 3600.0);
                    var latitude = Convert.ToUInt32(gpsInfo.ucLatitudeCent / 60.0 * 10000000
                                                    + gpsInfo.ulLatitudeSec / 3600.0);

                    avFileGps.dbJingDu = gpsInfo.ucLongitudeDegree + logitude * 0.0000001;
                    avFileGps.dbWeiDu = gpsInfo.ucLatitudeDegree + latitude * 0.0000001;

                    avFileGps.usSpeed = gpsInfo.usSpeed;
                    avFileGps.cSpeedUnit = gpsInfo.cSpeedUnit;

                    jtVehStatus.VehicleFlag = (int)DeviceEventTypeEnum.Arrive;

                    // Any longitude direction other than 'E' and any latitude direction other than
                    // 'N' makes that coordinate negative.
                    if ('E' != gpsInfo.cDirectionLongitude)
                    {
                        avFileGps.dbJingDu *= -1;
                    }

                    if ('N' != gpsInfo.cDirectionLatitude)
                    {
                        avFileGps.dbWeiDu *= -1;
                    }

                    avFileGps.usGpsAngle = gpsInfo.usGpsAngle;
                }

                // usSpeed is in hundredths: 6000 gives 60.0. With unit 0 it is then multiplied by
                // the factor, giving about 96.56.
                var speed = avFileGps.usSpeed / 100d;
                if (avFileGps.cSpeedUnit == 0)
                    speed *= 1.609344027868;
                var device = new DeviceModel
                {
                    DevName = CurrDeviceModel.DevName,
                    Channels = CurrDeviceModel.Channels,
                    ChannelNum = CurrDeviceModel.ChannelNum,
                    DevID = CurrDeviceModel.DevID,
                    Location = Math.Round(avFileGps.dbWeiDu, 6) + "," + Math.Round(avFileGps.dbJingDu, 6),
                    TimeGPS = timeRec.ToString("yyyy-MM-dd HH:mm:ss"),
                    ExtVehiGps = new ExVehicleGpsModel
                    {
                        GpsValid = avFileGps.dbJingDu != 0.0 && avFileGps.dbWeiDu != 0.0,
                        DevTime = timeRec,
                        Speed = CommonHelper.GetSpeedWithUnit(speed).ToString(),
                    },
                    AccStatus = CurrDeviceModel.AccStatus
                };
                var vStatus = CommonHelper.GetRecordVehiStatusDesc(device);

                // Online state is read fresh from DeviceManager rather than from CurrDeviceModel.
                var deviceIsOnline = DeviceManager.Instance.GetDevice(CurrDeviceModel.DevID)?.IOnline == 1;
                if (CommonHelper.IsValidPosition(avFileGps.dbJingDu, avFileGps.dbWeiDu))
                {
                    // Only positions that IsValidPosition accepts are corrected in place; other
                    // positions are published unchanged.
                    CommonHelper.FixGps(avFileGps.dbJingDu, avFileGps.dbWeiDu, ref avFileGps.dbJingDu, ref avFileGps.dbWeiDu);
                }

                // Published for the map with coordinates rounded to 6 decimals. MoveDirection uses
                // integer division, so an angle of 9000 gives 90.
                iEventAggregator.GetEvent<RecordUpdateVehiclesEvent>().Publish(new UpdateVehicleJsonParam()
                {
                    DevName = CurrDeviceModel.DevName,
                    ChNum = CurrDeviceModel.ChannelNum,
                    ChNames = CurrDeviceModel.Channels,
                    DevId = CurrDeviceModel.DevID,
                    Id = CurrDeviceModel.nID,
                    IsOnline = deviceIsOnline,
                    Longitude = Math.Round(avFileGps.dbJingDu, 6).ToString(),
                    Latitude = Math.Round(avFileGps.dbWeiDu, 6).ToString(),
                    GpsTime = timeRec,
                    CarrayIcon = (int)DeviceManager.Instance.GetStatus(CurrDeviceModel.DevID).UcCarry,
                    HasArrear = false,
                    IsJtDev = false,
                    Speed = speed.ToString("f0"),
                    VehicleIcon = CurrDeviceModel.VehicleIcon,
                    VehicleStatus = DeviceManager.Instance.GetJtVehileStatus(jtVehStatus, deviceIsOnline),
                    SelectCenter =
                        true,
                    ShowMenu = false,
                    MoveDirection =
                        CommonHelper.GetVehicleDirection(gpsInfo.usGpsAngle / 100),
                    StatusDesc = vStatus
                });
            }
        }

        /// <summary>
        /// Decode callback that keeps panels in step. Each frame stores this channel's whole second
        /// in the shared collection. Channels more than 1 s ahead of the slowest are paused, and
        /// the others are told to resume.
        /// </summary>
        private void SyncDecFun(IntPtr pY, Int32 nYStride, IntPtr pU, IntPtr pV, Int32 nUVStride,
            Int32 nWidth, Int32 nHeight, UInt64 nStamp, Int32 nType, IntPtr pUsr)
        {
            // Stamps are divided by 1,000,000 before conversion, e.g. 3,600,500,000 gives 3600.
            // timeRec is updated even when syncing is skipped.
            timeRec = CommonHelper.ConvertSecToDatetime(nStamp / 1000000, 0);
            if (isSingleChannel)
                return;
            if (nStamp > 0)
            {
                try
                {
                    // Inserts the channel the first time it appears and then only updates its Sec,
                    // so there is one entry per channel.
                    if (ChnAndSecColl.Count == 0 || ChnAndSecColl.FirstOrDefault(x => x.Channel == pUsr.ToInt32()) == null)
                    {
                        ChnAndSecColl.Add(new RecordChnAndSec
                        {
                            Channel = pUsr.ToInt32(),
                            Sec = nStamp / 1000000
                        });
                    }
                    else
                    {
                        ChnAndSecColl.FirstOrDefault(x => x.Channel == pUsr.ToInt32()).Sec = nStamp / 1000000;
                    }
                    if (ChnAndSecColl.Count > 1)
                    {
                        // Example: channel 0 at 100, channel 1 at 102 and channel 2 at 101.
                        // Channel 1 is 2 s ahead, so its panel pauses. Channels 0 and 2 are within
                        // 1 s of the slowest, so a resume event is published for each.
                        List<RecordChnAndSec> lsChnSec = ChnAndSecColl.OrderBy(x => x.Sec).ToList();

                        lsChnSec.ForEach(x =>
                        {
                            if (x.Sec - lsChnSec[0].Sec > 1)
                            {
                                if (_playFile.nChn != -1)//视频
                                {
                                    if (_playFile.nChn == x.Channel && !isPause)
                                    {
                                        // With syncing off, Pause(false) keeps the panel running
                                        // instead of holding it back.
                                        if (UseSyncPlay)
                                        {
                                            Pause(true);
                                        }
                                        else
                                        {
                                            Pause(false);
                                        }
                                    }
                                }
                                else//图片
                                {
                                    if (_playDatFile.nChn == x.Channel && !isPause)
                                    {
                                        if (UseSyncPlay)
                                        {
                                            Pause(true);
                                        }
                                        else
                                        {
                                            Pause(false);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                iEventAggregator.GetEvent<VideoRecordResumePlayEvent>().Publish(x.Channel);
                            }
                        });

                        // The panel playing the slowest channel is never left paused.
                        if ((_playFile.nChn != -1 ? _playFile.nChn : _playDatFile.nChn) == lsChnSec[0].Channel && isPause)
                        {
                            Pause(false);
                        }
                    }
                }
                catch
                {
                }

            }

        }
        /// <summary>
        /// Message callback from the native player, registered with this control's handle as the
        /// user pointer.
        /// </summary>
        private void MyFUNRealMsgCB(Int32 nMsg, IntPtr pUsr)
        {
            switch (nMsg)
            {
                case (int)GPSRealMsgEnum.MsgSessLimit:
                    SessionLimTryAgain(nMsg);
                    break;

                case (int)GPSRealMsgEnum.MsgStreamArrived:
                    break;

                case (int)GPSRealMsgEnum.MsgPlayFinished:
                    {
                        try
                        {
                            Console.WriteLine("NETMEDIA_REAL_MSG_PLAY_FINISHED: -16  FileName:" + PlayFileName);
                            // After 100 ms a worker task stops the session and publishes
                            // RecordPlayStop, which the DataEvent handler in MsgSubscribe also
                            // receives.
                            Task.Factory.StartNew(() =>
                            {
                                Thread.Sleep(100);
                                StopPlay();
                                iEventAggregator.GetEvent<DataEvent>().Publish(new DataObj
                                {
                                    Module = (int)DataModule.RecordPlay,
                                    Code = (int)DataCode.RecordPlayStop,
                                    ExtendObj = PlayFileName
                                });
                            });
                        }
                        catch (Exception ex)
                        {
                            CommonHelper.LogDebug("MyFUNRealMsgCB:" + ex.Message);
                        }
                        break;
                    }
                case (int)GPSRealMsgEnum.MsgFinished:
                    Console.WriteLine("NETMEDIA_REAL_MSG_FINISHED: -12  FileName:" + PlayFileName);
                    break;
                case (int)GPSRealMsgEnum.MsgPswd:
                    if (_playHandle > 0)
                    {
                        string errormsg = string.Empty;
                        // A non-empty Pwd means a password was already sent for this session, so
                        // the dialog shows the authorization-failed text.
                        if (Pwd != string.Empty)
                        {
                            errormsg = ResourceHelper.FindKey("AuthorizeFailed");
                        }
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            var pass = new PasswordWindow();
                            pass.TitleName = string.Format("{0} CH{1} ", CurrDeviceModel.DevName, CurrPlayChn + 1);
                            pass.ErrorMsg = errormsg;
                            if (pass.ShowDialog() == true)
                            {
                                Pwd = pass.RecordPwd;
                                // A cancelled dialog clears Pwd, so the next prompt counts as a
                                // first request again.
                                if (pass.Cancel)
                                {
                                    Pwd = string.Empty;
                                }
                                else
                                {
                                    NETMEDIA_PBSetPassword(_playHandle, Pwd);
                                }

                            }
                        });

                    }
                    break;

                case (int)GPSRealMsgEnum.MsgErr:
                    // Reported as a store network error, using the fixed PLAY_ERR_STORE_NET_ERROR
                    // code.
                    ShowTip(ErrorHelper.GetErrorString(nMsg, (int)GPSNetSdkError.PLAY_ERR_STORE_NET_ERROR));
                    break;
            }
        }

        /// <summary>
        /// The first session-limit message after a file list opens reopens the same file once. The
        /// next one resets the counter and shows a try-again-later tip, so retries alternate with
        /// tips.
        /// </summary>
        private void SessionLimTryAgain(Int32 nMsg)
        {
            if (tryTime == 0)
            {
                tryTime++;
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    if (_playFile.szFile != null && _playFile.szDevIDNO != null)
                    {
                        Play(_playFile);
                    }
                    else if (_playDatFile.szFile != null && _playDatFile.szDevIDNO != null)
                    {
                        PlayDat(_playDatFile);
                    }
                });
            }
            else
            {
                tryTime = 0;
                ShowTip(ErrorHelper.GetErrorString(nMsg, (int)GPSNetSdkError.PLAY_ERR_STORE_NET_ERROR) + ResourceHelper.FindKey("PleaseTryAgainLater"));
            }
        }

        /// <summary>提示
        /// 提示
        /// </summary>
        /// <param name="msg"></param>
        private void ShowTip(string msg)
        {
            // Publishes the tip from the UI thread; callers may be native or background threads.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                iEventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
                {
                    Message = msg
                });
            });
        }

        /// <summary>清除地图上的点
        /// 清除地图上的点
        /// </summary>
        private void ClearVehicleOnMap()
        {
            // Does nothing before a session has set CurrDeviceModel; otherwise it removes this
            // device's marker by nID.
            if (CurrDeviceModel == null)
            {
                return;
            }

            iEventAggregator.GetEvent<RecordDeleteVehicleEvent>().Publish(CurrDeviceModel.nID);
        }
        /// <summary>停止当前播放
        /// </summary>
        public void StopPlay()
        {
            // Stopping the timer first means no progress messages are published for a handle that
            // is closing.
            tGetPlayAndDown.Stop();
            ClearVehicleOnMap();
            if (ChnAndSecColl != null)
            {
                if (ChnAndSecColl.Count > 0)
                {
                    try
                    {
                        RecordChnAndSec chnsec = null;
                        foreach (var item in ChnAndSecColl)
                        {
                            // Finds this panel's channel entry; if several entries match, the last
                            // one wins.
                            if ((_playFile.nChn != -1 ? _playFile.nChn : _playDatFile.nChn) == item.Channel)
                            {
                                chnsec = item;
                            }
                        }

                        if (chnsec != null)
                        {
                            var kept = new List<RecordChnAndSec>();
                            RecordChnAndSec taken;
                            // BlockingCollection has no remove-by-item, so items are taken until
                            // the match is found and the others are added back. Example: A, B, C
                            // with B as the match takes A and then B, and re-adds A, leaving C and
                            // A.
                            while (ChnAndSecColl.TryTake(out taken) && taken != chnsec)
                                kept.Add(taken);
                            kept.ForEach(k => ChnAndSecColl.Add(k));
                        }
                    }
                    catch
                    {
                    }
                }
            }

            if (_playHandle != 0)
            {
                // The field is zeroed before the native stop and close calls, so wrappers and
                // callbacks that check _playHandle do nothing from this point on.
                Int32 iTmpPlayHandle = _playHandle;
                _playHandle = 0;
                Console.WriteLine("_playHandle:" + iTmpPlayHandle);
                NETMEDIA_PBStopPlayback(iTmpPlayHandle);
                NETMEDIA_PBClosePlayback(iTmpPlayHandle);

                // A Stop shows the play button so the file can be replayed; a Clear hides it.
                if (_playStatuEnum != PlayStatuEnum.Clear)
                {
                    Invoke(new Action(() =>
                    {
                        pcbPlay.Visible = true;
                        Refresh();
                    }));
                }
                else
                {
                    Invoke(new Action(() =>
                    {
                        pcbPlay.Visible = false;
                        Refresh();
                    }));
                }
            }

            // Runs even when there was no handle, so the default background always comes back.
            Invoke(new Action(() =>
            {
                BackgroundImage = DefaultVideoBackground;
                Refresh();
            }));
        }

        /// <summary>
        /// Saves a BMP of the current frame and returns its full path, or an empty string without a
        /// session. isNotice false skips the log entry and the tip.
        /// </summary>
        public string TakePhoto(bool isNotice = true)
        {
            if (_playHandle != 0)
            {
                // The video file is tried first; if it has no device ID, the dat file is used.
                var file = _playFile.ToVedioFile(true, true);
                if (file == null || string.IsNullOrEmpty(file.DevIDNO))
                {
                    file = ModelHelper.DatToVedioFile(_playDatFile, true, true, false);
                }
                var deviceInfo = DeviceManager.Instance.GetDevice(file.DevIDNO);
                // Uses the device's configured channel name when the index is in range, otherwise
                // CHn counting from 1: channel 3 on a device with 2 names becomes CH4.
                file.ChnanelName = file.Chnanel < deviceInfo.Channels.Length
                    ? deviceInfo.Channels[file.Chnanel]
                    : string.Format("CH{0}", file.Chnanel + 1);

                var tmpPath = _path + deviceInfo.DevNameID + "\\" + DateTime.Now.GetShortStr() + "\\";
                if (!Directory.Exists(tmpPath))
                    Directory.CreateDirectory(tmpPath);

                var tmpPicPath = tmpPath + file.ChnanelName + "-" + DateTime.Now.GetShortStr() + "-" + DateTime.Now.ToString("HHmmss") + ".bmp";

                // Creates an empty file so that the path exists before the native capture writes
                // the image into it.
                File.Create(tmpPicPath).Close();

                var realPath = Path.GetFullPath(tmpPicPath);

                //截图
                var iStatus = NETMEDIA_PBCaptureBMP(_playHandle, realPath);
                // A return of 0 from the capture counts as success; any other value is logged as
                // failure.
                var status = iStatus == 0 ? ResourceHelper.FindKey("RecordCaptureSuc") : ResourceHelper.FindKey("RecordCaptureFail");

                if (isNotice)
                {
                    iEventAggregator.GetEvent<AddSnapShotLogEvent>().Publish(new SnapshotEventModel
                    {
                        Index = -1,
                        EventTime = DateTime.Now,
                        DevName = deviceInfo.DevName,
                        ChannelName = file.ChnanelName,
                        SnapshotType = ResourceHelper.FindKey("RecordCaptureType"),
                        Status = status,
                        FilePath = realPath.ToUpper()
                    });

                    if (File.Exists(tmpPicPath))
                    {
                        iEventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
                        {
                            Message = ResourceHelper.FindKey("SnapshotSuccessTip") + "  " + tmpPicPath,
                        });
                    }
                }
                // The path is returned whether or not the capture succeeded.
                return realPath;
            }

            return string.Empty;
        }

        public void IFramePlay(bool val)
        {
            if (_playHandle != 0)
            {
                NETMEDIA_PBSetPlayIFrame(_playHandle, val);
            }
        }

        /// <summary>
        /// isPause changes only when a handle exists, so it keeps its old value after the session
        /// closes.
        /// </summary>
        public void Pause(bool val)
        {
            if (_playHandle != 0)
            {
                isPause = val;
                NETMEDIA_PBPause(_playHandle, val);
            }
        }

        public void SetPlaySound(Int32 val)
        {
            if (_playHandle != 0)
            {
                NETMEDIA_PBPlaySound(_playHandle, val);
            }
        }


        public void SetMosaic()
        {
        }

        public void SetVol(UInt16 val)
        {
            if (_playHandle != 0)
            {
                NETMEDIA_PBSetVolume(_playHandle, val);
            }
        }

        public void SetPlayFast(Int32 num)
        {
            // Clamps the rate to -4..4, e.g. 7 becomes 4 and -9 becomes -4.
            num = Math.Min(Math.Max(num, -4), 4);
            if (_playHandle != 0)
            {
                NETMEDIA_PBSetPlayRate(_playHandle, num);
            }
        }

        /// <summary>
        /// Rate setter for storage-server playback. When the previous stored rate was negative, the
        /// rate is first put back to 0; the new value is then stored in slowNum and applied.
        /// </summary>
        public void SetPlayFastRate(int num)
        {
            if (_playHandle != 0)
            {
                if (slowNum < 0)
                {
                    NETMEDIA_PBSetPlayRate(_playHandle, 0);
                }
                slowNum = num;
                NETMEDIA_PBSetPlayRate(_playHandle, num);
            }
        }

        public void SetPlaySlow(Int32 num)
        {
            if (_playHandle != 0)
            {
                NETMEDIA_PBSetPlayRate(_playHandle, num);
            }
        }
        public void SetPlayIFrameSlow(Int32 num)
        {
            // Clamps to 0..5, e.g. 8 becomes 5.
            num = Math.Min(Math.Max(num, 0), 5);
            if (_playHandle != 0)
            {
                NETMEDIA_PBSetIFrameBack(_playHandle, num);
            }
        }

        public int GetPlayTime()
        {
            // -1 means no session; otherwise the native call fills in the value.
            var nPlaySeconds = -1;
            if (_playHandle != 0)
            {
                NETMEDIA_PBGetPlayTime(_playHandle, ref nPlaySeconds);
            }

            return nPlaySeconds;
        }

        public int GetDownTime()
        {
            var nPlaySeconds = -1;
            if (_playHandle != 0)
            {
                NETMEDIA_PBGetDownTime(_playHandle, ref nPlaySeconds);
            }

            return nPlaySeconds;
        }

        /// <summary>
        /// </summary>
        /// <param name="nMinSecond"></param>
        public void SetPlayTime(int nMinSecond)
        {
            // The position is in ms, as the callers pass it. The map marker is cleared so the next
            // GPS packet redraws the vehicle at the new time.
            if (_playHandle != 0)
            {
                NETMEDIA_PBSetPlayTime(_playHandle, nMinSecond);
                ClearVehicleOnMap();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes designer components; the native session is closed only through StopPlay.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a 50x50 transparent play button that starts hidden and is repositioned
        /// on resize, inside a 411x342 control.
        /// </summary>
        private void InitializeComponent()
        {
            this.pcbPlay = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pcbPlay)).BeginInit();
            this.SuspendLayout();

            this.pcbPlay.BackColor = System.Drawing.Color.Transparent;
            this.pcbPlay.Location = new System.Drawing.Point(167, 145);
            this.pcbPlay.Name = "pcbPlay";
            this.pcbPlay.Size = new System.Drawing.Size(50, 50);
            this.pcbPlay.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pcbPlay.TabIndex = 2;
            this.pcbPlay.TabStop = false;
            this.pcbPlay.Visible = false;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pcbPlay);
            this.Name = "PlayCtl";
            this.Size = new System.Drawing.Size(411, 342);
            ((System.ComponentModel.ISupportInitialize)(this.pcbPlay)).EndInit();
            this.ResumeLayout(false);

        }

        #region CodeInitialize

        private IContainer components;
        /// <summary>
        /// Overlay play button. StopPlay shows it after a Stop, ClearPlay hides it, and clicking it
        /// replays the remembered file.
        /// </summary>
        public PictureBox pcbPlay;

        #endregion CodeInitialize
    }
}
