/*
 * Drives the multi-window recording playback toolbar. Its Prism DelegateCommands publish
 * playback-control messages (sync on or off, pause, continue, capture, I-frame toggle) as
 * DataEvent payloads, and speed and aspect-ratio commands as RecordCmdEvent payloads, all over the
 * shared event aggregator. The constructor stores the aggregator and settings service, restores
 * the saved layout, subscribes to DataEvent, and then builds the commands. EnablePlayOperation
 * recomputes the bound IsEnable* flags from the state of CurrPlayCtl and every RecordView in
 * CurrPalyContainer. Both of those must be assigned before EnablePlayOperation or IFrameCommand
 * runs.
 */
using NewClientWpf.Controls;
using NewClientWpf.Data;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.Events;
using NewClientWpf.Model.Events.PayloadEvents;
using NewClientWpf.Modules.Record.Enums;
using NewClientWpf.Modules.Record.View;
using NewClientWpf.Modules.Record.WinformCtl;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;

namespace NewClientWpf.Modules.Record.ViewModel
{
    [Export]
    public class RecordMultipleViewModel : ObservableBase
    {
        #region 命令

        public DelegateCommand PlayCommand { get; private set; }
       
        public DelegateCommand PauseCommand { get; private set; }
      
        public DelegateCommand StopCommand { get; private set; }
       
        public DelegateCommand IFrameCommand { get; private set; }
       
        public DelegateCommand PhotoCommand { get; private set; }
       
        public DelegateCommand VoiceCommand { get; private set; }
        
        public DelegateCommand SycnPlayCommand { get; private set; }
        
        public DelegateCommand UnSycnPlayCommand { get; private set; }
       
        public DelegateCommand SlowPlayCommand { get; private set; }
       
        public DelegateCommand FastPlayCommand { get; private set; }

        /// <summary>
        /// Playback control of the selected window. EnablePlayOperation reads its play state, and
        /// IFrameCommand reads its I-frame mode, without a null check.
        /// </summary>
        public PlayCtl CurrPlayCtl { get; set; }


        /// <summary>
        /// Sets the six IsEnable* flags so the toolbar matches the selected window's state. Buttons
        /// that act on all windows stay enabled when another window still needs them. A state not
        /// matched by any branch leaves every flag unchanged.
        /// </summary>
        public void EnablePlayOperation()
        {
            List<RecordView> recordViewList = new List<RecordView>();
            // The foreach casts each child of the grid to RecordView, so any other kind of child
            // throws InvalidCastException.
            foreach (RecordView rv in this.CurrPalyContainer.Children)
            {
                recordViewList.Add(rv);
            }
            // Example: the selected window is playing and one other window is stopped. Play is
            // disabled, stop and clear are enabled, and play-all is switched back on because of
            // the stopped window.
            if (CurrPlayCtl._playStatuEnum == PlayStatuEnum.Play)
            {
                IsEnableStopPlay = true;
                IsEnableStopAllPlay = true;
                IsEnableClearPlay = true;
                IsEnableClearAllPlay = true;
                IsEnablePlay = false;
                IsEnablePlayAll = false;
                if (recordViewList.Find(x=>x.playView._playStatuEnum==PlayStatuEnum.Stop)!=null)
                {
                    IsEnablePlayAll = true;
                }
            }
            else if (CurrPlayCtl._playStatuEnum == PlayStatuEnum.Stop)
            {
                IsEnableStopPlay = false;
                IsEnableStopAllPlay = false;
                IsEnableClearPlay = true;
                IsEnableClearAllPlay = true;
                IsEnablePlay = true;
                IsEnablePlayAll = true;
                if (recordViewList.Find(x => x.playView._playStatuEnum == PlayStatuEnum.Play) != null)
                {
                    IsEnableStopAllPlay = true;
                }
            }
            else if (CurrPlayCtl._playStatuEnum == PlayStatuEnum.Clear)
            {
                IsEnableStopPlay = false;
                IsEnableStopAllPlay = false;
                IsEnableClearPlay = false;
                IsEnableClearAllPlay = false;
                IsEnablePlay = false;
                IsEnablePlayAll = false;
                if (recordViewList.Find(x => x.playView._playStatuEnum == PlayStatuEnum.Play) != null)
                {
                    IsEnableStopAllPlay = true;
                    IsEnableClearAllPlay = true;
                }
                if (recordViewList.Find(x => x.playView._playStatuEnum == PlayStatuEnum.Stop) != null)
                {
                    IsEnablePlayAll = true;
                    IsEnableClearAllPlay = true;
                }
            }
            else if (CurrPlayCtl._playStatuEnum == PlayStatuEnum.Pause)
            {
                IsEnableStopPlay = true;
                IsEnableStopAllPlay = true;
                IsEnableClearPlay = true;
                IsEnableClearAllPlay = true;
                IsEnablePlay = true;
                IsEnablePlayAll = true;
            }
        }

        #endregion 命令

        #region Property

        private bool _SycnIsCheck;

        /// <summary>
        /// Sync-play check state. The constructor sets it to true. FastPlayCommand clears it once
        /// the speed goes past 2X.
        /// </summary>
        public bool SycnIsCheck
        {
            get { return _SycnIsCheck; }
            set
            {
                Set(() => SycnIsCheck, ref this._SycnIsCheck, value);
            }
        }
        /// <summary>
        /// Base-2 exponent of the current playback speed. 0 shows "1X", 2 shows "4X", and -3 shows
        /// "-8X". The speed commands keep it between -4 and 4. The play-status and record-list
        /// subscriptions reset it to 0.
        /// </summary>
        public int SpeedValue = 0;
        private bool _fullSize;

        /// <summary>
        /// The three aspect-ratio properties act as radio options. Setting one to true saves its
        /// code under RECCONFIG/RecordAspectRatio and publishes the matching RecordCmdEvent.
        /// Setting one to false only updates its field.
        /// </summary>
        public bool FullSize
        {
            get { return _fullSize; }
            set
            {
                if (value)
                {
                    VideoCmdModel videoCmd = new VideoCmdModel();
                    videoCmd.Cmd = VideoCmdEnum.FullSize;
                    _appSettingService.SetAppSetting("RECCONFIG", "RecordAspectRatio", "0");
                    iEventAggregator.GetEvent<RecordCmdEvent>().Publish(videoCmd);
                }
                // The command is published before the property raises its change notification.
                Set(() => FullSize, ref this._fullSize, value);
            }
        }

        private bool _size4;
        public bool Size4
        {
            get { return _size4; }
            set
            {
                if (value)
                {
                    VideoCmdModel videoCmd = new VideoCmdModel();

                    videoCmd.Cmd = VideoCmdEnum.Size4;
                    _appSettingService.SetAppSetting("RECCONFIG", "RecordAspectRatio", "4");
                    iEventAggregator.GetEvent<RecordCmdEvent>().Publish(videoCmd);
                }
                Set(() => Size4, ref this._size4, value);
            }
        }

        private bool _size16;
        public bool Size16
        {
            get { return _size16; }
            set
            {
                if (value)
                {
                    VideoCmdModel videoCmd = new VideoCmdModel();
                    videoCmd.Cmd = VideoCmdEnum.Size16;
                    _appSettingService.SetAppSetting("RECCONFIG", "RecordAspectRatio", "16");
                    iEventAggregator.GetEvent<RecordCmdEvent>().Publish(videoCmd);
                }

                Set(() => Size16, ref this._size16, value);
            }
        }

        private string _beginTimeStr;
        public string BeginTimeStr
        {
            get { return _beginTimeStr; }
            set
            {
                Set(() => BeginTimeStr, ref this._beginTimeStr, value);
            }
        }

        private bool _isBusy;
        public bool IsBusy
        {
            get { return _isBusy; }
            set { Set(() => IsBusy, ref this._isBusy, value); }
        }

        private string _NetSpeed;
        public string NetSpeed
        {
            get { return _NetSpeed; }
            set
            {
                Set(() => NetSpeed, ref this._NetSpeed, value);
            }
        }

        private string _endTimeStr;
        public string EndTimeStr
        {
            get { return _endTimeStr; }
            set
            {
                Set(() => EndTimeStr, ref this._endTimeStr, value);
            }
        }

        private Visibility _JTSpeedVisual;
        public Visibility JTSpeedVisual
        {
            get { return _JTSpeedVisual; }
            set
            {
                Set(() => JTSpeedVisual, ref this._JTSpeedVisual, value);
            }
        }


        /// <summary>
        /// Grid holding one RecordView per playback window. EnablePlayOperation scans its children.
        /// </summary>
        public Grid CurrPalyContainer { get; set; }

        private bool _IsEnablePlay;

        public bool IsEnablePlay
        {
            get { return _IsEnablePlay; }
            set
            {
                Set(() => IsEnablePlay, ref this._IsEnablePlay, value);
            }
        }


        private bool _IsEnablePlayAll;

        public bool IsEnablePlayAll
        {
            get { return _IsEnablePlayAll; }
            set
            {
                Set(() => IsEnablePlayAll, ref this._IsEnablePlayAll, value);
            }
        }


        private bool _IsEnableStopPlay;


        public bool IsEnableStopPlay
        {
            get { return _IsEnableStopPlay; }
            set
            {
                Set(() => IsEnableStopPlay, ref this._IsEnableStopPlay, value);
            }
        }

        private bool _IsEnableStopAllPlay;

        public bool IsEnableStopAllPlay
        {
            get { return _IsEnableStopAllPlay; }
            set
            {
                Set(() => IsEnableStopAllPlay, ref this._IsEnableStopAllPlay, value);
            }
        }


        private bool _IsEnableClearPlay;
        public bool IsEnableClearPlay
        {
            get { return _IsEnableClearPlay; }
            set
            {
                Set(() => IsEnableClearPlay, ref this._IsEnableClearPlay, value);
            }
        }

        private bool _IsEnableClearAllPlay;

        public bool IsEnableClearAllPlay
        {
            get { return _IsEnableClearAllPlay; }
            set
            {
                Set(() => IsEnableClearAllPlay, ref this._IsEnableClearAllPlay, value);
            }
        }

        private string _SpeedText;

        public string SpeedText
        {
            get { return _SpeedText; }
            set
            {
                Set(() => SpeedText, ref this._SpeedText, value);
            }
        }
        #endregion Property

        #region 构造方法
        /// <summary>
        /// MEF builds this instance through this constructor, injecting the event aggregator and
        /// the settings service.
        /// </summary>
        [ImportingConstructor]
        public RecordMultipleViewModel(Prism.Events.IEventAggregator iEventAggregator,IAppSettingService appSettingService)
        {
            // Both services are stored first because MsgSubscribe sets the aspect-ratio
            // properties, and their setters use these services right away.
            this.iEventAggregator = iEventAggregator;
            this._appSettingService = appSettingService;
            MsgSubscribe();
            InitCmd();
            // Both flags start true. Setting SycnIsCheck here goes through the notifying setter
            // but publishes nothing.
            IsBusy = true;
            SycnIsCheck = true;
        }
        #endregion 构造方法

        #region private

        Prism.Events.IEventAggregator iEventAggregator;
        private readonly IAppSettingService _appSettingService;

        /// <summary>
        /// 消息订阅
        /// </summary>
        private void MsgSubscribe()
        {
            // Restores the layout from RECCONFIG/RecordVideoLayoutMode, defaulting to "0". A
            // missing or unparsable value, or an exception from the settings service, falls back
            // to 0, which selects full size.
            int val = 0;
            try
            {
                var recordVideoLayoutMode = _appSettingService.GetAppSetting("RECCONFIG", "RecordVideoLayoutMode", "0");
                int.TryParse(recordVideoLayoutMode, out val);
            }
            catch (Exception)
            {
                val = 0;
            }
           
            // Only 0, 4 and 16 select an option. Any other number selects none, and no layout
            // command is published at startup.
            if (val==0)
            {
                // Setting this property also writes the RecordAspectRatio setting and publishes
                // the full-size command during construction.
                FullSize = true;
            }
            else if (val ==4)
            {
                Size4 = true;
            }
            else if (val == 16)
            {
                Size16 = true;
            }
            // Reacts when the video tree finishes loading. It looks at the first file of the
            // loaded collection and looks up its device by DevIDNO. Payloads that are not an
            // ObservableCollection<VideoFileModel> are ignored.
            iEventAggregator.GetEvent<DataEvent>().Subscribe(
                (data) =>
                {
                    if (data.Module == (int)DataEventEnum.UI && data.Code == (int)UIDataEnum.视频树View_加载视频结束)
                    {
                        VideoFileModel videoFileModel = null;
                        if (data.Obj is ObservableCollection<VideoFileModel>)
                        {
                            ObservableCollection<VideoFileModel> videoFileList = (ObservableCollection<VideoFileModel>)data.Obj;
                            videoFileModel = videoFileList.Count > 0 ? videoFileList[0] : null;
                            // An empty collection ends the handler before any device lookup.
                            if (videoFileModel == null) return;
                            string DevIDNO = videoFileModel.DevIDNO;
                            var deviceModel = DeviceManager.Instance.GetDevice(DevIDNO);

                            var recType = deviceModel.DevType;
                            CommonHelper.IsJtDev(recType);
                        }
                    }
                });
           

            iEventAggregator.GetEvent<DataEvent>().Subscribe(
                (data) =>
                {
                    // A play-status message with a non-empty ExtendObj resets the speed display to
                    // normal. Only local state changes here, and no speed command is published.
                    if(data.Module == (int)DataEventEnum.Play && data.Code == (int)PlayDataEnum.PlayStatus
                         && data.ExtendObj!=null && !string.IsNullOrEmpty(data.ExtendObj.ToString()))
                    {
                        SpeedValue = 0;
                        SpeedText = "1X";
                    }
                });

            iEventAggregator.GetEvent<DataEvent>().Subscribe(
                (data) =>
                {
                    // Double-clicking a recording in the list also resets the speed display to 1X,
                    // so a newly opened recording starts at normal speed.
                    if (data.Module == (int)DataEventEnum.RecordList && data.Code == (int)RecordListDataEnum.RecordListItemDoubleClickEvent)
                    {
                        SpeedValue = 0;
                        SpeedText = "1X";
                    }
                });
            
        }
        #endregion private

        #region Command方法
        /// <summary>
        /// 初始化命令
        /// </summary>
        private void InitCmd()
        {
            // Sync and unsync share the SyncPlay code and differ only in CodeValue: 1 turns
            // synchronised playback on and 0 turns it off.
            this.SycnPlayCommand = new DelegateCommand(() =>
            {
                var dataEve = new DataObj();
                dataEve.Module = (int)NewClientWpf.Model.Events.PayloadEvents.DataEventEnum.Play;
                dataEve.Code = (int)NewClientWpf.Model.Events.PayloadEvents.PlayDataEnum.SyncPlay;
                dataEve.CodeValue = 1;
                this.iEventAggregator.GetEvent<NewClientWpf.PubStubEvents.DataEvent>().Publish(dataEve);
            });
            
            this.UnSycnPlayCommand = new DelegateCommand(() =>
            {
                var dataEve = new DataObj();
                dataEve.Module = (int)NewClientWpf.Model.Events.PayloadEvents.DataEventEnum.Play;
                dataEve.Code = (int)NewClientWpf.Model.Events.PayloadEvents.PlayDataEnum.SyncPlay;
                dataEve.CodeValue = 0;
                this.iEventAggregator.GetEvent<NewClientWpf.PubStubEvents.DataEvent>().Publish(dataEve);
            });
            
            // Pause, continue and capture send only Module and Code, with no value.
            this.PauseCommand = new DelegateCommand(() =>
            {
                var dataEve = new DataObj();
                dataEve.Module = (int)NewClientWpf.Model.Events.PayloadEvents.DataEventEnum.Play;
               
                dataEve.Code = (int)NewClientWpf.Model.Events.PayloadEvents.PlayDataEnum.ControlPause;
                this.iEventAggregator.GetEvent<NewClientWpf.PubStubEvents.DataEvent>().Publish(dataEve);
            });
            
            this.PlayCommand = new DelegateCommand(() =>
            {
                var dataEve = new DataObj();
                dataEve.Module = (int)NewClientWpf.Model.Events.PayloadEvents.DataEventEnum.Play;
               
                dataEve.Code = (int)NewClientWpf.Model.Events.PayloadEvents.PlayDataEnum.ControlContinue;
                this.iEventAggregator.GetEvent<NewClientWpf.PubStubEvents.DataEvent>().Publish(dataEve);
            });
            
            this.PhotoCommand = new DelegateCommand(() =>
            {
                var dataEve = new DataObj();
                dataEve.Module = (int)NewClientWpf.Model.Events.PayloadEvents.DataEventEnum.Play;
               
                dataEve.Code = (int)NewClientWpf.Model.Events.PayloadEvents.PlayDataEnum.Capture;
                this.iEventAggregator.GetEvent<NewClientWpf.PubStubEvents.DataEvent>().Publish(dataEve);
            });
            
            this.IFrameCommand = new DelegateCommand(() =>
            {
                DataObj dataEve = new DataObj();

                NewClientWpf.Model.Events.PayloadEvents.PlayDataEnum playDataEnum;
                // Toggles the I-frame mode. If the selected window currently shows all frames,
                // IFrameNone is requested; in any other mode, IFrameAll is requested.
                if (CurrPlayCtl._playIFrameEnum == PlayIFrameEnum.ALL)
                {
                    playDataEnum = NewClientWpf.Model.Events.PayloadEvents.PlayDataEnum.IFrameNone;
                }
                else
                {
                    playDataEnum = NewClientWpf.Model.Events.PayloadEvents.PlayDataEnum.IFrameAll;
                }

                dataEve.Module = (int)NewClientWpf.Model.Events.PayloadEvents.DataEventEnum.Play;

                dataEve.Code = (int)playDataEnum;
                
                this.iEventAggregator.GetEvent<NewClientWpf.PubStubEvents.DataEvent>().Publish(dataEve);
            });
            
            this.SlowPlayCommand = new DelegateCommand(() =>
            {
                VideoCmdModel videoCmd = new VideoCmdModel();
                // Each press slows down by one step. From any value in -3..4 the exponent drops by
                // one. At -4 it wraps back to 0. Trace: 0→-1 "-2X", -1→-2 "-4X", -3→-4 "-16X",
                // then -4→0 "1X". Pressing slow at 4 gives 3, shown as "8X".
                if (this.SpeedValue <= 4 && this.SpeedValue > -4)
                {
                    this.SpeedValue--;
                }
                else
                {
                    this.SpeedValue = 0;
                }
                // Guarantees the exponent never goes below -4, the lowest slow step.
                SpeedValue = Math.Max(SpeedValue, -4);
                videoCmd.Cmd = VideoCmdEnum.SlowPlay;
                videoCmd.Parameter = SpeedValue;
                iEventAggregator.GetEvent<RecordCmdEvent>().Publish(videoCmd);
                // For slow speeds the text shows the divisor with a leading minus rather than a
                // fraction. For example, -2 becomes "-4X".
                if (SpeedValue < 0)
                {
                    SpeedText = "-"+Math.Pow(2, Math.Abs(SpeedValue)).ToString() + "X";
                }
                else
                {
                    SpeedText = Math.Pow(2, Math.Abs(SpeedValue)).ToString()+"X";
                }
            });
            
            this.FastPlayCommand = new DelegateCommand(() =>
            {
                VideoCmdModel videoCmd = new VideoCmdModel();
                // Pressing fast while slowed returns to normal speed first. -1 is set and then
                // incremented to 0, so "-8X" becomes "1X".
                if (this.SpeedValue < 0)
                {
                    this.SpeedValue = -1;
                }
                // At the maximum exponent of 4 ("16X") the speed wraps to 0 ("1X"), using the same
                // -1-then-increment step.
                if (this.SpeedValue >= 4)
                {
                    this.SpeedValue = -1;
                }
                // Normal stepping goes 0→1 "2X", 1→2 "4X", 2→3 "8X", 3→4 "16X". The exponent is
                // published as the command parameter.
                this.SpeedValue++;
                videoCmd.Cmd = VideoCmdEnum.FastPlay;
                videoCmd.Parameter = SpeedValue;
                iEventAggregator.GetEvent<RecordCmdEvent>().Publish(videoCmd);
                SpeedText = Math.Pow(2, SpeedValue).ToString()+"X";
                // Once the speed reaches 4X or more, the sync check box is cleared. This only
                // changes the bound property and does not publish a SyncPlay message.
                if (SpeedValue > 1&&SycnIsCheck==true)
                {
                    SycnIsCheck = false;
                }
            });

        }
        #endregion Command方法
    }
}
