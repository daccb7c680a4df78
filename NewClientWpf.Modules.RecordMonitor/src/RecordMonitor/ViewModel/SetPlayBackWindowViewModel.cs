/*
 * Backs a playback-settings dialog whose chosen begin and end must stay inside the recording's own
 * time span. The event aggregator is injected, the subscriptions and commands are set up, and the
 * result starts as No. The first value assigned to DtTimeBegin becomes the file's lower bound. The
 * first value assigned to either DtTimeEnd or DtMaxTime becomes the upper bound, so the caller
 * must set these before the user edits them. TimeChangeEvent and the confirm command both run
 * TimeValidate, which publishes ShowTipEvent on failure. Confirm then closes with OK, and Cancel
 * asks playback to start before closing.
 */
using System;
using Prism.Events;
using CommonServiceLocator;
using Prism.Commands;
using NewClientWpf.Infrastructure;
using System.Windows.Forms;
using NewClientWpf.Model;
using NewClientWpf.Modules.RecordMonitor.Event;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;

namespace NewClientWpf.Modules.RecordMonitor.ViewModel
{
    /// <summary>
    /// 设置回放窗口的模型
    /// </summary>
    public class SetPlayBackWindowViewModel : ObservableBase
    {
        private IEventAggregator iEventAggregator;

        public DialogResult CurrDialogResult { get; set; }

        /// <summary>
        /// Bounds captured once by the property setters and compared against in TimeValidate; they
        /// stay at default(DateTime) until those first assignments.
        /// </summary>
        private DateTime FileDtBegin;
        private DateTime FileDtEnd;

        /// <summary>
        /// One flag per bound. DtTimeEnd and DtMaxTime share firstLoadEnd, so whichever is set
        /// first fixes FileDtEnd and the other never changes it.
        /// </summary>
        private bool firstLoadBegin = true;
        private bool firstLoadEnd = true;
        private DateTime _DtTimeBegin;
        /// <summary>
        /// 开始时刻
        /// </summary>
        public DateTime DtTimeBegin
        {
            get { return _DtTimeBegin; }
            set { Set(() => this.DtTimeBegin, ref _DtTimeBegin, value);
                // Later assignments update only DtTimeBegin. If the first value is 10:00,
                // FileDtBegin stays 10:00 even when the user then picks 09:00, and validation
                // rejects that choice.
                if (firstLoadBegin)
                {
                    FileDtBegin = value;
                    firstLoadBegin = false;
                }
            }
        }
        private DateTime _DtTimeEnd;
        /// <summary>
        /// 结束时期
        /// </summary>
        public DateTime DtTimeEnd
        {
            get { return _DtTimeEnd; }
            set { Set(() => this.DtTimeEnd, ref _DtTimeEnd, value);
                if (firstLoadEnd)
                {
                    FileDtEnd = value;
                    firstLoadEnd = false;
                }
            }
        }


        private DateTime _DtMaxTime;
        /// <summary>
        /// 录像文件最大时间
        /// </summary>
        public DateTime DtMaxTime
        {
            get { return _DtMaxTime; }
            set { Set(() => this.DtMaxTime, ref _DtMaxTime, value);
                // DtMaxTime fills FileDtEnd only if DtTimeEnd has not been set yet.
                if (firstLoadEnd)
                {
                    FileDtEnd =value ;
                    firstLoadEnd = false;
                }
            }
        }
        private DateTime _DtMinTime;
        /// <summary>
        /// 录像文件最小时间
        /// </summary>
        public DateTime DtMinTime
        {
            get { return _DtMinTime; }
            // Unlike DtMaxTime, setting this does not touch FileDtBegin.
            set { Set(() => this.DtMinTime, ref _DtMinTime, value); }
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

        //方法

        /// <summary>
        /// 确定
        /// </summary>
        public DelegateCommand SureCommand { get; private set; }
        /// <summary>
        /// 取消
        /// </summary>
        public DelegateCommand CancelCommand { get; private set; }

        public SetPlayBackWindowViewModel(IEventAggregator iEventAggregator)
        {
            // Init uses the aggregator at once, so a null argument fails in the constructor.
            this.iEventAggregator = iEventAggregator;
            Init();
            InitCmd();
            CurrDialogResult = DialogResult.No;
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
            // Closes only when the times are valid; the selected times stay on DtTimeBegin and
            // DtTimeEnd.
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
            // Equal times fail. Validation before any time is set also fails here, because both
            // values are then default(DateTime).
            if (DtTimeEnd <= DtTimeBegin)
            {
                iEventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel() {
                    Message = ResourceHelper.FindKey("RecordLTimeError")
                });
                return false;
            }  
            // With file bounds of 10:00 to 11:00, picking 10:30 to 11:05 fails because the end
            // passes FileDtEnd. Times exactly on the bounds are allowed.
            if (DtTimeEnd > FileDtEnd || DtTimeBegin < FileDtBegin)
            {
                iEventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
                {
                    Message = ResourceHelper.FindKey("RecordLTimeNotOverFileTime")
                });
                return false;
            }
            return true;
        }
    }
}
