/*
 * Collects a password, hands it to ConfirmCallback and then waits for the result on
 * ReportUnlockResultEvent, which is handled on the UI thread. An unlock response or alarm handling
 * feedback either closes the dialog by publishing CloseInputPasswordEvent or shows an error and
 * clears IsBusy so the user can try again. The subscription is made in the constructor, before the
 * commands are created.
 */
using System.Windows.Input;
using Prism.Commands;
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using Prism.Events;
using NewClientWpf.PubStubEvents;
using System;
using CommonServiceLocator;
using NewClientWpf.Util;

namespace NewClientWpf.Modules.Device.ViewModel
{
    public class InputPasswordViewModel : BaseDialogViewModel
    {
        private readonly IEventAggregator _eventAggregator;

        private string _pwd;

        public InputPasswordViewModel()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            Subscribe();
            InitCommand();
        }

        /// <summary>
        /// 确认回调函数
        /// </summary>
        public Action<string> ConfirmCallback { get; set; }

        /// <summary>
        /// 输入密码
        /// </summary>
        public string Pwd
        {
            get { return _pwd; }
            set { Set(() => Pwd, ref _pwd, value); }
        }

        /// <summary>
        /// 确定
        /// </summary>
        public ICommand ConfirmCommand { get; private set; }

        /// <summary>
        /// 取消
        /// </summary>
        public ICommand CancelCommand { get; private set; }

        #region Private Methods
        private void InitCommand()
        {
            ConfirmCommand = new DelegateCommand(OnConfirm);
            CancelCommand = new DelegateCommand(OnCancel);
        }

        private void Subscribe()
        {
            // Every published report reaches this handler; only UnlockResp and AlarmHandleFeedback
            // are acted on, and other report types are ignored.
            _eventAggregator.GetEvent<ReportUnlockResultEvent>().Subscribe(OnReceivedUnlockResult, ThreadOption.UIThread);
        }

        private void OnReceivedUnlockResult(ReportUnlockResultEventParam param)
        {
            if (param.ReportType == (int)GpsReportType.UnlockResp)
            {
                DoReceivedUnlockResult(param);
            }
            else if (param.ReportType == (int)GpsReportType.AlarmHandleFeedback)
            {
                DoReceivedClearAlarmResult(param);
            }
        }

        private void DoReceivedClearAlarmResult(ReportUnlockResultEventParam param)
        {
            // For alarm handling only OprateSucceed closes the dialog; any other result shows
            // OperateFail.
            if (param.Result == (int)JT808ResultFlag.OprateSucceed)
            {
                OnCancel();
            }
            else
            {
                ErrorMsg = ResourceHelper.FindKey("OperateFail");
                IsBusy = false;
            }
        }

        private void DoReceivedUnlockResult(ReportUnlockResultEventParam param)
        {
            // Only Failed and PwdError are treated as errors; any other result value closes the
            // dialog as a success.
            switch (param.Result)
            {
                case (int)ECsID.Failed:
                    ErrorMsg = ResourceHelper.FindKey("LogisticsUnlockFailed");
                    IsBusy = false;
                    break;
                case (int)ECsID.PwdError:
                    ErrorMsg = ResourceHelper.FindKey("LogisticsUnlockPwdErr");
                    IsBusy = false;
                    break;
                default:
                    OnCancel();
                    break;
            }
        }

        private void OnConfirm()
        {
            ErrorMsg = string.Empty;
            // An empty password is rejected before IsBusy is set, so the callback is never
            // invoked.
            if (string.IsNullOrEmpty(Pwd))
            {
                ErrorMsg = ResourceHelper.FindKey("UserPwdNotEmpty");
                return;
            }

            // IsBusy stays set until a result arrives. The callback does the sending, and a
            // failure result clears IsBusy.
            IsBusy = true;
            ConfirmCallback?.Invoke(Pwd);
        }

        private void OnCancel()
        {
            // Closing is left to the listeners of CloseInputPasswordEvent; this method only
            // publishes it with an empty string.
            _eventAggregator.GetEvent<CloseInputPasswordEvent>().Publish(string.Empty);
        }
        #endregion
    }
}
