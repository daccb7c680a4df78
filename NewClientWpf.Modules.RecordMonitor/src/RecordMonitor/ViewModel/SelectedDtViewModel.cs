/*
 * Backs a dialog that picks a begin and end time inside a recording's range and chooses an MP4 or
 * AVI output. The range arrives as offsets in seconds. The constructor reads permissions,
 * configuration and the device to decide which format options and which advance-time checkbox to
 * show. It then turns the seconds into DateTimes on 1970-01-01, using a later day for an end past
 * 24 hours, and keeps these both as the allowed bounds and as the editable values. Every
 * TimeChangeEvent revalidates the times and sends a tip through TipEvent. Confirming validates
 * again, converts the times back to seconds, publishes them with SelectVideoFile on DataEvent and
 * closes through CloseEvent; cancelling asks playback to start, then closes.
 */
using NewClientWpf.Infrastructure;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using System;
using Prism.Commands;
using Prism.Events;
using CommonServiceLocator;
using System.Windows;
using System.Windows.Forms;
using NewClientWpf.Modules.RecordMonitor.Event;
using NewClientWpf.Model;
using NewClientWpf.Service;

namespace NewClientWpf.Modules.RecordMonitor.ViewModel
{
    /// <summary>
    /// 设置回放窗口的模型
    /// </summary>
    public class SelectedDtViewModel : ObservableBase
    {
        /// <summary>
        /// Resolved from the service locator in the constructor before Init and InitCommand run,
        /// because both subscribe or publish through it.
        /// </summary>
        private IEventAggregator iEventAggregator;
        private AppGlobalData _appGlobalData;
        /// <summary>
        /// 最小时间
        /// </summary>
        public DateTime MinDatetime;
        /// <summary>
        /// 最大时间
        /// </summary>
        public DateTime MaxDateTime;
        //其实时间刻度
        private int iMinVal;
        //结束时间刻度
        private int iMaxVal;
        //是不是预标记文件
        private bool isPredistributionRec=false;
        private string _TipMsg;
        /// <summary>
        /// 提示
        /// </summary>
        public string TipMsg {
            get { return _TipMsg; }
            set { Set(() => this.TipMsg, ref _TipMsg, value); }
        }
        /// <summary>
        /// Set to No in the constructor and changed to OK only after the confirm command passes
        /// validation; cancelling leaves it at No.
        /// </summary>
        public DialogResult CurrDialogResult { get; set; }
        /// <summary>
        /// 设置临时开始时间（用于存储用户编辑过的初始时间，当点击查询后加前5分钟 通过开关进行存储初始时间）
        /// </summary>
        private DateTime TimeBeginTemp;
        /// <summary>
        /// 临时结束时间，功能是上述开始时间功能的延伸
        /// </summary>
        private DateTime TimeEndTemp;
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
        private string _timeBeginStr;
        /// <summary>
        /// 开始时刻
        /// </summary>
        public string TimeBeginStr
        {
            get { return _timeBeginStr; }
            set { Set(() => this.TimeBeginStr, ref _timeBeginStr, value); }
        }
        private string _timeEndStr;
        /// <summary>
        /// 结束时期
        /// </summary>
        public string TimeEndStr
        {
            get { return _timeEndStr; }
            set { Set(() => this.TimeEndStr, ref _timeEndStr, value); }
        }
        private bool _IsMp4Format;
        /// <summary>
        /// 支持mp4转码格式
        /// </summary>
        public bool IsMp4Format
        {
            get { return _IsMp4Format; }
            // Choosing MP4 clears AVI, so at most one format is chosen. Clearing MP4 leaves AVI as
            // it is, and the AVI setter called with false does not call back here, so there is no
            // loop.
            set { Set(() => this.IsMp4Format, ref _IsMp4Format, value); 
                if(value)
                {
                    IsAviFormat = false;
                }
            }
        }
        /// <summary>
        /// Set to true only when the constructor's .grec rule applies; in that case AVI is hidden
        /// and TipMsg shows ".grec".
        /// </summary>
        public bool IsGrec { get; set; }
        private bool _IsShowAdd300S;
        /// <summary>
        /// 是否显示增加300S
        /// </summary>
        public bool IsShowAdd300S
        {
            get { return _IsShowAdd300S; }
            set { Set(() => this.IsShowAdd300S, ref _IsShowAdd300S, value); }
        }
        private bool _IsAviFormatt;
        /// <summary>
        /// 是否支持avi转码格式
        /// </summary>
        public bool IsAviFormat
        {
            get { return _IsAviFormatt; }
            // Mirror of IsMp4Format: turning AVI on turns MP4 off.
            set { Set(() => this.IsAviFormat, ref _IsAviFormatt, value);
                if (value)
                {
                    IsMp4Format = false;
                }
            }
        }
        private bool _ShowAvi;
        /// <summary>
        /// 是否显示avi格式
        /// </summary>
        public bool ShowAvi
        {
            get { return _ShowAvi; }
            set { Set(() => this.ShowAvi, ref _ShowAvi, value); }
        }
        private bool _showMp4;
        /// <summary>
        /// 是否显示mp4格式
        /// </summary>
        public bool ShowMp4
        {
            get { return _showMp4; }
            set { Set(() => this.ShowMp4, ref _showMp4, value); }
        }
        private string _inAdvanceSec;
        /// <summary>
        /// 提前时间
        /// </summary>
        public string InAdvanceSec
        {
            get { return _inAdvanceSec; }
            // Label text for the advance option, built in the constructor as the RecordAdd300S
            // resource text followed by the number of seconds.
            set { Set(() => this.InAdvanceSec, ref _inAdvanceSec, value); }
        }//提前几秒下载【中转服务器+客户端本地录像】
        private bool _IsCheckAdd300S;
        /// <summary>
        /// 是否提前时间
        /// </summary>
        public bool IsCheckAdd300S
        {
            get { return _IsCheckAdd300S; }
            set 
            { 
                // Checking the box widens the range around TimeBeginTemp and TimeEndTemp, which
                // are the constructor's bounds, not the user's current edits, so edits made before
                // the toggle are replaced. Unchecking restores those bounds exactly.
                Set(() => this.IsCheckAdd300S, ref _IsCheckAdd300S, value);
                if (value) 
                    {
                        this.TimeBegin = this.TimeBeginTemp.AddSeconds(downInAdvancSec * -1);
                        this.TimeEnd =  this.TimeEndTemp.AddSeconds(downInAdvancSec);
                        // Only the day number is compared. With a TimeBeginTemp of 00:02:00 and
                        // 300 seconds, the begin becomes 23:57:00 on the previous day, so it is
                        // pinned to 00:00:00 of TimeBeginTemp's own day.
                        if (TimeBegin.Day!=TimeBeginTemp.Day)
                        {
                            TimeBegin = new DateTime(TimeBeginTemp.Year,TimeBeginTemp.Month,TimeBeginTemp.Day,0,0,0);
                        }
                        // In the same way, an end of 23:58:00 plus 300 seconds rolls past midnight
                        // and is pinned to 23:59:59 of TimeEndTemp's day.
                        if (TimeEnd.Day!=TimeEndTemp.Day)
                        {
                            TimeEnd = new DateTime(TimeEndTemp.Year, TimeEndTemp.Month, TimeEndTemp.Day, 23,59,59);
                        }
                    }
                else
                    {
                        this.TimeBegin = this.TimeBeginTemp;
                        this.TimeEnd = this.TimeEndTemp;
                    }
                    
                }
        }


        /// <summary>
        /// 存储中心录像文件信息
        /// </summary>
        public VideoFileModel SelectVideoFile { set; get; }
        //方法

        /// <summary>
        /// 确定
        /// </summary>
        public DelegateCommand SureCommand { get; private set; }
        /// <summary>
        /// 取消
        /// </summary>
        public DelegateCommand CacelCommand { get; private set; }

        /// <summary>
        /// Read once from the user's XML permissions; without this permission the advance checkbox
        /// never shows.
        /// </summary>
        private bool downInAdvancSwitch = false;//提前下载的开关，可控制文件获取最大时间
        /// <summary>
        /// Stays zero unless the constructor's three conditions hold; TimeValidate also reloads it
        /// from config while the checkbox is on.
        /// </summary>
        private int downInAdvancSec = 0;//提前下载的时间
        public SelectedDtViewModel(string devId, int minSec, int maxSec, bool isPredistribution = false, bool isAlarm = false)
        {
            downInAdvancSwitch = UserPrivilegeManager.Instance.HasXmlPermission("config.recordDownInAdvanceSwitch");
            // The advance option needs all three conditions: a pre-distributed file, an alarm and
            // the permission.
            if ((isPredistribution) && (isAlarm) && downInAdvancSwitch)
            {
                IsShowAdd300S = true;
                string value = ConfigHelper.GetAppConfig(ConfigHelper.RecordDownInAdvanceSec);
                // A missing or empty setting falls back to 300 seconds; a non-numeric value makes
                // Convert.ToInt32 throw.
                downInAdvancSec = string.IsNullOrEmpty(value) ? 300 : Convert.ToInt32(value);
                InAdvanceSec = string.Format("{0}{1}", ResourceHelper.FindKey("RecordAdd300S"), downInAdvancSec);
            }
            isPredistributionRec = isPredistribution;//为了传入提前量的开关
            //应为调用了这个模块否则出错
            iEventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _appGlobalData = ServiceLocator.Current.GetInstance<AppGlobalData>();
            #region 显示转码按钮
            // Both format buttons start from the same global flag. The steps below then override
            // them in order, so a later rule wins over an earlier one.
            this.ShowMp4 = _appGlobalData.SupportDownloadMp4VideoFile == 1;
            this.ShowAvi = _appGlobalData.SupportDownloadMp4VideoFile == 1;
            if (isPredistribution)
            {
                // Pre-distributed files always offer AVI, unless the .grec rule below hides it
                // again.
                ShowAvi = true;
            }
            var device = DeviceManager.Instance.GetDevice(devId);

            // The device's search command version is read only when the global .grec flag is on,
            // because && short-circuits.
            if (DeviceManager.DownRecToGrec && device.RecSearchCmdVer > 0)
            {
                this.ShowAvi = false;
                this.TipMsg = ".grec";
                IsGrec = true;
            }
            else
            {
                IsGrec = false;
            }
            // The custom type is compared with the enum member's ToString name. TSG_daltario also
            // preselects MP4, which clears AVI through the IsMp4Format setter.
            if (ConfigHelper.GetAppConfig(ConfigHelper.CustomType) == CustomFunctionType.OWL.ToString())
            { 
                this.ShowMp4 = false;
            }
            else if (ConfigHelper.GetAppConfig(ConfigHelper.CustomType) ==CustomFunctionType.TSG_daltario.ToString())
            {
                this.ShowMp4 = true;
                this.IsMp4Format = true;
            }
            #endregion

            Init();
            InitCommand();
            CurrDialogResult = DialogResult.No;
            // The begin keeps only its hours, minutes and seconds below, so a minSec of one day or
            // more loses its day part.
            var minTimespan = new TimeSpan(0, 0, minSec);
            var maxTimespan = new TimeSpan(0, 0, maxSec);//存在时间大于24小时的情况
            
            int spanSecond = 24 * 60*60;
            int spanDay = 0;
            int spanSecondTemp = 0;
            // An end of 90061 seconds gives spanDay 1 and 3661 remaining seconds, so the end
            // becomes 1970-01-02 01:01:01.
            if (maxSec>= spanSecond)
            {
                spanDay = maxSec / spanSecond;//天数差
                spanSecondTemp = maxSec % spanSecond;//相同时间下的时间差值
                maxTimespan = new TimeSpan(0, 0, spanSecondTemp);
            }
            
            // The begin, its temp copy and the lower bound start equal, and so do the three end
            // values. The temps feed IsCheckAdd300S, and MinDatetime and MaxDateTime bound
            // TimeValidate.
            this.TimeBeginTemp = new DateTime(1970, 1, 1, minTimespan.Hours, minTimespan.Minutes, minTimespan.Seconds);
            this.TimeBegin = new DateTime(1970,1,1,minTimespan.Hours,minTimespan.Minutes,minTimespan.Seconds);
            this.MinDatetime = new DateTime(1970,1,1, minTimespan.Hours, minTimespan.Minutes, minTimespan.Seconds);
            this.TimeEnd = new DateTime(1970, 1, 1 + spanDay, maxTimespan.Hours, maxTimespan.Minutes, maxTimespan.Seconds);
            this.TimeEndTemp = new DateTime(1970, 1, 1 + spanDay, maxTimespan.Hours, maxTimespan.Minutes, maxTimespan.Seconds);
            this.MaxDateTime = new DateTime(1970, 1, 1 + spanDay, maxTimespan.Hours, maxTimespan.Minutes, maxTimespan.Seconds);
            // The end label uses the reduced span, so the 90061-second example shows (<=01:01:01)
            // without its day.
            this.TimeBeginStr = string.Format("(>={0})", minTimespan);
            this.TimeEndStr = string.Format("(<={0})", maxTimespan);
            // Pre-distributed files show no range labels.
            if (isPredistribution)
            {
                TimeBeginStr =string.Empty;
                TimeEndStr = string.Empty;
            }

        }


        private void Init()
        {
            // The subscription is on the shared aggregator, so any publisher of TimeChangeEvent
            // triggers this validation and the tip update.
            iEventAggregator.GetEvent<TimeChangeEvent>().Subscribe(obj =>
            {
                TimeValidate();
            });
        }

        private void InitCommand()
        {
            // Cancel asks the video module to try starting playback, then closes the window,
            // leaving CurrDialogResult at No.
            CacelCommand = new DelegateCommand(() =>
            {
                iEventAggregator.GetEvent<DataEvent>().Publish(new DataObj() { Module = (int)ModuleInfo.Video, Code = (int)VideoCode.TryBeginPlayback });//发起启动播放回放
                iEventAggregator.GetEvent<CloseEvent>().Publish(null);
            });
            SureCommand = new DelegateCommand(() =>
            {
                // On invalid times TimeValidate has already published the tip, and the dialog
                // stays open.
                if (!TimeValidate())
                {
                    return;
                }
                // The begin uses only its time of day. The end is measured from 1970-01-01, so its
                // day part is kept: 1970-01-02 01:00:00 sends 90000. A second is 10,000,000 ticks.
                TimeSpan timespan = new TimeSpan(TimeBegin.Hour, TimeBegin.Minute, TimeBegin.Second);
                TimeSpan maxtimespan = TimeEnd - new DateTime(1970, 1, 1);
                // A TimeBegin of 00:10:00 gives 600, so together with the end example above the
                // payload is "600,90000".
                iMinVal = (int)(timespan.Ticks / TimeSpan.TicksPerSecond);
                iMaxVal = (int)(maxtimespan.Ticks / TimeSpan.TicksPerSecond);
                // SelectVideoFile must be assigned before confirming, because it is written to
                // here and sent as ExtendObj.
                SelectVideoFile.IsDownLoadMp4 = IsMp4Format;
                SelectVideoFile.IsDownLoadAvi = IsAviFormat;
                iEventAggregator.GetEvent<DataEvent>().Publish(new DataObj() { Module = (int)ModuleInfo.Video, Code = (int)VideoCode.TimeRecord,Obj= iMinVal + "," + iMaxVal, ExtendObj= SelectVideoFile });//发起时间设置完成
                iEventAggregator.GetEvent<CloseEvent>().Publish(null);//关闭窗口
                // The result becomes OK only after the data event and the close event have been
                // published.
                CurrDialogResult = DialogResult.OK;
            });
        }

        /// <summary>
        /// 校验时间
        /// </summary>
        /// <returns></returns>
        private bool TimeValidate()
        {
            // With the advance box on, the seconds are read again from config, with a default of
            // 300, and each bound loosens by that many seconds. The rule that begin must not be
            // after end still holds.
            if (IsCheckAdd300S)
            {
                string value = ConfigHelper.GetAppConfig(ConfigHelper.RecordDownInAdvanceSec);
                downInAdvancSec = string.IsNullOrEmpty(value) ? 300 : Convert.ToInt32(value);
                // With a MinDatetime of 00:10:00 and 300 seconds, a begin of 00:05:00 passes and a
                // begin of 00:04:59 fails.
                if ((TimeBegin - MinDatetime).TotalSeconds < downInAdvancSec * -1 || (TimeEnd - MaxDateTime).TotalSeconds > downInAdvancSec || TimeBegin > TimeEnd)
                {
                    iEventAggregator.GetEvent<TipEvent>().Publish(ResourceHelper.FindKey("IncorrectTimingSelection"));
                    return false;
                }
                // Publishing an empty string clears any earlier tip.
                iEventAggregator.GetEvent<TipEvent>().Publish("");
                return true;
            }
            else
            {

                // Without the advance box, begin and end must lie inside MinDatetime to
                // MaxDateTime, with begin not after end. Equal times pass.
                if (TimeBegin.CompareTo(MinDatetime) < 0 || TimeEnd.CompareTo(MaxDateTime) > 0 || TimeBegin > TimeEnd)
                {
                    iEventAggregator.GetEvent<TipEvent>().Publish(ResourceHelper.FindKey("IncorrectTimingSelection"));
                    return false;
                }
                if (TimeBegin.CompareTo(MinDatetime) < 0 || TimeEnd.CompareTo(MaxDateTime) > 0 || TimeEnd.CompareTo(TimeBegin) < 0)
                {
                    iEventAggregator.GetEvent<TipEvent>().Publish(ResourceHelper.FindKey("RecordLTimeError"));
                    return false;
                }
                iEventAggregator.GetEvent<TipEvent>().Publish("");
                return true;
            }
        }
    }
}
