/*
 * Sends a "recording" request for one device through the JT808 network service, built from the
 * dialog's action, record time, sample rate and upload values. ConfirmCommand copies the bound
 * properties into a StartAudioRecordModel and publishes either the reply's message or a localized
 * failure text as a ShowTipEvent. CancelCommand only publishes the close event for this window.
 */
using System.Windows.Input;
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.Device.View.Jt808;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Events;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    /// <summary>
    /// 开始录音
    /// </summary>
    public class StartAudioRecordViewModel : BaseDialogViewModel
    {
        /// <summary>
        /// 事件聚合器
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Copied unchanged into the request's action field; no range check is made here.
        /// </summary>
        private int _action;
        public int action
        {
            get { return _action; }
            set
            {
                Set(() => action, ref _action, value);
            }
        }

        /// <summary>
        /// Integer flag from the dialog. ConfirmCommand maps 0 to upload false and any other value,
        /// negative values included, to true.
        /// </summary>
        private int _UpLoad;
        public int UpLoad
        {
            get { return _UpLoad; }
            set
            {
                Set(() => UpLoad, ref _UpLoad, value);
            }
        }

        private int _SampleRate;
        public int SampleRate
        {
            get { return _SampleRate; }
            set
            {
                Set(() => SampleRate, ref _SampleRate, value);
            }
        }

        private int _RecordTime;
        public int RecordTime
        {
            get { return _RecordTime; }
            set
            {
                Set(() => RecordTime, ref _RecordTime, value);
            }
        }

        /// <summary>
        /// 服务调用
        /// </summary>
        public ICommand ConfirmCommand { get; private set; }
        /// <summary>
        /// 取消
        /// </summary>
        public ICommand CancelCommand { get; private set; }
        IJt808NetService jt808 = ServiceLocator.Current.GetInstance<IJt808NetService>();
        /// <summary>
        /// devId is captured by ConfirmCommand and sent as devIdnos with every request from this
        /// instance.
        /// </summary>
        public StartAudioRecordViewModel(string devId)
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            ConfirmCommand = new DelegateCommand(() =>
            {
                StartAudioRecordModel para = new StartAudioRecordModel();
                para.Cmd = "recording";
                para.action = action;
                // RecordTime and SampleRate are passed as entered, so zero or negative values
                // reach the request unchanged.
                para.recordTime = RecordTime;
                para.sampleRate = SampleRate;
                para.devIdnos = devId;
                if (UpLoad == 0)
                    para.upload = false;
                else
                    para.upload = true;
                jt808.WebSocketRequest<StartAudioRecordModel>(para, data =>
                {
                    var response = JsonConvert.DeserializeObject<StartAudioRecordModelResultModel>(data);
                    // The reply is not checked for success or cached; its message is shown to the
                    // user as it arrives.
                    _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message =response.message });
                },() =>
                {
                    // This localized text is shown through the second lambda passed to the
                    // service, in place of a server message.
                    _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = ResourceHelper.FindKey("Jt808_PopUp_StartRecFail") });
                },30000);
            });
            CancelCommand = new DelegateCommand(() =>
            {
                _eventAggregator.GetEvent<CloseJt808StartAudioRecordWindowEvent>().Publish(string.Empty);
            });
        }
    }
}
