/*
 * Builds a dialog that schedules a series of video frame grabs on one device across a time window.
 * The constructor sets defaults of 100 grabs over the last ten minutes and a task id made from a
 * Guid. OnSetTask checks the id and the time range, spreads TaskCount timestamps evenly from
 * StartTime and sends them in a commonGetVideoFrame request. On status 0 the reply closes the
 * window, and it shows a tip either way.
 */
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    public class SetExtractVideoFrameTaskViewModel : BaseDialogViewModel
    {
        #region Fields

        private readonly IEventAggregator _eventAggregator;
        private readonly IJt808NetService _webNetService;
        private readonly string _devId;

        #endregion

        #region Ctor

        public SetExtractVideoFrameTaskViewModel(string devId)
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _webNetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _devId = devId;

            TaskCount = 100;
            EndTime = System.DateTime.Now;
            // EndTime is set first because StartTime is derived from it.
            StartTime = EndTime.AddMinutes(-10);
            // Guid text with its dashes removed, 32 hex characters, new for each dialog. The user
            // can edit it, and an empty id blocks sending.
            TaskId = Guid.NewGuid().ToString().Replace("-", "");

            InitCommand();
            Subscribe();
        }

        #endregion

        #region Properties

        public ICommand SetTaskCommand { get; set; }

        public ICommand SetTaskToMultiDevCommand { get; set; }

        public ICommand CancelCommand { get; set; }

        private string _taskId;

        public string TaskId
        {
            get { return _taskId; }
            set
            {
                Set(() => TaskId, ref _taskId, value);
            }
        }

        private uint _taskCount;

        public uint TaskCount
        {
            get { return _taskCount; }
            set
            {
                Set(() => TaskCount, ref _taskCount, value);
            }
        }

        private string _urlPrefix;

        public string UrlPrefix
        {
            get { return _urlPrefix; }
            set
            {
                Set(() => UrlPrefix, ref _urlPrefix, value);
            }
        }

        private DateTime _startTime;

        public DateTime StartTime
        {
            get { return _startTime; }
            set
            {
                Set(() => StartTime, ref _startTime, value);
            }
        }


        private DateTime _endTime;

        public DateTime EndTime
        {
            get { return _endTime; }
            set
            {
                Set(() => EndTime, ref _endTime, value);
            }
        }


        #endregion

        #region Methods

        private void InitCommand()
        {
            SetTaskCommand = new DelegateCommand(OnSetTask);
            SetTaskToMultiDevCommand = new DelegateCommand(OnSetTaskToMultiDev);
            CancelCommand = new DelegateCommand(OnCancel);
        }

        private void Subscribe()
        {

        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel() { Message = message });
        }

        private void OnSetTask()
        {
            if (string.IsNullOrEmpty(TaskId))
            {
                ShowTip(ResourceHelper.FindKey("TaskIdCanNotBeEmpty"));
                return;
            }

            // Equal times are rejected too, so the window sent always has a positive length.
            if (EndTime <= StartTime)
            {
                ShowTip(ResourceHelper.FindKey("SearchTimeIntervalInvalid"));
                return;
            }

            IsBusy = true;
            List<ulong> tasks = new List<ulong>();
            // Gap in milliseconds between grabs. With the default ten-minute window and 100 tasks,
            // 600000 / 100 = 6000, which gives StartTime, +6 s, +12 s and so on up to +594 s;
            // EndTime itself is never included.
            double interval = (EndTime - StartTime).TotalMilliseconds / TaskCount;
            // A TaskCount of 0 skips the loop, so no timestamps are produced.
            for (int i = 0; i < TaskCount; i++)
            {
                // Each point in time is turned into a ulong with ToMillisecondTimeStamp, and the
                // list is later joined with ','.
                tasks.Add(StartTime.AddMilliseconds(i * interval).ToMillisecondTimeStamp());
            }
            // Only _devId is targeted. TaskCount is sent next to TaskContent, which holds that
            // many timestamps.
            var request = new SetGetVideoFrameTaskRequest
            {
                Cmd = "commonGetVideoFrame",
                DevIds = _devId,
                TaskId = TaskId,
                TaskCount = TaskCount,
                TaskContent = tasks.JoinTogether(','),
                Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString()),
            };
            _webNetService.WebSocketRequest(request, (string p) =>
            {
                CommonHelper.LogDebug(p);
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    IsBusy = false;
                });

                // Status 0 closes the window and shows the success tip; any other value keeps it
                // open and shows the failure tip.
                var jobj = JsonConvert.DeserializeObject<JObject>(p);
                int status = jobj.GetToken<int>("$.status");

                if (status == 0)
                {
                    OnCancel();
                    ShowTip(ResourceHelper.FindKey("Jt808_PopUp_SendSuccess"));
                }
                else
                {
                    ShowTip(ResourceHelper.FindKey("Jt808_PopUp_SendFail"));
                }
            }, () =>
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    IsBusy = false;
                });
                ShowTip(ResourceHelper.FindKey("Jt808_PopUp_SendFail"));
            }, 30000);
        }

        private void OnSetTaskToMultiDev()
        {

        }

        /// <summary>
        /// Whatever handles CloseGetVideoFrameWindowEvent does the closing; the success path reuses
        /// this method.
        /// </summary>
        private void OnCancel()
        {
            _eventAggregator.GetEvent<CloseGetVideoFrameWindowEvent>().Publish(string.Empty);
        }

        #endregion
    }
}
