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
    /// A patrol (or fleet message) the superior platform pushed (JT/T 808-2019). Confirm answers it
    /// with the content, person and phone entered, tagged with the push's CRC32, and closes its
    /// window; cancel closes the window without an answer.
    /// </summary>
    public class SuperiorPatrolViewModel : BaseDialogViewModel
    {
        private readonly IEventAggregator _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
        private readonly IJt808NetService _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();

        public SuperiorPatrolViewModel()
        {
            ConfirmCommand = new DelegateCommand(OnConfirm);
            CancelCommand = new DelegateCommand(OnCancel);
        }

        public SuperiorPatrolPushModel ParamData { get; set; }

        private string _answerContent;
        public string AnswerContent { get => _answerContent; set => Set(() => AnswerContent, ref _answerContent, value); }

        private string _answerPerson;
        public string AnswerPerson { get => _answerPerson; set => Set(() => AnswerPerson, ref _answerPerson, value); }

        private string _answerTel;
        public string AnswerTel { get => _answerTel; set => Set(() => AnswerTel, ref _answerTel, value); }

        public ICommand ConfirmCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }

        private void OnConfirm()
        {
            var request = new SuperiorPatrolRequest
            {
                Cmd = JtMsgType.SuperiorPatrolResponse,
                Crc32 = ParamData.Crc32,
                AnswerContent = AnswerContent,
                AnswerPerson = AnswerPerson,
                AnswerTel = AnswerTel
            };
            _jt808NetService.WebSocketRequest(request, p => { }, () => ShowTip(ResourceHelper.FindKey("Jt808_PopUp_SendFail")));
            _eventAggregator.GetEvent<CloseSuperiorPatrolWindowEvent>().Publish(ParamData.Crc32);
        }

        private void OnCancel()
        {
            _eventAggregator.GetEvent<CloseSuperiorPatrolWindowEvent>().Publish(ParamData.Crc32);
        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = message });
        }
    }
}
