using System.Windows.Input;

namespace NewClientWpf.Infrastructure
{
    /// <summary>
    /// Data context of the message, warning, error, notification and countdown popups: title,
    /// message and the commands of their buttons.
    /// </summary>
    public class SimplePopupDialogViewModel : BaseDialogViewModel
    {
        private string _message;
        public string Message { get => _message; set => Set(() => Message, ref _message, value); }
        private ICommand _confirmCommand;
        public ICommand ConfirmCommand { get => _confirmCommand; set => Set(() => ConfirmCommand, ref _confirmCommand, value); }
        private ICommand _cancelCommand;
        public ICommand CancelCommand { get => _cancelCommand; set => Set(() => CancelCommand, ref _cancelCommand, value); }
        private ICommand _denyCommand;
        public ICommand DenyCommand { get => _denyCommand; set => Set(() => DenyCommand, ref _denyCommand, value); }
        private ICommand _closeCommand;
        public ICommand CloseCommand { get => _closeCommand; set => Set(() => CloseCommand, ref _closeCommand, value); }
        private ICommand _viewAlarmDetailCommand;
        public ICommand ViewAlarmDetailCommand { get => _viewAlarmDetailCommand; set => Set(() => ViewAlarmDetailCommand, ref _viewAlarmDetailCommand, value); }
        private bool _yesOrNo;
        /// <summary>Shows yes and no buttons instead of confirm.</summary>
        public bool YesOrNo { get => _yesOrNo; set => Set(() => YesOrNo, ref _yesOrNo, value); }
        private bool _showViewBtn;
        public bool ShowViewBtn { get => _showViewBtn; set => Set(() => ShowViewBtn, ref _showViewBtn, value); }
        private bool _isAlarm;
        public bool IsAlarm { get => _isAlarm; set => Set(() => IsAlarm, ref _isAlarm, value); }
        private string _alarmId;
        public string AlarmId { get => _alarmId; set => Set(() => AlarmId, ref _alarmId, value); }
        private bool _autoClosed = true;
        public bool AutoClosed { get => _autoClosed; set => Set(() => AutoClosed, ref _autoClosed, value); }
        private bool _needRestart;
        public bool NeedRestart { get => _needRestart; set => Set(() => NeedRestart, ref _needRestart, value); }
    }
}
