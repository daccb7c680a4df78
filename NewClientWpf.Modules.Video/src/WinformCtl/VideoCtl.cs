/*
 * Runs one video pane of the preview grid as a WinForms control. StartPlay opens a live stream for
 * the device channel in PlayInfoModel through MediaNetLIB and an AvdecoderLIB handle that draws
 * into this control's window, then registers RealData and RealMsg so native callbacks push frames
 * into the decoder and report connection state. A one-second flow timer, run on the UI thread,
 * rebuilds the title through SetTitle and stops the stream when the configured idle or disconnect
 * time runs out. StopPlay closes callbacks, stream and decoder, and ClearPlay also drops the model
 * so the pane becomes empty. The pane moves between NoStatu (empty), Stop (model kept, play button
 * shown) and Play through _playStatu, and a handle of 0 means nothing is open. Outside polling, a
 * started pane is stored under its Index in the current tab's dicPlayInfoModels and saved;
 * dragging between panes swaps those entries, and a polling timer replaces the stream in turn.
 */
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using System.Timers;
using NewClientWpf.Apis;
using NewClientWpf.Controls;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Modules.Video.Event;
using NewClientWpf.Modules.Video.Manage;
using NewClientWpf.Modules.Video.VidoeWindows;
using NewClientWpf.Modules.Video.View;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Commands;
using Prism.Events;
using Color = System.Drawing.Color;
using Control = System.Windows.Forms.Control;
using Image = System.Drawing.Image;
using MessageBox = System.Windows.Forms.MessageBox;
using Pen = System.Drawing.Pen;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using UserControl = System.Windows.Forms.UserControl;

namespace NewClientWpf.Modules.Video.WinformCtl
{
    /// <summary>
    /// 显示视频控制控件
    /// </summary>
    public partial class VideoCtl : UserControl
    {
        /// <summary>
        /// Shared by every pane: the Index of the pane where a left-button press began, or -1 when
        /// no drag is pending. MouseDown sets it, MouseEnter on another pane consumes it, and
        /// MouseUp clears it after a short delay.
        /// </summary>
        public static int StartIndex = -1;
        
        public Action OnDragWindow;

        /// <summary>
        /// Written by RealMsg on the native callback thread and read by the flow timer on the UI
        /// thread, hence volatile; true from a disconnect message until a message of 0 arrives or
        /// StopPlay resets it.
        /// </summary>
        private volatile bool _isTcpDisconnect;
        /// <summary>
        /// Counts flow-timer ticks, about one per second, while _isTcpDisconnect is set; compared
        /// against the configured disconnect timeout in minutes times 60.
        /// </summary>
        private volatile int _tcpDisconnectTime;
        private readonly IEventAggregator _eventAggregator;
        private readonly IAppSettingService _appSettingService;
        private readonly AppGlobalData _appGlobalData;
        /// <summary>
        /// Decoder handle from AVDEC_OpenPlayHandle; 0 means no decoder is open, and every decoder
        /// call in this class is guarded by that test.
        /// </summary>
        private int _avdPlayHandle;
        /// <summary>
        /// Network stream handle filled by NETMEDIA_OpenRealPlay or NETMEDIA_OpenRealPlay1078; 0
        /// means no stream, which StopPlay and TakePhoto both check before doing anything.
        /// </summary>
        private int _playHandle;
        /// <summary>
        /// Reused lookup key for RecordStatusHelper; DevId and ChannelIndex are overwritten before
        /// every lookup, so it never carries state between calls.
        /// </summary>
        private RecordKey _recordKey;
        /// <summary>
        /// Stream mode last applied to the decoder, compared with VideoMode.Realtime to place the
        /// check mark in the menus; ClearPlay sets it back to 0.
        /// </summary>
        public uint SteamMode;
        /// <summary>
        /// Working values for centring the play button, recomputed on every SizeChanged.
        /// </summary>
        private int _newHLocation;
        private int _newVLocation;
        /// <summary>
        /// What this pane plays: device, channel, stream and play type. Null means an empty pane;
        /// StopPlay keeps it so the play button can start the same channel again.
        /// </summary>
        public PlayInfoModel PlayInfoModel;
        /// <summary>
        /// One-second timer driving TimerFlowRate1_Elapsed; StartPlay enables it and StopPlay
        /// disables it.
        /// </summary>
        private System.Timers.Timer _timerFlowRate;
        /// <summary>
        /// Non-null while this pane cycles through a polling group; it changes the title format and
        /// the right-click menu, and stops StartPlay, StopPlay and ClearPlay from touching
        /// dicPlayInfoModels or publishing open state.
        /// </summary>
        public PollingGroupModel CurrentPollingGroupModel;
        /// <summary>
        /// Set at the end of StartPlay; the flow timer measures the alarm-link seconds and the idle
        /// auto-close from it.
        /// </summary>
        private DateTime _playStartTime;
        /// <summary>
        /// Whether this pane's sound is currently on; set from the tab's EnableVideoVoice in
        /// StartPlay and flipped by DoOpenOrCloseVoice.
        /// </summary>
        public bool CtlSoundMode;
        /// <summary>
        /// Recording flag of the playing channel, restored from RecordStatusHelper in StartPlay and
        /// updated by the record events subscribed in VideoCtl_Load.
        /// </summary>
        private bool _isRecoding;
        /// <summary>
        /// Alarm link whose auto-close timer is running; null means none. Read and written under
        /// _alarmLinkLocker.
        /// </summary>
        private VideoPreviewAlarmLinkEventParam _currentAlarmLink;
        /// <summary>
        /// Callbacks supplied by the host window: title text plus an alarm flag, alarm indicator on
        /// or off, and recording indicator on or off.
        /// </summary>
        public DSetTitle SetTitle;
        public DSetAlarm SetAlarm;
        public DSetRecordForeGround SetRecordForeGround;
        /// <summary>
        /// Sum of the raw per-second flow values since the last ClearPlay; the title shows it
        /// divided by 1024 as MB.
        /// </summary>
        private int _totalFlow;
        private System.Timers.Timer _alarmLinkAutoCloseTimer;
        /// <summary>
        /// Kept in fields because the native library holds them as callback pointers; a delegate
        /// referenced only by a local could be collected while native code still calls it.
        /// </summary>
        private MediaNetLIB.FUNRealDataCB DRealData;
        private MediaNetLIB.FUNRealMsgCB RealMsgCb;
        /// <summary>
        /// Items created on demand in ShowContextMenu or RefreshPlayMenu and inserted into a menu
        /// only once, checked with Items.Contains.
        /// </summary>
        private ToolStripMenuItem _openAllMenu;
        private ToolStripMenuItem setVeidoColorMenu;
        private ToolStripMenuItem subtitleMenu;
        private ToolStripMenuItem stopPollingMenu;
        /// <summary>
        /// Menu shown while a stream plays; it stays null until the first right-click, and
        /// ShowContextMenu uses that null as the signal to run InitMenus.
        /// </summary>
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem menuTrip;
        /// <summary>
        /// Menu shown when nothing plays or while polling; it carries the mode, size and title
        /// items plus the optional open-all and stop-polling entries.
        /// </summary>
        private ContextMenuStrip simpleMenu;
        private ToolStripMenuItem ShowModeItem;
        private ToolStripMenuItem RealTimeItem;
        private ToolStripMenuItem FluentItem;
        private ToolStripMenuItem ShowSizeItem;
        private ToolStripMenuItem FullScreenItem;
        private ToolStripMenuItem Screen43Item;
        private ToolStripMenuItem Screen169Item;
        private ToolStripMenuItem HideTitleItem;
        private ToolStripMenuItem StopAllItem;
        private ToolStripMenuItem SwitchVideoItem;
        private ToolStripMenuItem OpenVoiceItem;
        private ToolStripMenuItem CaptureItem;
        /// <summary>
        /// Items with a 1, 2 or 3 suffix belong to contextMenuStrip and their twins without suffix
        /// to simpleMenu; MenuItem_Click treats each pair as one command.
        /// </summary>
        private ToolStripMenuItem ShowModeItem1;
        private ToolStripMenuItem ShowSizeItem1;
        private ToolStripMenuItem HideTitleItem1;
        private ToolStripMenuItem RealTimeItem1;
        private ToolStripMenuItem FluentItem1;
        private ToolStripMenuItem FullScreenItem1;
        private ToolStripMenuItem Screen43Item2;
        private ToolStripMenuItem Screen169Item3;
        /// <summary>
        /// Polling timer, created in StartGroup or InitMenus, whichever runs first; both attach
        /// timerGroup_Tick by removing it and adding it again.
        /// </summary>
        private System.Windows.Forms.Timer timerGroup;
        /// <summary>
        /// Submenu of JT control commands, added only for JT devices; its eight children are marked
        /// one at a time by Show1078SelectedCmd.
        /// </summary>
        private ToolStripMenuItem videoControlMenu;
        private ToolStripMenuItem videoControlMenu1;
        private ToolStripMenuItem videoControlMenu2;
        private ToolStripMenuItem videoControlMenu3;
        private ToolStripMenuItem videoControlMenu4;
        private ToolStripMenuItem videoControlMenu5;
        private ToolStripMenuItem videoControlMenu6;
        private ToolStripMenuItem videoControlMenu7;
        private ToolStripMenuItem videoControlMenu8;
        private ToolStripMenuItem videoRecordMenu;
        /// <summary>
        /// Pane state: NoStatu is empty, Stop keeps the model with the play button visible, Play
        /// has open handles; StartPlay, StopPlay and ClearPlay are the only places here that move
        /// it.
        /// </summary>
        public PlayStatuEnum _playStatu = PlayStatuEnum.NoStatu;

        /// <summary>
        /// Theme value read in Init and RefreshTheme; picks the background and play-button images.
        /// </summary>
        private int _currentTheme = (int)Theme.Classic;

        /// <summary>
        /// Services are resolved before Init, which reads the theme setting and subscribes to
        /// events; InitTimer must run before any StartPlay or StopPlay, since both use
        /// _timerFlowRate.
        /// </summary>
        public VideoCtl()
        {
            InitializeComponent();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _appSettingService = ServiceLocator.Current.GetInstance<IAppSettingService>();
            _appGlobalData = ServiceLocator.Current.GetInstance<AppGlobalData>();

            // User painting with double buffering so the stretched background image repaints on
            // resize without flicker.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
                     ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor |
                     ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer |
                     ControlStyles.OptimizedDoubleBuffer, true);
            // The record and repaint subscriptions are made when the control loads, not here in
            // the constructor.
            Load += VideoCtl_Load;
            Init();
            InitEvent();
            InitTimer();
            IsMosaic = false;
        }

        #region Methods

        /// <summary>
        /// Position of this pane in the tab's grid; it is the key in dicPlayInfoModels and the
        /// value carried by selection, drag and full-screen events.
        /// </summary>
        public int Index { get; set; }
        /// <summary>
        /// Mirrors the decoder's mosaic flag; SetMosaic sets it, ClearMosaic and StopPlay clear it.
        /// </summary>
        public bool IsMosaic { get; set; }

        /// <summary>
        /// Tears down a running stream but keeps PlayInfoModel, leaving the pane in Stop with the
        /// play button shown.
        /// </summary>
        public void StopPlay()
        {
            // Only a playing pane goes further, so a second call, or a call on an empty pane,
            // returns here without side effects.
            if (_playStatu == PlayStatuEnum.Stop || _playStatu == PlayStatuEnum.NoStatu || _playHandle == 0)
            {
                return;
            }
            // Queues a repaint so the control paints its own background again where the decoder
            // was drawing.
            Invalidate();
            IsMosaic = false;
            if (_playHandle != 0)
            {
                // The three callbacks are cleared before the stream is stopped and closed, so the
                // native side no longer calls RealData or RealMsg with a handle that is being
                // closed.
                MediaNetLIB.NETMEDIA_SetRealDecUsrDataCallBack(_playHandle, Handle, null);
                MediaNetLIB.NETMEDIA_SetRealMsgCallBack(_playHandle, Handle, null);
                MediaNetLIB.NETMEDIA_SetRealDataCallBack(_playHandle, Handle, null);
                MediaNetLIB.NETMEDIA_StopRealPlay(_playHandle);
                MediaNetLIB.NETMEDIA_CloseRealPlay(_playHandle);
                // Disconnect tracking restarts at zero for the next stream; otherwise an old
                // outage would count against it.
                _isTcpDisconnect = false;
                _tcpDisconnectTime = 0;
                _playHandle = 0;
            }
            // The decoder closes after the network side, so no frame is fed into a closed decoder;
            // RealData also drops frames once this handle is 0.
            if (_avdPlayHandle != 0)
            {
                AvdecoderLIB.AVDEC_ClosePlayHandle(_avdPlayHandle);
                _avdPlayHandle = 0;
            }
            // The device is looked up only to rebuild the idle title.
            DeviceModel dev = DeviceManager.Instance.GetDevice(PlayInfoModel.DevID);
            _playStatu = PlayStatuEnum.Stop;
            _timerFlowRate.Enabled = false;
            string text = string.Empty; 
            
            // The title keeps the device name only for a channel within the device's channel count
            // and outside polling; otherwise an empty title is sent. Example: DevID "A", channel
            // name "CH1", empty VechileNo gives "A - CH1".
            if (PlayInfoModel.Channel < dev.ChannelNum)
            {
                var chName = CommonHelper.GetChannelName(dev.Channels, PlayInfoModel.Channel);
                if (CurrentPollingGroupModel == null)
                {
                    text = string.IsNullOrEmpty(dev.VechileNo) ? PlayInfoModel.DevID + " - " + chName : dev.VechileNo + " - " + chName;
                }
            }
            if (SetTitle != null) SetTitle(text, false);
            pcbPlay.Visible = true;

            // Polling panes do not report their closed state; other panes mark the model closed
            // and publish it so channel lists can update.
            if (CurrentPollingGroupModel == null)
            {
                PlayInfoModel.Open = false;
                _eventAggregator.GetEvent<RefreshOpenCloseVedioEvent>().Publish(PlayInfoModel);
            }
        }

        /// <summary>
        /// 恢复窗口状态
        /// </summary>
        /// <param name="playInfoModel">视频播放信息</param>
        public void RecoverPlayStatus(PlayInfoModel playInfoModel)
        {
            // Puts a saved model back into the pane in Stop state with its title, without opening
            // a stream; the user starts it with the play button.
            PlayInfoModel = playInfoModel;
            pcbPlay.Visible = true;
            string text = string.Empty;
            _playStatu = PlayStatuEnum.Stop;
            DeviceModel dev = DeviceManager.Instance.GetDevice(PlayInfoModel.DevID);
            // Here the range check uses the Channels array length and the raw array entry as the
            // name, unlike StopPlay which uses ChannelNum and GetChannelName.
            if (PlayInfoModel.Channel < dev.Channels.Length)
            {
                var chName = dev.Channels[PlayInfoModel.Channel];
                text = string.IsNullOrEmpty(dev.VechileNo)
                    ? PlayInfoModel.DevID + " - " + chName
                    : dev.VechileNo + " - " + chName;
            }
            if (SetTitle != null) SetTitle( text,false);
        }

        /// <summary>
        /// 实时与非实时视频模式设置
        /// </summary>
        /// <param name="mode">视频模式:2-实时;3-流畅</param>
        public void SetStreamMode(uint mode, bool isFromMenu = false)
        {
            // Only changes anything when a decoder is open. Callers other than the menu are
            // ignored unless the pane is playing; StartPlay passes isFromMenu true because it
            // calls this before _playStatu becomes Play.
            if (_avdPlayHandle != 0)
            {
                if (_playStatu != PlayStatuEnum.Play && !isFromMenu)
                {
                    return;
                }
                AvdecoderLIB.AVDEC_SetStreamMode(_avdPlayHandle, mode);
                // SteamMode changes only when the decoder accepted the call; the menu handlers
                // assign it again themselves.
                SteamMode = mode;
            }
        }

        /// <summary>
        /// 马赛克设置
        /// </summary>
        /// <param name="fLeftTopHeightScale">指定区域左上角高度占视频窗口高度的比例，范围0~1,如1/2-0.5</param>
        /// <param name="fLeftTopWidthScale">指定区域左上角宽度占视频窗口宽度的比例，范围0~1,如1/2-0.5</param>
        /// <param name="fRightBottomHeightScale">指定区域右下角高度占视频窗口高度的比例，范围0~1,如3/4-1</param>
        /// <param name="fRightBottomWidthScale">指定区域右下角宽度占视频窗口宽度的比例，范围0~1,如3/4-1</param>
        /// <param name="level">level:0-40,为1～5级马赛克</param>
        public void SetMosaic(float fLeftTopHeightScale,float fLeftTopWidthScale,  float fRightBottomHeightScale, float fRightBottomWidthScale,int level = 5)
        {
            // Flag, level and area are sent in that order to an open decoder; with no decoder
            // nothing happens and IsMosaic stays as it was. Example: scales 0.5, 0.5, 1, 1 cover
            // the lower-right quarter of the picture.
            if (_avdPlayHandle != 0)
            {
                AvdecoderLIB.AVDEC_SetMosaicFlag(_avdPlayHandle, 1);
                AvdecoderLIB.AVDEC_SetMosaicLevel(_avdPlayHandle, level);
                AvdecoderLIB.AVDEC_SetMosaicAreaScale(_avdPlayHandle,fLeftTopHeightScale,fLeftTopWidthScale, fRightBottomHeightScale, fRightBottomWidthScale);
                IsMosaic = true;
            }
        }

        /// <summary>
        /// 清除马赛克
        /// </summary>
        public void ClearMosaic()
        {
            // Only the flag is switched off; nothing happens without an open decoder.
            if(_avdPlayHandle != 0)
            {
                AvdecoderLIB.AVDEC_SetMosaicFlag(_avdPlayHandle, 0);
                IsMosaic = false;
            }
        }

        /// <summary>
        /// 视频拍照
        /// </summary>
        /// <returns>返回图片路径</returns>
        public string TakePhoto(string vechileNo,string devId,string devName)
        {
            // Saves a screenshot of the pane as a .bmp and returns its full path, or an empty
            // string when no stream is open or any step throws.
            IAppSettingService appSettingService = ServiceLocator.Current.GetInstance<IAppSettingService>();
            try
            {
                if (_playHandle != 0)
                {
                    // Default folder is the root of the application's drive plus
                    // GPS_DOWNLOAD\CAPTURE_IMAGE; with the application under D:\App it is
                    // D:\GPS_DOWNLOAD\CAPTURE_IMAGE.
                    var defaultPictureDir = appSettingService.GetAppSetting("CONFIG", "IMGPATH", Path.Combine(Path.Combine(Path.GetPathRoot(AppDomain.CurrentDomain.BaseDirectory), "GPS_DOWNLOAD"), "CAPTURE_IMAGE"));

                    // For a path with a drive letter, the text before the first colon must match a
                    // drive that is not a CD-ROM. Example: "E:\pics" with no E drive gives null,
                    // so the default path is used, saved back to CONFIG/IMGPATH and announced with
                    // RefreshAppSetting.
                    if (defaultPictureDir.Contains(":"))
                    {
                        string diskName = defaultPictureDir.Split(':')[0];
                        var drive = DriveInfo.GetDrives().ToList().FirstOrDefault(x => x.Name.Contains(diskName) && x.DriveType != DriveType.CDRom);

                        if (drive == null)
                        {
                            defaultPictureDir = Path.Combine(Path.GetPathRoot(AppDomain.CurrentDomain.BaseDirectory), "GPS_DOWNLOAD", "CAPTURE_IMAGE");
                            appSettingService.SetAppSetting("CONFIG", "IMGPATH", defaultPictureDir);
                            _eventAggregator.GetEvent<RefreshAppSetting>().Publish("CONFIG");
                        }
                    }

                    // Folder layout is base\vehicle(devId)\short date\, created when missing.
                    string path = defaultPictureDir + "\\" + vechileNo + "(" + devId + ")\\" + DateTime.Now.GetShortStr() + "\\";
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }

                    string filename = path + string.Format("{0}-{1}-{2:HHmmss}.bmp", devName, DateTime.Now.GetShortStr(), DateTime.Now);

                    // The empty file created here is overwritten by bitmap.Save below.
                    File.Create(filename).Close();
                    string fullPath = Path.GetFullPath(filename);

                    // CopyFromScreen copies the screen pixels inside this control's on-screen
                    // rectangle at its current size, which is whatever the decoder has drawn
                    // there.
                    Bitmap bitmap = new Bitmap(Width, Height);
                    Graphics g = Graphics.FromImage(bitmap);
                    g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                    g.CopyFromScreen(PointToScreen(Point.Empty), Point.Empty, new Size(Width, Height));
                    bitmap.Save(fullPath);
                    return fullPath;
                }
            }
            catch (Exception ex)
            {
                // The error is logged and the method returns an empty string.
                CommonHelper.Info(ex.Message + "\r\n" + ex.StackTrace);
            }
            return string.Empty;
        }

        /// <summary>
        /// 停止轮巡通道
        /// </summary>
        public void StopPolling()
        {
            // Does nothing outside polling; otherwise it tells the polling list to refresh, then
            // stops the timer and empties the pane.
            if (CurrentPollingGroupModel != null)
            {
                _eventAggregator.GetEvent<RefreshPollingListMenu>().Publish(CurrentPollingGroupModel);
                CloseGroup();
            }
        }

        /// <summary>
        /// 开启轮巡
        /// </summary>
        /// <param name="groupModel">轮巡组数据模型</param>
        public void StartGroup(PollingGroupModel groupModel)
        {
            // A group with no children is ignored and no timer starts.
            if (groupModel.Childs.Count == 0)
                return;
            if (timerGroup == null)
            {
                timerGroup = new System.Windows.Forms.Timer(components);
            }
            // Remove then add keeps exactly one handler, even if StartGroup or InitMenus already
            // attached it.
            timerGroup.Tick -= timerGroup_Tick;
            timerGroup.Tick += timerGroup_Tick;
            CurrentPollingGroupModel = groupModel;
            // First tick comes after one second; each tick then sets the next interval itself.
            timerGroup.Interval = 1000;
            timerGroup.Enabled = true;
        }

        /// <summary>
        /// 关闭轮巡
        /// </summary>
        public void CloseGroup()
        {
            // CurrentPollingGroupModel is cleared before ClearPlay, so ClearPlay takes its
            // non-polling path and removes any dicPlayInfoModels entry under this Index.
            timerGroup.Enabled = false;
            CurrentPollingGroupModel = null;
            if (PlayInfoModel != null)
            {
                ClearPlay();
            }
        }

        /// <summary>
        /// Plays the child at NextIndex and advances NextIndex with wrap-around. Example: with 3
        /// children and NextIndex 2, the next value is 0.
        /// </summary>
        private void timerGroup_Tick(object sender, EventArgs e)
        {
            var groupModel = CurrentPollingGroupModel.Childs[CurrentPollingGroupModel.NextIndex];
            DeviceModel device = DeviceManager.Instance.GetDevice(groupModel.DevID);
            // Children whose device is offline, missing or in arrears are skipped and the next one
            // is tried after 100 ms.
            if (device?.IOnline == 1 && !CommonHelper.IsArrear(device))
            {
                StopPlay();
                // Stream mode comes from VideoParaHelper.Steam; unparsable text leaves steamNum at
                // 0.
                int.TryParse(VideoParaHelper.Steam, out var steamNum);
                PlayInfoModel = new PlayInfoModel()
                {
                    SteamMode = steamNum,
                   DevID = CurrentPollingGroupModel.Childs[CurrentPollingGroupModel.NextIndex].DevID,
                    Channel = (int) CurrentPollingGroupModel.Childs[CurrentPollingGroupModel.NextIndex].ChannelID
                };
                // A child the user may not view is also skipped after 100 ms; a played child stays
                // for TimeInterval seconds, so "10" gives 10000 ms. int.Parse throws on
                // non-numeric text.
                if (HasRightsToViewPrivacyChannels(PlayInfoModel.Channel, device))
                {
                    StartPlay();
                    timerGroup.Interval = int.Parse(CurrentPollingGroupModel.TimeInterval)*1000;
                }
                else
                {
                    timerGroup.Interval = 100;
                }
                if (CurrentPollingGroupModel.NextIndex + 1 >= CurrentPollingGroupModel.Childs.Count)
                {
                    CurrentPollingGroupModel.NextIndex = 0;
                }
                else
                {
                    CurrentPollingGroupModel.NextIndex++;
                }
            }
            else
            {
                if (CurrentPollingGroupModel.NextIndex + 1 >= CurrentPollingGroupModel.Childs.Count)
                {
                    CurrentPollingGroupModel.NextIndex = 0;
                }
                else
                {
                    CurrentPollingGroupModel.NextIndex++;
                }
                timerGroup.Interval = 100;
            }
        }

        /// <summary>
        /// 是否有权限查看隐私通道
        /// </summary>
        private bool HasRightsToViewPrivacyChannels(int channel, DeviceModel device)
        {
            // True when the device's PrivacyChannels.ChannelEnable returns false for the channel,
            // when the user holds the PrivacyChannel permission, or when UsrLevel is 0.
            return !device.PrivacyChannels.ChannelEnable(channel, false)
                   || UserPrivilegeManager.Instance.HasPermission(PermissionCode.PrivacyChannel)
                   || UserPrivilegeManager.Instance.UsrLevel == 0;
        }

        private void VideoCtl_Load(object sender, EventArgs e)
        {
            // Every pane subscribes, so one GetLastScreenEvent makes all panes redraw their last
            // frame.
            _eventAggregator.GetEvent<GetLastScreenEvent>().Subscribe(data => GetLastFrameToRefreshVideoWindow());
            _eventAggregator.GetEvent<VideoRecordCmdEvent>().Subscribe(data =>
            {
                // Only the pane holding that device and channel takes the new recording state, and
                // it updates the indicator on the UI thread.
                if (PlayInfoModel != null && PlayInfoModel.DevID.Equals(data.DevID) && PlayInfoModel.Channel == data.Channel)
                {
                    _isRecoding = data.Action;
                    DispatcherHelper.CheckBeginInvokeOnUI(() => SetRecordForeGround?.Invoke(_isRecoding));
                }
            });
            _eventAggregator.GetEvent<VideoRecordCmdV2Event>().Subscribe(data =>
            {
                // The V2 event is published by this class's own record menu; only a playing pane
                // on that channel updates the flag, and the indicator was already changed before
                // the event was sent.
                if (_playStatu == PlayStatuEnum.Play && _playHandle != 0 && PlayInfoModel.DevID.Equals(data.DevID) && PlayInfoModel.Channel == data.Channel)
                {
                    _isRecoding = data.Action;
                }
            });
        }

        private void Init()
        {
            // On a parse failure TryParse writes 0 into _currentTheme, replacing the Classic
            // default given to the field.
            int.TryParse(_appSettingService.GetAppSetting("UI", "THEME", ((int)Theme.Classic).ToString()), out _currentTheme);
            DefaultVideoBackground = GetBackgroundImageByTheme(_currentTheme);
            BackgroundImageLayout = ImageLayout.Stretch;
            pcbPlay.Image = GetNormalPlayImageByTheme(_currentTheme);
            BackgroundImage = DefaultVideoBackground;
            _playStatu = PlayStatuEnum.NoStatu;
            Click += VideoCtl_Click;
            MouseDown += VideoCtl_MouseDown;
            MouseMove += VideoCtl_MouseMove;
            MouseEnter += VideoCtl_MouseEnter;
            MouseUp += VideoCtl_MouseUp;
            AllowDrop = true;
            // Runs on the publishing thread when the shell closes and disables both timers so
            // neither ticks afterwards.
            _eventAggregator.GetEvent<ClosingShellEvent>().Subscribe(data =>
            {
                if (_timerFlowRate != null)
                {
                    _timerFlowRate.Enabled = false;
                }
                if (_alarmLinkAutoCloseTimer != null)
                {
                    _alarmLinkAutoCloseTimer.Enabled = false;
                }
            }, ThreadOption.PublisherThread);
        }

        #region 拖拽与右键菜单
        /// <summary>
        /// A left press marks this pane as a possible drag source; any other button cancels the
        /// drag.
        /// </summary>
        private void VideoCtl_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                StartIndex = Index;
                DeviceManager.IsMoudeDown = true;
            }
            else
            {
                StartIndex = -1;
                DeviceManager.IsMoudeDown = false;
            }
        }

        /// <summary>
        /// 拖拽到当前窗口时交换播放位置
        /// </summary>
        private void VideoCtl_MouseEnter(object sender, EventArgs e)
        {
            // A drag counts only if the mouse moved while pressed (CanDrapChannel); the flag and
            // StartIndex are cleared first so one drag produces one swap.
            if (StartIndex == -1 || !DeviceManager.CanDrapChannel)
            {
                return;
            }
            DeviceManager.CanDrapChannel = false;
            int startIndex = StartIndex;
            StartIndex = -1;
            _eventAggregator.GetEvent<VideoChangeIndexEvent>().Publish(new VideoChangeIndexModel
            {
                StartIndex = startIndex,
                TargetIndex = Index
            });

            // Stored models follow the drag: both present are swapped, one present is moved to the
            // other index. Example: start 2 holds A and target 5 is empty, so the result is {5:
            // A}. The settings are saved in each case.
            var playInfos = VideoTabManager.Instance.Current.dicPlayInfoModels;
            bool hasStart = playInfos.ContainsKey(startIndex);
            bool hasTarget = playInfos.ContainsKey(Index);
            if (hasStart && hasTarget)
            {
                var startModel = playInfos[startIndex];
                playInfos[startIndex] = playInfos[Index];
                playInfos[Index] = startModel;
                SettingManager.Save();
            }
            else if (hasStart)
            {
                var startModel = playInfos[startIndex];
                playInfos.Remove(startIndex);
                playInfos.Add(Index, startModel);
                SettingManager.Save();
            }
            else if (hasTarget)
            {
                var targetModel = playInfos[Index];
                playInfos.Remove(Index);
                playInfos.Add(startIndex, targetModel);
                SettingManager.Save();
            }
        }

        /// <summary>
        /// Movement with the button down arms the drag and shows the move cursor.
        /// </summary>
        private void VideoCtl_MouseMove(object sender, MouseEventArgs e)
        {
            if (DeviceManager.IsMoudeDown)
            {
                DeviceManager.CanDrapChannel = true;
                Cursor = Cursors.SizeAll;
            }
        }

        private void VideoCtl_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (DeviceManager.CanDrapChannel)
                {
                    Cursor = Cursors.Default;
                }
                DeviceManager.IsMoudeDown = false;
                // StartIndex stays set for about 50 ms after release and is then reset from a pool
                // thread, so a MouseEnter raised in that window still sees the source index.
                Task.Run(() =>
                {
                    System.Threading.Thread.Sleep(50);
                    StartIndex = -1;
                });
            }
            else if (e.Button == MouseButtons.Right)
            {
                // A right click opens the menu at the cursor.
                ShowContextMenu(e.Location);
            }
        }

        /// <summary>
        /// 根据播放状态显示右键菜单
        /// </summary>
        private void ShowContextMenu(Point location)
        {
            // Builds both menus on the first call, refreshes labels and check marks, then shows
            // one menu: simpleMenu with stop-polling while polling, the full menu while playing,
            // otherwise simpleMenu.
            if (contextMenuStrip == null)
            {
                InitMenus();
            }
            var titleText = VideoTabManager.Instance.IsShowTitle
                ? ResourceHelper.FindKey("VideoHiddenTitle")
                : ResourceHelper.FindKey("VideoShowTitle");
            HideTitleItem.Text = titleText;
            HideTitleItem1.Text = titleText;

            bool isRealtime = SteamMode == (uint)VideoMode.Realtime;
            RealTimeItem.Image = isRealtime ? VideoResource.selected : null;
            RealTimeItem1.Image = isRealtime ? VideoResource.selected : null;
            FluentItem.Image = isRealtime ? null : VideoResource.selected;
            FluentItem1.Image = isRealtime ? null : VideoResource.selected;

            // Only 0 (full), 4 (4:3) and 16 (16:9), the values MenuItem_Click stores, move the
            // check marks; any other value leaves them as they were.
            int aspectRatio = VideoTabManager.Instance.AspectRatio;
            if (aspectRatio == 0 || aspectRatio == 4 || aspectRatio == 16)
            {
                FullScreenItem.Image = aspectRatio == 0 ? VideoResource.selected : null;
                FullScreenItem1.Image = aspectRatio == 0 ? VideoResource.selected : null;
                Screen43Item.Image = aspectRatio == 4 ? VideoResource.selected : null;
                Screen43Item2.Image = aspectRatio == 4 ? VideoResource.selected : null;
                Screen169Item.Image = aspectRatio == 16 ? VideoResource.selected : null;
                Screen169Item3.Image = aspectRatio == 16 ? VideoResource.selected : null;
            }

            OpenVoiceItem.Text = CtlSoundMode
                ? ResourceHelper.FindKey("VideoOffVoice")
                : ResourceHelper.FindKey("VideoOnVoice");

            // While polling, the play menu is never shown, even if a stream is running.
            if (CurrentPollingGroupModel != null)
            {
                if (!simpleMenu.Items.Contains(stopPollingMenu))
                {
                    stopPollingMenu = CreateMenuItem("StopPollingGroup", "VideoStopPolling");
                    simpleMenu.Items.Insert(0, stopPollingMenu);
                }
                if (simpleMenu.Items.Count > 0)
                {
                    simpleMenu.Show(this, location);
                }
                return;
            }

            if (PlayInfoModel != null && _playStatu == PlayStatuEnum.Play)
            {
                RefreshPlayMenu();
                contextMenuStrip.Show(this, location);
                return;
            }

            // A stopped pane offers opening all channels of its device; an empty pane loses both
            // the open-all and stop-polling entries.
            if (_playStatu == PlayStatuEnum.Stop)
            {
                if (!simpleMenu.Items.Contains(_openAllMenu))
                {
                    _openAllMenu = CreateMenuItem("_openAllMenu", "VideoOpneAllChannel");
                    simpleMenu.Items.Insert(0, _openAllMenu);
                }
            }
            else
            {
                if (simpleMenu.Items.Contains(_openAllMenu))
                {
                    simpleMenu.Items.Remove(_openAllMenu);
                }
                if (simpleMenu.Items.Contains(stopPollingMenu))
                {
                    simpleMenu.Items.Remove(stopPollingMenu);
                }
            }
            simpleMenu.Show(this, location);
        }

        /// <summary>
        /// 刷新播放中的右键菜单项
        /// </summary>
        private void RefreshPlayMenu()
        {
            // The channel submenu is rebuilt on each show. Item names are "devID_index", parsed
            // back in MenuItem_Click, and a null channel name shows as CH plus index+1; index 2
            // becomes "CH3".
            DeviceModel dev = DeviceManager.Instance.GetDevice(PlayInfoModel.DevID);
            SwitchVideoItem.DropDownItems.Clear();
            for (int i = 0; i < dev.Channels.Length; i++)
            {
                var channelItem = new ToolStripMenuItem
                {
                    Name = dev.DevID + "_" + i,
                    Text = dev.Channels[i] ?? string.Format("CH{0}", i + 1),
                    Tag = "CH"
                };
                channelItem.Click += MenuItem_Click;
                if (i == PlayInfoModel.Channel)
                {
                    channelItem.Image = VideoResource.selected;
                }
                SwitchVideoItem.DropDownItems.Add(channelItem);
            }

            // The record item is added once when the user has the permission, and its text follows
            // _isRecoding on each show.
            if (UserPrivilegeManager.Instance.HasPermission(PermissionCode.Recording, "monitor.menus.record"))
            {
                if (!contextMenuStrip.Items.Contains(videoRecordMenu))
                {
                    videoRecordMenu = CreateMenuItem("videoRecordMenu", "VideoStartRecord");
                    contextMenuStrip.Items.Add(videoRecordMenu);
                }
                videoRecordMenu.Text = _isRecoding
                    ? ResourceHelper.FindKey("VideoStopRecord")
                    : ResourceHelper.FindKey("VideoStartRecord");
            }

            // The picture-settings item is added once and kept from then on.
            if (!contextMenuStrip.Items.Contains(setVeidoColorMenu))
            {
                setVeidoColorMenu = CreateMenuItem("SetVeidoColorMenu", "VideoScreenEffectSetting");
                contextMenuStrip.Items.Add(setVeidoColorMenu);
            }

            // Subtitle and the JT control submenu are added once, on the first show for a JT
            // device while JT loading is on.
            if (dev.IsJtDev && AppHelper.LoadJt)
            {
                if (!contextMenuStrip.Items.Contains(subtitleMenu))
                {
                    subtitleMenu = CreateMenuItem("SubtitleMenu", "VideoSubTitle");
                    contextMenuStrip.Items.Add(subtitleMenu);
                }
                if (!contextMenuStrip.Items.Contains(videoControlMenu))
                {
                    videoControlMenu = CreateMenuItem("videoControlMenu", "VideoAvControl");
                    contextMenuStrip.Items.Add(videoControlMenu);
                    videoControlMenu.DropDownItems.Clear();
                    videoControlMenu1 = CreateMenuItem("videoControlMenu1", "VideoCloseAv");
                    videoControlMenu2 = CreateMenuItem("videoControlMenu2", "VideoCloseAudio");
                    videoControlMenu3 = CreateMenuItem("videoControlMenu3", "VideoCloseVideo");
                    videoControlMenu4 = CreateMenuItem("videoControlMenu4", "MainChannel");
                    videoControlMenu5 = CreateMenuItem("videoControlMenu5", "SubChannel");
                    videoControlMenu6 = CreateMenuItem("videoControlMenu6", "VideoPause");
                    videoControlMenu7 = CreateMenuItem("videoControlMenu7", "VideoResume");
                    videoControlMenu8 = CreateMenuItem("videoControlMenu8", "VideoStopTallback");
                    videoControlMenu.DropDownItems.AddRange(new ToolStripItem[]
                    {
                        videoControlMenu1, videoControlMenu2, videoControlMenu3, videoControlMenu4,
                        videoControlMenu5, videoControlMenu6, videoControlMenu7, videoControlMenu8
                    });
                }
            }
        }

        /// <summary>
        /// The Name given here is the key that MenuItem_Click switches on.
        /// </summary>
        private ToolStripMenuItem CreateMenuItem(string name, string resourceKey)
        {
            var menuItem = new ToolStripMenuItem
            {
                Name = name,
                Text = ResourceHelper.FindKey(resourceKey)
            };
            menuItem.Click += MenuItem_Click;
            return menuItem;
        }
        #endregion

        /// <summary>
        /// Compares with PlayInfoModel.Equals; on a match, the caller's PlayType is copied into
        /// this pane's model.
        /// </summary>
        public bool IsThisPlay(PlayInfoModel model)
        {
            bool result = false;
            if (PlayInfoModel != null)
            {
                result = PlayInfoModel.Equals(model);
                if (result)
                {
                    PlayInfoModel.PlayType = model.PlayType;
                }
            }
            return result;
        }
        /// <summary>
        /// Same as IsThisPlay but matches on DevID only, so any channel of the device counts.
        /// </summary>
        public bool IsInThisDevPlay(PlayInfoModel model)
        {
            bool result = false;
            if (PlayInfoModel != null)
            {
                result = PlayInfoModel.DevID.Equals(model.DevID);
                if (result)
                {
                    PlayInfoModel.PlayType = model.PlayType;
                }
            }
            return result;
        }
        /// <summary>
        /// Called under _alarmLinkLocker. Seconds left = current AutoCloseInterval minus seconds
        /// since its AlarmTime. Example: 60 s interval, alarm 20 s ago gives 40 left; a new 30 s
        /// alarm changes nothing, while a new 90 s alarm restarts the timer at 90 s and becomes
        /// current.
        /// </summary>
        public void RefreshAlarmLinkTimeInterval(VideoPreviewAlarmLinkEventParam newAlarmLink)
        {
            var timeLeft = _currentAlarmLink.AutoCloseInterval -
                           (DateTime.Now - _currentAlarmLink.AlarmTime).TotalSeconds;
            CommonHelper.LogDebug($"time left :({timeLeft}) s");
            // A negative value means the current period has already run out, so a new timer is
            // built for the new alarm.
            if (timeLeft < 0)
            {
                CommonHelper.LogDebug("time left is smaller then new alarm link,start new alarm link timer,channel name (" + newAlarmLink.ChName+")");
                StartNewAlarmLinkTimer(newAlarmLink.AutoCloseInterval, newAlarmLink);
            }
            else if (timeLeft < newAlarmLink.AutoCloseInterval)
            {
                CommonHelper.LogDebug($"start new alarm link timer, new alarm link interval ({newAlarmLink.AutoCloseInterval}) s");
                _alarmLinkAutoCloseTimer.Stop();
                _alarmLinkAutoCloseTimer.Interval = newAlarmLink.AutoCloseInterval * 1000;
                _alarmLinkAutoCloseTimer.Start();
                _currentAlarmLink = newAlarmLink;
            }
        }
        /// <summary>
        /// Serialises StartCloseTimer with the elapsed handler, so _currentAlarmLink is not
        /// replaced while the timer is closing the pane.
        /// </summary>
        private readonly object _alarmLinkLocker = new object();//报警联动处理仿重排队锁
        /// <summary>
        /// Interval is in seconds; the first alarm starts a timer and later ones may only lengthen
        /// the remaining time.
        /// </summary>
        public void StartCloseTimer(int interval, VideoPreviewAlarmLinkEventParam alarm)
        {
            lock (_alarmLinkLocker)
            {
                if (_currentAlarmLink == null)
                {
                    CommonHelper.LogDebug("start new alarm link timer,channel name (" + alarm.ChName + ")");
                    StartNewAlarmLinkTimer(interval, alarm);
                }
                else
                {
                    CommonHelper.LogDebug("refresh alarm link time interval,channel name (" + alarm.ChName + ")");
                    RefreshAlarmLinkTimeInterval(alarm);
                }
            }
        }

        /// <summary>
        /// Builds a one-shot timer (AutoReset false) that fires once after interval seconds; with
        /// SynchronizingObject set to this control, Elapsed runs on the UI thread where ClearPlay
        /// can touch controls.
        /// </summary>
        private void StartNewAlarmLinkTimer(int interval, VideoPreviewAlarmLinkEventParam alarm)
        {
            _alarmLinkAutoCloseTimer = new System.Timers.Timer();
            _alarmLinkAutoCloseTimer.Interval = interval * 1000;
            _alarmLinkAutoCloseTimer.AutoReset = false;
            _alarmLinkAutoCloseTimer.Elapsed += AlarmLinkAutoCloseTimerElapsed;
            _alarmLinkAutoCloseTimer.Enabled = true;
            _alarmLinkAutoCloseTimer.SynchronizingObject = this;
            _currentAlarmLink = alarm;
        }

        /// <summary>
        /// An alarm-link pane is emptied and its alarm cleared; any other pane only turns its alarm
        /// indicator off. Clearing _currentAlarmLink lets the next StartCloseTimer start a new
        /// timer.
        /// </summary>
        private void AlarmLinkAutoCloseTimerElapsed(object sender, ElapsedEventArgs e)
        {
            lock(_alarmLinkLocker)
            {
                if (PlayInfoModel != null)
                {
                    if (PlayInfoModel.IsAlarmLink)
                    {
                        ClearPlay(true);
                    }
                    else
                    {
                        SetAlarm?.Invoke(false);
                    }
                }
                _currentAlarmLink = null;
            }
        }

        /// <summary>
        /// Each guard returns silently: already playing, no model, unknown device, no privacy
        /// rights, or device offline. The optional argument replaces the model before the checks.
        /// </summary>
        public void StartPlay(PlayInfoModel playInfoModel = null)
        {
            if (_playStatu == PlayStatuEnum.Play)
            {
                return;
            }
            if (playInfoModel != null)
            {
                PlayInfoModel = playInfoModel;
            }
            if (PlayInfoModel == null)
            {
                return;
            }
            DeviceModel dev = DeviceManager.Instance.GetDevice(PlayInfoModel.DevID);
            if (dev == null)
            {
                return;
            }
            if (!HasRightsToViewPrivacyChannels(PlayInfoModel.Channel, dev))
            {
                return;
            }

            //恢复录像状态
            _recordKey.DevId = PlayInfoModel.DevID;
            _recordKey.ChannelIndex = PlayInfoModel.Channel;
            // Recording state is restored before the offline check, so an offline channel still
            // shows its recording indicator.
            if (RecordStatusHelper.Instance.GetDevRecordStatus(_recordKey, out RecordValue value))
            {
                _isRecoding = value.StartTime != DateTime.MinValue;
                SetRecordForeGround?.Invoke(_isRecoding);
            }

            if (dev.IOnline == 0)
            {
                return;
            }

            // jt device subscribe GPS
            if (dev.IsJtDev)
            {
                // JT devices are asked to subscribe to GPS each time a stream starts.
                _eventAggregator.GetEvent<SubscribeJtDevGpsEvent>().Publish(new List<string> { dev.DevID });
            }

            // Outside polling, the model is stored under this Index only if the slot is empty,
            // then settings are saved.
            if (CurrentPollingGroupModel == null && !VideoTabManager.Instance.Current.dicPlayInfoModels.ContainsKey(Index))
            {
                VideoTabManager.Instance.Current.dicPlayInfoModels.Add(Index, PlayInfoModel);
                SettingManager.Save();
            }
            pcbPlay.Visible = false;
            // The decoder is opened from decoder handle 0 of the network library, the same handle
            // RealData uses to map frame types.
            var dec = MediaNetLIB.NETMEDIA_GetDecHandle(0);
            AvdecoderLIB.AVDEC_OpenPlayHandle(dec, ref _avdPlayHandle);
            // Buffer size is MiB from settings: stream mode 1 uses SubBufferSize, any other mode
            // MainBufferSize; a setting of 2 gives 2097152 bytes.
            if (PlayInfoModel.SteamMode == 1)
            {
                AvdecoderLIB.AVDEC_OpenStream(_avdPlayHandle, null, 0, 1048576 * _appGlobalData.SubBufferSize, false);
            }
            else
            {
                AvdecoderLIB.AVDEC_OpenStream(_avdPlayHandle, null, 0, 1048576 * _appGlobalData.MainBufferSize, false);
            }
            AvdecoderLIB.AVDEC_SetPlayWnd(_avdPlayHandle, Handle);
            // Both delay settings are in seconds and converted to milliseconds; int.Parse throws
            // on non-numeric text.
            AvdecoderLIB.AVDEC_SetDelayTime(_avdPlayHandle, int.Parse(VideoParaHelper.BufferTime1) * 1000, int.Parse(VideoParaHelper.BufferTime2) * 1000);

            // Stream mode comes from the tab-wide setting; isFromMenu true lets SetStreamMode
            // apply it before _playStatu becomes Play.
            SteamMode = (uint)VideoTabManager.Instance.VideoStreamMode;
            SetStreamMode(SteamMode, true);
            // Re-arms the first-frame path in RealData for the new stream.
            _mBInputHead = true;
            // JT and ADAS devices open through the 1078 call, which also takes the play type;
            // other devices use the plain call.
            if (CommonHelper.IsJtDev(dev.DevType) || dev.DevType == (int)DdsProtocol.DDS_DEVICE_ADAS)
            {
                MediaNetLIB.NETMEDIA_OpenRealPlay1078(PlayInfoModel.DevID, PlayInfoModel.Channel, PlayInfoModel.SteamMode, 0, PlayInfoModel.PlayType, true, ref _playHandle);
            }
            else
                MediaNetLIB.NETMEDIA_OpenRealPlay(PlayInfoModel.DevID, PlayInfoModel.Channel, PlayInfoModel.SteamMode, 0, true, ref _playHandle);

            CommonHelper.LogDebug($"Device:{PlayInfoModel.DevID} Channle:{PlayInfoModel.Channel + 1} Play  Stream: {PlayInfoModel.SteamMode}");
            SetVideoVoiceVolume();
            // Callbacks are stored in fields and registered before NETMEDIA_StartRealPlay, so the
            // first frames already reach RealData.
            DRealData = RealData;
            RealMsgCb = RealMsg;
            MediaNetLIB.NETMEDIA_SetRealMsgCallBack(_playHandle, Handle, RealMsgCb);
            MediaNetLIB.NETMEDIA_SetRealDataCallBack(_playHandle, Handle, DRealData);
            MediaNetLIB.NETMEDIA_StartRealPlay(_playHandle, IntPtr.Zero, false);
            _playStatu = PlayStatuEnum.Play;
            _timerFlowRate.Enabled = true;
            CtlSoundMode = VideoTabManager.Instance.EnableVideoVoice;
            // A CurrentIndex of -1 means no pane is selected; the first pane to start playing
            // becomes selected.
            if (VideoTabManager.Instance.Current.CurrentIndex == -1)
            {
                VideoTabManager.Instance.Current.CurrentIndex = Index;
                _eventAggregator.GetEvent<SelectPlayEvent>().Publish(VideoTabManager.Instance.Current.CurrentIndex);
            }
            
            // With video voice enabled, only the selected pane plays sound; every other pane, and
            // every pane when voice is disabled, is muted.
            if (VideoTabManager.Instance.EnableVideoVoice)
            {
                if (VideoTabManager.Instance.Current.CurrentIndex != Index)
                {
                    EnableVideoVoice(0);
                }
                else
                {
                    EnableVideoVoice(1);
                }
            }
            else
            {
                EnableVideoVoice(0);
            }
            _playStartTime = DateTime.Now;
            // Non-polling panes mark the model open and publish it, mirroring StopPlay.
            if (CurrentPollingGroupModel == null)
            {
                PlayInfoModel.Open = true;
                _eventAggregator.GetEvent<RefreshOpenCloseVedioEvent>().Publish(PlayInfoModel);
            }
        }

        /// <summary>
        /// Runs on the native thread: messages -1, -8 and -4 mark the link as down and 0 marks it
        /// up and restarts the count; other values leave the state unchanged.
        /// </summary>
        private void RealMsg(int nMsg, IntPtr pUsr)
        {
            if(nMsg == -1 || nMsg == -8 || nMsg == -4)
            {
                _isTcpDisconnect = true;
            }
            if(nMsg == 0)
            {
                _isTcpDisconnect = false;
                _tcpDisconnectTime = 0;
            }
        }

        /// <summary>
        /// StartPlay sets _mBInputHead again, so the first-frame path runs once per stream.
        /// </summary>
        private bool _mBInputHead = true; //第一帧
        /// <summary>
        /// While true, the first-frame path skips the decoder input for frames of type 0x63643100
        /// and clears itself on 0x63643000; a decoder parameter error also clears it.
        /// </summary>
        private bool _mBInputIFrame; //I帧
        /// <summary>
        /// The first frame of each stream is fed once as-is, with type 1 and stamp 0,
        /// and then again with its mapped type. Every later frame goes straight to the else branch.
        /// If the decoder reports AVERROR_PARAM, the stream is reset so that the following frames
        /// can resync.
        /// </summary>
        private void RealData(IntPtr pFrameBuf, int nFrameLen, int nFrameType, ulong llFrameStamp, IntPtr pUsr)
        {
            // Frames arriving after the decoder was closed are dropped.
            if (_avdPlayHandle == 0)
            {
                return;
            }
            if (_mBInputHead)
            {
                // Flipped at once, so only the first frame of each stream takes this branch.
                _mBInputHead = !_mBInputHead;
                GC.Collect();

                if (nFrameLen > 0)
                {
                    AvdecoderLIB.AVDEC_InputFrameData(_avdPlayHandle, pFrameBuf, (uint)nFrameLen, 1, 0);
                }

                // Normally true, so the first frame is also fed with its mapped type after the raw
                // input above.
                bool bNeedAVDecLib = true;
                if (_mBInputIFrame)
                {
                    if (0x63643100 == nFrameType)
                    {
                        bNeedAVDecLib = false;
                    }
                    else if (0x63643000 == nFrameType)  //63643000(I帧)
                    {
                        _mBInputIFrame = false;
                    }
                }

                if (bNeedAVDecLib)
                {
                    int nFrmType = 0;

                    // The network frame type is turned into the decoder's frame type through the
                    // shared decoder handle before input.
                    AvdecoderLIB.AVDEC_GetFrmType(MediaNetLIB.NETMEDIA_GetDecHandle(0), nFrameType, ref nFrmType);
                    if (nFrameLen > 0 && (int)AVERROR.AVERROR_PARAM == AvdecoderLIB.AVDEC_InputFrameData(_avdPlayHandle, pFrameBuf, (uint)nFrameLen, (uint)nFrmType, llFrameStamp))
                    {
                        AvdecoderLIB.AVDEC_ResetStream(_avdPlayHandle);

                        _mBInputIFrame = false;
                    }
                }
            }
            else
            {
                // Normal path for every later frame: map the type, input the frame, and reset the
                // stream if the decoder reports AVERROR_PARAM.
                int nFrmType = 0;
                AvdecoderLIB.AVDEC_GetFrmType(MediaNetLIB.NETMEDIA_GetDecHandle(0), nFrameType, ref nFrmType);
                if ((int)AVERROR.AVERROR_PARAM == AvdecoderLIB.AVDEC_InputFrameData(_avdPlayHandle, pFrameBuf, (uint)nFrameLen, (uint)nFrmType, llFrameStamp))
                {
                    AvdecoderLIB.AVDEC_ResetStream(_avdPlayHandle);
                }
            }
        }

        /// <summary>
        /// 启用视频音频功能
        /// </summary>
        /// <param name="num"> 0停止声音；1打开声音</param>
        public void EnableVideoVoice(int num)
        {
            // Sound is switched on both layers: num goes straight to NETMEDIA_PlaySound, and the
            // decoder stops sound for 0 and plays it for any other value.
            if (_playHandle != 0)
            {
                MediaNetLIB.NETMEDIA_PlaySound(_playHandle, num);
            }
            if (_avdPlayHandle != 0)
            {
                if (num == 0)
                {
                    AvdecoderLIB.AVDEC_StopSound(_avdPlayHandle);
                }
                else
                {
                    AvdecoderLIB.AVDEC_PlaySound(_avdPlayHandle);
                }
            }
        }

        /// <summary>
        /// 设置视频声音
        /// </summary>
        public void SetVideoVoiceVolume()
        {
            // Applies the tab-wide volume, cast to short, to this pane's decoder.
            if (_playHandle != 0)
            {
                AvdecoderLIB.AVDEC_SetVolume(_avdPlayHandle, (short)VideoTabManager.Instance.VideoVoiceVolume);
            }
        }

        /// <summary>
        /// Only the local flag and indicator change; no record command is published.
        /// </summary>
        private void StopRecord()
        {
            SetRecordForeGround?.Invoke(false);
            _isRecoding = false;
        }

        /// <summary>
        /// 关闭列表播放窗口
        /// </summary>
        public void ClearPlay(bool clearAlram = false)
        {
            // Empties the pane. An active recording indicator is cleared first, and StopPlay runs
            // before PlayInfoModel is set to null because it reads the model's DevID.
            if (_isRecoding)
            {
                StopRecord();
            }
            StopPlay();
            // The host gets an empty title, and clearAlram tells it whether to clear the alarm
            // state too.
            SetTitle?.Invoke("", clearAlram);
            _playStatu = PlayStatuEnum.NoStatu;
            PlayInfoModel = null;
            // Unlike StopPlay, the play button is hidden, since an empty pane has nothing to
            // start.
            pcbPlay.Visible = false;
            SteamMode = 0;
            _totalFlow = 0;
            // Outside polling, the saved slot for this Index is removed and settings saved, so the
            // pane is not restored next time.
            if (CurrentPollingGroupModel == null && VideoTabManager.Instance.Current.dicPlayInfoModels.ContainsKey(Index))
            {
                VideoTabManager.Instance.Current.dicPlayInfoModels.Remove(Index);
                SettingManager.Save();
            }
        }
        #region Event
        /// <summary>
        /// Centres the play button. Example: a 300x200 control with the 50x50 button gives (125,
        /// 75); when half the control is smaller than half the button, that axis stays at the
        /// midpoint.
        /// </summary>
        private void VideoCtl_SizeChanged(object sender, EventArgs e)
        {
            //调整播放按钮的位置
            _newHLocation = Width / 2;
            _newVLocation = Height / 2;
            int x = pcbPlay.Height / 2;
            int y = pcbPlay.Width / 2;
            _newHLocation = _newHLocation >= y ? _newHLocation - y : _newHLocation;
            _newVLocation = _newVLocation >= x ? _newVLocation - x : _newVLocation;
            pcbPlay.Location = new Point(_newHLocation, _newVLocation);
            // After a resize the decoder fits its output to the new client area and redraws the
            // last frame, so the picture does not wait for the next frame.
            if (_avdPlayHandle != 0)
            {
                AvdecoderLIB.AVDEC_AdjustedWndRect(_avdPlayHandle);
                GetLastFrameToRefreshVideoWindow();
            }
        }

        /// <summary>
        /// Posts a redraw of the decoder's last frame to the UI thread; the state is checked again
        /// when the post runs, because the stream may have stopped since.
        /// </summary>
        private void GetLastFrameToRefreshVideoWindow()
        {
            if (_avdPlayHandle == 0)
            {
                      return;
            }
            DispatcherHelper.CheckBeginInvokeOnUI(
                () =>
                {
                    if (_playStatu == PlayStatuEnum.Play)
                    {
                        AvdecoderLIB.AVDEC_FlashWnd(_avdPlayHandle);
                    }
                });
        }

        private void VideoCtl_DoubleClick(object sender, EventArgs e)
        {
            // Asks for full screen of this pane unless the view is already in full-screen
            // location.
            if (VideoParaHelper.ViewLocation != (int)ViewLocationEnum.FullScreen)
            {
                _eventAggregator.GetEvent<FullScreenEvent>().Publish(new FullScreenModel { Index = Index });
            }

        }

        private void VideoCtl_Click(object sender, EventArgs e)
        {
            // A click selects this pane and, if it holds a model, searches the vehicle list by the
            // device name.
            _eventAggregator.GetEvent<SelectPlayEvent>().Publish(Index);
            if (PlayInfoModel != null)
            {
                DeviceModel dev = DeviceManager.Instance.GetDevice(PlayInfoModel.DevID);
                _eventAggregator.GetEvent<SearchVehicleEvent>().Publish(dev.DevName);
            }
        }

        #endregion
        #region Menu初始化和名称
        /// <summary>
        /// 初始化菜单名称
        /// </summary>
        private void InitMenuName()
        {
            // Sets the localised texts of both menus; twin items use the same resource keys.
            menuTrip.Text = ResourceHelper.FindKey("VideoStopPreview");
            StopAllItem.Text = ResourceHelper.FindKey("VideoStopAll");
            SwitchVideoItem.Text = ResourceHelper.FindKey("VideoSwitch");
            OpenVoiceItem.Text = ResourceHelper.FindKey("VideoOnVoice");
            CaptureItem.Text = ResourceHelper.FindKey("VideoSnap");
            ShowModeItem1.Text = ResourceHelper.FindKey("VideoMode");
            ShowSizeItem1.Text = ResourceHelper.FindKey("VideoSize");
            HideTitleItem1.Text = ResourceHelper.FindKey("VideoHiddenTitle");
            ShowModeItem.Text = ResourceHelper.FindKey("VideoMode");
            ShowSizeItem.Text = ResourceHelper.FindKey("VideoSize");
            HideTitleItem.Text = ResourceHelper.FindKey("VideoHiddenTitle");
            RealTimeItem1.Text = ResourceHelper.FindKey("VideoRealtime");
            RealTimeItem.Text = ResourceHelper.FindKey("VideoRealtime");
            FluentItem1.Text = ResourceHelper.FindKey("VideoFluent");
            FluentItem.Text = ResourceHelper.FindKey("VideoFluent");
            FullScreenItem1.Text = ResourceHelper.FindKey("VideoFullScreen");
            FullScreenItem.Text = ResourceHelper.FindKey("VideoFullScreen");
            Screen43Item2.Text = ResourceHelper.FindKey("Video43Screen");
            Screen43Item.Text = ResourceHelper.FindKey("Video43Screen");
            Screen169Item3.Text = ResourceHelper.FindKey("Video169Screen");
            Screen169Item.Text = ResourceHelper.FindKey("Video169Screen");
        }

        /// <summary>
        /// 初始化菜单
        /// </summary>
        private void InitMenus()
        {
            // Builds both menus once. Suffixed items go to contextMenuStrip and plain ones to
            // simpleMenu; every item except SwitchVideoItem gets MenuItem_Click, and
            // SwitchVideoItem's submenu is filled by RefreshPlayMenu.
            contextMenuStrip = new ContextMenuStrip(components);
            menuTrip = new ToolStripMenuItem();
            StopAllItem = new ToolStripMenuItem();
            SwitchVideoItem = new ToolStripMenuItem();
            OpenVoiceItem = new ToolStripMenuItem();
            CaptureItem = new ToolStripMenuItem();
            ShowModeItem1 = new ToolStripMenuItem();
            RealTimeItem1 = new ToolStripMenuItem();
            FluentItem1 = new ToolStripMenuItem();
            ShowSizeItem1 = new ToolStripMenuItem();
            FullScreenItem1 = new ToolStripMenuItem();
            Screen43Item2 = new ToolStripMenuItem();
            Screen169Item3 = new ToolStripMenuItem();
            HideTitleItem1 = new ToolStripMenuItem();
            simpleMenu = new ContextMenuStrip(components);
            ShowModeItem = new ToolStripMenuItem();
            RealTimeItem = new ToolStripMenuItem();
            FluentItem = new ToolStripMenuItem();
            ShowSizeItem = new ToolStripMenuItem();
            FullScreenItem = new ToolStripMenuItem();
            Screen43Item = new ToolStripMenuItem();
            Screen169Item = new ToolStripMenuItem();
            HideTitleItem = new ToolStripMenuItem();

            // timerGroup is created here when StartGroup has not run yet, with its tick handler
            // attached further down.
            if (timerGroup == null)
            {
                timerGroup = new System.Windows.Forms.Timer(components);
            }

            ((ISupportInitialize)pcbPlay).BeginInit();
            contextMenuStrip.SuspendLayout();
            simpleMenu.SuspendLayout();
            SuspendLayout();

            // 
            // contextMenuStrip
            // 
            contextMenuStrip.Items.AddRange(new ToolStripItem[] { 
                menuTrip, StopAllItem, SwitchVideoItem, OpenVoiceItem, 
                CaptureItem, ShowModeItem1, ShowSizeItem1,
                HideTitleItem1
            });
            contextMenuStrip.Name = "contextMenuStrip";
            contextMenuStrip.Size = new Size(173, 202);
            menuTrip.Name = "menuTrip";
            menuTrip.Size = new Size(172, 22);
            menuTrip.Text = ResourceHelper.FindKey("VideoStopPreview");
            menuTrip.Click += MenuItem_Click;
            StopAllItem.Name = "StopAllItem";
            StopAllItem.Size = new Size(172, 22);
            StopAllItem.Text = ResourceHelper.FindKey("VideoStopAll");
            StopAllItem.Click += MenuItem_Click;
            SwitchVideoItem.Name = "SwitchVideoItem";
            SwitchVideoItem.Size = new Size(172, 22);
            SwitchVideoItem.Text = ResourceHelper.FindKey("VideoSwitch");
            OpenVoiceItem.Name = "OpenVoiceItem";
            OpenVoiceItem.Size = new Size(172, 22);
            OpenVoiceItem.Text = ResourceHelper.FindKey("VideoOnVoice");
            OpenVoiceItem.Click += MenuItem_Click;
            CaptureItem.Name = "CaptureItem";
            CaptureItem.Size = new Size(172, 22);
            CaptureItem.Text = ResourceHelper.FindKey("VideoSnap");
            CaptureItem.Click += MenuItem_Click;
            // Mode and size submenus hold the same choices as their simpleMenu twins, and both
            // sets are checked together in ShowContextMenu.
            ShowModeItem1.DropDownItems.AddRange(new ToolStripItem[]{
                RealTimeItem1, FluentItem1
            });
            ShowModeItem1.Name = "ShowModeItem1";
            ShowModeItem1.Size = new Size(172, 22);
            ShowModeItem1.Text = ResourceHelper.FindKey("VideoMode");
            RealTimeItem1.Name = "RealTimeItem1";
            RealTimeItem1.Size = new Size(124, 22);
            RealTimeItem1.Text = ResourceHelper.FindKey("VideoRealtime"); 
            RealTimeItem1.Click += MenuItem_Click;
            FluentItem1.Name = "FluentItem1";
            FluentItem1.Size = new Size(124, 22);
            FluentItem1.Text = ResourceHelper.FindKey("VideoFluent");
            FluentItem1.Click += MenuItem_Click;
            ShowSizeItem1.DropDownItems.AddRange(new ToolStripItem[] { 
                FullScreenItem1, Screen43Item2, Screen169Item3
            });
            ShowSizeItem1.Name = "ShowSizeItem1";
            ShowSizeItem1.Size = new Size(172, 22);
            ShowSizeItem1.Text = ResourceHelper.FindKey("VideoSize");
            FullScreenItem1.Name = "FullScreenItem1";
            FullScreenItem1.Size = new Size(136, 22);
            FullScreenItem1.Text = ResourceHelper.FindKey("VideoFullScreen");
            FullScreenItem1.Click += MenuItem_Click;
            Screen43Item2.Name = "Screen43Item2";
            Screen43Item2.Size = new Size(136, 22);
            Screen43Item2.Text = ResourceHelper.FindKey("Video43Screen");
            Screen43Item2.Click += MenuItem_Click;
            Screen169Item3.Name = "Screen169Item3";
            Screen169Item3.Size = new Size(136, 22);
            Screen169Item3.Text = ResourceHelper.FindKey("Video169Screen");
            Screen169Item3.Click += MenuItem_Click;
            HideTitleItem1.Name = "HideTitleItem1";
            HideTitleItem1.Size = new Size(172, 22);
            HideTitleItem1.Text = ResourceHelper.FindKey("VideoHiddenTitle");
            HideTitleItem1.Click += MenuItem_Click;
            //
            // simpleMenu
            //
            simpleMenu.Items.AddRange(new ToolStripItem[] { ShowModeItem, ShowSizeItem, HideTitleItem });
            simpleMenu.Name = "simpleMenu";
            simpleMenu.Size = new Size(125, 70);

            ShowModeItem.DropDownItems.AddRange(new ToolStripItem[]
                                                 {
                                                     RealTimeItem, FluentItem
                                                 });
            ShowModeItem.Name = "ShowModeItem";
            ShowModeItem.Size = new Size(124, 22);
            ShowModeItem.Text = ResourceHelper.FindKey("VideoMode");
            RealTimeItem.ForeColor = Color.Black;
            RealTimeItem.Name = "RealTimeItem";
            RealTimeItem.Size = new Size(124, 22);
            RealTimeItem.Text = ResourceHelper.FindKey("VideoRealtime");
            RealTimeItem.Click += MenuItem_Click;
            FluentItem.Name = "FluentItem";
            FluentItem.Size = new Size(124, 22);
            FluentItem.Text = ResourceHelper.FindKey("VideoFluent");
            FluentItem.Click += MenuItem_Click;
            ShowSizeItem.DropDownItems.AddRange(new ToolStripItem[] { FullScreenItem, Screen43Item, Screen169Item });
            ShowSizeItem.Name = "ShowSizeItem";
            ShowSizeItem.Size = new Size(124, 22);
            ShowSizeItem.Text = ResourceHelper.FindKey("VideoSize");
            FullScreenItem.Name = "FullScreenItem";
            FullScreenItem.Size = new Size(136, 22);
            FullScreenItem.Text = ResourceHelper.FindKey("VideoFullScreen");
            FullScreenItem.Click += MenuItem_Click;
            Screen43Item.Name = "Screen43Item";
            Screen43Item.Size = new Size(136, 22);
            Screen43Item.Text = ResourceHelper.FindKey("Video43Screen");
            Screen43Item.Click += MenuItem_Click;
            Screen169Item.Name = "Screen169Item";
            Screen169Item.Size = new Size(136, 22);
            Screen169Item.Text = ResourceHelper.FindKey("Video169Screen");
            Screen169Item.Click += MenuItem_Click;
            HideTitleItem.Name = "HideTitleItem";
            HideTitleItem.Size = new Size(124, 22);
            HideTitleItem.Text = ResourceHelper.FindKey("VideoHiddenTitle");
            HideTitleItem.Click += MenuItem_Click;

            contextMenuStrip.ResumeLayout(false);
            simpleMenu.ResumeLayout(false);
            // Remove then add keeps a single tick handler, matching StartGroup.
            timerGroup.Tick -= timerGroup_Tick;
            timerGroup.Tick += timerGroup_Tick;
            InitMenuName();
        }

        /// <summary>
        /// Only the last chosen JT command is marked: all eight marks are cleared, then the
        /// matching one set. An unknown name leaves all eight clear.
        /// </summary>
        private void Show1078SelectedCmd(string menuName)
        {
            videoControlMenu1.Image = null;
            videoControlMenu2.Image = null;
            videoControlMenu3.Image = null;
            videoControlMenu4.Image = null;
            videoControlMenu5.Image = null;
            videoControlMenu6.Image = null;
            videoControlMenu7.Image = null;
            videoControlMenu8.Image = null;
            switch (menuName)
            {
                case "videoControlMenu1":
                    videoControlMenu1.Image = VideoResource.selected;
                    break;
                case "videoControlMenu2":
                    videoControlMenu2.Image = VideoResource.selected;
                    break;
                case "videoControlMenu3":
                    videoControlMenu3.Image = VideoResource.selected;
                    break;
                case "videoControlMenu4":
                    videoControlMenu4.Image = VideoResource.selected;
                    break;
                case "videoControlMenu5":
                    videoControlMenu5.Image = VideoResource.selected;
                    break;
                case "videoControlMenu6":
                    videoControlMenu6.Image = VideoResource.selected;
                    break;
                case "videoControlMenu7":
                    videoControlMenu7.Image = VideoResource.selected;
                    break;
                case "videoControlMenu8":
                    videoControlMenu8.Image = VideoResource.selected;
                    break;
            }
        }

        /// <summary>
        /// Dispatches on the item's Name; several branches read PlayInfoModel directly and expect
        /// the pane to hold one.
        /// </summary>
        private void MenuItem_Click(object sender, EventArgs e)
        {
            var item = (ToolStripMenuItem)sender;
            switch (item.Name)
            {
                case "videoRecordMenu":
                    // The indicator flips at once; the published V2 event then updates _isRecoding
                    // through the subscription made in VideoCtl_Load.
                    VideoRecordCmdModel model = new VideoRecordCmdModel
                    {
                        DevID = PlayInfoModel.DevID,
                        Channel = PlayInfoModel.Channel,
                        Action = !_isRecoding
                    };
                    SetRecordForeGround?.Invoke(!_isRecoding);
                    _eventAggregator.GetEvent<VideoRecordCmdV2Event>().Publish(model);
                    break;
                case "videoControlMenu1":
                    //关闭音视频输出
                    Show1078SelectedCmd(item.Name);
                    // JT control commands go over the open stream handle, after the chosen item is
                    // marked.
                    MediaNetLIB.NETMEDIA_AVPlayCtrl1078(_playHandle, (int)AV_PLAY_CTRL_1078_TYPE_E.AV_PLAY_CTRL_CLOSE_AV);
                    break;
                case "videoControlMenu2":
                    //关闭音频输出
                    Show1078SelectedCmd(item.Name);
                    MediaNetLIB.NETMEDIA_AVPlayCtrl1078(_playHandle,(int)AV_PLAY_CTRL_1078_TYPE_E.AV_PLAY_CTRL_CLOSE_AUDIO);
                    break;
                case "videoControlMenu3":
                    //关闭视频输出
                    Show1078SelectedCmd(item.Name);
                    MediaNetLIB.NETMEDIA_AVPlayCtrl1078(_playHandle, (int)AV_PLAY_CTRL_1078_TYPE_E.AV_PLAY_CTRL_CLOSE_VIDEO);
                    break;
                case "videoControlMenu4":
                    //切换码流至主（切换视频）
                    Show1078SelectedCmd(item.Name);
                    MediaNetLIB.NETMEDIA_AVPlayCtrl1078(_playHandle, (int)AV_PLAY_CTRL_1078_TYPE_E.AV_PLAY_CTRL_MAIN_STREAM);
                    break;
                case "videoControlMenu5":
                    //切换码流至子（切换视频）
                    Show1078SelectedCmd(item.Name);
                    MediaNetLIB.NETMEDIA_AVPlayCtrl1078(_playHandle, (int)AV_PLAY_CTRL_1078_TYPE_E.AV_PLAY_CTRL_SUB_STREAM);
                    break;
                case "videoControlMenu6":
                    //暂停
                    Show1078SelectedCmd(item.Name);
                    MediaNetLIB.NETMEDIA_AVPlayCtrl1078(_playHandle, (int)AV_PLAY_CTRL_1078_TYPE_E.AV_PLAY_CTRL_PAUSE);
                    break;
                case "videoControlMenu7":
                    //恢复
                    Show1078SelectedCmd(item.Name);
                    MediaNetLIB.NETMEDIA_AVPlayCtrl1078(_playHandle, (int)AV_PLAY_CTRL_1078_TYPE_E.AV_PLAY_CTRL_RENEW);
                    break;
                case "videoControlMenu8":
                    //停止回放
                    Show1078SelectedCmd(item.Name);
                    MediaNetLIB.NETMEDIA_AVPlayCtrl1078(_playHandle, (int)AV_PLAY_CTRL_1078_TYPE_E.AV_PLAY_CTRL_CLOSE_TALKBACKS);
                    break;
                case "SubtitleMenu":
                    // Modal subtitle dialog working on this pane's decoder and channel.
                    SubtitleWindow win1 = new SubtitleWindow(_avdPlayHandle, PlayInfoModel.Channel, PlayInfoModel.DevID);
                    win1.ShowDialog();
                    break;
                case "SetVeidoColorMenu":
                    // JT devices open a local picture-settings dialog on this decoder; other
                    // devices publish a colour-setting request for the device and channel.
                    var dev = DeviceManager.Instance.GetDevice(PlayInfoModel.DevID);
                    if (dev == null)
                        break;
                    if (dev.IsJtDev)
                    {
                        var win = new VideoScreenSetWindow(_avdPlayHandle);
                        win.ShowDialog();
                        break;
                    }
                    _eventAggregator.GetEvent<SetVehicleColorEvent>().Publish(new SetVehicleColorEventParam()
                    {
                        DevId = PlayInfoModel.DevID,
                        Chn = PlayInfoModel.Channel
                    });
                    break;
                case "StopPollingGroup"://关闭轮循
                    StopPolling();
                    break;
                case "RealTimeItem1":
                case "RealTimeItem":
                    // SteamMode is assigned again after SetStreamMode because that call changes
                    // nothing without an open decoder.
                    SetStreamMode((uint)VideoMode.Realtime,true);
                    SteamMode = (uint)VideoMode.Realtime;
                    break;
                case "FluentItem1":
                case "FluentItem":
                    SetStreamMode((uint)VideoMode.Flunet,true);
                    SteamMode = (uint)VideoMode.Flunet;
                    break;
                case "FullScreenItem1":
                case "FullScreenItem":
                    // Aspect ratio is stored tab-wide as 0, 4 or 16, saved under VIDEO/AspectRatio
                    // and published; GetLastScreenEvent then makes every pane redraw its last
                    // frame.
                    VideoCmdModel cmd = new VideoCmdModel();
                    cmd.Cmd = VideoCmdEnum.FULLCMD;
                    VideoTabManager.Instance.AspectRatio = 0;
                    SaveAspectRatio(VideoTabManager.Instance.AspectRatio);
                    _eventAggregator.GetEvent<VideoCmdEvent>().Publish(cmd);
                    _eventAggregator.GetEvent<GetLastScreenEvent>().Publish(true);
                    break;
                case "Screen43Item2":
                case "Screen43Item":
                    VideoCmdModel cmd1 = new VideoCmdModel();
                    cmd1.Cmd = VideoCmdEnum.FORTH_EIGHTCMD;
                    VideoTabManager.Instance.AspectRatio = 4;
                    SaveAspectRatio(VideoTabManager.Instance.AspectRatio);
                    _eventAggregator.GetEvent<VideoCmdEvent>().Publish(cmd1);
                    _eventAggregator.GetEvent<GetLastScreenEvent>().Publish(true);
                    break;
                case "Screen169Item3":
                case "Screen169Item":
                    VideoCmdModel cmd2 = new VideoCmdModel();
                    cmd2.Cmd = VideoCmdEnum.SIXTEENANDNINECMD;
                    VideoTabManager.Instance.AspectRatio = 16;
                    SaveAspectRatio(VideoTabManager.Instance.AspectRatio);
                    _eventAggregator.GetEvent<VideoCmdEvent>().Publish(cmd2);
                    _eventAggregator.GetEvent<GetLastScreenEvent>().Publish(true);
                    break;
                case "HideTitleItem1":
                case "HideTitleItem":
                    // Toggles titles for the whole tab and redraws every pane's last frame.
                    VideoTabManager.Instance.SwitchTitle();
                    _eventAggregator.GetEvent<GetLastScreenEvent>().Publish(true);
                    break;
                case "StartAllItem"://全部开启
                case "_openAllMenu":
                    // Opens all channels of this pane's device through DevPlayEvent.
                    _eventAggregator.GetEvent<DevPlayEvent>().Publish(PlayInfoModel.DevID);
                    break;
                case "menuTrip":
                    // Stops only this pane and keeps its model, unlike StopAllItem, which closes
                    // the whole device.
                    StopPlay();
                    break;
                case "StopAllItem": //全部关闭
                    _eventAggregator.GetEvent<DevStopEvent>().Publish(PlayInfoModel.DevID);
                    break;
                case "OpenVoiceItem":
                    OnOpenOrCloseVoice();
                    break;
                case "CaptureItem":
                    // The snapshot is published as a command rather than handled by TakePhoto
                    // here.
                    VideoCmdModel cmd3 = new VideoCmdModel();
                    cmd3.Cmd = VideoCmdEnum.SnapCmd;
                    _eventAggregator.GetEvent<VideoCmdEvent>().Publish(cmd3);
                    break;
                default:
                    //选择通道切换
                    if (item.Tag != null && item.Tag.ToString().Equals("CH"))
                    {
                        // Channel switch: "devID_index" is split on '_' into device and channel.
                        // If any pane in the current tab, this one included, already plays it, a
                        // tip is shown and nothing changes; otherwise this pane stops, takes the
                        // channel and starts again.
                        string[] str = item.Name.Split(new[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
                        int chn = int.Parse(str[1]);
                        foreach (VideoPlay play in VideoTabManager.Instance.Current)
                        {
                            if (play != null && play.playCtl.PlayInfoModel?.Channel == chn &&
                                play.playCtl.PlayInfoModel.DevID.Equals(str[0]))
                            {
                                _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel
                                {
                                    WindowType = (int)PopupWindowTypeEnum.SimpleDialog,
                                    Vm = new SimplePopupDialogViewModel
                                    {
                                        Title = ResourceHelper.FindKey("VideoSysTip"),
                                        Message = ResourceHelper.FindKey("VideoChannelOpened")
                                    }
                                });
                                return;
                            }
                        }
                        StopPlay();
                        PlayInfoModel.Channel = chn;
                        StartPlay();
                    }
                    break;
            }
        }

        /// <summary>
        /// Turning sound on while talkback, monitor or broadcast is active first asks for
        /// confirmation; on confirm those are closed and sound is turned on. Turning off goes
        /// straight through.
        /// </summary>
        private void OnOpenOrCloseVoice()
        {
            if (!CtlSoundMode)
            {
                var remindType = VideoTabManager.Instance.IsTalkbackOrMonitorOrBroadcast;
                if (remindType > 0)
                {
                    _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel()
                    {
                        WindowType = (int)PopupWindowTypeEnum.CloseTabRemindWindow,
                        Vm = new SimplePopupDialogViewModel
                        {
                            Message = CommonHelper.GetAudioVoiceWarning(remindType),
                            YesOrNo = true,
                            ConfirmCommand = new DelegateCommand(() =>
                            {
                                _eventAggregator.GetEvent<CloseTalkbackOrMonitorOrBroadcastFromVideoEvent>()
                                    .Publish(VideoTabManager.Instance.IsTalkbackOrMonitorOrBroadcast);
                                // Setting CtlSoundMode false before the toggle makes
                                // DoOpenOrCloseVoice turn sound on and end with CtlSoundMode true.
                                CtlSoundMode = false;
                                DoOpenOrCloseVoice();
                            })
                        }
                    });
                    return;
                }
                else
                {
                    DoOpenOrCloseVoice();
                }
                
            }
            else
            {
                DoOpenOrCloseVoice();
            }
        }

        /// <summary>
        /// Does nothing while video voice is disabled tab-wide. Example: CtlSoundMode false calls
        /// EnableVideoVoice(1) and then becomes true.
        /// </summary>
        private void DoOpenOrCloseVoice()
        {
            if (VideoTabManager.Instance.EnableVideoVoice)
            {
                EnableVideoVoice(CtlSoundMode ? 0 : 1);
                CtlSoundMode = !CtlSoundMode;
            }
        }


        /// <summary>
        /// Returns the settings service's result for VIDEO/AspectRatio.
        /// </summary>
        private bool SaveAspectRatio(int aspectRatio)
        {
            return _appSettingService.SetAppSetting("VIDEO", "AspectRatio", aspectRatio.ToString());
        }

       

        private void InitEvent()
        {
            pcbPlay.MouseEnter += PcbPlay_MouseEnter;
            pcbPlay.MouseLeave += PcbPlay_MouseLeave;
            pcbPlay.MouseClick += PcbPlay_MouseClick;
            // Privacy notices arrive on a background thread; the handler posts the stop to the UI
            // thread.
            _eventAggregator.GetEvent<NotifyChannelBecamePrivacyEvent>().Subscribe(OnChannelBecamePrivacy, ThreadOption.BackgroundThread);
        }

        /// <summary>
        /// The device and channel are compared on the background thread; only a match posts
        /// StopPlay.
        /// </summary>
        private void OnChannelBecamePrivacy(Tuple<string, int> chn)
        {
            if(PlayInfoModel != null && PlayInfoModel.DevID == chn.Item1 && PlayInfoModel.Channel == chn.Item2)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() => StopPlay());
            }
        }

        /// <summary>
        /// The background is always replaced; the play image and recording indicator are refreshed
        /// only for a stopped or playing pane.
        /// </summary>
        public void RefreshTheme(int theme)
        {
            _currentTheme = theme;
            DefaultVideoBackground = GetBackgroundImageByTheme(_currentTheme);
            BackgroundImage = DefaultVideoBackground;
            if (_playStatu == PlayStatuEnum.Stop || _playStatu == PlayStatuEnum.Play)
            {
                pcbPlay.Image = GetNormalPlayImageByTheme(_currentTheme);
                SetRecordForeGround?.Invoke(_isRecoding);
            }
        }

        /// <summary>
        /// Starts as video_bk, then Init replaces it with the themed small background during
        /// construction.
        /// </summary>
        private Bitmap DefaultVideoBackground = VideoResource.video_bk;

        /// <summary>
        /// Only the IOS theme has its own images here; every other theme value gets the default
        /// set, as in the two play-image helpers below.
        /// </summary>
        private Bitmap GetBackgroundImageByTheme(int theme)
        {
            Bitmap image = VideoResource.video_bksmall;
            switch (theme)
            {
                case (int)Theme.IOS:
                    image = VideoResource.video_ios_bksmall;
                    break;
            }
            return image;
        }
        private Bitmap GetNormalPlayImageByTheme(int theme)
        {
            Bitmap bmp = VideoResource.play_new;
            switch (theme)
            {
                case (int)Theme.IOS:
                    bmp = VideoResource.ios_play;
                    break;
            }

            return bmp;
        }

        /// <summary>
        /// Hover image, swapped in by PcbPlay_MouseEnter and replaced again on MouseLeave.
        /// </summary>
        private Bitmap GetMouseOverPlayImageByTheme(int theme)
        {
            Bitmap bmp = VideoResource.play_2;
            switch (theme)
            {
                case (int)Theme.IOS:
                    bmp = VideoResource.ios_play_2;
                    break;
            }
            return bmp;
        }

        /// <summary>
        /// One-second timer that stays off until StartPlay; with SynchronizingObject set to this
        /// control, Elapsed runs on the UI thread.
        /// </summary>
        private void InitTimer()
        {
            _timerFlowRate = new System.Timers.Timer();
            _timerFlowRate.Interval = 1000;
            _timerFlowRate.Elapsed -= TimerFlowRate1_Elapsed;
            _timerFlowRate.Elapsed += TimerFlowRate1_Elapsed;
            _timerFlowRate.SynchronizingObject = this;
        }

        #region 播放控制
        /// <summary>
        /// 播放按钮点击事件
        /// </summary>
        private void PcbPlay_MouseClick(object sender, MouseEventArgs e)
        {
            // Restarts the pane's stored model. Rights are checked here as well as in StartPlay,
            // so a refused user sees a tip instead of nothing.
            if (PlayInfoModel == null)
            {
                return;
            }
            var dev = DeviceManager.Instance.GetDevice(PlayInfoModel.DevID);
            if (dev == null)
            {
                return;
            }            
            //开启播放
            if (HasRightsToViewPrivacyChannels(PlayInfoModel.Channel, dev))
            {
                StartPlay();
                // After starting, the tab's auto-close timer is started too.
                VideoTabManager.Instance.Current.StartAutoCloseTimer();
            }
            else
            {
                ShowTip(ResourceHelper.FindKey("UsrHasNoRights"));
            }
        }

        private void ShowTip(string msg)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
            {
                Message = msg
            });
        }

        /// <summary>
        /// 鼠标离开播放键设置图片为normal
        /// </summary>
        private void PcbPlay_MouseLeave(object sender, EventArgs e)
        {
            pcbPlay.Image = GetNormalPlayImageByTheme(_currentTheme);
        }

        /// <summary>
        /// 鼠标进入播放键设置图片为mouseOver
        /// </summary>
        private void PcbPlay_MouseEnter(object sender, EventArgs e)
        {
            pcbPlay.Image = GetMouseOverPlayImageByTheme(_currentTheme);
        }
        #endregion

        /// <summary>
        /// Rebuilds the title each second and enforces the timeouts; it returns early unless the
        /// pane is playing with a model and a known device.
        /// </summary>
        private void TimerFlowRate1_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (_playStatu == PlayStatuEnum.Stop || _playStatu == PlayStatuEnum.NoStatu || PlayInfoModel == null)
            {
                return;
            }
            DeviceModel dev = DeviceManager.Instance.GetDevice(PlayInfoModel.DevID);
            if (dev == null)
            {
                return;
            }
            try
            {
                string chName;
                string text;
                // A channel at or beyond the device's channel count empties the pane and the tick
                // ends.
                if (PlayInfoModel.Channel < dev.ChannelNum)
                {
                    chName = CommonHelper.GetChannelName(dev.Channels, PlayInfoModel.Channel);
                    int tffic = 0;
                    string recordTime = string.Empty;
                    _recordKey.DevId = PlayInfoModel.DevID;
                    _recordKey.ChannelIndex = PlayInfoModel.Channel;
                    // A recording in progress adds its length as (mm:ss), taken as seconds since
                    // midnight, so 75 seconds shows (01:15).
                    if (RecordStatusHelper.Instance.GetDevRecordStatus(_recordKey, out RecordValue value))
                    {
                        var time = DateTime.Now.Date.AddSeconds(value.Seconds);
                        recordTime = string.Format("({0:mm:ss})", time);
                    }
                    // The raw rate is added to the total before it is scaled by the flow-rate
                    // mode; mode 1 shows KB/s and MB/s, any other mode Kb/s and Mb/s. Example with
                    // mode 1: 2048 gives "2MB/s", 500 gives "500KB/s", and a total of 5120 gives
                    // "5MB".
                    MediaNetLIB.NETMEDIA_GetFlowRate(_playHandle, ref tffic);
                    _totalFlow += tffic;
                    var flowRateModel = AppHelper.Instance.GetFlowRateMode();
                    tffic = tffic * flowRateModel;
                    var flowRateStr = flowRateModel == 1 ? "KB/s" : "Kb/s";
                    var flowRateBigStr = flowRateModel == 1 ? "MB/s" : "Mb/s";
                    string flow = tffic >= 1024 ? string.Format("{0}{1}", Math.Round(tffic / 1024.0, 2), flowRateBigStr) : string.Format("{0}{1}", tffic, flowRateStr);
                    string totalFlow = string.Format("{0}MB", Math.Round(_totalFlow / 1024.0, 2));

                    // Alarm-link panes drop the recording indicator when a recording time exists
                    // and show seconds since play start, such as "(42 s)", in place of the
                    // recording time.
                    if (PlayInfoModel.IsAlarmLink)
                    {
                        if(!string.IsNullOrEmpty(recordTime))
                        {
                            SetRecordForeGround?.Invoke(false);
                        }
                        
                        if (tffic>=0)
                        {
                            var timeSpan = DateTime.Now - _playStartTime;
                            var totalSeconds = timeSpan.TotalSeconds;
                            recordTime = string.Format("({0:f0} s)", totalSeconds);
                        }

                        text = string.IsNullOrEmpty(dev.VechileNo)
                            ? PlayInfoModel.DevID + " - " + chName + recordTime + " - " + flow + "(" + totalFlow + ")"
                            : dev.VechileNo + " - " + chName + recordTime + " - " + flow + "(" + totalFlow + ")";
                    }
                    else if (CurrentPollingGroupModel == null)
                    {
                        text = string.IsNullOrEmpty(dev.VechileNo)
                            ? PlayInfoModel.DevID + " - " + chName + recordTime + " - " + flow + "(" + totalFlow + ")"
                            : dev.VechileNo + " - " + chName + recordTime + " - " + flow + "(" + totalFlow + ")";
                    }
                    else
                    {
                        // Polling titles begin with the polling label and group text and carry no
                        // recording time.
                        text = string.IsNullOrEmpty(dev.VechileNo)
                        ? ResourceHelper.FindKey("VideoPolling") + "-" + CurrentPollingGroupModel.Text + "-" + PlayInfoModel.DevID + " - " + chName + " - " + flow + "(" + totalFlow + ")"
                        : ResourceHelper.FindKey("VideoPolling") + "-" + CurrentPollingGroupModel.Text + "-" + dev.VechileNo + " - " + chName + " - "  + flow + "(" + totalFlow + ")";
                    }
                }
                else
                {
                    ClearPlay();
                    return;
                }

                if (SetTitle != null) SetTitle(text, false);
                //非报警联动视频超时自动关闭
                if (!PlayInfoModel.IsAlarmLink && int.TryParse(VideoParaHelper.VideoAutoCT, out var time1) && time1 > 0)
                {
                    var now = DateTime.Now;
                    if (now.CompareTo(_playStartTime.AddSeconds(time1 * 60)) > 0)
                    {
                        _eventAggregator.GetEvent<VideoAutoCloseEvent>().Publish(new VideoAutoCloseEventParam
                        {
                            DevId = PlayInfoModel.DevID,
                            Channel = PlayInfoModel.Channel
                        });
                        StopPlay();
                    }
                }

                // While disconnected, the counter rises once per tick; with a setting of 2 the
                // stream stops on the tick where it exceeds 120. RealMsg and StopPlay reset the
                // counter.
                if(_isTcpDisconnect && int.TryParse(VideoParaHelper.VideoTcpDisconentAutoCT, out var videoTcpDisconentAutoCT))
                {
                    ++_tcpDisconnectTime;
                    if (videoTcpDisconentAutoCT > 0 && _tcpDisconnectTime > videoTcpDisconentAutoCT * 60)
                    { 
                        _eventAggregator.GetEvent<VideoAutoCloseEvent>().Publish(new VideoAutoCloseEventParam
                        {
                            DevId = PlayInfoModel.DevID,
                            Channel = PlayInfoModel.Channel
                        });
                        StopPlay();
                    }
                }


            }
            catch (Exception ex)
            {
                // Errors are logged and the timer keeps running for the next tick.
                CommonHelper.Info(ex.Message + ",stack trace:" + ex.StackTrace);
            }
        }
        #endregion
        #endregion
    }
}
