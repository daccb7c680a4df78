/*
 * Keeps a live list of unresolved alarms for a dialog and lets the user act on each one. Alarms
 * arrive through AddUnsolvedAlarmEvent and are inserted newest first while UnsolvedAlarmCount
 * tracks them; AttachmentUploadSuccessEvent later attaches detail to a matching alarm. Confirming
 * an alarm first sends a blocking HTTP GET to the server's alarmHandle.do, which on success
 * removes it from the list, then sends a websocket confirm command for device alarms that qualify.
 * The monitor, snapshot and TTS commands only publish ShowJt808WindowEvent for the alarm's device.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Net;
using System.Web;
using System.Windows.Input;
using CommonServiceLocator;
using Prism.Commands;
using Prism.Events;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;

namespace NewClientWpf.Modules.MapMonitor.ViewModel
{
    [Export(typeof(ConfirmAlarmViewModel))]
    public class ConfirmAlarmViewModel : BaseDialogViewModel
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IJt808NetService _jt808NetService;
        private readonly AppGlobalData _appGlobalData;
        /// <summary>
        /// Backs UnsolvedAlarmCount; raised for each alarm added by the subscription and lowered
        /// for each alarm the server confirms, never below zero.
        /// </summary>
        private int _unsolvedAlarmCount;

        [ImportingConstructor]
        public ConfirmAlarmViewModel(IEventAggregator eventAggregator, IJt808NetService jt808NetService, AppGlobalData appGlobalData)
        {
            _eventAggregator = eventAggregator;
            _jt808NetService = jt808NetService;
            _appGlobalData = appGlobalData;
            UnsolvedAlarmDataSource = new ObservableCollection<AlarmInfoModel>();
            CurrentData = new AlarmInfoModel();
            Title = ResourceHelper.FindKey("Jt1076OperateTitle");
            Subscribe();
            InitCommand();
        }

        public ObservableCollection<AlarmInfoModel> UnsolvedAlarmDataSource { get; }

        public ICommand ConfirmAlarmCommand { get; private set; }

        public ICommand MonitorCommand { get; private set; }

        public ICommand SnapshotCommand { get; private set; }

        public ICommand TtsCommand { get; private set; }

        public ICommand ViewAttachmentCommand { get; private set; }

        public AlarmInfoModel CurrentData { get; private set; }

        public int UnsolvedAlarmCount
        {
            get { return _unsolvedAlarmCount; }
            set
            {
                Set(() => UnsolvedAlarmCount, ref _unsolvedAlarmCount, value);
            }
        }

        private void Subscribe()
        {
            // Handled on the UI thread; the final true asks Prism to keep a strong reference to
            // the handler, so it is not dropped when nothing else holds this view model.
            _eventAggregator.GetEvent<AddUnsolvedAlarmEvent>().Subscribe(p =>
            {
                if (p == null)
                {
                    return;
                }
                // The same lock guards removal in DoDbAlarmConfirm and the detail update in the
                // attachment subscription.
                lock (UnsolvedAlarmDataSource)
                {
                    // UserName comes from the logged-in user, not from the event; the alarm time
                    // string is converted with ToDateTime so it can be compared below.
                    var alarmInfoModel = new AlarmInfoModel
                    {
                        DevId = p.DevId,
                        DevName = p.DevName,
                        AlarmTime = p.AlarmTime.ToDateTime(),
                        AlarmType = p.AlarmType,
                        AlarmLocation = p.Location,
                        UserName = UserHelper.Instance.CurrentUser.UserName,
                        AlarmContent = p.AlarmContent,
                        DevAlarmType = p.DevAlarmType,
                        MainTpe = p.MainType,
                        IsActiveSafe = p.IsActiveSafeAlarm,
                        AlarmSn = p.AlarmSn,
                        IsJtDevAlarm = p.IsJtDevAlarm
                    };
                    if (UnsolvedAlarmDataSource.Count == 0)
                    {
                        UnsolvedAlarmDataSource.Add(alarmInfoModel);
                    }
                    else
                    {
                        // Keeps the list sorted by AlarmTime descending: the new alarm goes before
                        // the first entry that is not newer than it, so on a tie it lands ahead.
                        // E.g. times 10:05, 10:01 and a new 10:03: index 0 fails because 10:05 is
                        // later, index 1 passes, giving 10:05, 10:03, 10:01. An alarm older than
                        // all entries is appended.
                        var inserted = false;
                        for (var i = 0; i < UnsolvedAlarmDataSource.Count; i++)
                        {
                            if (UnsolvedAlarmDataSource[i].AlarmTime <= alarmInfoModel.AlarmTime)
                            {
                                UnsolvedAlarmDataSource.Insert(i, alarmInfoModel);
                                inserted = true;
                                break;
                            }
                        }
                        if (!inserted)
                        {
                            UnsolvedAlarmDataSource.Add(alarmInfoModel);
                        }
                    }
                    // The count grows by one for every alarm placed in the list here.
                    UnsolvedAlarmCount++;
                }
            }, ThreadOption.UIThread, true);

            _eventAggregator.GetEvent<AttachmentUploadSuccessEvent>().Subscribe(p =>
            {
                if (p == null)
                {
                    return;
                }
                lock (UnsolvedAlarmDataSource)
                {
                    // Matches by UniqueKey; an upload for an alarm no longer listed is ignored.
                    // Setting AlarmDetail is what later lets OnViewAttachment open the analysis
                    // window.
                    var model = UnsolvedAlarmDataSource.FirstOrDefault(a => a.UniqueKey == p.UniqueKey);
                    if (model != null)
                    {
                        model.AlarmDetail = p;
                        model.ShowViewDetail = true;
                    }
                }
            }, ThreadOption.UIThread);
        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
            {
                Message = message
            });
        }

        private void InitCommand()
        {
            ConfirmAlarmCommand = new DelegateCommand<AlarmInfoModel>(OnConfirmAlarm);
            MonitorCommand = new DelegateCommand<AlarmInfoModel>(OnMonitor);
            SnapshotCommand = new DelegateCommand<AlarmInfoModel>(OnSnapshot);
            TtsCommand = new DelegateCommand<AlarmInfoModel>(OnTts);
            ViewAttachmentCommand = new DelegateCommand<AlarmInfoModel>(OnViewAttachment);
        }

        private void OnViewAttachment(AlarmInfoModel model)
        {
            // Does nothing until an attachment upload has filled AlarmDetail for this alarm.
            if (model.AlarmDetail != null)
            {
                _eventAggregator.GetEvent<ShowAlarmAnalyseWindowEvent>().Publish(model.AlarmDetail);
            }
        }

        private void OnConfirmAlarm(AlarmInfoModel alarm)
        {
            // IsBusy is set before the HTTP call, which runs on this thread and waits up to its
            // 2000 ms timeout; DoDbAlarmConfirm clears it in its finally. The device confirm is
            // sent whatever the server replied.
            IsBusy = true;
            DoDbAlarmConfirm(alarm);
            DoDevAlarmConfirm(alarm);
        }

        private void OnMonitor(AlarmInfoModel alarm)
        {
            // Only monitoring checks that DeviceManager knows the device; snapshot and TTS publish
            // for any DevId.
            if (DeviceManager.Instance.GetDevice(alarm.DevId) == null)
            {
                return;
            }
            _eventAggregator.GetEvent<ShowJt808WindowEvent>().Publish(new ShowJt808WindowEventParam
            {
                MenuType = Jt808MenuEnum.Monitor,
                DevId = alarm.DevId
            });
        }

        private void OnSnapshot(AlarmInfoModel alarm)
        {
            _eventAggregator.GetEvent<ShowJt808WindowEvent>().Publish(new ShowJt808WindowEventParam
            {
                MenuType = Jt808MenuEnum.Snapshot,
                DevId = alarm.DevId
            });
        }

        private void OnTts(AlarmInfoModel alarm)
        {
            // Besides the device id, the TTS window receives the device name as AttachData.
            _eventAggregator.GetEvent<ShowJt808WindowEvent>().Publish(new ShowJt808WindowEventParam
            {
                MenuType = Jt808MenuEnum.Tts,
                DevId = alarm.DevId,
                AttachData = alarm.DevName
            });
        }

        private void DoDbAlarmConfirm(AlarmInfoModel alarm)
        {
            var globalData = ServiceLocator.Current.GetInstance<AppGlobalData>();
            // The scheme follows UseSSL; the host is the current user's ServerIp and the port is
            // WebPort.
            var schema = globalData.UseSSL ? "https:" : "http:";
            var account = HttpUtility.UrlEncode(UserHelper.Instance.CurrentUser.Account);
            var url = string.Empty;
            // Active-safety alarms add mainType and a fixed handleStatus of 2; both URL forms
            // carry the URL-encoded account, the device id, the device alarm type and the alarm
            // time formatted as yyyy-MM-dd HH:mm:ss.
            if (alarm.IsActiveSafe)
            {
                url = $"{schema}//{UserHelper.Instance.CurrentUser.ServerIp}:{_appGlobalData.WebPort}/clients/alarmHandle.do?userid={account}&idno={alarm.DevId}&mainType={alarm.MainTpe}&handleStatus={2}&type={alarm.DevAlarmType}&armTime={alarm.AlarmTime:yyyy-MM-dd HH:mm:ss}";
            }
            else
            {
                url = $"{schema}//{UserHelper.Instance.CurrentUser.ServerIp}:{_appGlobalData.WebPort}/clients/alarmHandle.do?userid={account}&idno={alarm.DevId}&type={alarm.DevAlarmType}&armTime={alarm.AlarmTime:yyyy-MM-dd HH:mm:ss}";
            }
            CommonHelper.Info($"confirm alarm ({url})");
            var request = WebRequest.CreateHttp(url);
            request.Method = WebRequestMethods.Http.Get;
            request.Timeout = 2000;
            // Starts as the failure text; only a parsed Result of 0 switches it to success, so
            // every early return, non-OK status or exception still ends in the failure tip.
            var message = ResourceHelper.FindKey("Jt1076OperateFailedTip");
            try
            {
                // The returns inside this block still run the finally, so IsBusy is cleared and a
                // tip is shown on every path.
                using (var webResponse = request.GetResponse() as HttpWebResponse)
                {
                    if (webResponse == null)
                    {
                        return;
                    }
                    if (webResponse.StatusCode == HttpStatusCode.OK)
                    {
                        var stream = webResponse.GetResponseStream();
                        if (stream == null)
                        {
                            return;
                        }
                        using (var reader = new System.IO.StreamReader(stream))
                        {
                            var model = JsonHelper.DeserializeJsonToObject<ConfirmAlarmResultModel>(reader.ReadToEnd());
                            if (model == null)
                            {
                                return;
                            }
                            if (model.Result == 0)
                            {
                                message = ResourceHelper.FindKey("Jt1076OperateSuccessTip");

                                // Removes the confirmed alarm under the shared lock; the guard
                                // keeps the count from going below zero.
                                lock (UnsolvedAlarmDataSource)
                                {
                                    UnsolvedAlarmDataSource.Remove(alarm);
                                    if (UnsolvedAlarmCount > 0)
                                    {
                                        UnsolvedAlarmCount--;
                                    }
                                }
                                //处理状态上报主动安全后台
                                if (alarm.IsActiveSafe && alarm.AlarmDetail != null && alarm.AlarmDetail.ProcessId > 0)
                                {
                                    // Forwarded only for active-safety alarms whose detail has
                                    // arrived and has a positive ProcessId.
                                    _eventAggregator.GetEvent<HandleActiveSafeAlarmEvent>().Publish(alarm.AlarmDetail);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Network and parsing errors are only logged; the user still gets the failure tip
                // from the finally.
                CommonHelper.Info($"confirm alarm failed,error message:{e.Message}");
            }
            finally
            {
                IsBusy = false;
                ShowTip(message);
            }
        }

        private void DoDevAlarmConfirm(AlarmInfoModel alarm)
        {
            // Skipped when the alarm has no positive serial number or its DevAlarmType is above
            // 30, so only other alarms get a device confirm.
            if (alarm.AlarmSn <= 0)
            {
                return;
            }
            if (alarm.DevAlarmType > 30)
            {
                return;
            }
            const int type = 0;
            // AlarmType is the result of BitHelper.BitSet applied to DevAlarmType with a type of
            // 0.
            var model = new ConfirmAlarmRequestModel()
            {
                Cmd = "confirmAlarm",
                DevIds = alarm.DevId,
                AlarmSn = alarm.AlarmSn,
                AlarmType = BitHelper.BitSet(alarm.DevAlarmType, type)
            };
            // Both callbacks only write a log line; the reply never touches the list, the count or
            // IsBusy.
            _jt808NetService.WebSocketRequest(model, p =>
            {
                CommonHelper.Info($"{alarm.DevId} confirm {alarm.AlarmType} succeed,alarm sn ({alarm.AlarmSn})");
            }, () =>
            {
                CommonHelper.Info($"{alarm.DevId} confirm {alarm.AlarmType} failed,alarm sn ({alarm.AlarmSn})");
            }, 30000);
        }
    }
}
