using System.Windows.Input;
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Commands;
using Prism.Events;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    /// <summary>
    /// An alarm supervision the superior platform pushed (JT/T 808-2019). Confirm answers it with
    /// the chosen result, tagged with the push's CRC32, and closes its window; cancel closes the
    /// window without an answer.
    /// </summary>
    public class AlarmSupervisorViewModel : BaseDialogViewModel
    {
        private readonly IEventAggregator _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
        private readonly IJt808NetService _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();

        public AlarmSupervisorViewModel()
        {
            ConfirmCommand = new DelegateCommand(OnConfirm);
            CancelCommand = new DelegateCommand(OnCancel);
        }

        public Jt2019AlarmSupervisorPushModel ParamData { get; set; }

        private int _answerResult;
        /// <summary>
        /// The reply's answerResult, 0 to 3, as the window's list orders them.
        /// </summary>
        public int AnswerResult { get => _answerResult; set => Set(() => AnswerResult, ref _answerResult, value); }

        public ICommand ConfirmCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }

        public override void OnLoaded()
        {
            Title = ResourceHelper.FindKey("AlarmSupervisorTitle");
        }

        private void OnConfirm()
        {
            var request = new AlarmSupervisorResponseRequest
            {
                Cmd = JtMsgType.AlarmSupervisorResponse,
                Crc32 = ParamData.Crc32,
                AnswerResult = AnswerResult
            };
            _jt808NetService.WebSocketRequest(request, p => { }, () => ShowTip(ResourceHelper.FindKey("Jt808_PopUp_SendFail")));
            _eventAggregator.GetEvent<CloseAlarmSupervisorWindowEvent>().Publish(ParamData.Crc32);
        }

        private void OnCancel()
        {
            _eventAggregator.GetEvent<CloseAlarmSupervisorWindowEvent>().Publish(ParamData.Crc32);
        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = message });
        }
    }
}
