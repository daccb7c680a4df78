/*
 * Edits a device's DSM parameter set and writes it back to one or several devices through the
 * JT808 web socket service. LoadParams fills CurrentData from the first query result that carries
 * DsmParams. It also turns the no-driving start and end strings into today's date plus that time
 * of day, then copies the result into _defaultConfig. OnRefresh copies _defaultConfig back into
 * CurrentData. Both save commands end in SaveToDevice, which turns the two times back into text
 * and sends one commonSetJT808Properties request for a comma-joined list of device ids.
 * InitDataSource builds the picker lists, and each one ends in a 255 entry labelled by the
 * Jt808NotModified resource.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using CommonServiceLocator;

using Prism.Events;

using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.Device.Model.Jt808;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808.ParamSet {
    /// <summary>
    /// 四川DSM设置
    /// </summary>
    public class JtSiChuanDsmSettingViewModel : JtParamSetBaseViewModel {
        #region Fields

        /// <summary>
        /// Device id taken from the loaded query result; OnSave sends to this device only.
        /// </summary>
        private string _devId;
        /// <summary>
        /// Holds "255", byte.MaxValue as text, which is the Value of the Jt808NotModified entry in
        /// every list.
        /// </summary>
        private readonly string _byteMaxString;
        /// <summary>
        /// Written from CurrentData in LoadParams and read back in OnRefresh to undo edits.
        /// </summary>
        private readonly JtSiChuanDsmModel _defaultConfig;

        private readonly IJt808NetService _jt808NetService;
        private readonly IEventAggregator _eventAggregator;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// initialize the <see cref="JtSiChuanDsmSettingViewModel"/> class.
        /// </summary>
        public JtSiChuanDsmSettingViewModel() {
            _byteMaxString = byte.MaxValue.ToString();
            // Both services come from the global service locator, so they must be registered
            // before this view model is constructed.
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            // The default no-driving window covers the whole of today: the start is midnight, and
            // the end is midnight plus one day minus one second, which is 23:59:59.
            _defaultConfig = new JtSiChuanDsmModel {
                NoDriveStartTime = DateTime.Now.Date,
                NoDriveEndTime = DateTime.Now.Date.AddDays(1).AddSeconds(-1),
            };
            // A separate instance with the same defaults, so edits to CurrentData do not reach
            // _defaultConfig.
            CurrentData = new JtSiChuanDsmModel {
                NoDriveStartTime = DateTime.Now.Date,
                NoDriveEndTime = DateTime.Now.Date.AddDays(1).AddSeconds(-1),
            };
            InitDataSource();
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets the data of the configuration.
        /// </summary>
        public JtSiChuanDsmModel CurrentData { get; }

        /// <summary>
        /// Gets or sets the data source of the prompt volume.
        /// </summary>
        public List<KeyValueModel> AlarmPromptVolumeDataSource { get; private set; }

        /// <summary>
        /// Gets or sets the data source of the video record resolution.
        /// </summary>
        public List<KeyValueModel> VideoRecordResolutionDataSource { get; private set; }

        /// <summary>
        /// Gets or sets the data source of the active take photo strategy.
        /// </summary>
        public List<KeyValueModel> ActiveTakePhotoStrategyDataSource { get; private set; }

        /// <summary>
        /// Gets or sets the data source of the take photo resolution.
        /// </summary>
        public List<KeyValueModel> TakePhotoResolutionDataSource { get; private set; }

        #endregion Properties

        #region Methods

        #region private

        /// <summary>
        /// Same lists as the ADAS view, except that the photo strategy list has a fourth code, 3.
        /// </summary>
        private void InitDataSource() {
            AlarmPromptVolumeDataSource = new List<KeyValueModel>();
            // Volume levels 0 through 8 use the same text for Name and Value; with the 255 entry
            // appended the list has 10 entries.
            for (var i = 0; i < 9; i++) {
                AlarmPromptVolumeDataSource.Add(new KeyValueModel {
                    Name = i.ToString(),
                    Value = i.ToString(),
                });
            }
            AlarmPromptVolumeDataSource.Add(new KeyValueModel {
                Name = ResourceHelper.FindKey("Jt808NotModified"),
                Value = _byteMaxString,
            });
            // Strategy codes run 0 to 3, followed by the 255 entry.
            ActiveTakePhotoStrategyDataSource = new List<KeyValueModel> {
                new KeyValueModel {
                    Name = ResourceHelper.FindKey("ActiveTakePhotoStrategyDisable"),
                    Value = "0",
                },
                new KeyValueModel {
                    Name = ResourceHelper.FindKey("ActiveTakePhotoStrategyFixTime"),
                    Value = "1",
                },
                new KeyValueModel {
                    Name = ResourceHelper.FindKey("ActiveTakePhotoStrategyFixDistance"),
                    Value = "2",
                },
                new KeyValueModel {
                    Name = ResourceHelper.FindKey("ActiveTakePhotoStrategyInsertCard"),
                    Value = "3",
                },
                new KeyValueModel {
                    Name = ResourceHelper.FindKey("Jt808NotModified"),
                    Value = _byteMaxString,
                },
            };
            // Photo resolutions are coded 1 to 6 in the listed order, e.g. 640*480 has Value "4".
            TakePhotoResolutionDataSource = new List<KeyValueModel> {
                new KeyValueModel {
                    Name = "352*288",
                    Value = "1",
                },
                new KeyValueModel {
                    Name = "704*288",
                    Value = "2",
                },
                new KeyValueModel {
                    Name = "704*576",
                    Value = "3",
                },
                new KeyValueModel {
                    Name = "640*480",
                    Value = "4",
                },
                new KeyValueModel {
                    Name = "1280*720",
                    Value = "5",
                },
                new KeyValueModel {
                    Name = "1920*1080",
                    Value = "6",
                },
                new KeyValueModel {
                    Name = ResourceHelper.FindKey("Jt808NotModified"),
                    Value = _byteMaxString,
                },
            };
            // Video recording resolutions are coded 1 to 7, e.g. 1080P is "7", so the same code
            // means a different size here than in the photo list.
            VideoRecordResolutionDataSource = new List<KeyValueModel> {
                new KeyValueModel {
                    Name = "CIF",
                    Value = "1",
                },
                new KeyValueModel {
                    Name = "HD1",
                    Value = "2",
                },
                new KeyValueModel {
                    Name = "D1",
                    Value = "3",
                },
                new KeyValueModel {
                    Name = "WD1",
                    Value = "4",
                },
                new KeyValueModel {
                    Name = "VGA",
                    Value = "5",
                },
                new KeyValueModel {
                    Name = "720P",
                    Value = "6",
                },
                new KeyValueModel {
                    Name = "1080P",
                    Value = "7",
                },
                new KeyValueModel {
                    Name = ResourceHelper.FindKey("Jt808NotModified"),
                    Value = _byteMaxString,
                },
            };
        }

        /// <summary>
        /// Shows a message by publishing ShowTipEvent; whichever subscriber handles that event
        /// displays it.
        /// </summary>
        private void ShowTip(string message) {
            _eventAggregator
                .GetEvent<ShowTipEvent>()
                .Publish(new TipWindowViewModel {
                    Message = message,
                });
        }

        #endregion private

        #region public

        #region override

        /// <summary>
        /// load the parameters and display it in the UI.
        /// </summary>
        public override void LoadParams(QueryJtParamResultModel param) {
            // A result of another type, or one without DsmParams, returns before HasLoaded is set,
            // so a later valid result can still load.
            var p = param as SiChuanDsmJtParamResultModel;
            if (p?.DsmParams == null) return;
            // While HasLoaded is true, further results are ignored and the user's edits are kept.
            if (HasLoaded) return;
            HasLoaded = true;
            _devId = param.DevId;
            CurrentData.DiffMemberClone(p.DsmParams);

            // The times arrive as text; a string in hh:mm:ss form, e.g. "08:30:00", becomes today
            // at 08:30:00. A null or non-matching string skips the assignment and leaves the
            // current value in place.
            if (TimeSpan.TryParseExact(p.DsmParams.NoDrivingStartTime, @"hh\:mm\:ss", null, out var start)) {
                CurrentData.NoDriveStartTime = DateTime.Now.Date.Add(start);
            }
            if (TimeSpan.TryParseExact(p.DsmParams.NoDrivingEndTime, @"hh\:mm\:ss", null, out var end)) {
                CurrentData.NoDriveEndTime = DateTime.Now.Date.Add(end);
            }
            // The copy is taken after the time conversion, so OnRefresh restores the parsed times
            // as well.
            _defaultConfig.MemberClone(CurrentData);
        }

        /// <summary>
        /// refresh the UI
        /// </summary>
        public override void OnRefresh() {
            // Undoes edits by copying the load-time values into the existing CurrentData object
            // rather than replacing it.
            CurrentData.MemberClone(_defaultConfig);
        }

        public override void OnSave() {
            // Wraps the single loaded id in a list so both save commands share SaveToDevice.
            SaveToDevice(new List<string> { _devId });
        }

        public override void OnSaveToMultiDevice() {
            // Opens the device picker limited to online devices with check boxes; the selection is
            // handed to SaveToMultiDevice.
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam {
                IsSupportCheck = true,
                IsOnlyShowOnline = true,
                Callback = SaveToMultiDevice
            });
        }
        private void SaveToMultiDevice(List<DeviceNode> devices) {
            // Each selected node's NodeId is used as its device id.
            var objs = devices.Select(d => d.NodeId).ToList();
            SaveToDevice(objs);
        }
        private void SaveToDevice(List<string> devs) {
            // base.OnSave runs before the empty check; each exit below (empty list, reply,
            // timeout) sets IsBusy back to false.
            base.OnSave();
            if (devs == null || !devs.Any()) {
                IsBusy = false;
                return;
            }
            var devIds = new StringBuilder();
            // Appends a comma after every id, e.g. ["A","B"] gives "A,B,", and the Trim below
            // turns it into "A,B".
            devs.ForEach(dev => {
                devIds.Append(dev + ",");
            });

            var p = new SetDevParamRequestModel<SetSiChuanDsmParamsModel> {
                Cmd = "commonSetJT808Properties",
                DevIds = devIds.ToString().Trim(','),
                Params = new SetSiChuanDsmParamsModel()
            };
            // CurrentData is passed into the new request's DsmParams through DiffMemberClone
            // before the two time strings are set.
            p.Params.DsmParams.DiffMemberClone(CurrentData);
            // These assignments follow DiffMemberClone, so the sent strings always come from the
            // DateTime properties. HH gives 24-hour text, so an end of 23:59:59 is sent as
            // "23:59:59", and that string parses back in LoadParams. The date part is not sent.
            p.Params.DsmParams.NoDrivingStartTime = CurrentData.NoDriveStartTime.ToString("HH:mm:ss");
            p.Params.DsmParams.NoDrivingEndTime = CurrentData.NoDriveEndTime.ToString("HH:mm:ss");
            // The timeout handler also clears IsBusy. Success needs a reply that parses and
            // has ErrorCode 0.
            _jt808NetService.WebSocketRequest(p, s => {
                IsBusy = false;
                var model = JsonHelper.DeserializeJsonToObject<CommonResultModel>(s);
                if (model != null && model.ErrorCode == 0) {
                    ShowTip(ResourceHelper.FindKey("SaveSuccess"));
                }
                else {
                    ShowTip(ResourceHelper.FindKey("SaveFailed"));
                }
            }, () => {
                IsBusy = false;
                ShowTip(ResourceHelper.FindKey("SaveFailed"));
            }, 30000);
        }

        #endregion override

        #endregion public

        #endregion Methods
    }
}
