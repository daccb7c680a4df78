/*
 * Reads one device's hardware-manager settings over the JT808 websocket service and writes edited
 * values back to that device or to devices the user picks. The constructor resolves services,
 * creates an empty CurrentData and builds the dropdown lists. OnLoaded sends a query and copies
 * the returned fields into CurrentData on the UI thread. Save and save-to-many both go through
 * DoSave, which sends a copy of CurrentData in a set request. IsBusy and LoadingTip are set before
 * each request and IsBusy is cleared in both the reply and failure callbacks.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Modules.Device.Model;
using NewClientWpf.Modules.Device.Model.Jt808;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using CommonServiceLocator;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808.ParamSet
{
    public class JK6AExtParamSetViewModel : BaseDialogViewModel
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IJt808NetService _jt808NetService;
        /// <summary>
        /// The single device queried in OnLoaded and targeted by OnSave; it is assigned only in the
        /// constructor.
        /// </summary>
        private string _devId;
        private string _loadingTip;

        public JK6AExtParamSetViewModel(string devId)
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();

            _devId = devId;

            // Created before OnLoaded so bindings have an object; query results change this same
            // instance's properties, since the setter is private and never used again.
            CurrentData = new JK6AHardwareManagerParamModel();
            InitCommand();
            InitDataSource();
        }

        #region Properties

        public ICommand SaveCommand { get; private set; }
        public ICommand SaveToMultiCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }

        public JK6AHardwareManagerParamModel CurrentData { get; private set; }

        /// <summary>
        /// Two-option list with values "0" and "1"; values are strings.
        /// </summary>
        public List<KeyValueModel> SwitchDataSource { get; private set; }
        /// <summary>
        /// Same as SwitchDataSource plus a third option with value "2".
        /// </summary>
        public List<KeyValueModel> MobileSwitchDataSource { get; private set; }

        public string LoadingTip
        {
            get { return _loadingTip; }
            set { SetProperty(ref _loadingTip, value); }
        }

        #endregion

        #region PrivateMethods

        private void InitCommand()
        {
            SaveCommand = new DelegateCommand(OnSave);
            SaveToMultiCommand = new DelegateCommand(OnSaveToMulti);
            CancelCommand = new DelegateCommand(OnCancel);
        }

        private void InitDataSource()
        {
            SwitchDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel()
                {
                    // Names are looked up through ResourceHelper once, at construction.
                    Name = ResourceHelper.FindKey("Disable"),
                    Value = "0"
                },
                new KeyValueModel()
                {
                    Name = ResourceHelper.FindKey("Enable"),
                    Value = "1"
                }
            };

            MobileSwitchDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel()
                {
                    Name = ResourceHelper.FindKey("Disable"),
                    Value = "0"
                },
                new KeyValueModel()
                {
                    Name = ResourceHelper.FindKey("Enable"),
                    Value = "1"
                },
                new KeyValueModel()
                {
                    Name = ResourceHelper.FindKey("ForceNotModifyByDevice"),
                    Value = "2"
                }
            };
        }

        /// <summary>
        /// Only publishes the tip; a subscriber of ShowTipEvent displays it.
        /// </summary>
        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
            {
                Message = message
            });
        }

        /// <summary>
        /// Routes the IsBusy change through the dispatcher helper because it is called from network
        /// callbacks.
        /// </summary>
        private void ShowBusyLoading(bool show)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    IsBusy = show;
                });
        }

        /// <summary>
        /// Shared by OnSave (one id) and the multi-device callback (the picked ids).
        /// </summary>
        private void DoSave(List<string> devIds)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                LoadingTip = ResourceHelper.FindKey("Saving");
                IsBusy = true;
            });

            // Ids are comma-joined, e.g. ["A","B"] becomes "A,B"; the Crc32 comes from a new GUID,
            // so it differs on every request.
            CommonExtParamSetRequest<CommonExtParams> request = new CommonExtParamSetRequest<CommonExtParams>()
            {
                Cmd = "commonExtSetJT808Properties",
                DevIds = devIds.JoinTogether(','),
                ExtParams = new CommonExtParams(),
                Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString())
            };
            // Fills the request's HardwareParams from CurrentData.
            request.ExtParams.HardwareParams.DiffMemberClone(CurrentData);

            // The first callback handles a reply, the second a failed request; both clear the busy
            // state.
            _jt808NetService.WebSocketRequest(request, (p) =>
                {
                    ShowBusyLoading(false);
                    CommonResultModel result = JsonConvert.DeserializeObject<CommonResultModel>(p);
                    // A reply that does not parse or has a nonzero ErrorCode counts as a failure.
                    if (result != null && result.ErrorCode == 0)
                    {
                        // On success the close event is published first, then the success tip is
                        // shown.
                        OnCancel();
                        ShowTip(ResourceHelper.FindKey("SaveSuccess"));
                    }
                    else
                    {
                        ShowTip(ResourceHelper.FindKey("SaveFailed"));
                    }
                }, () =>
                {
                    ShowBusyLoading(false);
                    ShowTip(ResourceHelper.FindKey("SaveFailed"));
                });
        }

        #endregion

        #region PublicMethods

        public override void OnLoaded()
        {
            IsBusy = true;
            LoadingTip = ResourceHelper.FindKey("BusySearching");

            // The reply is read at $.data.parameters.hardwareManagerParams below.
            var queryCmd = new CommonExtParamQueryRequest()
            {
                Cmd = "commonExtQueryJT808Properties",
                DevIds = _devId,
                ParamIds = "1",
                Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString())
            };

            _jt808NetService.WebSocketRequest(queryCmd, (p) =>
            {
                ShowBusyLoading(false);
                var queryResult = JsonConvert.DeserializeObject<JObject>(p);
                // Only a status of 0 is treated as success.
                if (queryResult.GetToken<int>("$.status") == 0)
                {
                    var hardwareParams = queryResult.SelectToken("$.data.parameters.hardwareManagerParams");
                    if (hardwareParams != null)
                    {
                        // The bound properties are assigned through the dispatcher because this
                        // runs in the network callback.
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                            {
                                CurrentData.ScreenIntensity = hardwareParams.GetToken<int>("$.screenIntensity");
                                CurrentData.SpeakerVolume = hardwareParams.GetToken<int>("$.speakerVolume");
                                CurrentData.ScreenAutoBreakTime = hardwareParams.GetToken<int>("$.screenAutoBreakTime");
                                CurrentData.ScreenSwitch = hardwareParams.GetToken<int>("$.screenSwitch");
                                CurrentData.MobileCommunicationSwitch = hardwareParams.GetToken<int>("$.mobileCommunicationSwitch");
                                CurrentData.PositionSwitch = hardwareParams.GetToken<int>("$.positionSwitch");
                                CurrentData.CameraSwitch = hardwareParams.GetToken<int>("$.cameraSwitch");
                            });
                    }
                    else
                    {
                        // A successful status without hardwareManagerParams is still reported as a
                        // failed search.
                        ShowTip(ResourceHelper.FindKey("SearchFailed"));
                    }
                }
                else
                {
                    ShowTip(ResourceHelper.FindKey("SearchFailed"));
                }
            }, () =>
            {
                ShowBusyLoading(false);
                ShowTip(ResourceHelper.FindKey("SearchFailed"));
            });
        }

        #endregion

        #region  CommandHandler

        void OnSave()
        {
            DoSave(new List<string>() {_devId});
        }

        void OnCancel()
        {
            // The payload is an empty string; the subscriber of this event closes the window.
            _eventAggregator.GetEvent<CloseJK6AExtParamSetWindowEvent>().Publish(string.Empty);
        }

        void OnSaveToMulti()
        {
            // Device picker options: multi-select, online devices only, no channels, with
            // FilterDevType 1. Its callback passes each picked device's NodeId to DoSave.
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam()
            {
                IsSupportCheck = true, 
                ShowChannels = false, 
                SelectChannelsOnly = false, 
                IsOnlyShowOnline = true,
                FilterDevType = 1,
                Callback = (devices) =>
                {
                    DoSave(devices.Select(d => d.NodeId).ToList());
                }
            });
        }

        #endregion
    }
}
