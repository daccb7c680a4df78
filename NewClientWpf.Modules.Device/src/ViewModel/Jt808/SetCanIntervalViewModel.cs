/*
 * Builds a dialog that turns CAN protocol data reporting on or off and sets its report interval,
 * for one device or for several. DevId must be set before OnLoaded, which uses it for the title,
 * and OnSave sends to that device alone. OnSaveToMulti instead publishes ShowSelectDeviceEvent so
 * that online devices can be picked elsewhere, and it sends to them from the returned callback.
 * Both paths go through DoSave, which sends a canProtocolDataReportEnable request and reports
 * success or failure through ShowTipEvent.
 */
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Events;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    public class SetCanIntervalViewModel : BaseDialogViewModel
    {
        #region Fields

        private readonly IEventAggregator _eventAggregator;
        private readonly IJt808NetService _webNetService;

        private int _enable;
        private int _interval;

        #endregion

        #region Ctor

        public SetCanIntervalViewModel()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _webNetService = ServiceLocator.Current.GetInstance<IJt808NetService>();

            // Reporting starts enabled, which matches the first EnableDataSource item, with an
            // interval of 10.
            Interval = 10;
            Enable = 1;
            InitDataSource();
            InitCommand();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The dialog's creator sets this. OnLoaded reads it for the title and OnSave uses it as
        /// the only target.
        /// </summary>
        public string DevId { get; set; }

        public List<KeyValueModel> EnableDataSource { get; private set; }

        public int Enable
        {
            get => _enable;
            set => SetProperty(ref _enable, value);
        }
        
        public int Interval
        {
            get => _interval;
            set => SetProperty(ref _interval, value);
        }

        #endregion

        #region Commands

        public ICommand SaveCommand { get; private set; }

        public ICommand SaveToMultiCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        #endregion

        #region Methods

        private void InitCommand()
        {
            SaveCommand = new DelegateCommand(OnSave);
            SaveToMultiCommand = new DelegateCommand(OnSaveToMulti);
            CancelCommand = new DelegateCommand(OnCancel);
        }

        private void InitDataSource()
        {
            // Value "1" enables and "0" disables, the same int that DoSave sends as Enable.
            EnableDataSource = new List<KeyValueModel>
            {
                new KeyValueModel(){ Name = ResourceHelper.FindKey("Enable"),Value = "1" },
                new KeyValueModel(){ Name = ResourceHelper.FindKey("Disable"),Value = "0" },
            };
        }

        /// <summary>
        /// Sends the current Enable and Interval to every id in devIds as one comma-joined DevIds
        /// string. Callers set IsBusy beforehand and both callbacks clear it.
        /// </summary>
        private void DoSave(List<string> devIds)
        {
            var request = new SetCanIntervalRequest
            {
                Cmd = "canProtocolDataReportEnable",
                DevIds = devIds.JoinTogether(','),
                Enable = Enable,
                Interval = Interval,
                Crc32 = Crc32Helper.Instance.GetCRC32Str(System.Guid.NewGuid().ToString()),
            };
            _webNetService.WebSocketRequest(request, (string p) =>
            {
                DispatcherHelper.Run(() =>
                {
                    IsBusy = false;
                });
                // ErrorCode 0 closes the window and shows the success tip; any other code keeps
                // the window open and shows the failure tip.
                var rsp = JsonConvert.DeserializeObject<ResponseBaseModel>(p);
                if (rsp.ErrorCode == 0)
                {
                    OnCancel();
                    ShowTip(ResourceHelper.FindKey("SaveSuccess"));
                }
                else
                {
                    ShowTip(ResourceHelper.FindKey("SaveFailed"));
                }
            }, () =>
            {
                // The failure callback resets the busy state and shows the same failure tip as a
                // non-zero ErrorCode.
                DispatcherHelper.Run(() =>
                {
                    IsBusy = false;
                });
                ShowTip(ResourceHelper.FindKey("SaveFailed"));
            }, 30000);
        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = message });
        }

        #endregion

        public override void OnLoaded()
        {
            DeviceModel device = DeviceManager.Instance.GetDevice(DevId);
            // If DeviceManager returns no device for DevId, the name part is empty and the title
            // ends with the underscore.
            Title = $"{ResourceHelper.FindKey("MenuSetCanReportIntervalHeader")}_{device?.DevName}";
        }

        private void OnSave()
        {
            IsBusy = true;
            DoSave(new List<string> { DevId });
        }

        private void OnSaveToMulti()
        {
            // The devices are chosen elsewhere. This dialog acts only when the selector invokes
            // Callback with the chosen nodes, whose NodeIds become the target list.
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam
            {
                IsSupportCheck = true,
                IsOnlyShowOnline = true,
                Callback = (List<DeviceNode> devices) =>
                {
                    // The selector calls this callback rather than a command on this view, so
                    // IsBusy is set through the dispatcher helper.
                    DispatcherHelper.Run(() =>
                    {
                        IsBusy = true;
                    });
                    DoSave(devices.Select(d => d.NodeId).ToList());
                }
            });
        }

        private void OnCancel()
        {
            _eventAggregator.GetEvent<CloseSetCanIntervalWindowEvent>().Publish();
        }

    }
}
