/*
 * A view model for the alarm reminder dialog: it turns an array of alarm counts into one message
 * string and exposes loaded, confirm and cancel commands. Its services come from the service
 * locator in the constructor, so the locator must be ready before the module creates it. Confirm
 * and cancel both publish HideAlarmRemindWindowEvent, which the module handles by hiding the
 * dialog. Confirm also publishes ShowTotalStatisticsInfoEvent.
 */
using NewClientWpf.Apis;
using NewClientWpf.Infrastructure;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using System.Collections.Generic;
using System.Windows.Input;
using CommonServiceLocator;
using Prism.Commands;
using Prism.Events;
using NewClientWpf.Infrastructure.Interfaces;

namespace NewClientWpf.Modules.Statistatics.ViewModel
{
    public class ImportantAlarmSettingViewModel : ObservableBase
    {
        #region Private Field

        private readonly IAppSettingService _appSettingService;
        private readonly IEventAggregator _eventAggregator;
        private string _message;

        #endregion end Private field

        #region Construct
        /// <summary>
        /// Resolving services here throws if the service locator has not been set up.
        /// </summary>
        public ImportantAlarmSettingViewModel()
        {
            _appSettingService = ServiceLocator.Current.GetInstance<IAppSettingService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            InitCommand();
        }
        #endregion end constrcut

        #region Properties
        public ICommand LoadedCommand { get; private set; }
        public ICommand ConfirmCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }

        #region Message

        public string Message
        {
            get { return _message; }
            set { Set(() => Message, ref _message, value); }
        }

        #endregion end message 
        #endregion end properties

        #region Private Function
        private void InitCommand()
        {
            LoadedCommand  = new DelegateCommand(OnLoaded);
            ConfirmCommand = new DelegateCommand(OnConfirm);
            CancelCommand = new DelegateCommand(OnCancel);
        }
        #endregion end private funtion

        #region Public Funtion

        /// <summary>
        /// Index 0 holds the no-recording alarm count and index 1 the disk alarm count. A null
        /// array or one shorter than two leaves Message unchanged. For example, [2,0] gives the
        /// no-recording text followed by ":2", then the handle tip, joined with ','.
        /// </summary>
        public void UpdateMessage(int[] alarmCounts)
        {
            if (alarmCounts == null || alarmCounts.Length < 2)
                return;

            var messageDataSource = new List<string>();
            if (alarmCounts[0] > 0)
            {
                messageDataSource.Add(string.Format("{0}:{1}", ResourceHelper.FindKey("ImportantAlarmRemindNoRecordingAlarm"), alarmCounts[0]));
            }

            if (alarmCounts[1] > 0)
            {
                messageDataSource.Add(string.Format("{0}:{1}", ResourceHelper.FindKey("ImportantAlarmRemindDiskAlarm"), alarmCounts[1]));
            }

            // The handle tip is always added last, even when neither count is positive.
            messageDataSource.Add(ResourceHelper.FindKey("ImportantAlarmRemindHandleTip"));

            Message = messageDataSource.JoinTogether(',');
        }

        #endregion end Public Function

        #region Event & Command Body
        /// <summary>
        /// The hide request comes first, then the request to show the total statistics; both carry
        /// an empty string as payload.
        /// </summary>
        private void OnConfirm()
        {
            _eventAggregator.GetEvent<HideAlarmRemindWindowEvent>().Publish(string.Empty);
            _eventAggregator.GetEvent<ShowTotalStatisticsInfoEvent>().Publish(string.Empty);
        }

        private void OnCancel()
        {
            _eventAggregator.GetEvent<HideAlarmRemindWindowEvent>().Publish(string.Empty);
        }

        private void OnLoaded()
        {
        }
        #endregion
    }
}
