/*
 * Holds location codes for recordings and backs a dialog that sets a time range and a channel list
 * for multi-channel playback or download. The constructor resolves the event aggregator and wires
 * the subscriptions and commands. It then fills in the times, the download flag, a title chosen by
 * that flag, and one checked entry per channel. Validation runs on every TimeChangeEvent and on
 * confirm. It reports problems through ShowTipEvent and caps the range at 30 minutes for a
 * download or one hour for playback. Confirm closes with OK when the range is valid, and Cancel
 * asks playback to start before closing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CommonServiceLocator;
using Prism.Commands;
using Prism.Events;
using NewClientWpf.Infrastructure;
using System.Windows.Forms;
using NewClientWpf.Model;
using NewClientWpf.Modules.RecordMonitor.Event;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;


namespace NewClientWpf.Modules.RecordMonitor.ViewModel
{
    /// <summary>
    /// Integer codes kept as constants, one distinct value from 1 to 4 for each place a recording
    /// can be found.
    /// </summary>
    public class RecordLocation
    {
        public const int Terminal = 1;
        public const int StorgeServer = 2;
        public const int LocalDisk = 3;
        public const int DownServer = 4;
    }
    public class SetDatPlayBackWindowViewModel : ObservableBase
    {
        private IEventAggregator iEventAggregator;

        private string _Title;
        private bool _IsDownLoad;

        /// <summary>
        /// Filled in the constructor with one entry per channel passed in; each entry starts
        /// checked.
        /// </summary>
        public ObservableCollection<CheckboxObj> ChannelInfo { get; set; }//可选择的

        public string Title
        {
            get { return _Title; }
            set { Set(() => this.Title, ref _Title, value); }
        }
        public bool IsDownLoad
        {
            get { return _IsDownLoad; }
            set { Set(() => this.IsDownLoad, ref _IsDownLoad, value); }
        }
        public DialogResult CurrDialogResult { get; set; }

        private DateTime FileDtBegin;
        private DateTime FileDtEnd;

        private bool firstLoadBegin = true;
        private bool firstLoadEnd = true;
        private DateTime _timeBegin;
        /// <summary>
        /// 开始时刻
        /// </summary>
        public DateTime TimeBegin
        {
            get { return _timeBegin; }
            set { Set(() => this.TimeBegin, ref _timeBegin, value); }
        }
        private DateTime _timeEnd;
        /// <summary>
        /// 结束时期
        /// </summary>
        public DateTime TimeEnd
        {
            get { return _timeEnd; }
            set { Set(() => this.TimeEnd, ref _timeEnd, value); }
        }
        private int _PlayBackType;
        public int PlayBackType
        {
            get { return _PlayBackType; }
            set { Set(() => this.PlayBackType, ref _PlayBackType, value); }
        }
        private int _PlaySpeed;
        public int PlaySpeed
        {
            get { return _PlaySpeed; }
            set { Set(() => this.PlaySpeed, ref _PlaySpeed, value); }
        }


        private bool _IsAvi;
        public bool IsAvi
        {
            get { return _IsAvi; }
            set { Set(() => this.IsAvi, ref _IsAvi, value); }
        }
        private bool _IsMp4;

        public bool IsMp4
        {
            get { return _IsMp4; }
            set { Set(() => this.IsMp4, ref _IsMp4, value); }
        }
        //方法

        /// <summary>
        /// 确定
        /// </summary>
        public DelegateCommand SureCommand { get; private set; }
        /// <summary>
        /// 取消
        /// </summary>
        public DelegateCommand CancelCommand { get; private set; }

        public SetDatPlayBackWindowViewModel(DateTime timeStart, DateTime timeEnd ,List<int> lsChannel,bool isDownLoad)
        {

                // The aggregator must be resolved before Init and InitCmd, because both subscribe
                // or publish through it.
                iEventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

            Init();
            InitCmd();
            CurrDialogResult = DialogResult.No;
            ChannelInfo = new ObservableCollection<CheckboxObj>();
            TimeBegin = timeStart;
            TimeEnd = timeEnd;
            IsDownLoad = isDownLoad;
            Title = isDownLoad ? ResourceHelper.FindKey("RecordMultiChannelDownLoad"): ResourceHelper.FindKey("RecordMultiChannelPlayback");//多通道下载/回放
            // AVI starts selected. Unlike the other dialog, IsAvi and IsMp4 here do not clear each
            // other.
            IsAvi = true;

            foreach (var item in lsChannel)
            {
                // Channel index 0 becomes CH1 and index 3 becomes CH4; duplicate indexes give
                // duplicate entries.
                ChannelInfo.Add(new CheckboxObj() { Checked = true,Index = item,Name= "CH"+(item+1)});
            }
        }

        private void Init()
        {
            iEventAggregator.GetEvent<DataEvent>().Subscribe(obj =>
            {
                if (obj.Module == (int)ModuleInfo.Config && obj.Code == (int)ConfigCode.MainBoardResp)
                {
                    string[] lsStr = obj.Obj.ToString().Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                }
            });
            // Any TimeChangeEvent revalidates, so tips appear while the user edits.
            iEventAggregator.GetEvent<TimeChangeEvent>().Subscribe(obj =>
            {
                TimeValidate();
            });
        }

        private void InitCmd()
        {
            CancelCommand = new DelegateCommand(() =>
            {
                iEventAggregator.GetEvent<DataEvent>().Publish(new DataObj() { Module = (int)ModuleInfo.Video, Code = (int)VideoCode.TryBeginPlayback });//发起启动播放回放
                iEventAggregator.GetEvent<CloseEvent>().Publish(null);
            });
            // Confirm publishes only CloseEvent; the chosen times, channels and formats stay on
            // this view model's properties.
            SureCommand = new DelegateCommand(() =>
            {
                if (!TimeValidate())
                {
                    return;
                }
                iEventAggregator.GetEvent<CloseEvent>().Publish(null);
                CurrDialogResult = DialogResult.OK;
            });
        }
        /// <summary>
        /// 校验时间
        /// </summary>
        /// <returns></returns>
        private bool TimeValidate()
        {
            // End must be strictly after begin, so equal times fail.
            if (TimeEnd <= TimeBegin)
            {
                iEventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
                {
                    Message = ResourceHelper.FindKey("RecordLTimeError")
                });
                return false;
            }
            // Download and playback have different caps. Playback allows up to one hour: 09:00 to
            // 10:00 passes, and 09:00 to 10:00:01 fails.
            if (IsDownLoad)
            {
                // A download allows exactly 30 minutes: 10:00 to 10:30 passes, and 10:00 to
                // 10:30:01 fails.
                if ((TimeEnd - TimeBegin).TotalMinutes > 30)
                {
                    iEventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
                    {
                        Message = ResourceHelper.FindKey("RecordDownLoadNotAbove30minutes")
                    });
                    return false;
                }
            }
            else if ((TimeEnd - TimeBegin).TotalHours > 1)
            {
                iEventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
                {
                    Message = ResourceHelper.FindKey("RecordDownLoadNotAboveOnehour")
                });
                return false;
            }

            return true;
        }
    }
}
